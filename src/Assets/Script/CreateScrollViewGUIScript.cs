/*
 * Shows a scrollable backlog of past messages with IMGUI. The log is toggled by H, right-click,
 * the mouse wheel, Shift+Up or CallScroll, and the message window is hidden while the log is open.
 * Awake and ChackFullScreen work out letterbox offsets (winaspx, winaspy) for fullscreen from the
 * project size stored in PlayerPrefs. Start reads the system/gamewindow settings to get texture
 * names and text colours, then loads the textures into t2d. OnGUI draws one frame per
 * LoadScenarioScript log entry; voiced entries get buttons that replay their voice through
 * CreateVoiceScript. HoverChack reads the button tooltip, which holds the entry index, and plays a
 * hover sound when the hovered entry changes.
 */
using UnityEngine;

public class CreateScrollViewGUIScript : MonoBehaviour
{
	public static CreateScrollViewGUIScript instanse = null;

	//スクリーンビューの座標
	public Vector2 scrollViewVector = new Vector2(0, 100);
	
	//スクロールの続きなのか判定する。
	public static bool show_flag;
	/// <summary>
	/// This is set on each toggle. Arrow-key scrolling is ignored until Up is released, so the
	/// Shift+Up that opens the log does not also scroll it.
	/// </summary>
	private bool firstupkey;

	
	//GUISkinクラス
	public GUISkin skin;
	public Font mplusfont;
	private GUIStyle logstyle = new GUIStyle ();
	private GUIStyle loggstyle = new GUIStyle ();
	private float scroll;
	/// <summary>
	/// nowflg and didflg are indexed by log entry. HoverChack covers only indices 0–109. nowflg
	/// picks the "speaker on" image in OnGUI, and didflg keeps the last state so the hover sound
	/// plays only when the state changes.
	/// </summary>
	private int[] nowflg = new int[110];
	private int[] didflg = new int[110];
	private float timecount;
	/// <summary>
	/// This is the vertical pixels per entry. The scroll content is margin × entry count tall; for
	/// example, 10 entries give 1300.
	/// </summary>
	int margin = 130;
	private bool changechack;

	//バックログ文字色
	private Color FontColorb = new Color(0f,0f,0f,0f);
	private Color FontColorv = new Color(0f,0f,0f,0f);

	private int prj_sizex = 800;
	private int prj_sizey = 600;
	/// <summary>
	/// A value of 1 uses the 16:9 letterbox test and 2 uses the 4:3 test; any other value leaves
	/// the offsets at 0.
	/// </summary>
	private int prj_size = 1;

	bool oldFscreen;
	private string backlog_bg;
	private string backlog_min;
	private string Sys_speaker;
	private string Sys_speaker_on;
	
	private string[] system;

	/// <summary>
	/// The slots hold 0 background, 1 entry frame, 2 up arrow, 3 down arrow, 4 speaker, 5 speaker
	/// highlighted and 6 scroll bar; slots 7–9 stay empty textures.
	/// </summary>
	private Texture2D[] t2d;

	private int size =10;

	GUIStyleState[] styleState;

	float winaspx = 0;
	float winaspy = 0;

	
	/// <summary>
	/// This reads the whole file into memory in one call, with the stream length cast to int.
	/// </summary>
	private	byte[] LoadBytes (string path)
	{
		System.IO.FileStream Fs = new System.IO.FileStream (path, System.IO.FileMode.Open, System.IO.FileAccess.Read);
		System.IO.BinaryReader BinaryReader = new System.IO.BinaryReader (Fs);	
		byte[] result = BinaryReader.ReadBytes ((int)BinaryReader.BaseStream.Length);
		BinaryReader.Close ();
		
		return result;
	}

