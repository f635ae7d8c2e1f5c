/*
 * Draws an aiming reticle through OnGUI at draw_position, a screen point with y measured from the
 * bottom. The point moves with drag input in changePosition, with recoil that set plans and
 * houzuoli plays out, and with a small random sway in Update. In guide status it also tracks
 * game.show_target automatically and fires on it. OffseSize grows with movement and shots, eases
 * back down every frame, and enlarges the t1 reticle.
 */
using UnityEngine;

public class DrawStar : MonoBehaviour 
{
	public Texture2D t1;
	public Texture2D t2;
	public Vector2 draw_position;
	public Vector2 change_position;
	private Vector2 next_position;
	private GameController game;
	
	public float dis;
	public float yao;
	
	public float dx,dy;

	private float offsetx,offsety,rangx,rangy;
	private Vector2 yaohuang_position;
	private float offset_size;			// 偏移大小
	private float w,h,w2,h2;

	private int x;
	private float[] bili = new float[]{2,1.2f,1};
	private float[] daxiao = new float[]{500,1000,2000};

	private Vector3 up,down;
	private float time = 10;

	private float tp = 0;
	void Start () 
	{
		draw_position = new Vector2(Screen.width/2,Screen.height/2);
		game = GameController.instance;
		offsetx = Screen.width / 200f;
		offsety = Screen.height / 200f;
		// rangy, a quarter of screen height, is the lowest y the reticle may reach; on a 540-high
		// screen that is 135.
		rangx = Screen.width /4f;
		rangy = Screen.height /4f;
		// Reticle widths are a fraction of screen width, smaller when getHigh is true; heights
		// keep each texture's aspect ratio.
		if (Privedex.Constant.MyEnvironment.GetInstance().getHigh())
		{
			w = Screen.width / 30f;
			h = t1.height / (t1.width / w);
			w2 = Screen.width / 45f;
			h2 = t2.height / (t2.width / w2);		
		}
		else
		{
			w = Screen.width / 20f;
			h = t1.height / (t1.width / w);
			w2 = Screen.width / 30f;
			h2 = t2.height / (t2.width / w2);
		}
		
		offset_size = 0;

		// Picks the first index whose daxiao entry is below screen width, else 2: width 800 gives
		// 0, width 400 gives 2.
		x = 2;
		for (int i=0;i<3;i++)
		{
			if (daxiao[i] < Screen.width)
			{
				x = i;
				break;
			}
		}
	}

	/// <summary>
	/// Every write is capped at 1; no lower bound is applied.
	/// </summary>
	public float OffseSize{
		set{offset_size = value;
			if(offset_size > 1)
			{
				offset_size = 1;
			}
		}get{
			return offset_size;
		}}

	/// <summary>
	/// Returns draw_position as fractions of screen size, e.g. (480,270) on 960x540 gives
	/// (0.5,0.5); in fly status the centre is returned.
	/// </summary>
	public Vector2 zhuan()
	{
		Vector2 reticle =new Vector2(draw_position.x / Screen.width ,draw_position.y / Screen.height);
		if (game.game_status == GameStatus.fly)
		{
			reticle = new Vector2(0.5f,0.5f);
		}
		return reticle;
	}

	/// <summary>
	/// Plans a recoil: down keeps the current point, up adds a random sideways kick and an upward
	/// kick of offsety*60, both scaled by t. On a 540-high screen with t=0.5, up rises 81 px.
	/// </summary>
	public void set(float t)
	{
		OffseSize += 0.7f;
		dis+= offsetx;
		dx = Random.Range(-offsetx,offsetx) * 20;
		dy =  offsety * 60;
		up = down = draw_position;
		up.x += dx*t;
		up.y += dy*t;
		dx = 0;
		dy =0;
	}

	/// <summary>
	/// Eases toward up at 20% per call until a reaches 60% of b, then back toward down at 15% per
	/// call.
	/// </summary>
	public void houzuoli(float a,float b)
	{
		if (a >= 0.6f * b)
		{
			draw_position = Vector3.Lerp(draw_position,down,0.15f);
		}
		else
		{
			draw_position = Vector3.Lerp(draw_position,up,0.2f);
		}
	}

	private float chuli(float a,float b)
	{
		if (a > b)
		{
			a = b;
		}
		if (a < -b)
		{
			a = -b;
		}
		return a;
	}

	public void changePosition(Vector2 tt)
	{
		// Narrow screens double only larger swipes; widths of 800 or more triple every delta.
		if (Screen.width < 500)
		{
			if (tt.sqrMagnitude > 30)
			{
				tt *= 2;
			}
		}
		else if (Screen.width < 800)
		{
			if (tt.sqrMagnitude > 50)
			{
				tt *= 2;
			}
		}
		else
		{
			tt *= 3;
		}

		Vector2 c = draw_position + tt;
		// Accumulated drag, kept within a tenth of the screen, pauses sway in Update while either
		// axis exceeds 50.
		dx += tt.x;
		dy += tt.y;
		dx = chuli(dx,Screen.width/10);
		dy = chuli(dy,Screen.height/10);
		if (c.x > Screen.width)
			c.x = Screen.width;
		if (c.y > Screen.height)
			c.y = Screen.height;
		if (c.x < 0)
			c.x = 0;
		if (c.y < rangy)
			c.y = rangy;
		if(Vector2.Distance(c,draw_position) > 0)
		{
			float xx = Vector2.Distance(c,draw_position);
			dis+= xx;
			draw_position = c;
			// A 20 px move on a 1000-wide screen adds 0.3 to the spread.
			OffseSize += xx * 15 / Screen.width;
		}
	}

