/*
 * Drives one standing-character portrait made of two UI Images, a body and a face, for a screen
 * slot chosen by the GameObject tag. ShowFGImage loads the body and up to three face textures from
 * the fgimage material folder. It places them by tag, project size and StandPos offsets, then
 * starts a crossfade from the previous picture, copied onto the er_ layers, to the new one on the
 * sr_ layers. Each frame, Update advances that fade or the fade-out begun by HideFGImage, cycles
 * face sprites for blinking while a picture is shown, runs any motion from MoveAction through
 * ActionActiv, and watches for fullscreen changes. Awake must read the project size before Start
 * and ShowFGImage use it, and Start must build the texture and sprite arrays before the first
 * ShowFGImage.
 */
using UnityEngine;
using System.IO;
using System.Text;
using UnityEngine.UI;

public class Sprite2DTestScript : MonoBehaviour {
	/// <summary>
	/// The sr_ Images and rc_ transforms hold the picture being shown; the er_ Images and ec_
	/// transforms hold a copy of the previous picture that ShowFGImage lays over it and Update
	/// fades out.
	/// </summary>
	[Header("■体と表情のスプライトレンダラー")]
	public UnityEngine.UI.Image sr_body;
	public UnityEngine.UI.Image sr_face;
	public RectTransform rc_body;
	public RectTransform rc_face;
	public UnityEngine.UI.Image er_body;
	public UnityEngine.UI.Image er_face;
	public RectTransform ec_body;
	public RectTransform ec_face;

	public bool WillHideSW = false;
	
	[Header("■目パチ数")]
	public int eye_num = 3;
	[Header("■目パチするかのスイッチ")]
	public bool eye_sw = true;
	
	[Header("■体のテクスチャと表情(目パチ)のテクスチャ")]
	public Texture2D[] t2d;
	[Header("■目パチのスプライト")]
	public Sprite[] e_sprite;

	/// <summary>
	/// Body placement computed by ShowFGImage and recomputed each frame by ActionActiv while a
	/// motion runs; the face position is derived from it.
	/// </summary>
	private Vector2 pos;
	/// <summary>
	/// Seconds since MoveAction plus its 0.01 start value; zero means no motion is running.
	/// </summary>
	private float actiontimer = 0f;
	private int actiontype = 0;
	/// <summary>
	/// Remaining fade time in seconds: 0.5 for a new or hidden picture, 0.25 when the same body
	/// name is shown again, 0 when idle, and -1 to force the fade to end on the next Update.
	/// </summary>
	private float feedtimer = 0;
	/// <summary>
	/// Motion offset added to the base position in ActionActiv.
	/// </summary>
	private Vector2 Act = new Vector2(0f,0f);

	//lstname
	private string Lstname = string.Empty;
	private bool charaequal = false;

	/// <summary>
	/// One static slot per position tag, assigned in Start; if several objects carry the same tag,
	/// the last one to run Start is kept.
	/// </summary>
	public static Sprite2DTestScript instanseC;
	public static Sprite2DTestScript instanseLL;
	public static Sprite2DTestScript instanseRR;
	public static Sprite2DTestScript instanseL;
	public static Sprite2DTestScript instanseR;

