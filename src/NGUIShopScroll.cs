/*
 * Scrolls a material's texture horizontally across three pages at offsets 0, 1/3 and 2/3. Drags
 * anywhere in the subtree shift the offset directly. On release, Update wraps the offset into 0 to
 * 1, snaps Current to the nearest page and eases toward it for 0.3 seconds. left and right step
 * pages with wraparound, and setting Current to a new value asks the shop page to switch category.
 */
using UnityEngine;

public class NGUIShopScroll : MonoBehaviour {
	//商店页面滑动显示材料的类
	private bool end;


    public MeshRenderer t;

	private Material m ;

	private float scroll_time ;

	public float target ;

	private float x;

	public int current;

	private float[] offsets;

	private bool press;

	public NGUIShopPage shop;
	
	void onDrag(GameObject t,Vector2 p){
		//滑动区域，左右滑动改变显示的材料
		press = true;
		// A drag across the full screen width moves the texture by 1/0.68, about 1.47 widths, in
		// the opposite direction to the drag.
		x += -p.x/Screen.width/0.68f;
	}
	void onPress(GameObject t, bool isPressed){
		//按下区域 
		if (isPressed) {
			end = false;
            return;
		}
        // Release triggers snapping only if a drag happened during the press, so a plain tap
        // leaves the offset alone.
        if (press)
        {
			end = true;
		}
		
	}

	private void find(Transform t){

		UIEventListener.Get(t.gameObject).onDrag += onDrag;
		UIEventListener.Get(t.gameObject).onPress += onPress;

		for(int i = 0;i<t.GetChildCount();i++){
			find(t.GetChild(i));
		}	
	}

	public int Current {
		get { 
			return current; 
		} 
		set { 
			if(current == value){
				return;
			}

			if(shop != null){
				shop.typeChange(value);
			}
			current = value; 
		} 
	}
	void  Awake () {
	

		find (transform);
	
		end = false;

		press = false ;

		scroll_time = 0;

        // Without a renderer the component disables itself, so Update never touches a missing
        // material.
        if (t != null)
        {
            m = t.material;
        }
        else
        {
            enabled = false;
        }

		offsets = new float[3];

		offsets[0] = 0;

		offsets [1] = 0.33333f;
		
		offsets [2] = 0.66666f;

	}
	void OnEnable () {
		m.mainTextureOffset = new Vector2 (offsets [current], 0);
	}
	public void left(){
		int i = current - 1;
		if (i < 0) {
			i = 2;
			m.mainTextureOffset = new Vector2(1,0);
		}
		Current = i;
		target = offsets[current];
		scroll_time = 0.3f;

	}
	public void right(){
		int i = current +1;
		if (i == 3) {
			i = 0;

			m.mainTextureOffset = new Vector2(-(1-offsets [2]),0);
		}
		Current = i;
		target = offsets[current];
		scroll_time = 0.3f;
	}

	float min(float a,float b){
		if (a < b) {
			return a;
		}
		return b;
	}
	void Update () {
		if (x != 0) {
			m.mainTextureOffset += new Vector2 (x, 0);
			x = 0;
		}
		if (end) {
			end = false;
			press = false;
			while(m.mainTextureOffset.x>1){
				m.mainTextureOffset -= new Vector2(1,0);
			}

			while(m.mainTextureOffset.x<0){
				m.mainTextureOffset += new Vector2(1,0);
			}
			scroll_time = 0.3f;
			// k is the distance to page 0 measured either way round, because offsets 0 and 1 show
			// the same image. For example, offset 0.9 gives k 0.1, k1 0.57 and k2 0.23, so page 0
			// wins.
			float k = min (m.mainTextureOffset.x, 1 - m.mainTextureOffset.x); 
			float k1 = Mathf.Abs (offsets[1] - m.mainTextureOffset.x);
			float k2 = Mathf.Abs (offsets[2] - m.mainTextureOffset.x);
			if (k < k1 && k < k2) {
				Current = 0;
				// If page 0 is nearer from the 1 side, the offset is shifted down by one. Easing
				// toward target 0 then moves a short step forward instead of sweeping back across
				// the whole texture.
				if(k != m.mainTextureOffset.x ){
					m.mainTextureOffset -= new Vector2(1,0);
				}
				
			}
			if (k1 < k && k1 < k2) {
				
				Current = 1;
				
			}
			if (k2 < k && k2 < k1) {
				Current = 2;
				
			}

			target = offsets[current];
		}

		if (scroll_time > 0) {
			scroll_time -= Time.deltaTime;
			// Each frame covers 30% of the remaining distance. When the timer runs out, the offset
			// jumps exactly onto the page.
			float now = Mathf.Lerp(m.mainTextureOffset.x,target,0.3f);
			if(scroll_time <= 0){
				now = offsets[current];
			}
			m.mainTextureOffset = new Vector2(now,0);
		}
	}
}