	public void stratAiming()
	{
		draw_position = new Vector2(Random.Range(Screen.width/5f*2,Screen.width/5f*3),Random.Range(Screen.height/3f,Screen.height/3f*2));
	}

	private float max(float a,float b)
	{
		if (a > b)
			return a;
		return b;
	}

	void Update ()
	{
		if (game.game_status == GameStatus.guide)
		{
			// time counts from the last automatic shot and starts at 10, past the recoil window
			// unless shijian exceeds it.
			time +=Time.deltaTime;
			if (time <= game.aim.shijian)
			{
				houzuoli(time,game.aim.shijian);
			}
			if (game.show_target != null && game.show_target.GetComponentInChildren<MeshRenderer>().isVisible)
			{
				Vector3 targetPosition = camera.WorldToScreenPoint (game.show_target.transform.position);
				if (game.game_mode == GameMode.clay_pigeon_shooting)
				{
					// For 1.5 s the reticle eases in by (tp+0.2)/2.8, e.g. 0.25 at tp=0.5, then
					// snaps onto the target and fires.
					tp +=Time.deltaTime;
					Vector3 x = draw_position;
					if(tp > 1.5)
					{
						tp = 0;
						draw_position = targetPosition;

						set(game.aim.pianyi);
						game.show_target.GetComponent<feidie>().baozha();
						game.show_target = null;
						time = 0;
					}
					else
					{
						draw_position = Vector3.Lerp(draw_position,targetPosition,(tp+0.2f)/2.8f);
					}
					float sss = Vector2.Distance(x,draw_position);
					dis += sss;
					OffseSize += sss * 15 / Screen.width;
				}
				else
				{
					draw_position = Vector3.Lerp(draw_position,targetPosition,Time.deltaTime*6);
					if (Vector2.Distance(draw_position,targetPosition) <= offsetx)
					{
						set(game.aim.pianyi);
						game.show_target.parent.GetComponent<PluralTarget>().shoot();
						game.show_target = null;
						time = 0;
					}
				}
			}
		}
		if (OffseSize > 0)
		{
			// Shrinks spread by three times its value per second, but by at least 1.5 per second.
			OffseSize -= max(OffseSize * 3 * Time.deltaTime,1.5f * Time.deltaTime);
		}

		// Large drag decays by half its value per second and pauses sway.
		if (Mathf.Abs(dx) > 50 || Mathf.Abs(dy) > 50 )
		{
			yao = 0;
			dy -= 0.5f * Time.deltaTime * dy;
			dx -= 0.5f * Time.deltaTime * dx;
		}
		else
		{
			dx = 0;dy = 0;
			// A new sway point, scaled by pianyi, is chosen each time yao wraps to 0, about every
			// 0.1 s, and approached at 5% per frame.
			if (yao == 0)
			{
				yaohuang_position = draw_position+new Vector2(Random.Range(-offsetx,offsetx)*game.aim.pianyi*1.5f,Random.Range(-offsety,offsety)*game.aim.pianyi*1.5f);
			}
			draw_position = Vector3.Lerp(draw_position,yaohuang_position,0.05f);
			yao += Time.deltaTime;
			if (yao > 0.1)
			{
				yao = 0;
			}
		}
		
		if (draw_position.x > Screen.width)
			draw_position.x = Screen.width;
		if (draw_position.y > Screen.height)
			draw_position.y = Screen.height;
		if (draw_position.x < 0)
			draw_position.x = 0;
		if (draw_position.y < rangy)
			draw_position.y = rangy;

	
	}

	void OnGUI()
	{
		if (game.game_status == GameStatus.guide)
		{
			// Hidden while the recoil window after an automatic shot is still running.
			if (time <= game.aim.shijian)
				return;
			if (game.game_mode == GameMode.clay_pigeon_shooting || game.game_mode == GameMode.bonus)
			{
				// GUI y runs from the top, so the point is flipped; t1 grows by 1+OffseSize while
				// t2 keeps a fixed size.
				Rect pp = new Rect(draw_position.x- w*(1+OffseSize)/2 , Screen.height - draw_position.y - h*(1+OffseSize)/2, w*(1+OffseSize), h*(1+OffseSize));
				GUI.DrawTexture(pp,t1);
			}
			if (game.game_mode == GameMode.single_target || game.game_mode == GameMode.plural_target)
			{
				Rect pp2 = new Rect(draw_position.x-w2/2 , Screen.height - draw_position.y - h2/2, w2, h2);
				GUI.DrawTexture(pp2,t2);
			}
		}
		else
		{

			// Draws only in aim status, unpaused, with game.time nonzero, CanShoot false and the
			// first touch off the UI; the touch is read last.
			if (Time.timeScale ==0 || game.time == 0 || game.game_status != GameStatus.aim || game.aim.CanShoot()|| game.clickUI(Input.GetTouch(0).position))
			{
				return;
			}
			if (game.game_mode == GameMode.clay_pigeon_shooting || game.game_mode == GameMode.bonus)
			{
				Rect pp = new Rect(draw_position.x- w*(1+OffseSize)/2 , Screen.height - draw_position.y - h*(1+OffseSize)/2, w*(1+OffseSize), h*(1+OffseSize));
				GUI.DrawTexture(pp,t1);
			}
			if (game.game_mode == GameMode.single_target || game.game_mode == GameMode.plural_target)
			{
				Rect pp2 = new Rect(draw_position.x-w2/2 , Screen.height - draw_position.y - h2/2, w2, h2);
				GUI.DrawTexture(pp2,t2);
			}
		}
	}
}
