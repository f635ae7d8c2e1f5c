/*
 * Runs a looping, swipeable gallery of child items. scrollPosition is kept in pixels, with one
 * slot being itemGap × Width(), and it wraps by EdgeX so paging past either end carries on from
 * the other. ScrollBy is the one place that moves it: it wraps the position, recomputes
 * currentIndex and places every item through RelativePosition and Refresh. Releases and buttons go
 * through ScrollTo(int), which animates with ScrollByC, while Goto jumps at once. OnEnable opens
 * on environment.Scene - 1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Jalrinor.Maths;
using Jalrinor.UI;
using Jalrinor.Components;

[RequireComponent(typeof(UIWidget))]
[RequireComponent(typeof(BoxCollider))]
public class AbsUIGallery : MonoBehaviour,IUIScroller,IUIPage
{
	public IUIIndicator indicator;

	#region NGUI >> AbsUI
	public UIPanel uiPanel;
	public UIAnchor uiAnchor;
	public UIStretch uiStretch;
	#endregion

	public int currentIndex;

	/// <summary>
	/// Offsets that Offset blends in according to each item's distance from the centre; it needs at
	/// least one entry.
	/// </summary>
	public List<Vector3> displayOffset;

	#region item >> child >> UIGalleryItem

	Privedex.Constant.MyEnvironment environment;

    public List<AbsUIGalleryItem> galleryItems;
    protected Vector3 position;
    
    public Vector2 scrollPosition = new Vector3(-1,0);
    public Vector3 scrollScale = Vector3.one;
	/// <summary>
	/// Share of the remaining ScrollByC distance covered per second: 1 at 60 fps removes 1/60 of it
	/// each frame.
	/// </summary>
	public Vector3 scrollSpeed = Vector3.one;
    /// <summary>
    /// Gap between neighbouring items in gallery widths, so one slot is itemGap.x × Width() pixels.
    /// </summary>
    public Vector3 itemGap = new Vector3(1,0,0);
    
    /// <summary>
    /// Scaled drag since the last press; on release its sign picks the previous or next page.
    /// </summary>
    public Vector2 pressPosition;
    public int pressIndex;

	#endregion

	void Awake()
	{
		environment = Privedex.Constant.MyEnvironment.GetInstance();
	}

	void OnEnable()
	{
		InitPanel();

		currentIndex = environment.Scene - 1;

		Goto(currentIndex);
	}

	private bool first = true;

	void Update()
	{
		// Items are set up on the first Update, then a one-pixel drag makes ScrollBy lay them all
		// out.
		if(first){
			first = false;

			InitItems();
			OnDrag(new Vector2(-1,0));
		}
	}

    private void InitPanel()
    {
		if(uiPanel == null) {
			uiPanel = NGUITools.FindInParents<UIPanel>(gameObject);
		}

		BoxCollider boxCollider = ComponentHelper.Get<BoxCollider>(gameObject);
		boxCollider.size = Vector3.one;
		boxCollider.center = Vector3.zero;

		UIAnchor panelAnchor = ComponentHelper.Get<UIAnchor>(uiPanel.gameObject);
		UIStretch panelStretch = ComponentHelper.Get<UIStretch>(uiPanel.gameObject);

		uiAnchor = ComponentHelper.Get<UIAnchor>(this.gameObject);
		uiStretch = ComponentHelper.Get<UIStretch>(this.gameObject);

		uiAnchor.uiCamera = panelAnchor.uiCamera;
		uiStretch.uiCamera = panelStretch.uiCamera;

		uiAnchor.container = panelAnchor.container;
		uiStretch.container = panelStretch.container;

		uiAnchor.side = panelAnchor.side;
		uiAnchor.relativeOffset = panelAnchor.relativeOffset;

		uiStretch.style = panelStretch.style;
		uiStretch.relativeSize = panelStretch.relativeSize;

		if(galleryItems == null || galleryItems.Count == 0) {
			galleryItems = new List<AbsUIGalleryItem>(GetComponentsInChildren<AbsUIGalleryItem>());
		}
    }
	
	public void InitItems()
	{
		int i = 0;foreach(AbsUIGalleryItem galleryItem in galleryItems)
		{
			galleryItem.uiGallery = this;

			float x = i * itemGap.x;
			float y = i * itemGap.y;

			// The last item starts one gap left of the first, so page 0 has a neighbour on both
			// sides.
			if(i == galleryItems.Count - 1)
			{
				x = -1 * itemGap.x;
				y = -1 * itemGap.y;
			}

			galleryItem.Init(this);

			galleryItem.uiGallery = this;
			galleryItem.RelativePosition = new Vector2(x,y);

			galleryItem.Refresh();

			++i;
		}
	}
	
	#region Info >> interface
	
	public void Add(AbsUIGalleryItem item)
	{
		if(galleryItems == null)
		{
			galleryItems = new List<AbsUIGalleryItem>();
		}
		
		if(!galleryItems.Contains(item))
		{
			galleryItems.Add(item);
		}
	}
	
	public AbsUIGalleryItem Get(int index)
	{
		if(galleryItems == null)
		{
			return null;
		}
		
		return galleryItems.Count > index ? galleryItems[index] : null;
	}

	//按下
	public void OnPress(bool pressed)
	{
		//松开
		if(!pressed)
		{
			// A negative total drag lowered scrollPosition, so the target is a lower page.
			if (pressPosition.x < -0.1f * itemGap.x)
			{
				// Positions within half a slot of EdgeX are read as just below zero: with EdgeX
				// 4001 and 800-pixel slots, 3900 becomes -101 and rounds to page 0.
				Vector2 tempScrollPosition = this.scrollPosition;
				tempScrollPosition.x = this.scrollPosition.x > this.EdgeX() - 0.5f * this.itemGap.x* Width() ? this.scrollPosition.x - this.EdgeX() : this.scrollPosition.x;
				tempScrollPosition.y = this.scrollPosition.y > this.EdgeY() - 0.5f * this.itemGap.y* Height() ? this.scrollPosition.y - this.EdgeY() : this.scrollPosition.y;


				// Adding 0.5 before the int cast rounds the position: 1300 with 800-pixel slots
				// gives 2. Taking the min with pressIndex - 1 then moves at least one page, so
				// pressIndex 2 goes to 1.
				int nearest = (int)(tempScrollPosition.x / (this.itemGap.x* Width()) + 0.5f);
				if (this.scrollScale.y > 0f)
				{
					nearest = (int)(tempScrollPosition.y / (this.itemGap.y* Height()) + 0.5f);
				}
				int next = this.pressIndex - 1 >= 0 ? this.pressIndex - 1 : this.pressIndex - 1 + this.galleryItems.Count;
				// From page 0 the target is -1, which ScrollTo(int) and ScrollBy wrap to the last
				// page.
				this.ScrollTo(this.pressIndex - 1 >= 0 ? Mathf.Min(nearest,next) :this.pressIndex - 1);
			}
			else if (pressPosition.x > 0.1f * itemGap.x)
			{
				Vector2 tempScrollPosition = this.scrollPosition;
				tempScrollPosition.x = this.scrollPosition.x > this.EdgeX() - 0.5f * this.itemGap.x* Width() ? this.scrollPosition.x - this.EdgeX() : this.scrollPosition.x;
				tempScrollPosition.y = this.scrollPosition.y > this.EdgeY() - 0.5f * this.itemGap.y* Height() ? this.scrollPosition.y - this.EdgeY() : this.scrollPosition.y;


				// Subtracting 0.5 before truncating gives the lower page, and the max with
				// pressIndex + 1 moves at least one page forward.
				int nearest = (int)(tempScrollPosition.x / (this.itemGap.x* Width()) - 0.5f);
				if (this.scrollScale.y > 0f)
				{
					nearest = (int)(tempScrollPosition.y / (this.itemGap.y* Height()) - 0.5f);
				}
				this.ScrollTo(Mathf.Max(nearest, this.pressIndex + 1));
			}
			else
			{
				this.ScrollToNearest();
			}
		}
		else
		{
			// A new press resets the drag total and stops any running ScrollByC so the finger
			// takes over.
			this.pressPosition = Vector2.zero;
			this.pressIndex = this.currentIndex;
			this.StopCoroutine("ScrollByC");
		}
	}
	//拖动
	public void OnDrag(Vector2 delta)
	{
		// x is negated, so moving the finger left raises scrollPosition and shows higher pages.
		this.ScrollBy(new Vector2(-delta.x,delta.y));
	}
	
	public void ScrollByX(float delta)
	{
		this.ScrollBy(new Vector2(delta, 0));
	}
	
	public void ScrollByY(float delta)
	{
		this.ScrollBy(new Vector2(0, delta));
	}
	
	//
    public void ScrollBy(Vector2 delta)
	{
		//1. 与方向有关
        delta.Scale(this.scrollScale);
		this.pressPosition += delta;
		//3. 将要执行的距离
		this.scrollPosition += delta;

		//4. 循环滑动
		bool holdX = this.scrollPosition.x >= this.EdgeX() - this.Width() * this.itemGap.x + this.itemGap.x*0.1f && this.currentIndex == 0 && delta.x.Equal(0f, 0.1f);
		// Wrapping is skipped while x lies inside the last slot, the previous index was 0 and the
		// step is within 0.1 of zero.
		if(!holdX)
		{
			// Past the end x drops by EdgeX, and below zero it rises by EdgeX, each with a 0.1 ×
			// itemGap.x margin: with EdgeX 4001, 4100 becomes 99.
			if(this.scrollPosition.x >= this.EdgeX() + this.itemGap.x*0.1f)
			{
				this.scrollPosition.x -= this.EdgeX();
			}
			else if(this.scrollPosition.x < 0 - this.itemGap.x*0.1f)
			{
				this.scrollPosition.x += this.EdgeX();
			}
		}

		bool holdY = this.scrollPosition.y >= this.EdgeY() - this.Height() * this.itemGap.y + this.itemGap.y*0.1f && this.currentIndex == 0 && delta.y.Equal(0f, 0.1f);
		if(!holdY)
		{
			// With the default itemGap.y of 0, EdgeY is 1, so y is kept from 0 up to 1.
			if (this.scrollPosition.y >= this.EdgeY() - this.Height() * this.itemGap.y - this.itemGap.y*0.1f)
			{
				this.scrollPosition.y -= this.EdgeY();
			}
			else if (this.scrollPosition.y < 0 - this.itemGap.y*0.1f)
			{
				this.scrollPosition.y += this.EdgeY();
			}
		}

		float iPosition = this.RelativeScrollPosition().x;

		// Rounds the position, in gallery widths, to a page, first lifting negatives by one loop:
		// with 5 items, 2.4 gives 2, and -0.3 gives 5, which the modulo turns into 0.
		this.currentIndex = (int)(iPosition >= 0 ? iPosition / this.itemGap.x + 0.5f : (iPosition + this.itemGap.x * this.PageCount()) / this.itemGap.x + 0.5f);
		this.currentIndex = this.PageCount() == 0 ? this.currentIndex : this.currentIndex % this.PageCount();

		for(int i = 0; i < this.galleryItems.Count; i++)
		{
			try
			{
				AbsUIGalleryItem galleryItem = this.galleryItems[i];
				int index = i;
				Vector2 relativeScrollPosition = this.RelativeScrollPosition();
				this.position.x = i * this.itemGap.x - relativeScrollPosition.x;
				this.position.y = i * this.itemGap.y - relativeScrollPosition.y;
				if (this.scrollScale.x > 0f)
				{
					// An item whose near edge is more than half a width past the centre moves one
					// loop back, and the other way round: with 5 items, size 1 and scroll 0.2,
					// item 4 goes from 3.8 to -1.2.
					if (this.position.x - galleryItem.RelativeSize.x / 2f > 0.5)
					{
						index = i - this.galleryItems.Count;
					}
					else if (this.position.x + galleryItem.RelativeSize.x / 2f < -0.5)
					{
						index = i + this.galleryItems.Count;
					}
				}
				else if (this.position.y - galleryItem.RelativeSize.y / 2f > 0.5)
				{
					index = i - this.galleryItems.Count;
				}
				else if (this.position.y + galleryItem.RelativeSize.y / 2f < -0.5)
				{
					index = i + this.galleryItems.Count;
				}
				this.position.x = index * this.itemGap.x - relativeScrollPosition.x;
				this.position.y = index * this.itemGap.y - relativeScrollPosition.y;
				this.position = Offset(this.position,this.displayOffset);

				position.y = -position.y;

				galleryItem.RelativePosition = position;
				galleryItem.Refresh();
			}
			catch(Exception exception)
			{
				// A failing item is logged and the other items are still placed.
				Dev.Log.E(exception);
			}
		}
		if(GetIndicator()!=null){
			GetIndicator().Refresh();
		}
    }

	//
    public IEnumerator ScrollByC(Vector2 delta)
	{
		// The target is fixed at the start. Each frame Lerp shrinks the remainder and ScrollTo
		// moves to the target minus the remainder, so the motion eases out.
		Vector2 tempDelta = delta;
		tempDelta.Scale(this.scrollScale);
		Vector2 target = this.scrollPosition + tempDelta;

		while(tempDelta.x != 0f || tempDelta.y != 0f)
		{
			tempDelta.x = Mathf.Lerp(tempDelta.x, 0f, this.scrollSpeed.x * Time.deltaTime);
			tempDelta.y = Mathf.Lerp(tempDelta.y, 0f, this.scrollSpeed.y * Time.deltaTime);
			this.ScrollTo(target - tempDelta);
			yield return 0;
			
			if(tempDelta.x.Equal(0f, 2f) && tempDelta.y.Equal(0f, 2f))
			{
				break;
			}
		}
		this.pressPosition = Vector2.zero;
    }
	
	public void ScrollToX(float target)
	{
		this.ScrollTo(new Vector2(target, 0));
	}
	
	public void ScrollToY(float target)
	{
		this.ScrollTo(new Vector2(0, target));
	}
	
    public void ScrollTo(Vector2 target)
	{
		Vector2 distance = target - this.scrollPosition;


        // Dividing by scrollScale cancels the Scale in ScrollBy, so the target is reached exactly;
        // a zero scale divides by 1.
        this.ScrollBy(new Vector2(distance.x / (this.scrollScale.x == 0 ? 1 : this.scrollScale.x), distance.y / (this.scrollScale.y == 0 ? 1 : this.scrollScale.y)));
    }

    public void ScrollToNearest()
	{
		if (this.scrollScale.x > 0f)
		{
			int nearest = (int)(this.scrollPosition.x / (this.itemGap.x* Width()) + 0.5f);

			// The int argument picks the ScrollTo(int) overload, which animates to that page.
			this.ScrollTo(nearest);
		}
		else
		{
			int nearest = (int)(this.scrollPosition.y / (this.itemGap.y * Height()) + 0.5f);

			this.ScrollTo(nearest);
		}
    }
	
	//
	public void Goto(int index)
	{
		// Goto jumps without animation: adding index × slot minus the current position leaves
		// scrollPosition at exactly index × slot.
		float targetX = index * this.itemGap.x * Width() - this.scrollPosition.x;
		float targetY = index * this.itemGap.y * Height() - this.scrollPosition.y;

		this.ScrollBy(new Vector2(targetX / (this.scrollScale.x == 0 ? 1 : this.scrollScale.x),targetY / (this.scrollScale.y == 0 ? 1 : this.scrollScale.y)));

		// onPageChange gets the index as passed, which can be -1 or PageCount().
		if(this.onPageChange != null)
		{
			this.onPageChange(index);
		}
	}
	
	//
    public void ScrollTo(int index)
	{
		Vector2 tempScrollPosition = this.scrollPosition;
		tempScrollPosition.x = this.scrollPosition.x > this.EdgeX() - 0.5f * this.itemGap.x * Width() ? this.scrollPosition.x - this.EdgeX() : this.scrollPosition.x;
		tempScrollPosition.y = this.scrollPosition.y > this.EdgeY() - 0.5f * this.itemGap.y * Height()? this.scrollPosition.y - this.EdgeY() : this.scrollPosition.y;


        float targetX = index * this.itemGap.x * Width() - tempScrollPosition.x;
        float targetY = index * this.itemGap.y * Height()- tempScrollPosition.y;

        // modTargetX is targetX one loop the other way round, and whichever of the two has the
        // smaller magnitude is used.
        float modTargetX = targetX > 0 ? targetX - this.EdgeX() : targetX + this.EdgeX();
        float modTargetY = targetY > 0 ? targetY - this.EdgeY() : targetY + this.EdgeY();

        // From page 0 with 5 items and 800-pixel slots, ScrollTo(-1) compares -800 against 3201
        // and picks -800. ScrollBy then wraps the result to 3201, which is page 4.
        float shortTargetX = Mathf.Abs(targetX) > Mathf.Abs(modTargetX) ? modTargetX : targetX;
        float shortTargetY = Mathf.Abs(targetY) > Mathf.Abs(modTargetY) ? modTargetY : targetY;

		if(enabled && gameObject.active)
		{
			// The coroutine is started and stopped by name, because StopCoroutine with a string
			// only stops coroutines started with that string.
			this.StopCoroutine("ScrollByC");
			this.StartCoroutine("ScrollByC", new Vector2(shortTargetX / (this.scrollScale.x == 0 ? 1 : this.scrollScale.x), shortTargetY / (this.scrollScale.y == 0 ? 1 : this.scrollScale.y)));
		}


		if(this.onPageChange != null)
		{
			this.onPageChange(index);
		}
    }
	
	public Vector3 Offset(Vector3 position,List<Vector3> displayOffset)
	{
        // Turns the position into a fractional index into displayOffset, with 0 at the middle
        // entry.
        float fIndex = (position.x + this.itemGap.x * (displayOffset.Count - 1) / 2) / (this.itemGap.x);

		if (this.scrollScale.y > 0f)
		{
			fIndex = (position.y + this.itemGap.y * (displayOffset.Count - 1) / 2) / (this.itemGap.y);
		}
        int indexL = Mathf.FloorToInt(fIndex);
        int indexR = Mathf.CeilToInt(fIndex);
        // On a whole index the right neighbour gets weight 0: with 3 entries, position 0 gives
        // index 1 and exactly displayOffset[1], while 0.25 gives 0.75 of [1] plus 0.25 of [2].
        if (indexL == indexR)
        {
            ++indexR;
        }
        if (indexL >= 0 && indexL < displayOffset.Count && indexR >= 0 && indexR < displayOffset.Count)
        {
            Vector3 vL = displayOffset[indexL];
            Vector3 vR = displayOffset[indexR];
            position.x += vL.x * (indexR - fIndex) + vR.x * (fIndex - indexL);
            position.y += vL.y * (indexR - fIndex) + vR.y * (fIndex - indexL);
        }
        else if (indexL < 0)
        {
            // Beyond either end the first or last entry is used unblended.
            Vector3 v = displayOffset[0];
            position.x += v.x;
            position.y += v.y;
        }
        else if (indexR >= displayOffset.Count)
        {
            Vector3 v = displayOffset[displayOffset.Count - 1];
            position.x += v.x;
            position.y += v.y;
        }
        return position;
    }

    public Vector2 RelativeScrollPosition()
    {
        return new Vector2(this.scrollPosition.x / Width(), this.scrollPosition.y / Height());
    }

    public float Width()
    {
        return Screen.width * this.uiStretch.relativeSize.x;
    }

    public float Height()
    {
        return Screen.height * this.uiStretch.relativeSize.y;
    }

	public float EdgeX()
	{
		// Length of one full loop in pixels plus 1; ScrollBy wraps by this amount.
		return this.Width()*this.galleryItems.Count*this.itemGap.x + 1;
	}
	
	public float EdgeY()
	{
		return this.Height()*this.galleryItems.Count*this.itemGap.y +1 ;
	}
	
	#region Buttons

	public void Next()
	{
		this.Next1();
	}

	public void Next1(bool scroll = true)
	{
		if(scroll)
			this.ScrollTo(this.currentIndex + 1);
		else
			this.Goto(this.currentIndex+1);
	}

	public void Last()
	{
		this.Last1();
	}

	public void Last1(bool scroll = true)
	{
		// From page 0 this passes -1, which wraps to the last page.
		if(scroll)
			this.ScrollTo(this.currentIndex-1);
		else
			this.Goto(this.currentIndex-1);
	}

	#endregion
	#endregion
	
	public delegate void OnPageChange(int newPageIndex);
	public event OnPageChange onPageChange;

	#region IUIPage
	public int PageCount()
	{
		return this.galleryItems.Count;
	}

	public int CurrentPage()
	{
		return currentIndex;
	}

	public IUIIndicator GetIndicator()
	{
		return indicator;
	}

	public void SetIndicator(IUIIndicator indicator)
	{
		this.indicator = indicator;
	}
	#endregion
}