	void Awake(){
		// PlayerPrefs.GetInt returns 0 for a missing key, which replaces the field defaults.
		prj_sizex = PlayerPrefs.GetInt("prj_sizex");
		prj_sizey = PlayerPrefs.GetInt("prj_sizey");
		prj_size = PlayerPrefs.GetInt("prj_size");
		oldFscreen=Screen.fullScreen;
		if(Screen.fullScreen){
			
			if(prj_size==1){
				
				// This branch handles a screen taller than 16:9 by adding top and bottom bars. For
				// example, a 1920×1200 screen gives 19200 > 17280; with an 800×450 project, tay =
				// 800×1200/1920 = 500, so winaspy = 25. A wider screen such as 2560×1080 goes to
				// the else branch and gets side bars: 450×2560/1080 ≈ 1066.7, so winaspx ≈ 133.3.
				if(Screen.currentResolution.height * 16 > Screen.currentResolution.width * 9){
					float tax = prj_sizex * Screen.currentResolution.height ;
					float tay = tax / Screen.currentResolution.width;
					winaspy = (tay - prj_sizey)/2;
					
				}else{
					
					float asx = prj_sizey * Screen.currentResolution.width;
					float asy = asx / Screen.currentResolution.height ;
					winaspx = (asy - prj_sizex)/2;
				}
				
			}else if(prj_size==2){
				// These are the same calculations, tested against a 4:3 shape.
				if(Screen.currentResolution.height * 4 > Screen.currentResolution.width * 3){
					float tax = prj_sizex * Screen.currentResolution.height ;
					float tay = tax / Screen.currentResolution.width;
					winaspy = (tay - prj_sizey)/2;
				}else{
					float asx = prj_sizey * Screen.currentResolution.width;
					float asy = asx / Screen.currentResolution.height ;
					winaspx = (asy - prj_sizex)/2;
					
					
				}
			}
		}
	}
		
	void Start () {
		instanse = this;
		
		// systemRead must run before the textures load, because it supplies backlog_bg,
		// backlog_min and the speaker names.
		systemRead ();
		
		//通常表示時は表示しない。
		show_flag = false;

		t2d = new Texture2D[size];
		styleState = new GUIStyleState[size];
		for(int i=0;i<size;i++){
			t2d[i] = new Texture2D(0,0);
			styleState[i] = new GUIStyleState();
		}
		t2d[0] = FileLoad.LoadTexture2D("sysimage",backlog_bg);
		t2d[1] = FileLoad.LoadTexture2D("sysimage",backlog_min);
		t2d[2] = FileLoad.LoadTexture2D("sysimage","sb_up");
		t2d[3] = FileLoad.LoadTexture2D("sysimage","sb_down");
		t2d[4] = FileLoad.LoadTexture2D("sysimage",Sys_speaker);
		t2d[5] = FileLoad.LoadTexture2D("sysimage",Sys_speaker_on);
		t2d[6] = FileLoad.LoadTexture2D("sysimage","sb_bar");


		logstyle = new GUIStyle ();
		logstyle.fontSize = 20;
		logstyle.richText = true;
		logstyle.font = mplusfont;
		logstyle.wordWrap = true;
		logstyle.alignment = TextAnchor.UpperLeft;
		
		// A colour read from the settings has alpha 1, which is how a set colour is told apart
		// from the unset default.
		if(FontColorb.a!=0){
			logstyle.normal.textColor = FontColorb;
		}else{
			logstyle.normal.textColor = Color.white;
		}
		loggstyle = new GUIStyle ();
		loggstyle.fontSize = 20;
		loggstyle.richText = true;
		loggstyle.font = mplusfont;
		loggstyle.wordWrap = true;
		loggstyle.alignment = TextAnchor.UpperLeft;
		
		if(FontColorv.a!=0){
			loggstyle.normal.textColor = FontColorv;
			Debug.Log("GetColor fontc");
		}else{
			loggstyle.normal.textColor = Color.yellow;
			Debug.Log("GetColor fontd");
		}
	}