	/// <summary>
	/// Current index into e_sprite: 0 is the resting frame shown between blinks, 1 and 2 the blink
	/// frames.
	/// </summary>
	private int eye = 0;
	/// <summary>
	/// Starts at 0.5 s before the first blink, then Update sets it at each blink step.
	/// </summary>
	private float INTERVAL = 0.5f; //更新間隔(秒)
	private float oldTime = 0; //最後に処理を実行した時間
	[Header("■表情の座標")]
	public Vector2 face_pos = new Vector2(256f, 139f);
	private bool oldFscreen = false;
	/// <summary>
	/// True between ShowFGImage and HideFGImage; selects the show branch (blink and crossfade) or
	/// the fade-out branch in Update.
	/// </summary>
	private bool on_load = false;
	[HeaderAttribute("■ヘッダー名(ここなら日本語が使えるっ！)")]
	public int hugu;
	[Space(10)]
	public int aaa;	
	//メモリーリリース
	private int MemoryResetCount = 0;
    /// <summary>
    /// Half the extra width or height, in project units, that a fullscreen display has beyond the
    /// project aspect; set by SetScreen and ChackFullScreen.
    /// </summary>
    private float winaspx = 0;
    private float winaspy = 0;
	/// <summary>
	/// Material folder beside the data folder; this default is replaced from FileLoad.MaterialName
	/// in Awake.
	/// </summary>
	private string FileName = "GameMaterial";
	/// <summary>
	/// Project resolution and size mode read in Awake; mode 1 measures against 16:9 and mode 2
	/// against 4:3. PlayerPrefs.GetInt returns 0 for a missing key, which still replaces these
	/// defaults.
	/// </summary>
	private int prj_sizex = 1280;
	private int prj_sizey = 720;
    private int prj_size = 1;
    /// <summary>
    /// Ten StandPos offsets in x,y pairs: 0 and 1 for charaLL, 2 and 3 for charaL, 4 and 5 for
    /// charaC, 6 and 7 for charaR, 8 and 9 for charaRR.
    /// </summary>
    private int[] addpos = new int[10];
    private string[] adposexy;
	/// <summary>
	/// Reads a whole file into memory at once; the stream length is cast to int, so the file must
	/// fit in one array. Closing the BinaryReader also closes the FileStream under it.
	/// </summary>
	private byte[] LoadBytes(string path)
	{
		var stream = new FileStream(path, FileMode.Open, FileAccess.Read);
		var reader = new BinaryReader(stream);
		var bin = reader.ReadBytes((int)reader.BaseStream.Length);
		reader.Close();
		return bin;
    }
    /// <summary>
    /// Runs before Start, so the project size and material folder are known before Start and
    /// ShowFGImage need them.
    /// </summary>
    void Awake()
    {
    	FileName = FileLoad.MaterialName;
		prj_sizex = PlayerPrefs.GetInt("prj_sizex");
		prj_sizey = PlayerPrefs.GetInt("prj_sizey");
		prj_size = PlayerPrefs.GetInt("prj_size");
        SetScreen();
    }
    void SetScreen()
    {
        // Integer division: a height of 720 gives an orthographic size of 360, so the camera spans
        // 720 world units vertically, one per project pixel.
        Camera.main.orthographicSize = prj_sizey/2;
        oldFscreen = Screen.fullScreen;
        if(Screen.fullScreen)
        {
            if(prj_size == 1)
            {
		        // When the display is taller than 16:9, the project width is stretched to the
		        // screen width and winaspy gets half the leftover height: 1280x720 on 1280x1024
		        // gives 1280*1024/1280 = 1024 and (1024-720)/2 = 152. Otherwise winaspx gets half
		        // the leftover width, which is 0 on an exact 16:9 screen such as 1920x1080.
		        if ((Screen.currentResolution.height * 16) > (Screen.currentResolution.width * 9)) 
		        {
		            float newHeight = prj_sizex * Screen.currentResolution.height;
		            float setSize = newHeight / Screen.currentResolution.width;
		            winaspy = (setSize - prj_sizey) / 2;
		        } 
		        else 
		        {
		            float newWidth = prj_sizey * Screen.currentResolution.width;
		            float setSize = newWidth / Screen.currentResolution.height;
		            winaspx = (setSize - prj_sizex) / 2;
		        }
            }else if(prj_size == 2)
            {
		        // Same calculation, measured against a 4:3 ratio.
		        if ((Screen.currentResolution.height * 4) > (Screen.currentResolution.width * 3)) 
		        {
		            float newHeight = prj_sizex * Screen.currentResolution.height;
		            float setSize = newHeight / Screen.currentResolution.width;
		            winaspy = (setSize - prj_sizey) / 2;
		        } 
		        else 
		        {
		            float newWidth = prj_sizey * Screen.currentResolution.width;
		            float setSize = newWidth / Screen.currentResolution.height;
		            winaspx = (setSize - prj_sizex) / 2;
		        }
            	
            }
        }
    }
	// Use this for initialization
	void Start(){
    	// Mode 2 starts with no margins, discarding what SetScreen computed in Awake.
    	if(prj_size == 2)
    	{
			winaspx = 0;
			winaspy = 0;
    	}
        if (this.gameObject.tag == "charaC")
        {
            instanseC = this;
        }
        else if(this.gameObject.tag == "charaLL")
        {
            instanseLL =this;
        }
        else if(this.gameObject.tag == "charaRR")
        {
            instanseRR =this;
        }
        else if(this.gameObject.tag == "charaL")
        {
            instanseL =this;
        }
        else if(this.gameObject.tag == "charaR")
        {
            instanseR =this;
        }
		// Every texture slot starts as the same 1x1 transparent texture, so the width and height
		// checks in ShowFGImage have a texture to read before anything is loaded.
		t2d=new Texture2D[eye_num+1];
		e_sprite=new Sprite[eye_num];

		Texture2D none_t2d = new Texture2D(1, 1);
		none_t2d.SetPixel(0, 0, new Color(0.0f, 0.0f, 0.0f, 0.0f));
		none_t2d.Apply();
		for(int i=0; i<t2d.Length; i++)
		{
    		t2d[i] = none_t2d;
    	}
		for(int i=0; i<e_sprite.Length; i++)
		{
    		e_sprite[i] = new Sprite();
    	}
		//AddPosList Set
        for(int i=0; i<addpos.Length; i++)
        {
        	addpos[i] = 0;
        }
        ReadAddPos();

		//display off
		sr_face.gameObject.SetActive(false);
		sr_body.gameObject.SetActive(false);
	}
    /// <summary>
    /// Fills addpos from the StandPos file, one value per non-empty line in order, up to ten lines.
    /// Each line is split on spaces and '=', and the second token is parsed: "x = -20" gives -20. A
    /// line with one token leaves its slot at 0 and a missing file leaves all at 0, but a
    /// non-integer value throws a FormatException that is not caught here.
    /// </summary>
    void ReadAddPos()
    {
        System.IO.FileInfo info =FileLoad.Filepathinfo("system","StandPos");
        try
        {
          using (StreamReader sr = new StreamReader(info.OpenRead(), System.Text.Encoding.UTF8))
          {
            char[] delimiter = { '\r', '\n' };
            adposexy = sr.ReadToEnd().Split(delimiter, System.StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < adposexy.Length && i < addpos.Length; i++)
                {
	                string[] items = adposexy[i].Split(new char[] {' ', '='}, System.StringSplitOptions.RemoveEmptyEntries);
	                if(items.Length > 1)addpos[i] = int.Parse(items[1]);
                }
          }
        }
        catch (FileNotFoundException)
        {
        }
    }

