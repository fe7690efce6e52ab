/*
 * Keeps one overlay alive across scenes that draws a texture with its alpha rescaled on every GUI
 * pass, producing a timed fade. StartAlphaFade sets the position, texture, direction and duration.
 * OnGUI derives the alpha factor from Time.time, and Setvivid writes scaled copies of the pixels
 * into vivi2d. The result is drawn shifted by static margins, which are computed from
 * FirstScript's PlayerPrefs and recomputed whenever full-screen mode changes.
 */
using UnityEngine;

public class TexFadeScript : MonoBehaviour {
	GUITexture gtex=new GUITexture();
	
	public static TexFadeScript instanse;
	void Awake(){ // シーン遷移時にオブジェクトが消えてしまわないように
		CallResSet();
		DontDestroyOnLoad (this.transform.gameObject);
	}
	bool oldFscreen;
	
	static int prj_sizex=1280;
	static int prj_sizey=720;
	static int prj_size=1;
	/// <summary>
	/// If the prefs are absent, GetInt returns 0, so neither branch runs and the margins keep their
	/// values. Example: a 1280x720 project on a 1920x1200 full screen scales to a height of 800,
	/// giving winaspy = (800-720)/2 = 40.
	/// </summary>
	public void CallResSet(){
		prj_sizex=PlayerPrefs.GetInt("prj_sizex");
		prj_sizey=PlayerPrefs.GetInt("prj_sizey");
		prj_size=PlayerPrefs.GetInt("prj_size");
		
		oldFscreen=Screen.fullScreen;
		
		
        if(Screen.fullScreen){
			if(prj_size==1){
				if((Screen.currentResolution.height*16)>(Screen.currentResolution.width*9)){
					float i=(prj_sizex)*Screen.currentResolution.height;
					float j=i/Screen.currentResolution.width;
					winaspy=(j-prj_sizey)/2;
				}else{
					float i=(prj_sizey)*Screen.currentResolution.width;
					float j=i/Screen.currentResolution.height;
					winaspx=(j-prj_sizex)/2;
				}
				
			}else if(prj_size==2){
				if((Screen.currentResolution.height*4)>(Screen.currentResolution.width*3)){
					float i=(prj_sizex)*Screen.currentResolution.height;
					float j=i/Screen.currentResolution.width;
					winaspy=(j-prj_sizey)/2;
				}else{
					float i=(prj_sizey)*Screen.currentResolution.width;
					float j=i/Screen.currentResolution.height;
					winaspx=(j-prj_sizex)/2;
				}
				
			}
		}	
	}
	
	static float winaspx=0;
	static float winaspy=0;
	void Start () {
		instanse=this;
		vivi2d=new Texture2D(0,0);
		Active=false;
	}
	
	int wox=0;
	int woy=0;
	void Update () {
		ChackFullScreen();
	}
	void ChackFullScreen(){
        if(oldFscreen!=Screen.fullScreen){
            oldFscreen=Screen.fullScreen;
            if(Screen.fullScreen){
				if(prj_size==1){
					if((Screen.currentResolution.height*16)>(Screen.currentResolution.width*9)){
						float i=(prj_sizex)*Screen.currentResolution.height;
						float j=i/Screen.currentResolution.width;
						winaspy=(j-prj_sizey)/2;
					}else{
						float i=(prj_sizey)*Screen.currentResolution.width;
						float j=i/Screen.currentResolution.height;
						winaspx=(j-prj_sizex)/2;
					}
					
				}else if(prj_size==2){
					if((Screen.currentResolution.height*4)>(Screen.currentResolution.width*3)){
						float i=(prj_sizex)*Screen.currentResolution.height;
						float j=i/Screen.currentResolution.width;
						winaspy=(j-prj_sizey)/2;
					}else{
						float i=(prj_sizey)*Screen.currentResolution.width;
						float j=i/Screen.currentResolution.height;
						winaspx=(j-prj_sizex)/2;
					}
					
				}
				
				// If the screen already has the project size, there is no margin.
				if(prj_sizex==Screen.width){
					winaspx=0;
				}
				if(prj_sizey==Screen.height){
					winaspy=0;
				}
            }else{
                winaspx=0.0f;
                winaspy=0.0f;
            }  
        }
	}
	
	float colorvivid=0;
	Texture2D vivi2d;
	Texture2D fade2d;
	float nowtime=0.0f;
	float endtime=0.0f;
	bool FadeInsw=false;

	bool Active=false;
	void OnGUI(){
		// A lower depth draws on top of GUI code with a higher depth, such as TitleMovie's 3.
		GUI.depth = -10;
		if(Active){
			
			if(endtime>=Time.time){	
				if(FadeInsw){
					// Progress goes from 0 to 1 over the duration, and fade-in uses 1 minus it.
					// Example: 2 s duration with 0.5 s elapsed gives 0.75 for fade-in and 0.25
					// otherwise.
					colorvivid=1.0f-((Time.time-nowtime)/(endtime-nowtime));
				}else{
					colorvivid=((Time.time-nowtime)/(endtime-nowtime));
				}
				Setvivid();
				if(vivi2d!=null){
					GUI.DrawTexture(new Rect(wox+winaspx,woy+winaspy,vivi2d.width,vivi2d.height),vivi2d);
				}
			}else{
				Active=false;	
			}
		}
	}
	
	void Setvivid(){
		if(fade2d!=null){
			// The pixels are re-read from fade2d each time, so the alpha is scaled from the source
			// and does not compound across frames.
			Color[] cal=fade2d.GetPixels(0,0,fade2d.width,fade2d.height);

			for(int j=0;j<cal.Length;j++){
				cal[j].a*=colorvivid;
			}
			if(cal.Length!=0){
				vivi2d.SetPixels(cal);
				vivi2d.Apply();
			}
		}
	}

	/// <summary>
	/// こちらは通常指定。
	/// </summary>
	/// <param name="texx">X座標</param>
	/// <param name="texy">Y座標</param>
	/// <param name="FadeTexture">画像</param>
	/// <param name="isFadeIn">true=フェードインfalse=フェードアウト</param>
	/// <param name="fadeDuration">演出の時間</param>
	public void StartAlphaFade(int texx,int texy,Texture2D FadeTexture, bool isFadeIn, float fadeDuration){
		Debug.Log ("CallStartAlphaFade");
		wox=texx;
		woy=texy;
		Active=true;
		nowtime=Time.time;
		endtime=Time.time+fadeDuration;
		fade2d=FadeTexture;
		// vivi2d is reused while its size matches, so SetPixels gets an array of exactly its size.
		if(vivi2d==null||vivi2d.width!=FadeTexture.width||vivi2d.height!=FadeTexture.height) vivi2d=new Texture2D(FadeTexture.width,FadeTexture.height);
		FadeInsw=isFadeIn;
		CallResSet();
	}
}
