using UnityEngine;

/// <summary>
/// Kept across scenes from the Title scene. Pays the coins earned while the game was closed and
/// holds the screen scale and the Vpon banner flag.
/// </summary>
public class GameManager : MonoBehaviour {
	public static Vector2 ScreenScale;
	public static Vector2 pivotPoint;
	public static int value;
	public static bool isshow;
	
	private static GameManager gm;
	private static bool vponshow;
	private TimetoCoin ttc;
	
	void Awake(){
		ScreenScale.x=(float)Screen.width/Main.width;
		ScreenScale.y=(float)Screen.height/Main.height;
		// The copy a reloaded Title scene brings goes away; the first one stays.
		if(gm!=null){
			Destroy(gameObject);
			return;
		}
		gm=this;
		DontDestroyOnLoad(gameObject);
		ttc=new TimetoCoin(gameObject,"TimetoCoin",System.TimeSpan.FromSeconds(CPlayerInfo.getInstance().getAddMoneyTime()));
	}
	
	void Start(){
		int coin=ttc.Checkout();
		if(coin>0){
			CPlayerInfo.getInstance().addMoney(coin);
			value=coin;
			isshow=true;
		}
	}
	
	void Update(){
		ttc.Update();
	}
	
	// Time played is paid by MainGame, so it is saved as already counted.
	void OnAddMoney(){
		ttc.SaveTime();
	}
	
	/// <summary>
	/// The pointer on a w × h canvas, y from the top.
	/// </summary>
	public static Vector2 getFixDownPos(int w,int h){
		Vector2 pos=Camera.mainCamera.ScreenToViewportPoint(Input.mousePosition);
		pos.x*=w;
		pos.y=(1-pos.y)*h;
		
		return pos;
	}
	
	public static void setVponShow(bool show){
		vponshow=show;
	}
}
