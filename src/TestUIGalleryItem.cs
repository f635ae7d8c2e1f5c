/*
 * A gallery item that places its icon through the icon's UIAnchor relativeOffset and can shrink it
 * with distance from the centre. Awake records the icon's stretch size. Init must run before
 * RelativePosition is used, since it fetches the anchor and points it at the gallery.
 */
using UnityEngine;
using Jalrinor.Components;

public class TestUIGalleryItem : AbsUIGalleryItem
{	
    protected float scale;
	public GameObject icon;
	public UIStretchScale iconScale;
	public UIAnchor iconAnchor;
	
	public bool changeScale = false;
	
	public virtual void Awake()
	{	
		if(icon == null)
		{
			icon = this.gameObject;
		}
		
        this.iconScale = new UIStretchScale();
        this.iconScale.uiStretch = ComponentHelper.Get<UIStretch>(icon);
        this.iconScale.origSize = iconScale.uiStretch.relativeSize;
	}

	public override void Init(AbsUIGallery uiGallery){

		iconAnchor = ComponentHelper.Get<UIAnchor>(icon);
		iconAnchor.uiCamera = uiGallery.uiAnchor.uiCamera;
		iconAnchor.container = uiGallery.gameObject;
		
	}
	
    #region AbsUIGalleryItem
    public override void Refresh()
    {	
        // At offset 0.3 the scale is 0.7, so the icon's relative size becomes 0.7 of the original.
        this.scale = 1 - Mathf.Abs(this.RelativePosition.x);

		if(changeScale){
			iconScale.Scale(this.scale);
		}
    }


    public override Vector2 RelativePosition
    {
        get
        {
            return iconAnchor.relativeOffset;
        }
        set
        {
            iconAnchor.relativeOffset = value;
        }
    }

    public override Vector2 RelativeSize
    {
        get
        {
            
            return iconScale.origSize;
        }
        set
        {
            this.iconScale.origSize = value;
        }
    }
    #endregion

    public class UIStretchScale
    {
        /// <summary>
        /// Scaling always starts from this original size, so repeated Refresh calls do not
        /// compound.
        /// </summary>
        public Vector2 origSize;
        public UIStretch uiStretch;
        
        public void Scale(float scale)
        {
            this.uiStretch.relativeSize = origSize * scale;
        }
    }
}
