using UnityEngine;

/// <summary>
/// The chosen language (getInstace) and the Title overlay that chooses it: one button per
/// language stacked at the middle of the canvas, and a close button when isshowreturn is set.
/// </summary>
public class ALanguage {
	private static ALanguage instance;
	private static int languagecount=2;
	private int language;
	public bool isshowreturn;
	
	private Sprite[] sprite_language;
	private Sprite sprite_explainrect;
	private Sprite sprite_explainicon;
	
	public static ALanguage getInstace(){
		if(instance==null){
			instance=new ALanguage();
			instance.language=PlayerPrefs.GetInt("language");
		}
		return instance;
	}
	
	public int getLanguageIndex(){
		return language;
	}
	
	public void setLanguage(int language){
		this.language=language;
		PlayerPrefs.SetInt("language",language);
	}
	
	public int getLanguage(){
		return language;
	}
	
	public void Awake(){
		// Closing keeps the language in use.
		language=getInstace().getLanguageIndex();
		
		sprite_language=new Sprite[languagecount];
		for(int i=0;i<sprite_language.Length;i++){
			sprite_language[i]=new Sprite((Texture)Resources.Load("buttonup_lang"+i),1,1);
		}
		int top=(Main.height-sprite_language[0].getHeight()*sprite_language.Length)/2;
		for(int i=0;i<sprite_language.Length;i++){
			sprite_language[i].setPosition((Main.width-sprite_language[i].getWidth())/2,top+sprite_language[0].getHeight()*i);
		}
		
		sprite_explainrect=new Sprite(AResources.Load("system/button_set00"),1,1);
		sprite_explainrect.setPosition(Main.width-sprite_explainrect.getWidth(),Main.height-sprite_explainrect.getHeight());
		sprite_explainicon=new Sprite(AResources.Load("system/button_set01"),2,1);
		sprite_explainicon.setFrame(1);
		sprite_explainicon.setPosition(sprite_explainrect.getX()+53,sprite_explainrect.getY()+53);
	}
	
	public void OnGUI(){
		GUIUtility.ScaleAroundPivot(GameManager.ScreenScale, GameManager.pivotPoint);
		for(int i=0;i<sprite_language.Length;i++){
			sprite_language[i].paint();
		}
		if(isshowreturn){
			sprite_explainrect.paint();
			sprite_explainicon.paint();
		}
	}
	
	/// <summary>
	/// Returns true when a language button is tapped (it becomes getLanguage) or the close button
	/// is.
	/// </summary>
	public bool Update(){
		if(Input.GetButtonDown("Fire1")){
			Vector2 v=GameManager.getFixDownPos(Main.width,Main.height);
			for(int i=0;i<sprite_language.Length;i++){
				if(sprite_language[i].isColide(v)){
					language=i;
					return true;
				}
			}
			if(isshowreturn && sprite_explainrect.isColide(v)){
				return true;
			}
		}
		return false;
	}
}
