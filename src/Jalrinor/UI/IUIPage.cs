using UnityEngine;

namespace Jalrinor.UI
{
	public interface IUIScroller
	{
		void ScrollBy(Vector2 delta);

		void ScrollTo(int index);
	}

	public interface IUIPage
	{
		int PageCount();

		int CurrentPage();

		IUIIndicator GetIndicator();

		void SetIndicator(IUIIndicator indicator);
	}

	/// <summary>
	/// Shows which page a scroller is on; refreshed after every scroll.
	/// </summary>
	public interface IUIIndicator
	{
		void Refresh();
	}
}