	//画像切り替え
	void Update () {
	    // Skipping, a mouse click or a background change in progress cuts a running fade short: -1
	    // drops below zero at the first decrement, so the end state is applied this frame.
	    if(CreateMessageWindowGUIScript.instanse.show_skip || Input.GetMouseButtonDown(0) || Sprite2DBGImageScript.chenge_bg_prosses != 0)
	    {
			if(feedtimer != 0)
			{
                feedtimer = -1;
			}
	    }
		if(on_load)
		{
			//再生中の時
			//経過時間を調べて、指定間隔を超えているかを調べます
			if (Time.realtimeSinceStartup - oldTime >= INTERVAL) {
				if(eye == 0)
				{
	    			eye = 1;
	    			oldTime = Time.realtimeSinceStartup;
	    			INTERVAL = 0.1f; //更新間隔(秒)
	            }else if(eye == 1)
				{
	    			eye = 2;
	    			oldTime = Time.realtimeSinceStartup;
	    			INTERVAL = 0.1f; //更新間隔(秒)
	            }else if(eye == 2)
				{
	    			eye = 0;
	    			oldTime = Time.realtimeSinceStartup;
	    			// Integer Random.Range excludes its upper bound, so rnd is 0 to 9: seven times
	    			// in ten the next rest lasts 1 to 2.5 s, otherwise only 0.1 s, giving a quick
	    			// second blink.
	    			int rnd = Random.Range (0, 10);
	    			if(rnd < 7)
	    			INTERVAL = Random.Range(1f, 2.5f); //更新間隔(秒)
	    			else
	    			INTERVAL = 0.1f; //更新間隔(秒)
	            }
				sr_face.sprite = e_sprite[eye];
	        }

			//feedtimer
			if(feedtimer != 0)
			{
				// On the first frame of a 0.5 s fade, a frame longer than 0.1 s (such as one spent
				// loading textures) is added back before it is subtracted, so that delay does not
				// consume the fade.
				if(feedtimer == 0.5 && 0.1 < Time.deltaTime)
				{
					feedtimer += Time.deltaTime;
				}
                feedtimer -= Time.deltaTime;
                if (feedtimer < 0)
                {
                    // End of the crossfade: the new picture is fully opaque and the old copy is
                    // hidden.
                    feedtimer = 0;
					sr_face.color = new Color(sr_face.color.r,sr_face.color.g,sr_face.color.b,1);
					sr_body.color = new Color(sr_body.color.r,sr_body.color.g,sr_body.color.b,1);
					sr_body.gameObject.SetActive (true);
					er_face.gameObject.SetActive(false);
					er_body.gameObject.SetActive (false);
                }else{
					// Same body name: feedtimer starts at 0.25 and is already below it here, so
					// tim is 0.5 * 2 = 1 and the new picture is opaque at once, while tim2 = 4 *
					// feedtimer fades the old copy out, for example 0.5 at feedtimer 0.125.
					if(charaequal)
					{
						//同じキャラクターを表示指示した時
							float tim = 0;
							if(feedtimer > .25f)
							{
								tim = 0.5f - ((feedtimer * 2.0f) - (0.5f));
							}
							else
							{
								tim = 0.5f;
							}
								tim *= 2;
							sr_face.color = new Color(sr_face.color.r,sr_face.color.g,sr_face.color.b,tim);
							sr_body.color = new Color(sr_body.color.r,sr_body.color.g,sr_body.color.b,tim);

							//立ち絵の表情
							float tim2 = 0;
							if(feedtimer < .25f)
							{
								tim2 = (feedtimer * 2.0f);
							}
							else
							{
								tim2 = 0.5f;
							}
								tim2 *= 2;
							er_face.color = new Color(er_face.color.r,er_face.color.g,er_face.color.b,tim2);
							er_body.color = new Color(er_body.color.r,er_body.color.g,er_body.color.b,tim2);
						}else{
							// New character, feedtimer from 0.5: the new alpha (0.5 - (1.66 t -
							// 0.33)) * 2 is 0 at t = 0.5, about 0.5 at 0.35 and about 1 at 0.2,
							// then held at 1. The old copy stays at 1 until t = 0.3 and then falls
							// as 3.32 t to 0, so both show together between 0.3 and 0.2.
							float tim = 0;
							if(feedtimer > .2f)
							{
								tim = 0.5f - ((feedtimer * 1.66f) - (0.33f));
							}
							else
							{
								tim = 0.5f;
							}
								tim *= 2;
							sr_face.color = new Color(sr_face.color.r,sr_face.color.g,sr_face.color.b,tim);
							sr_body.color = new Color(sr_body.color.r,sr_body.color.g,sr_body.color.b,tim);

							//立ち絵の表情
							float tim2 = 0;
							if(feedtimer < .3f)
							{
								tim2 = (feedtimer * 1.66f);
							}
							else
							{
								tim2 = 0.5f;
							}
								tim2 *= 2;
							er_face.color = new Color(er_face.color.r,er_face.color.g,er_face.color.b,tim2);
							er_body.color = new Color(er_body.color.r,er_body.color.g,er_body.color.b,tim2);
					}
                }

				//end feedtimer
			}
		}else{
//--Hide Start
		if(feedtimer!=0)
		{
            // Fade-out after HideFGImage: alpha is 2 * feedtimer, from 1 at 0.5 s down to 0, and
            // then all four layers are deactivated; only the sr_ layers are faded.
            feedtimer -= Time.deltaTime;
            if (feedtimer < 0)
            {
                feedtimer = 0;
				//渡された画像のデータをゲームオブジェクトに指定して表示
				sr_face.gameObject.SetActive (false);
				sr_body.gameObject.SetActive (false);
				er_face.gameObject.SetActive(false);
				er_body.gameObject.SetActive (false);
			}else{
				sr_face.color = new Color(sr_face.color.r,sr_face.color.g,sr_face.color.b,feedtimer*2f);
				sr_body.color =new Color(sr_body.color.r,sr_body.color.g,sr_body.color.b,feedtimer*2f);
			}
		}
//--Hide End
		}


//--acti Start
		if(actiontimer != 0)ActionActiv();
//--acti End
        ChackFullScreen();
	}
    void ChackFullScreen()
    {
        // Acts only when the fullscreen flag differs from the last one seen, so the margins are
        // computed once per switch.
        if(oldFscreen != Screen.fullScreen)
        {
            oldFscreen = Screen.fullScreen;
            if(Screen.fullScreen )
            {
            
                if(prj_size == 1)
                {
			        if ((Screen.currentResolution.height * 16) > (Screen.currentResolution.width * 9)) 
			        {
			            float newHeight = prj_sizex * Screen.currentResolution.height;
			            float setSize = newHeight / Screen.currentResolution.width;
			            winaspy = (setSize - prj_sizey) / 2;
			        } 
			        else 
			        {
			            float newWidth = prj_sizey * Screen.currentResolution.width;
			            float setSize = newWidth / Screen.currentResolution.height;
			            winaspx = (setSize - prj_sizex) / 2;
			        }
                }else if(prj_size == 2)
                {
			        if ((Screen.currentResolution.height * 4) > (Screen.currentResolution.width * 3)) 
			        {
			            float newHeight = prj_sizex * Screen.currentResolution.height;
			            float setSize = newHeight / Screen.currentResolution.width;
			            winaspy = (setSize - prj_sizey) / 2;
			        } 
			        else 
			        {
			            float newWidth = prj_sizey * Screen.currentResolution.width;
			            float setSize = newWidth / Screen.currentResolution.height;
			            winaspx = (setSize - prj_sizex) / 2;
			        }
                	
                }
                // A fullscreen resolution equal to the project size needs no margin on that axis.
                if(prj_sizex == Screen.width)winaspx = 0;
                if(prj_sizey == Screen.height)winaspy = 0;
            }else{
                // Leaving fullscreen forces the window back to the project resolution and clears
                // both margins.
                Screen.SetResolution(prj_sizex ,prj_sizey, false);
            	winaspx = 0f;
            	winaspy = 0f;
            }
        }
    }

