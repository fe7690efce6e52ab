/*
 * Plays an .ogv from the material's video folder through a WWW MovieTexture, drawn at 1280x720
 * with full-screen margins. PlayOpMovie resets state and starts loading. Each Update counts down a
 * 0.9 s lockout, lets Return or a mouse release skip, restarts playback until the movie is seen
 * playing, and calls TitleScript.instanse.EndOfMovie on a skip or at the end. X toggles pause.
 */
using UnityEngine;
using System.IO;

public class TitleMovie : MonoBehaviour {
	bool blsw=false;
	bool oldFscreen;
	//流す用
	bool movie_sw=false;
	
	//再生準備用
	bool movie_rady_sw=false;
	float movie_cnt=0.0f;
	float flash_cnt=0.0f;
	bool whiteflash=false;
	bool loadwait=false;

	public static TitleMovie instanse;
	static string url = string.Empty;
	static string url2;
	string file_name = string.Empty;
	
	WWW www;
	WWW www2;
	
	//Movie
	MovieTexture movieTexture;//再生するムービー
	MovieTexture movieNext;
	//OP Movie
	bool OnShotMoviesw=false;
	bool look_play=false;
	bool pausesw=false;
	float timecounter=0.0f;
	Texture2D bgblack;
	// Use this for initialization
	void Awake () {
		// An orthographic size of 360 shows 720 world units vertically.
		Camera.main.orthographicSize=360;
		instanse=this;
		oldFscreen=Screen.fullScreen;
		
        if(Screen.fullScreen){
			
			// Same 16:9 fit as FirstScript with a fixed 1280x720 size. Example: a 1920x1200 full
			// screen gives winaspy = (800-720)/2 = 40.
			if((Screen.currentResolution.height*16)>(Screen.currentResolution.width*9)){
				float i=1280*Screen.currentResolution.height;
				float j=i/Screen.currentResolution.width;
				winaspy=(j-720)/2;
			}else{
				float i=720*Screen.currentResolution.width;
				float j=i/Screen.currentResolution.height;
				winaspx=(j-1280)/2;
			}
		}	
		
	}
	// Use this for initialization
	void Start () {
		OnShotMoviesw=false;
		endsw=false;
		bgblack=FileLoad.LoadTexture2D("bgimage","black");
	}
	
	// Update is called once per frame
	void Update () {
		TitMovieUpdate();
	}
	
	float winaspx=0;
	float winaspy=0;
	
	bool endsw=false;
	void TitMovieUpdate(){
		// While paused, the lockout countdown and end detection stop too.
		if(OnShotMoviesw&&!pausesw){
			if(timecounter!=0.0f){
				timecounter-=Time.deltaTime;
				if(timecounter<0.0f){
					timecounter=0.0f;
				}
			}
			if(movieTexture.isPlaying){
				look_play=true;
			}else{
				// look_play records that the movie was seen playing, so a later stop ends the
				// sequence.
				if(look_play){
					if(!movieTexture.isPlaying){
						look_play=false;
						OnShotMoviesw=false;
					}
				}
			}
			if(movie_cnt!=0.0f){
			movie_cnt-=Time.deltaTime;
				// When the lockout ends, title movies clear TitleScript's blsw.
				if(movie_cnt<0.0f){
					movie_cnt=0.0f;
					if(file_name=="title"||file_name=="title1"||file_name=="title2"||file_name=="title3"){
						TitleScript.instanse.blsw=false;
					}
				}
			}
			else{
				if(movieTexture.isPlaying){
					if(Input.GetKeyDown(KeyCode.Return)||Input.GetMouseButtonUp(0)){
						
						movieTexture.Stop();
						TitleScript.instanse.EndOfMovie();
						OnShotMoviesw=false;
						
						if(file_name=="title"||file_name=="title1"||file_name=="title2"||file_name=="title3"){
							TitleScript.instanse.blsw=false;
						}
					}
					// Set once the movie plays after the lockout; until then, a stopped movie is
					// restarted rather than treated as finished.
					endsw=true;
				}else{
					
					if(endsw==false){
						movieTexture.Play();
					}else{
						OnShotMoviesw=false;
						
						Debug.Log("end of movie");
						TitleScript.instanse.EndOfMovie();
						if(file_name=="title"||file_name=="title1"||file_name=="title2"||file_name=="title3"){
							TitleScript.instanse.blsw=false;
						}
					}
				}
			}
		}
		if(Input.GetKeyDown(KeyCode.X)&&movieTexture!=null){
			if( movieTexture.isPlaying == true ){ 
				//再生中ならば、
				movieTexture.Pause();
				pausesw=true;
			}else{
				movieTexture.Play();
				pausesw=false;
			}
		}
	
		ChackFullScreen();
	}
	
	void ChackFullScreen(){
        if(oldFscreen!=Screen.fullScreen){
            oldFscreen=Screen.fullScreen;
            if(Screen.fullScreen){
				if((Screen.currentResolution.height*16)>(Screen.currentResolution.width*9)){
					float i=1280*Screen.currentResolution.height;
					float j=i/Screen.currentResolution.width;
					winaspy=(j-720)/2;
				}else{
					float i=720*Screen.currentResolution.width;
					float j=i/Screen.currentResolution.height;
					winaspx=(j-1280)/2;
				}
            }else{

                winaspx=0.0f;
                winaspy=0.0f;
            }  
        }
	}

	
	//**********************
	//ムービー再生
	//**********************
	void JampPlOpMovie1(string fn){
		file_name=fn;
		
		string ProjectName="GameMaterial";		
		ProjectName=FileLoad.MaterialName;
		Resources.UnloadUnusedAssets();
		url = Application.dataPath + "/../"+ProjectName+"/video/"+file_name+".ogv";
		// If the file is missing, OnShotMoviesw stays false, so nothing is drawn and EndOfMovie is
		// not called from here.
		if(File.Exists(url)== false){
			url = string.Empty;
		}
		if(url!=string.Empty){
			url="file://" + url;	
			OnShotMoviesw=true;
			// www is non-null because AllReset, called by PlayOpMovie, always creates new WWW
			// objects.
			www.Dispose();
			www=new WWW(url);
			movieTexture=www.GetMovieTexture();
			movieTexture.loop = false;//ループ再生するか
			movieTexture.Play();
			movie_rady_sw=true;
			movie_cnt=0.9f;	
			timecounter=1.0f;
		}
	}
	public void PlayOpMovie(string fn){
		AllReset();
		movie_rady_sw=false;
		movie_sw=false;
		JampPlOpMovie1(fn);
	}
	
	void AllReset(){
		blsw=false;
		movie_sw=false;
		movie_rady_sw=false;
		movie_cnt=0.0f;
		flash_cnt=0.0f;
		whiteflash=false;
		loadwait=false;
		OnShotMoviesw=false;
		look_play=false;
		file_name=string.Empty;
		timecounter=0.0f;
		url=string.Empty;
		endsw=false;
		if(www!=null){
			www.Dispose();
			www2.Dispose();
		}
		www=new WWW(null);
		www2=new WWW(null);
		
		
	}
	//***********************
	//ムービー再生
	//***********************
	void OnGUI(){
		GUI.depth=3;
		if(OnShotMoviesw){
			// While paused the movie frame stays drawn; before playback begins, black is drawn.
			if(movieTexture.isPlaying||pausesw){
			    GUI.DrawTexture(new Rect(winaspx,winaspy,1280,720),movieTexture);
			}else{
				if(!look_play){
				    GUI.DrawTexture(new Rect(winaspx,winaspy,1280,720),bgblack);
				}
			}
		}
	}

}