	//メッセージウィンドウからの読みだし
	public void CallScroll(){
		// The message window takes the state the log had before the flip, so it is hidden when the
		// log opens and shown when it closes.
		CreateMessageWindowGUIScript.instanse.show_msg_window = show_flag;
		CreateMessageWindowGUIScript.instanse.ChengeActive(show_flag);
		show_flag = !show_flag;
		
		changechack = true;
		firstupkey=true;
	}

	
	void Update () {

		// The wheel value is negated, so wheel-up gives a negative value; that value opens the log
		// while it is hidden.
		scroll = Input.GetAxis("Mouse ScrollWheel");
		scroll = scroll * -1f;

		// While a dialog is open, the log cannot be toggled or scrolled, but ChackFullScreen still
		// runs.
		if(!CreateMessageWindowGUIScript.instanse.DialogSwitch){
			
		// Both branches clear changechack, so OnGUI's jump to the end applies only in the OnGUI
		// calls made before this Update.
		if(changechack){
			if(show_flag==true){
				changechack=false;
			}
			changechack=false;
		}
			
		//戻るキー
		if(Input.GetKeyDown(KeyCode.H)||
		   Input.GetMouseButtonUp(1) && show_flag==true||
		   scroll < 0f && show_flag==false ||
		   (Input.GetKey(KeyCode.LeftShift)||Input.GetKey(KeyCode.RightShift)) && 
			Input.GetKeyDown(KeyCode.UpArrow)){
			// Because && binds before ||, H and Shift+Up toggle at any time, right-button release
			// only closes the log, and wheel-up only opens it. None of these work while TutoWait
			// is set.
			if(!CreateMessageWindowGUIScript.instanse.TutoWait){
				CreateSeScript.instanse.LoadSE("sys_no");
				// While show_next_text is true, the message window's state is left unchanged.
				if(CreateMessageWindowGUIScript.instanse.show_next_text==false){
					CreateMessageWindowGUIScript.instanse.show_msg_window = show_flag;
					CreateMessageWindowGUIScript.instanse.ChengeActive(show_flag);
				}
				show_flag = !show_flag;
				changechack = true;
				firstupkey=true;
			}
		}
		
		if(firstupkey){
			if(!Input.GetKey(KeyCode.UpArrow)){
				firstupkey=false;
			}
		}else{
			//バックログ再生中の処理
			if(LoadScenarioScript.ShowLogLength() > 4){
	
					if (Input.GetKeyDown (KeyCode.UpArrow)) {
							//上キーを押したら
							if (scrollViewVector.y > 0) {
									scrollViewVector.y = scrollViewVector.y - 20;
							}
					} else if (Input.GetKeyDown (KeyCode.DownArrow)) {
							//下キーを押したら
							if (scrollViewVector.y < margin * LoadScenarioScript.ShowLogLength ()) {
									scrollViewVector.y = scrollViewVector.y + 20;
							}
					} else if (Input.GetKey (KeyCode.UpArrow)) {
							//上キーを押したら
							if (scrollViewVector.y > 0) {
									scrollViewVector.y = scrollViewVector.y - 20;
							}
					} else if (Input.GetKey (KeyCode.DownArrow) && scrollViewVector.y < margin * LoadScenarioScript.ShowLogLength ()) {
							//下キーを押したら
							scrollViewVector.y = scrollViewVector.y + 20;
					} 
			}
		}

		}
		ChackFullScreen();

	}

	void ChackFullScreen(){


		// This acts only on a change of state. Leaving fullscreen restores the project window size
		// and clears the offsets.
		if(oldFscreen!=Screen.fullScreen){
			oldFscreen=Screen.fullScreen;
			if(Screen.fullScreen){
				
				if(prj_size==1){
					
					if(Screen.currentResolution.height*16 > Screen.currentResolution.width*9){
						float tax= prj_sizex * Screen.currentResolution.height ;
						float tay= tax/ Screen.currentResolution.width;
						winaspy =  (tay-prj_sizey)/2;
						
					}else{
						
						float asx= prj_sizey * Screen.currentResolution.width;
						float asy= asx/ Screen.currentResolution.height ;
						winaspx = (asy-prj_sizex)/2;
					}
					
				}else if(prj_size==2){
					if(Screen.currentResolution.height*4 > Screen.currentResolution.width*3){
						float tax= prj_sizex * Screen.currentResolution.height ;
						float tay= tax/ Screen.currentResolution.width;
						winaspy = (tay-prj_sizey)/2;
					}else{
						float asx= prj_sizey * Screen.currentResolution.width;
						float asy= asx/ Screen.currentResolution.height ;
						winaspx = (asy-prj_sizex)/2;
						
						
					}
				}
			}else{
				Screen.SetResolution(prj_sizex, prj_sizey, false);
				winaspx =0;
				winaspy =0;
			}
		}
	}