	/// <summary>
	/// Shows the body named fileName with face number faceNum, restarting blinking, cancelling any
	/// motion and starting a 0.5 s fade, or 0.25 s when the body name matches the previous call.
	/// </summary>
	public void ShowFGImage(string fileName, string faceNum){//faceNum:表情番号
		//ゲームオブジェクト
		on_load = true;
		eye_sw = true;
		WillHideSW = false;
		
		actiontimer = 0;
		actiontype = 0;
		feedtimer = 0.5f;
        // The current body texture and resting face sprite, at the previous pos, are copied onto
        // the er_ layers here, which must happen before t2d, e_sprite and pos are overwritten
        // below.
        if (sr_body.gameObject.activeSelf)
        {
				er_face.gameObject.SetActive(true);
				er_body.gameObject.SetActive (true);
				//渡された画像のデータをゲームオブジェクトに指定して表示
				er_face.sprite = e_sprite[0];
				if(t2d[0].width == 0 || t2d[0].height == 0)
				{
					Texture2D none_t2d = new Texture2D(1, 1);
					none_t2d.SetPixel(0, 0, new Color(0.0f, 0.0f, 0.0f, 0.0f));
					none_t2d.Apply();
					t2d[0] = none_t2d;
				}
				er_body.sprite = Sprite.Create(t2d[0],new Rect(0,0,t2d[0].width,t2d[0].height),new Vector2 (0.0f,1.0f),1);
				ec_body.sizeDelta = new Vector2 (t2d[0].width,t2d[0].height);
				ec_face.sizeDelta = new Vector2 (t2d[1].width,t2d[1].height);
				ec_body.transform.localPosition = new Vector3(pos.x,pos.y,0);
				ec_face.transform.localPosition = new Vector3((-t2d[0].width+t2d[1].width+face_pos.x)+pos.x,-face_pos.y+pos.y,0);
		}
		//本番
		sr_face.gameObject.SetActive(true);
		sr_body.gameObject.SetActive (true);
		charaequal = false;
		// Only the body name is compared, so a new face of the same character takes the short
		// fade.
		if(Lstname==fileName){charaequal=true;feedtimer =.25f;}
		Lstname = fileName;
		//パターンで２９の背景をあるかないか調べて処理
			string flName = string.Empty;
			string numName = string.Empty;
			// For "hero" and face "2", if "hero_a_2" exists the body is hero_a_2 and faces come
			// from folder hero_a_2_2; otherwise the body is hero and faces come from hero_2.
			if(FileLoad.SarchPic("fgimage",fileName+"_a_"+faceNum))
			{
				flName = fileName+"_a_"+faceNum;
				numName = flName+"_"+faceNum;
			}else{
				flName = fileName+string.Empty;
				numName = flName+"_"+faceNum;
			}
			face_pos = new Vector2(0,0);
			string[] items;
		        string Aspathname = string.Empty;
				// The offset file sits in the face folder under the material folder next to the
				// data folder; 0.asd is tried before 0.txt, and its first two non-empty lines are
				// the face x and y inside the body.
				Aspathname = Application.dataPath+"/../"+FileName+@"/fgimage/"+numName+"/0.asd";
				if(!File.Exists(Aspathname))
				{
					Aspathname = Application.dataPath+"/../"+FileName+@"/fgimage/"+numName+"/0.txt";
				}
		        if (File.Exists(Aspathname))
		        {
			        System.IO.FileInfo info = new System.IO.FileInfo(Aspathname);
			        try
			        {
			          using (StreamReader sr = new StreamReader(info.OpenRead(), System.Text.Encoding.UTF8))
			          {
			            char[] delimiterChars = { '\r', '\n' };
			            items = sr.ReadToEnd().Split(delimiterChars, System.StringSplitOptions.RemoveEmptyEntries);
			            // Fewer than two lines or non-integer values throw exceptions other than
			            // FileNotFoundException, which this catch does not handle.
			            face_pos = new Vector2(int.Parse(items[0]),int.Parse(items[1]));
			          }
			        }
			        catch (FileNotFoundException)
			        {
          				Debug.Log("asdファイルが見つかりません。");
						eye_sw=false; //このままだと目パチ無限参照なので。
			        }
			}else{
				eye_sw=false; //このままだと目パチ無限参照なので。
			}
			t2d[0] = FileLoad.LoadTexture2D("fgimage",flName);
				if(eye_sw)
				{
					t2d[1]=FileLoad.LoadTexture2D("fgimage",numName+"/1");
					t2d[2]=FileLoad.LoadTexture2D("fgimage",numName+"/2");
					t2d[3]=FileLoad.LoadTexture2D("fgimage",numName+"/3");
					// A second or third frame no wider than 1 pixel is replaced by frame 1, so
					// blinking then shows the same face.
					if(t2d[2].width <= 1)t2d[2]=t2d[1];
					if(t2d[3].width <= 1)t2d[3]=t2d[1];
				}else{
					// Without an offset file no faces are loaded; all three face slots share one
					// transparent pixel and face_pos stays (0,0).
					Texture2D none_t2d = new Texture2D(1, 1);
					none_t2d.SetPixel(0, 0, new Color(0.0f, 0.0f, 0.0f, 0.0f));
					none_t2d.Apply();
					t2d[1] = none_t2d;
					t2d[2] = none_t2d;
					t2d[3] = none_t2d;
				}
			//ポジション指定
				if(prj_size == 1)
				{
					pos.y = 360-(720-t2d[0].height);
					if (this.gameObject.tag == "charaC")
					{
						pos.x = (t2d[0].width/2)+addpos[4];
						pos.y += addpos[5];
					}
					else if(this.gameObject.tag == "charaLL")
					{
						pos.x = (t2d[0].width/2)-500+addpos[0];
						pos.y += addpos[1];
					}
					else if(this.gameObject.tag == "charaRR")
					{
						pos.x = (t2d[0].width/2)+500+addpos[8];
						pos.y += addpos[9];
					}
					else if(this.gameObject.tag == "charaR")
					{
						pos.x = (t2d[0].width/2)+280+addpos[6];
						pos.y += addpos[7];
					}
					else if(this.gameObject.tag == "charaL")
					{
						pos.x = (t2d[0].width/2)-280+addpos[2];
						pos.y += addpos[3];
					}else if(this.gameObject.tag == "chara4R")
					{
						pos.x = (t2d[0].width/2)+200;
					}else if(this.gameObject.tag == "chara4L")
					{
						pos.x = (t2d[0].width/2)-200;
					}
				}else if(prj_size == 2)
				{
					pos.y = 300;
					if (this.gameObject.tag == "charaC")
					{
						pos.x = (t2d[0].width/2)+addpos[4];
						pos.y += addpos[5];
					}
					else if(this.gameObject.tag == "charaLL")
					{
						pos.x = (t2d[0].width/2)-400+addpos[0];
						pos.y += addpos[1];
					}
					else if(this.gameObject.tag == "charaRR")
					{
						pos.x = (t2d[0].width/2)+400+addpos[8];
						pos.y += addpos[9];
					}
					else if(this.gameObject.tag == "charaR")
					{
						pos.x = (t2d[0].width/2)+250+addpos[6];
						pos.y += addpos[7];
					}
					else if(this.gameObject.tag == "charaL")
					{
						pos.x = (t2d[0].width/2)-250+addpos[2];
						pos.y += addpos[3];
					}else if(this.gameObject.tag == "chara4R")
					{
						pos.x = (t2d[0].width/2)+200;
					}else if(this.gameObject.tag == "chara4L")
					{
						pos.x = (t2d[0].width/2)-200;
					}
				}
			
			// Zero-sized body or first-face textures are swapped for a 1x1 transparent one only
			// after positioning, so pos still reflects the loaded size.
			if(t2d[0].width == 0 || t2d[0].height == 0)
			{
				Texture2D none_t2d = new Texture2D(1, 1);
				none_t2d.SetPixel(0, 0, new Color(0.0f, 0.0f, 0.0f, 0.0f));
				none_t2d.Apply();
				t2d[0] = none_t2d;
			}
			if(t2d[1].width == 0 || t2d[1].height == 0)
			{
				Texture2D none_t2d = new Texture2D(1, 1);
				none_t2d.SetPixel(0, 0, new Color(0.0f, 0.0f, 0.0f, 0.0f));
				none_t2d.Apply();
				t2d[1] = none_t2d;
			}

			// Sprites use a top-left pivot (0,1) and 1 pixel per unit, so sizes and offsets below
			// are in pixels.
			sr_body.sprite = Sprite.Create(t2d[0],new Rect(0,0,t2d[0].width,t2d[0].height),new Vector2 (0.0f,1.0f),1);
			for(int i=0; i<e_sprite.Length; i++)
			{
    			e_sprite[i] = Sprite.Create(t2d[1+i],new Rect(0,0,t2d[1+i].width,t2d[1+i].height),new Vector2 (0.0f,1.0f),1);
    		}
			sr_face.sprite = e_sprite[0];
			rc_body.sizeDelta = new Vector2 (t2d[0].width,t2d[0].height);
			rc_face.sizeDelta = new Vector2 (t2d[1].width,t2d[1].height);
			rc_body.transform.localPosition = new Vector3(pos.x,pos.y,0);
			// Face position from the body: x = pos.x - bodyWidth + faceWidth + face_pos.x, y =
			// pos.y - face_pos.y; body 600 wide, face 200 wide, face_pos (150,100) and pos
			// (20,540) give (-230, 440).
			rc_face.transform.localPosition = new Vector3((-t2d[0].width+t2d[1].width+face_pos.x)+pos.x,-face_pos.y+pos.y,0);
			
			//実行中フェード用指定なので0から開始
			sr_face.color = new Color(sr_face.color.r,sr_face.color.g,sr_face.color.b,0);
			sr_body.color =new Color(sr_body.color.r,sr_body.color.g,sr_body.color.b,0);
			// The er_ copy starts opaque so the old picture covers the swap until Update fades it
			// out.
			er_face.color = new Color(er_face.color.r,er_face.color.g,er_face.color.b,1);
			er_body.color =new Color(er_body.color.r,er_body.color.g,er_body.color.b,1);
			
			//テクスチャをロードしたので状況により解放
			MemoryResetCount += 1;
			if(MemoryResetCount > 5)
			{
				MemoryResetCount = 0;
				Resources.UnloadUnusedAssets();
			}
			//スキップ避わけ
			if(CreateMessageWindowGUIScript.instanse.show_skip)
			{
                feedtimer = 0;
				sr_face.color = new Color(sr_face.color.r,sr_face.color.g,sr_face.color.b,1);
				sr_body.color =new Color(sr_body.color.r,sr_body.color.g,sr_body.color.b,1);
				sr_body.gameObject.SetActive (true);
				er_face.gameObject.SetActive(false);
				er_body.gameObject.SetActive (false);
			}
		}
	/// <summary>
	/// Clearing on_load stops blinking and switches Update to the fade-out branch; clearing Lstname
	/// makes the next ShowFGImage use the full 0.5 s fade even for the same character.
	/// </summary>
	public void HideFGImage(){
            on_load = false;
            feedtimer = 0.5f;
            Lstname = string.Empty;
			// While skipping, all layers are hidden at once instead of fading.
			if(CreateMessageWindowGUIScript.instanse.show_skip)
            {
                feedtimer = 0;
				sr_face.gameObject.SetActive (false);
				sr_body.gameObject.SetActive (false);
				er_face.gameObject.SetActive(false);
				er_body.gameObject.SetActive (false);
            }
	}
    /// <summary>
    /// Starts a motion by name, accepting a short code or a Japanese name for each type. Setting
    /// feedtimer to -1 makes the next Update finish any fade, or reapply the end state of the
    /// current branch if none was running; actiontimer starts at 0.01 because 0 means idle.
    /// </summary>
    public void MoveAction(string type)
    {
				feedtimer = -1;
		actiontimer = 0.01f;
        Act.x = 0;
        Act.y = 0;
        Debug.Log("type="+type);
		if(type == "mj")
		{	
			actiontype=1;		
		}else if(type == "ジャンプ"){
			actiontype=1;	
		}else if(type == "はねる"){
			actiontype=1;	
		}else if(type == "mjj")
		{
			actiontype=2;		
		}else if(type == "ジャンプ2"){
			actiontype=2;		
		}else if(type == "mgt")
		{
			actiontype=3;		
		}else if(type == "ぐったり")
		{
			actiontype=3;		
		}else if(type == "mt")
		{
			actiontype=4;		
		}else if(type == "ツッコミ")
		{
			actiontype=4;		
		}else if(type == "mgb")
		{
			actiontype=5;		
		}else if(type == "動揺")
		{
			actiontype=5;		
		}else if(type == "mre")
		{
			actiontype=6;		
		}else if(type == "上礼")
		{
			actiontype=6;		
		}else if(type == "myu")
		{
			actiontype=7;		
		}else if(type == "ゆらゆら")
		{
			actiontype=7;		
		}else if(type == "myuyu")
		{
			actiontype=8;		
		}else if(type == "ゆらゆらゆっくり")
		{
			actiontype=8;		
		}else if(type == "m_aaaa")
		{
			actiontype=9;		
		}else if(type == "aaaaaaa")
		{
			actiontype=9;		
		}else if(type == "mhu")
		{
			actiontype=10;		
		}else if(type == "ふわふわ")
		{
			actiontype=10;		
		}else if(type == "mpr")
		{
			actiontype=11;		
		}else if(type == "ぷるぷる")
		{
			actiontype=11;		
		}else if(type == "mprx")
		{
			actiontype=12;		
		}else if(type == "ぷるぷるたて")
		{
			actiontype=12;		
		}else if(type == "msre")
		{
			actiontype=14;		
		}else if(type == "下礼")
		{
			actiontype=14;		
		}else if(type == "礼")
		{
			actiontype=14;		
		}else if(type == "mkoke")
		{
			actiontype=15;		
		}else if(type == "こける")
		{
			actiontype=15;		
		}else
		{
			actiontype=0;
		}
	}
    /// <summary>
    /// Each branch maps elapsed time to an offset with linear pieces and, past its last piece,
    /// clears timer, type and offset. Type 1 moves Act.y from 0 to -30 by 0.1 s and back to 0 by
    /// 0.2 s; type 3 sways Act.x to -6 at 0.4 s, +6 at 0.8 s and 0 at 1.2 s.
    /// </summary>
    void ActionActiv()
    {
		if(actiontimer != 0)
		{
			actiontimer += Time.deltaTime;
		}
		if(actiontype == 1)
		{
			if(actiontimer < 0.1)
			{
				Act.y = -(300f * actiontimer);
			}else if(actiontimer < 0.2)
			{
				Act.y = -60+(300f * actiontimer);
			}else{
				actiontimer = 0;
				actiontype = 0;
				Act.y = 0;
			}
		}
		else if(actiontype == 2)
		{
			if(actiontimer < 0.1)
			{
				Act.y = -(300f * actiontimer);
			}else if(actiontimer < 0.2)
			{
				Act.y = -30+(300f * actiontimer);
			}else if(actiontimer < 0.3)
			{
				Act.y = 60-(300f * actiontimer);
			}else if(actiontimer < 0.4)
			{
				Act.y = -90+(300f * actiontimer);
			}else{
				actiontimer = 0;
				actiontype = 0;
				Act.y = 0;
			}
		}
		else if(actiontype == 3)
		{
			if(actiontimer < 0.4)
			{
				Act.x = -(15f * actiontimer);
			}else if(actiontimer < 0.8)
			{
				Act.x = -18+(30f * actiontimer);
			}else if(actiontimer < 1.2)
			{
				Act.x = 18-(15f * actiontimer) ;
			}else{
				actiontimer = 0;
				actiontype = 0;
				Act.x = 0;
			}
		}
		else if(actiontype == 4)
		{
			if(actiontimer < 0.1)
			{
				Act.y = -(200f * actiontimer);
			}else if(actiontimer < 0.2)
			{
				Act.y = -20+(200f * actiontimer);
			}else{
				actiontimer = 0;
				actiontype = 0;
				Act.y = 0;
			}
		}
		else if(actiontype == 5)
		{
			if(actiontimer < 0.05)
			{
				Act.x = -(300f * actiontimer);
			}else if(actiontimer < 0.15)
			{
				Act.x = -15+(300f * actiontimer);
			}else if(actiontimer < 0.2)
			{
				Act.x = 45-(300f * actiontimer);
			}else{
				actiontimer = 0;
				actiontype = 0;
				Act.x = 0;
			}
		}
		else if(actiontype == 6)
		{
			if(actiontimer < 0.4)
			{
				Act.y = (25f * actiontimer);
			}else if(actiontimer < 0.8)
			{
				Act.y = 20-(25f * actiontimer);
			}else{
				actiontimer = 0;
				actiontype = 0;
				Act.y = 0;
			}
		}
		else if(actiontype == 7)
		{
			if(actiontimer < 0.2)
			{
				Act.x = -(75f * actiontimer);
			}else if(actiontimer < 0.6)
			{
				Act.x = -30+(75f * actiontimer);
			}else if(actiontimer < 0.8)
			{
				Act.x = 60-(75f * actiontimer);
			}else{
				actiontimer = 0;
				actiontype = 0;
				Act.x = 0;
			}
		}
		else if(actiontype == 8)
		{
			if(actiontimer < 0.3)
			{
				Act.x = -(150f * actiontimer/3);
			}else if(actiontimer < 0.9)
			{
				Act.x = -30+(150f * actiontimer/3);
			}else if(actiontimer < 1.2)
			{
				Act.x = 60-(150f * actiontimer/3) ;
			}else{
				actiontimer = 0;
				actiontype = 0;
				Act.x = 0;
			}
		}
		else if(actiontype == 9)
		{
			if(actiontimer < 0.8)
			{
				Act.y = (125f * actiontimer);
			}else if(actiontimer < 1.6)
			{
				Act.y = 200-(125f * actiontimer);
			}else if(actiontimer < 2.4)
			{
				Act.y = 400+(125f * actiontimer);
			}else{
				actiontimer = 0;
				actiontype = 0;
				Act.y = 0;
			}
		}
		else if(actiontype == 10)
		{
			Debug.Log("Ay="+Act.y);  
			if(actiontimer < 0.4)
			{
				Act.y = -(25f * actiontimer);
			}else if(actiontimer < 0.8)
			{
				Act.y = -20+(25f * actiontimer);
			}else if(actiontimer < 1.2)
			{
				Act.y = -(25f * actiontimer);
			}else if(actiontimer < 1.6)
			{
				Act.y = -20+(25f * actiontimer);
			}else if(actiontimer < 2.0)
			{
				Act.y = -(25f * actiontimer);
			}else if(actiontimer < 2.4)
			{
				Act.y = -20+(25f * actiontimer);
			}else if(actiontimer < 2.8)
			{
				Act.y = -(25f * actiontimer);
			}else if(actiontimer < 3.2)
			{
				Act.y = -20+(25f * actiontimer);
			}else if(actiontimer < 3.6)
			{
				Act.y = -(25f * actiontimer);
			}else if(actiontimer < 4.0)
			{
				Act.y = -20+(25f * actiontimer);
			}else{
				actiontimer = 0;
				actiontype = 0;
				Act.y = 0;
			}
		}
		else if(actiontype == 11)
		{
			if(actiontimer < 0.02)
			{
				Act.x = -(750f * actiontimer);
			}else if(actiontimer < 0.04)
			{
				Act.x = -30+(750f * actiontimer);
			}else if(actiontimer < 0.06)
			{
				Act.x = 60-(750f * actiontimer);
			}else if(actiontimer < 0.08)
			{
				Act.x = -90+(750f * actiontimer);
			}else{
				actiontimer = 0;
				actiontype = 0;
				Act.x = 0;
			}
		}
		else if(actiontype == 12)
		{
			//ぷるぷるたて 
		}
		else if(actiontype == 13)
		{
			Debug.Log("Ax="+Act.x); 
			Debug.Log("Ay="+Act.y); 
		}
		else if(actiontype == 14)
		{
			if(actiontimer < 0.4)
			{
				Act.y = -(25f * actiontimer);
			}else if(actiontimer < 0.8)
			{
				Act.y = -20+(25f * actiontimer);
			}else{
				actiontimer = 0;
				actiontype = 0;
				Act.y = 0;
			}
		}
		else if(actiontype == 15)
		{
	        //こける
			if(actiontimer < 0.1)
			{
				Act.y = -(300 * actiontimer);
			}else if(actiontimer < 0.2)
			{
				Act.y = -60+(300 * actiontimer);
			}else{
				actiontimer = 0;
				actiontype = 0;
				Act.y = 0;
			}
		}
			// The base position is rebuilt from scratch each frame as in ShowFGImage, so the
			// motion offset never accumulates; in mode 2 the y set here is replaced by 300.
			pos.y = 360-(720-t2d[0].height);
			if(prj_size == 1)
			{
				if (this.gameObject.tag == "charaC")
				{
					pos.x = (t2d[0].width/2)+addpos[4];
					pos.y += addpos[5];
				}
				else if(this.gameObject.tag == "charaLL")
				{
					pos.x = (t2d[0].width/2)-500+addpos[0];
					pos.y += addpos[1];
				}
				else if(this.gameObject.tag == "charaRR")
				{
					pos.x = (t2d[0].width/2)+500+addpos[8];
					pos.y += addpos[9];
				}
				else if(this.gameObject.tag == "charaR")
				{
					pos.x = (t2d[0].width/2)+280+addpos[6];
					pos.y += addpos[7];
				}
				else if(this.gameObject.tag == "charaL")
				{
					pos.x = (t2d[0].width/2)-280+addpos[2];
					pos.y += addpos[3];
				}else if(this.gameObject.tag == "chara4R")
				{
					pos.x = (t2d[0].width/2)+200;
				}else if(this.gameObject.tag == "chara4L")
				{
					pos.x = (t2d[0].width/2)-200;
				}
			}else if(prj_size == 2)
			{
				pos.y = 300;
				if (this.gameObject.tag == "charaC")
				{
					pos.x = (t2d[0].width/2)+addpos[4];
					pos.y += addpos[5];
				}
				else if(this.gameObject.tag == "charaLL")
				{
					pos.x = (t2d[0].width/2)-400+addpos[0];
					pos.y += addpos[1];
				}
				else if(this.gameObject.tag == "charaRR")
				{
					pos.x = (t2d[0].width/2)+400+addpos[8];
					pos.y += addpos[9];
				}
				else if(this.gameObject.tag == "charaR")
				{
					pos.x = (t2d[0].width/2)+250+addpos[6];
					pos.y += addpos[7];
				}
				else if(this.gameObject.tag == "charaL")
				{
					pos.x = (t2d[0].width/2)-250+addpos[2];
					pos.y += addpos[3];
				}else if(this.gameObject.tag == "chara4R")
				{
					pos.x = (t2d[0].width/2)+200;
				}else if(this.gameObject.tag == "chara4L")
				{
					pos.x = (t2d[0].width/2)-200;
				}
			}
			
			// Only the sr_ layers move; the er_ copy stays where ShowFGImage placed it.
			pos.x += Act.x;
			pos.y += Act.y;
			rc_body.transform.localPosition = new Vector3(pos.x,pos.y,0);
			rc_face.transform.localPosition = new Vector3((-t2d[0].width+t2d[1].width+face_pos.x)+pos.x,-face_pos.y+pos.y,0);
    }

    void OnGUI()
    {
           GUI.depth = 3;//(Textureが1なので2以下はTextureの背面に描画されてしまう)
    }
}
