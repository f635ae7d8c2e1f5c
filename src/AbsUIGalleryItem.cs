/*
 * The gallery calls Init once, then sets RelativePosition and calls Refresh on each scroll;
 * RelativeSize decides when an item wraps.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(UIGalleryItem))]
public abstract class AbsUIGalleryItem : MonoBehaviour
{
    public AbsUIGallery uiGallery;

    public abstract void Refresh();

	public abstract void Init(AbsUIGallery uiGallery);

    public virtual Vector2 RelativePosition { get; set; }

    public virtual Vector2 RelativeSize { get; set; }
}
