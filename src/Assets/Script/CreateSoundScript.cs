/*
 * Plays background music on this object's AudioSource and keeps the object alive across scene
 * loads. LoadSound finds a file under sound/ in folders p999 down to p001, then
 * FileLoad.MaterialName, trying .wav before .ogg. It loads the clip through WWW, starts it and
 * sets playsw. Update sets the volume every frame (a quarter of vol while low_switch is set),
 * restarts the clip whenever it has stopped and is ready, and runs the fade-out started by
 * FeedOutSound. oldaudio records the current track, so in the GameMain scene a repeated request
 * for the same file is skipped.
 */
using UnityEngine;

public class CreateSoundScript : MonoBehaviour
{
    public static CreateSoundScript instanse;

    public string url = "";

	public bool low_switch = false ;
	public float vol = 0.5f;
	bool playsw; 
	string oldaudio=""; 
	float Feedtimer ; 
	float  FeedtimeM ; 

	bool first = true;

    
	void Awake(){
		DontDestroyOnLoad (transform.gameObject);
	}
	
	static string sFileName = "GameMaterial";
	
	// Use this for initialization
	void Start () {
		instanse=this;
        sFileName = FileLoad.MaterialName;
	}

	void Update () {

		if(first){
			first = false;
			vol =QSaveQLoadScript.instanse.BGMvol;
		}

		if(low_switch){
			// The volume is reapplied every frame, so a direct write to AudioSource.volume lasts
			// only one frame.
			GetComponent<AudioSource>().volume = vol/4;
		}else{
			GetComponent<AudioSource>().volume = vol;
		}
		
		if (playsw) {
			  if(!GetComponent<AudioSource> ().isPlaying && GetComponent<AudioSource> ().clip.isReadyToPlay) {
					GetComponent<AudioSource> ().Play ();
		  			}
		} else {
			if(GetComponent<AudioSource> ().isPlaying) {
					GetComponent<AudioSource> ().Stop ();
		  			}
		}
		// A fade runs after the line above, so it overrides low_switch. For example, with
		// FeedOutSound() and vol 0.8, after 1 s the volume is 0.8 × 1/2 = 0.4. When the timer goes
		// below 0, the music stops and the volume returns to vol.
		if(Feedtimer != 0 && FeedtimeM !=0){
			Feedtimer -= Time.deltaTime;
			GetComponent<AudioSource>().volume = vol * (Feedtimer/FeedtimeM);
			
			if(Feedtimer<0){
						Feedtimer = 0;
						FeedtimeM = 0;
						StopSound();
						GetComponent<AudioSource>().volume = vol;
			}
			
			
		}
	}
	public float CallVol(){
		return vol;
	}

	public void ChackBGMVol(float num)
    {
    	vol = num;
    	GetComponent<AudioSource>().volume = vol;
    }

	//からログ時のファイルの整合性を確保するためのオーバーロード
	public void LoadSoundIn(string file_name){
		// Clearing oldaudio forces LoadSound to reload, even if the name equals the last track.
		oldaudio = "";
		LoadSound(file_name);
	}

	public void FeedOutSound(){
		FeedtimeM = 2f;
		Feedtimer = 2;
	}

	
	/// <summary>
	/// Passing 0 sets both timers to 0, so no fade runs.
	/// </summary>
	public void FeedOutSound(float Ftime){
		FeedtimeM = Ftime;
		Feedtimer = Ftime;
	}

	public void LoadSound(string file_name){
		Debug.Log("BGM file_name="+file_name);
		// Because && binds before ||, the file reloads outside GameMain, or in GameMain when the
		// name differs from oldaudio, or whenever "from" is "SoundMode".
		if(PlayerPrefs.GetString("base")!="GameMain"||(PlayerPrefs.GetString("base")=="GameMain"&&oldaudio!=file_name||PlayerPrefs.GetString("from")=="SoundMode")){
			oldaudio=file_name;
			var materialname = "";
			var endswitch = false;

			// The highest-numbered folder holding the file wins. Setting i to 0 ends the loop, and
			// numbers are padded to three digits, so 42 becomes "p042".
			for (var i = 999; i > 0; i--)
			{
				if (i < 10)
				{
				materialname = "p00" + i;
				}
				else if (i < 100)
				{
				materialname = "p0" + i;
				}
				else
				{
				materialname = "p" + i;
				}
				
				url = Application.dataPath+"/../"+materialname+"/sound/"+file_name+".wav";
				if(!System.IO.File.Exists(url))
				{
					url = Application.dataPath + "/../"+materialname+"/sound/"+file_name+".ogg";
					if(System.IO.File.Exists(url))
					{
						endswitch = true;i = 0;
					}
				}else{
					endswitch = true;i = 0;
				}
			}
			if (!endswitch){
				sFileName = FileLoad.MaterialName;
				url = Application.dataPath+"/../"+sFileName+"/sound/"+file_name+".wav";
			
				if(!System.IO.File.Exists(url)){
					url = Application.dataPath + "/../"+sFileName+"/sound/"+file_name+".ogg";
					if(!System.IO.File.Exists(url)){
						url = "";
					}
				}
			}
			// When no file is found, oldaudio has already been updated, but the current clip keeps
			// playing.
			if(url != ""){
				url = "file://" + url;
				WWW www = new WWW(url);
				GetComponent<AudioSource>().clip = www.GetAudioClip();
				GetComponent<AudioSource>().volume = vol;
				playsw = true;
				GetComponent<AudioSource>().Play();
			}
		}
	}

	/// <summary>
	/// This plays a clip that was already loaded, and it leaves oldaudio unchanged.
	/// </summary>
	public void SendAudio(AudioClip ac){
		GetComponent<AudioSource>().clip = ac;
		GetComponent<AudioSource>().volume = vol;
		playsw = true;
		GetComponent<AudioSource>().Play();
	}


	public void StopSound(){
		Debug.Log("Sound Stop");
		// Clearing oldaudio lets the same track be loaded again after a stop.
		oldaudio="";
		playsw = false;
		if(GetComponent<AudioSource> ().isPlaying){
			GetComponent<AudioSource> ().Stop ();
		}
	}
}