	void OnGUI(){

	GUI.depth = 1;
		
	//通常表示時は表示しない。
	if(show_flag){
			GUI.DrawTexture(new Rect(winaspx, winaspy, t2d[0].width, t2d[0].height), t2d[0]);
			//ログが4以下なら必要なし。
		if(LoadScenarioScript.ShowLogLength() >4){
			// The scroll bar is drawn at a fixed height of 638, aligned to the right edge.
			GUI.DrawTexture(new Rect(prj_sizex - t2d[6].width + winaspx, 61 + winaspy, t2d[6].width, 638), t2d[6]);
		}	scrollViewVector = GUI.BeginScrollView (new Rect (winaspx,72 + winaspy,prj_sizex, prj_sizey - 80), scrollViewVector, new Rect (0,0, prj_sizex-100, margin*LoadScenarioScript.ShowLogLength()));
			
			
			// A toggle forces the scroll position to margin × count, the far end of the content.
			if(changechack){
			scrollViewVector.y = margin*LoadScenarioScript.ShowLogLength();
			}
			for (int i = 0; i < LoadScenarioScript.ShowLogLength(); i++) {
				// Entries flagged 1 are voiced. Both the frame button and the speaker button
				// replay ShowLogv(i) on left-button release, and the tooltip carries i for
				// HoverChack.
				if(LoadScenarioScript.ShowLogi(i)==1){
					if(nowflg[i]==0){
						if (GUI.Button (new Rect ((prj_sizex-t2d[1].width)/2, i*margin, t2d[1].width, t2d[1].height), new GUIContent (t2d[1],""+i), logstyle)){
							if(Input.GetMouseButtonUp(0)){
								CreateVoiceScript.instanse.LoadSound(LoadScenarioScript.ShowLogv(i));
							}
						}
						// The speaker sits 20 px left of the frame and is centred on it
						// vertically: (frame height − speaker height) / 2.
						if (GUI.Button (new Rect ((prj_sizex-t2d[1].width)/2-t2d[4].width - 20, i*margin + (t2d[1].height-t2d[4].height)/2, t2d[4].width, t2d[4].height), new GUIContent (t2d[4],""+i), loggstyle)){
							if(Input.GetMouseButtonUp(0)){
								CreateVoiceScript.instanse.LoadSound(LoadScenarioScript.ShowLogv(i));
							}
						}
					}else{
						if (GUI.Button (new Rect ((prj_sizex-t2d[1].width)/2, i*margin, t2d[1].width, t2d[1].height), new GUIContent (t2d[1],""+i), logstyle)){
							if(Input.GetMouseButtonUp(0)){
								CreateVoiceScript.instanse.LoadSound(LoadScenarioScript.ShowLogv(i));
							}
						}
						if (GUI.Button (new Rect ((prj_sizex-t2d[1].width)/2-t2d[5].width - 20, i*margin + (t2d[1].height-t2d[5].height)/2, t2d[5].width, t2d[5].height), new GUIContent (t2d[5],""+i), loggstyle)){
							if(Input.GetMouseButtonUp(0)){
								CreateVoiceScript.instanse.LoadSound(LoadScenarioScript.ShowLogv(i));
							}
						}
					}
						// Voiced entries use loggstyle, the voice text colour.
						GUI.Label (new Rect ((prj_sizex-t2d[1].width)/2+20, i*margin+15, t2d[1].width-40, t2d[1].height-40), LoadScenarioScript.ShowLog(i),loggstyle);
				}else{
					// Unvoiced entries are drawn as plain images, so they produce no tooltip or
					// hover sound.
					GUI.DrawTexture (new Rect ((prj_sizex-t2d[1].width)/2, i*margin, t2d[1].width, t2d[1].height), t2d[1]);
					GUI.Label (new Rect ((prj_sizex-t2d[1].width)/2+20, i*margin+15, t2d[1].width-40, t2d[1].height-40), LoadScenarioScript.ShowLog(i), logstyle);
				}
				}
			GUI.EndScrollView();

			//ログが4以下なら必要なし。
			if(LoadScenarioScript.ShowLogLength() >4){
				if(margin*LoadScenarioScript.ShowLogLength()!=0){
					GUI.DrawTexture (new Rect (prj_sizex - t2d[2].width + winaspx, 72+ winaspy, t2d[2].width, t2d[2].height), t2d[2]);
				}
				// The down arrow is hidden only when the scroll position equals the content height
				// exactly.
				if(margin*LoadScenarioScript.ShowLogLength()!=scrollViewVector.y){
					GUI.DrawTexture (new Rect (prj_sizex - t2d[3].width + winaspx, prj_sizey - 20 - t2d[3].height + winaspy +12 , t2d[3].width, t2d[3].height), t2d[3]);
				}
			}

			HoverChack();
		}
	}
	
