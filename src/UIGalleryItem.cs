/*
 * Passes NGUI drag and press events from an item's collider to the AbsUIGallery above it, which is
 * found on the first event and then kept.
 */
using UnityEngine;

public class UIGalleryItem : MonoBehaviour
{
    public AbsUIGallery uiGallery;

    private void CheckGallery()
    {
        if (uiGallery == null)
        {
            this.uiGallery = NGUITools.FindInParents<AbsUIGallery>(this.gameObject);
        }
    }

    void OnDrag(Vector2 delta)
    {
        this.CheckGallery();
        this.uiGallery.OnDrag(delta);
    }
    
    public void OnPress(bool pressed)
    {
        this.CheckGallery();
        this.uiGallery.OnPress(pressed);
    }
}