	//マウスオーバーチェック
	void HoverChack(){
		// A non-empty tooltip is an entry index. Each index whose state changes calls LoadSE, so
		// moving from one entry to another plays two calls.
		string tooltip = GUI.tooltip;
		if (tooltip != string.Empty) {
			timecount = 0.3f;
			for(int n=0;n<110;n++){
				if(tooltip==string.Empty+n){
					nowflg[n]=1;
				}else{
					nowflg[n]=0;
				}
				if(nowflg[n]!=didflg[n]){
					didflg[n]=nowflg[n];
					CreateSeScript.instanse.LoadSE("sys_over");
				}
			}
		}else{
			// Once no button has been hovered for about 0.3 s, all hover flags reset, so hovering
			// the same entry again plays the sound again.
			timecount -= Time.deltaTime;
			if(timecount<0){
				timecount =1;
				for(int n=0;n<110;n++){
					if(didflg[n]==1){
						nowflg[n] =0;
						didflg[n] =0;
					}
				}
			}
		}
	}
	
	//ゲームシステムファイルの読み込み
	void systemRead(){
		// Each settings line is split on spaces and '=': "speaker = a b" gives
		// ["speaker","a","b"]. Splitting on both CR and LF with empty entries removed accepts
		// either line ending.
		var info = FileLoad.Filepathinfo("system","gamewindow");
		
		try{
			using(var reader = new System.IO.StreamReader(info.OpenRead(), System.Text.Encoding.UTF8)){
				system = reader.ReadToEnd().Split ("\r\n".ToCharArray (), System.StringSplitOptions.RemoveEmptyEntries);
			}
		}catch(System.IO.FileNotFoundException){
			print("ファイルが見つかりません。");
		}
		string[] sArray = new string[3];
		for(int i=0; i< system.Length; i++){
			sArray =system[i].Split(new char[]{' ','='}, System.StringSplitOptions.RemoveEmptyEntries);
			if(sArray[0]=="bl_bg"){
				backlog_bg = sArray[1];
			}else if(sArray[0]=="bl_mi"){
				backlog_min = sArray[1];
			}else if(sArray[0]=="speaker"){
				Sys_speaker = sArray[1];
				Sys_speaker_on = sArray[2];
				}else if(sArray[0]=="backLogColor"){
					float r = 0;
					float g = 0;
					float b = 0;
					r = float.Parse(sArray[1]);
					g = float.Parse(sArray[2]);
					b = float.Parse(sArray[3]);
					// Colour values are 0–255 and are scaled to 0–1: "255 128 0" gives (1, 0.502,
					// 0, 1).
					FontColorb = new Color(r/255,g/255,b/255,1f);
				}else if(sArray[0]=="backLogColorVoice"){
					float r = 0;
					float g = 0;
					float b = 0;
					r = float.Parse(sArray[1]);
					g = float.Parse(sArray[2]);
					b = float.Parse(sArray[3]);
					FontColorv = new Color(r/255,g/255,b/255,1f);
				}
		}
	}
}
