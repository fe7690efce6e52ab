/*
 * Runs the save-slot screen. Awake reads the project resolution from PlayerPrefs and works out
 * fullscreen letterbox offsets. Start loads the layout's asset names from the system "saveload"
 * file, its textures, the thumbnail blend list and which slot files exist. Update then steps
 * through two state numbers: typenum (timed lead-in, then input, then busy) and acmv (a pending
 * title dialog or scene change); a chosen slot row is either saved at once or sent to
 * InformationScript for confirmation, which answers through InfoDoSave or InfoReset. OnGUI draws
 * the built-in layout when FreeSW is false; otherwise ClickableMapScript draws the page and
 * reports which region was clicked.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text;

public class SaveScript : MonoBehaviour {
	/// <summary>
	/// Static handle set in Start so other components can reach the running screen; if another
	/// instance starts later, it takes its place.
	/// </summary>
	public static SaveScript instanse;
	Texture2D bgblack;
	/// <summary>
	/// When true, OnGUI draws an opaque black rectangle over the whole screen after everything
	/// else. It is set by the fade-out callbacks, by a click or key press during a scene change,
	/// and by the fullscreen sequence.
	/// </summary>
	public bool blsw=false;
	public Font mplusfont;
	/// <summary>
	/// Length given to t2d, texts and savetext when Start allocates them.
	/// </summary>
	private int size=21;
	/// <summary>
	/// Screen phase shared through a static: 1 and 2 are the timed lead-in, 3 accepts mouse and
	/// keyboard input, and 4 blocks input while an action or confirm dialog is pending.
	/// </summary>
	public static int typenum = 0;
	/// <summary>
	/// Texture slots for the built-in layout: 0 background, 1 to 3 the three action buttons, 4 to 8
	/// page buttons, 12 to 15 the four slot thumbnails, 17 the selection frame, 18 a blank 144x81
	/// texture used only for its size, and 19 the last thumbnail written by SaveActive.
	/// </summary>
	Texture2D[] t2d;
	Texture2D[] thum2d = new Texture2D[4];
	/// <summary>
	/// onecatch, when true, makes the slot branch in Update move the frame once and clear the slot
	/// hover flags; blpass lets a click or key black out the screen once a scene change has
	/// started.
	/// </summary>
	private bool onecatch,blpass=false;
	/// <summary>
	/// Requests a Resources.UnloadUnusedAssets call on the next Update, after textures have been
	/// replaced.
	/// </summary>
	private bool resetswitch = false;
	/// <summary>
	/// Fullscreen state seen on the last check; a difference from Screen.fullScreen starts the
	/// resolution handling.
	/// </summary>
	private bool oldFscreen = false;
	Texture2D clear;
	
	/// <summary>
	/// Pending action: 1 opens the title dialog with "save", 2 starts loading LoadScene, 3 starts
	/// loading GameMain, 10 means a scene change is counting down, and 11 means the title dialog
	/// has been opened.
	/// </summary>
	public static int acmv = 0;
	/// <summary>
	/// Countdown in acmv 10 before Application.LoadLevel runs; 0.4 seconds for LoadScene, 0.5
	/// seconds for GameMain.
	/// </summary>
	private float acrosstimer = 0.4f;
	/// <summary>
	/// Digit images indexed by the digit they show, used to draw slot numbers.
	/// </summary>
	private Texture2D[] buttonnum = new Texture2D[10];
	private Texture2D[] pagebutton = new Texture2D[20];
	/// <summary>
	/// One-based page; page p shows slots 4p-3 through 4p, so page 3 shows slots 9 to 12.
	/// </summary>
	int pagenum = 1;
	private GUIStyle fstyle = new GUIStyle();
	private GUIStyle gstyle = new GUIStyle();

	private string lebelname = string.Empty;
	/// <summary>
	/// Set to 1 at index n when a file for slot n is found; valid indices are 0 to 98.
	/// </summary>
	int[] savedata = new int[99];

	 /// <summary>
	 /// Seconds spent in the current lead-in phase of typenum.
	 /// </summary>
	 float countnum = 0;
	/// <summary>
	/// Row picked with the arrow keys, 1 to 4, or 0 when none is picked.
	/// </summary>
	int CursorNum = 0;
	bool windowresetflg =false;
	 /// <summary>
	 /// Row of the slot chosen this frame, 1 to 4; any non-zero value makes Update start a save or
	 /// a confirm dialog.
	 /// </summary>
	 int thouchbox = 0;
	 /// <summary>
	 /// Set by a page button inside OnGUI so that the next Update calls ResetPage outside the GUI
	 /// pass.
	 /// </summary>
	 int ButtonChack = 0;

	 /// <summary>
	 /// Step counter for the multi-frame sequence in ChackFullScWin; 0 means idle.
	 /// </summary>
	 int cfwcnt =0;
	/// <summary>
	/// Countdown set to 1 when the window leaves fullscreen, then run down to 0 on each check.
	/// </summary>
	float feedcnt=0;
	
	/// <summary>
	/// Hover timeout: refreshed to 0.3 seconds while any tooltip is present, and once it runs out
	/// the hover states are cleared and it restarts at 1 second.
	/// </summary>
	float timecount=0;
	/// <summary>
	/// Lines of the most recently read save record; LoadSaveData replaces the whole array on each
	/// successful read.
	/// </summary>
	private static string[] texts = new string [21];
	/// <summary>
	/// Rows of background name and overlay image name from the system ThumList file, starting
	/// empty.
	/// </summary>
	private static string[,] ThumList = new string[0, 2];
	/// <summary>
	/// Caption for each of the four rows of the current page, index 0 for the top row.
	/// </summary>
	string[] savetext = new string[21];
	/// <summary>
	/// Absolute slot number chosen for saving, worked out in Update from pagenum and thouchbox.
	/// </summary>
	int will_Savenum = 0;

	/// <summary>
	/// Hover flags per control id: nowflg is this call's state and didflg the last state that was
	/// applied to textures; a difference between them triggers a texture swap.
	/// </summary>
	int[] nowflg = new int[50];
	int[] didflg = new int[50];
	/// <summary>
	/// An alpha of 0 means no font colour was configured; SavesystemRead sets alpha 1 when a
	/// FontColor line is present.
	/// </summary>
	Color FontColor = new Color (0f,0f,0f,0f);


	/// <summary>
	/// True when the clickable-map page images exist; the built-in layout is then neither loaded
	/// nor drawn.
	/// </summary>
	bool FreeSW =false;
	//パーツ類
	string wall_save,wall_load,btn_save,btn_save_on,btn_load,btn_load_on,btn_start,btn_start_on,btn_back,btn_back_on,pbtn_sel1,pbtn_sel1_on,pbtn_sel2,pbtn_sel2_on
	       ,pbtn_sel3,pbtn_sel3_on,pbtn_sel4,pbtn_sel4_on,pbtn_sel5,pbtn_sel5_on,sl_sam_bg,sl_hide,sl_waku,number_0,number_1,number_2,number_3,number_4,number_5,number_6,number_7,number_8,number_9;
	private static int text_num = 0;
	/// <summary>
	/// Normal and highlighted page button names, filled from the page1 to page10 lines of the
	/// system file.
	/// </summary>
	string[] pbtn_sel = new string[10];
	string[] pbtn_sel_on = new string[10];
	//フォント位置調整
	int loadtxt_x = 170;	//load
	/// <summary>
	/// Caption rectangle relative to a slot row: for a row at (284,123) the label sits at (454,133)
	/// with width 720-190=530 and height 110-30=80.
	/// </summary>
	int loadtxt_y = 10;
	int loadtxt_w = -190;
	int loadtxt_h = -30;

	/// <summary>
	/// Non-empty lines of the system saveload file.
	/// </summary>
	string[] savesystem;

	int prj_sizex = 1280;
	int prj_sizey = 720;
	/// <summary>
	/// Project aspect: 1 is treated as 16:9 and 2 as 4:3 by the ratio tests below; any other value
	/// skips the letterbox maths.
	/// </summary>
	int prj_size = 1;
	private string FileName = "GameMaterial";

	//座標
	Vector2[] pos = new Vector2[21];
	/// <summary>
	/// Fixed two-column grid of twenty points, filled in SetPos.
	/// </summary>
	Vector2[] pagepos = new Vector2[21];
	/// <summary>
	/// Screen positions of slot number digits; SetPos explains how the indices map to rows.
	/// </summary>
	Vector2[] numpos = new Vector2[12];
	/// <summary>
	/// Letterbox offsets added to layout positions so the project-sized content is centred in a
	/// fullscreen resolution with a different aspect.
	/// </summary>
	float winaspx = 0;
	float winaspy = 0;

	
	void Awake(){
		FileName = FileLoad.MaterialName;
		// PlayerPrefs.GetInt returns 0 for a missing key, so an unset prj_size leaves both offsets
		// at 0.
		prj_sizex = PlayerPrefs.GetInt ("prj_sizex");
		prj_sizey = PlayerPrefs.GetInt ("prj_sizey");
		prj_size = PlayerPrefs.GetInt ("prj_size");
		oldFscreen = Screen.fullScreen;
		
		if (Screen.fullScreen) {
			if (prj_size == 1) {
				// A screen taller than 16:9 gets bars above and below. For 1920x1200,
				// 1200*16=19200 exceeds 1920*9=17280, so tay=1280*1200/1920=800 and
				// winaspy=(800-720)/2=40.
				if (Screen.currentResolution.height * 16 > Screen.currentResolution.width * 9) {
					float tax = prj_sizex * Screen.currentResolution.height;
					float tay = tax / Screen.currentResolution.width;
					winaspy = ((tay - prj_sizey) / 2);
				} else {
					// A wider screen gets bars at the sides. For 2560x1080,
					// asy=720*2560/1080≈1706.7 and winaspx≈(1706.7-1280)/2≈213.3.
					float asx = prj_sizey * Screen.currentResolution.width;
					float asy = asx / Screen.currentResolution.height;
					winaspx = ((asy - prj_sizex) / 2);
				}
			} else if (prj_size == 2) {
				if (Screen.currentResolution.height * 4 > Screen.currentResolution.width * 3) {
					float tax = prj_sizex * Screen.currentResolution.height;
					float tay = tax / Screen.currentResolution.width;
					winaspy = ((tay - prj_sizey) / 2);
				} else {
					float asx = prj_sizey * Screen.currentResolution.width;
					float asy = asx / Screen.currentResolution.height;
					winaspx = ((asy - prj_sizex) / 2);
				}
			}
		}
	}
	// Use this for initialization
	void Start () {
		// Fades in from black and records in PlayerPrefs that the player came from this scene.
		FadeInOutScript.StartAlphaFade (Color.black,true,0.4f,0.1f);
		PlayerPrefs.SetString ("from", "SaveScene");

		
		// Restores the page last chosen with the built-in page buttons, defaulting to page 1.
		pagenum = PlayerPrefs.GetInt("SLPageN", 1);
		instanse = this;
		// The arrays are reallocated on every Start; texts is static, so its old contents are
		// replaced here too.
		t2d = new Texture2D[size];
			texts = new string[size];
			savetext = new string[size];
		for(int i = 0;i<size;i++){
			t2d[i]= new Texture2D(0,0);
			savetext[i] = string.Empty;
			texts[i] = string.Empty;
		}
		for(int i =0;i<nowflg.Length;i++){
			nowflg[i]=0;
			didflg[i]=0;
		}
		// Page button flags start as hovered so the first hover timeout reloads the normal images
		// for every page button except the current one.
		didflg[4]= 1;
		didflg[5]= 1;
		didflg[6]= 1;
		didflg[7]= 1;
		didflg[8]= 1;
		for(int i = 0;i<4;i++){
			thum2d[i]= new Texture2D(0,0);
		}

		clear = new Texture2D (1, 1);
		clear.SetPixel (0, 0, new Color (0f, 0f, 0f, 0f));
		clear.Apply ();

		// Enters the first lead-in phase; Update moves on to input after about 0.9 seconds.
		countnum = 1f; typenum = 1;
		
		// Must run before any texture load, because it fills the asset name fields those loads
		// use.
		SavesystemRead ();
		// The clickable-map layout needs Savepage1 plus either per-page _t and _p images or shared
		// Savepage_t and Savepage_p images; otherwise FreeSW stays false and the built-in textures
		// below are loaded.
		if (FileLoad.SarchPic("saveloadimage","Savepage1")) {
			if (FileLoad.SarchPic ("saveloadimage", "Savepage1_t")&&FileLoad.SarchPic ("saveloadimage", "Savepage1_p")) {
				FreeSW = true;
				ClickableMapScript.instanse.SetSaveLoadClicMap("saveloadimage","Savepage"+pagenum);
			}else if(FileLoad.SarchPic ("saveloadimage","Savepage_t")&&FileLoad.SarchPic ("saveloadimage", "Savepage_p")){
				FreeSW = true;
				ClickableMapScript.instanse.SetSaveLoadClicMap("saveloadimage","Savepage");
			}
		}

		bgblack = new Texture2D(1,1);
		bgblack.SetPixel(0,0,new Color(0f,0f,0f,1f));
		bgblack.Apply();

		if (FreeSW == false) {
			t2d[0] = LoadTexture2D ("saveloadimage", wall_save);
			t2d[1] = LoadTexture2D ("saveloadimage", btn_start);
			t2d[2] = LoadTexture2D ("saveloadimage", btn_load);
			t2d[3] = LoadTexture2D ("saveloadimage", btn_back);
			t2d[4] = LoadTexture2D ("saveloadimage", pbtn_sel [0]);
			t2d[5] = LoadTexture2D ("saveloadimage", pbtn_sel [1]);
			t2d[6] = LoadTexture2D ("saveloadimage", pbtn_sel [2]);
			t2d[7] = LoadTexture2D ("saveloadimage", pbtn_sel [3]);
			t2d[8] = LoadTexture2D ("saveloadimage", pbtn_sel [4]);
			// The current page's button starts in its highlighted image.
			if (pagenum == 1) {
				t2d [4] = LoadTexture2D ("saveloadimage", pbtn_sel_on [0]);
			}
			if (pagenum == 2) {
				t2d [5] = LoadTexture2D ("saveloadimage", pbtn_sel_on [1]);
			}
			if (pagenum == 3) {
				t2d [6] = LoadTexture2D ("saveloadimage", pbtn_sel_on [2]);
			}
			if (pagenum == 4) {
				t2d [7] = LoadTexture2D ("saveloadimage", pbtn_sel_on [3]);
			}
			if (pagenum == 5) {
				t2d [8] = LoadTexture2D ("saveloadimage", pbtn_sel_on [4]);
			}
			// Slot thumbnails start as the placeholder image; ResetPage replaces them for occupied
			// slots.
			t2d [12] = LoadTexture2D ("saveloadimage", sl_hide);
			t2d [13] = LoadTexture2D ("saveloadimage", sl_hide);
			t2d [14] = LoadTexture2D ("saveloadimage", sl_hide);
			t2d [15] = LoadTexture2D ("saveloadimage", sl_hide);
			t2d [16] = LoadTexture2D ("saveloadimage", sl_hide);
			t2d[17] = LoadTexture2D("saveloadimage",sl_waku);
			// A blank texture whose width and height fix the size at which every slot thumbnail is
			// drawn.
			t2d[18] = new Texture2D (144, 81);

			buttonnum [0] = LoadTexture2D ("saveloadimage", number_0);
			buttonnum [1] = LoadTexture2D ("saveloadimage", number_1);
			buttonnum [2] = LoadTexture2D ("saveloadimage", number_2);
			buttonnum [3] = LoadTexture2D ("saveloadimage", number_3);
			buttonnum [4] = LoadTexture2D ("saveloadimage", number_4);
			buttonnum [5] = LoadTexture2D ("saveloadimage", number_5);
			buttonnum [6] = LoadTexture2D ("saveloadimage", number_6);
			buttonnum [7] = LoadTexture2D ("saveloadimage", number_7);
			buttonnum [8] = LoadTexture2D ("saveloadimage", number_8);
			buttonnum [9] = LoadTexture2D ("saveloadimage", number_9);
		}

		// Uses the offsets computed in Awake, so it has to run after Awake.
		SetPos ();

		fstyle = new GUIStyle();
		fstyle.fontSize = 16;
		fstyle.richText = true;
		fstyle.font = mplusfont;
		fstyle.wordWrap = true;
		fstyle.alignment = TextAnchor.UpperLeft;
		// A configured font colour is also passed to ClickableMapScript so both layouts use the
		// same captions colour.
		if (FontColor.a != 0f) {
			fstyle.normal.textColor = FontColor;

			ClickableMapScript.instanse.SetFontColor(FontColor);
		} else {
			fstyle.normal.textColor = Color.white;
					}

		// The order matters: ResetPage reads the savedata flags that ReadSaveData fills in.
		SetThumList ();
		ReadSaveData ();
		ResetPage ();
		System.Random r = new System.Random();
		// Next(3) returns 0 to 2, so one of three voice clips numbered 1 to 3 is played at random.
		int voicenum = r.Next (3)+1;
		CreateVoiceScript.instanse.LoadSound ("sys_sa00"+voicenum);
	}

	/// <summary>
	/// Writes base coordinates for the active aspect and then adds the letterbox offsets to pos 0
	/// to 12 and to numpos. Every call rewrites the base values first, so calling it again after a
	/// fullscreen change does not stack offsets. pos 13 to 16 are added to row positions at draw
	/// time, and pos 17 is copied from row positions, which is why those entries are left without
	/// an offset.
	/// </summary>
	private void SetPos(){
		//savepage用
		pagepos[0] = new Vector2(0,0);
		
		//savepage用
		pagepos[1] = new Vector2(661,8);
		// Twenty points in two columns 40 apart, rows stepping 40 down from y=8.
		pagepos[2] = new Vector2(701,8);
		pagepos[3] = new Vector2(661,48);
		pagepos[4] = new Vector2(701,48);
		pagepos[5] = new Vector2(661,88);
		pagepos[6] = new Vector2(701,88);
		pagepos[7] = new Vector2(661,128);
		pagepos[8] = new Vector2(701,128);
		pagepos[9] = new Vector2(661,168);
		pagepos[10] = new Vector2(701,168);
		pagepos[11] = new Vector2(661,208);
		pagepos[12] = new Vector2(701,208);
		pagepos[13] = new Vector2(661,248);
		pagepos[14] = new Vector2(701,248);
		pagepos[15] = new Vector2(661,288);
		pagepos[16] = new Vector2(701,288);
		pagepos[17] = new Vector2(661,328);
		pagepos[18] = new Vector2(701,328);
		pagepos[19] = new Vector2(661,368);
		pagepos[20] = new Vector2(701,368);

		if (prj_size == 2) {
			pos [0] = new Vector2 (0,0);                    //null

			// In this layout all three action buttons share one point.
			pos [2] = new Vector2 (638, 544);                  //btn_load
			pos [1] = new Vector2 (638, 544);                  //btn_start
			pos [3] = new Vector2 (638, 544);                  //btn_back
			
			pos [4] = new Vector2 (5, 150); //btn_pgbtn1
			pos [5] = new Vector2 (5, 180); //btn_pgbtn2
			pos [6] = new Vector2 (5, 210); //btn_pgbtn3
			pos [7] = new Vector2 (5, 240); //btn_pgbtn4
			pos [8] = new Vector2 (5, 270); //btn_pgbtn5
			
			pos [9] = new Vector2 (95, 64);
			pos [10] = new Vector2 (95, 166);
			pos [11] = new Vector2 (95, 268);
			pos [12] = new Vector2 (95, 370);
			pos [13] = new Vector2 (95, 472);
			//hide
			pos [14] = new Vector2 (179, 241);
			pos [15] = new Vector2 (179, 353);
			pos [16] = new Vector2 (179, 465);
			//waku
			pos [17] = new Vector2 (2000, 2000);
			//way
			pos [18] = new Vector2 (19, 19);

			numpos [1] = new Vector2 (82, 104);
			numpos [2] = new Vector2 (82, 206);
			numpos [3] = new Vector2 (82, 308);
			numpos [4] = new Vector2 (82, 410);
			numpos [5] = new Vector2 (82, 512);
			numpos [6] = new Vector2 (71, 104);
			numpos [7] = new Vector2 (71, 206);
			numpos [8] = new Vector2 (71, 308);
			numpos [9] = new Vector2 (71, 410);
			numpos [0] = new Vector2 (71, 512);
			numpos [10] = new Vector2 (71, 512);
			numpos [11] =new Vector2( 695,443);
		
		
		} else {
			// 16:9 layout: action buttons along the top, page buttons along the bottom, and four
			// slot rows 120 pixels apart starting at y=123.
			pos [0] = new Vector2 (0,0);                    //null

			pos [2] = new Vector2 (702, 20);                  //btn_load
			pos [1] = new Vector2 (872, 20);                  //btn_start
			pos [3] = new Vector2 (1042, 20);                  //btn_back

			pos [4] = new Vector2 (610, 625); //btn_pgbtn1
			pos [5] = new Vector2 (720, 625); //btn_pgbtn2
			pos [6] = new Vector2 (830, 625); //btn_pgbtn3
			pos [7] = new Vector2 (940, 625); //btn_pgbtn4
			pos [8] = new Vector2 (1050, 625); //btn_pgbtn5

			pos [9] = new Vector2 (284, 123);
			pos [10] = new Vector2 (284, 243);
			pos [11] = new Vector2 (284, 363);
			pos [12] = new Vector2 (284, 483);
			//hide
			pos [13] = new Vector2 (13, 14);
			// Offsets of each thumbnail inside its row, added to the row position in OnGUI.
			pos [14] = new Vector2 (13, 14);
			pos [15] = new Vector2 (13, 14);
			pos [16] = new Vector2 (13, 14);
			//waku
			pos [17] = new Vector2 (2000, 2000);
			//way
			pos [18] = new Vector2 (19, 19);

			// Entries 0 to 3 place a single-digit number for rows 1 to 4; the pairs 4/5, 6/7, 8/9
			// and 10/11 place tens and ones digits for rows 1 to 4 when the number has two digits.
			numpos [0] = new Vector2 (262, 190);
			numpos [1] = new Vector2 (262, 310);
			numpos [2] = new Vector2 (262, 430);
			numpos [3] = new Vector2 (262, 550);
			numpos [4] = new Vector2 (247, 190);
			numpos [5] = new Vector2 (262, 190);
			numpos [6] = new Vector2 (247, 310);
			numpos [7] = new Vector2 (262, 310);
			numpos [8] = new Vector2 (247, 430);
			numpos [9] = new Vector2 (262, 430);
			numpos [10] = new Vector2 (247, 550);
			numpos [11] =new Vector2( 262,550);
			
			
		}
		// Only the first 13 entries are moved; the rest are relative offsets or positions copied
		// from moved entries.
		for (int i = 0; i < 13; i++) {
			pos [i].x = pos [i].x + winaspx;
			pos [i].y = pos [i].y + winaspy;
		}
		for (int i = 0; i < 12; i++) {
			numpos [i].x = numpos [i].x + winaspx;
			numpos [i].y = numpos [i].y + winaspy;
		}
	}

	/// <summary>
	/// Scans every file under the save folder, including subfolders, and flags slot i if any path
	/// contains "savedata0"+i+"d" or "savedata"+i+"d". Slot 5 matches "savedata05d" and slot 12
	/// matches "savedata12d". Flags are only ever set here, so a slot stays marked for the rest of
	/// the scene, and index 99 is outside the 0 to 98 loop.
	/// </summary>
	private void ReadSaveData(){
		string[] path;
		path= Directory.GetFiles (FileLoad.SavePath(), "*", SearchOption.AllDirectories);
		for (int j = 0; j < path.Length; j++) {
			for (int i= 0;i<99;i++){
				if (path [j].IndexOf ("savedata0"+i+"d") >= 0||path [j].IndexOf ("savedata"+i+"d") >= 0) {
					savedata [i] = 1;
				}
			}
		}
	}
	// Update is called once per frame
	void Update () {
		// Unloading is deferred to the next frame so that textures replaced during the previous
		// frame are no longer referenced.
		if (resetswitch){
			resetswitch = false;
			Resources.UnloadUnusedAssets();
		}
		// Lead-in: phase 1 lasts 0.5 seconds and phase 2 lasts 0.4 seconds before input is
		// accepted in phase 3.
		if (typenum == 1) {
			if(countnum<0.5){
				countnum += Time.deltaTime;
			}else{
				countnum = 0; typenum = 2;
			}
		}
		if (typenum == 2) {
			if(countnum<0.4){
				countnum += Time.deltaTime;
			}else{
				countnum = 0; typenum = 3;
			}
		}
		if (typenum == 3) {
			// With the clickable map, region numbers drive everything: 1 to 3 are the actions, 5
			// to 14 switch to pages 1 to 10, and 15 to 18 pick rows 1 to 4.
			if (FreeSW == true) {
				if (Input.GetMouseButtonDown (0)) {
					int mapnum = ClickableMapScript.instanse.RetMapnum ();
					if (mapnum == 1) {
						acmv = 1; typenum = 4;
						CreateSeScript.instanse.LoadSE("sys_yes");
					} else if (mapnum == 2) {
						acmv = 2; typenum = 4;
						CreateSeScript.instanse.LoadSE("sys_yes");
					} else if (mapnum == 3) {
						acmv = 3; typenum = 4;
						CreateSeScript.instanse.LoadSE("sys_yes");
					}else if (mapnum == 4) {
						
					} else if (mapnum == 5) {
						// Page regions only reload the map and slots when the page actually
						// changes.
						if(pagenum != 1){
							ClickableMapScript.instanse.SetSaveLoadClicMap("saveloadimage","Savepage1");
							pagenum = 1;
							ResetPage();
						}
					}else if (mapnum == 6) {
						if(pagenum != 2){
							ClickableMapScript.instanse.SetSaveLoadClicMap("saveloadimage","Savepage2");
							pagenum = 2;
							ResetPage();
						}
					}else if (mapnum == 7) {
						if(pagenum != 3){
							ClickableMapScript.instanse.SetSaveLoadClicMap("saveloadimage","Savepage3");
							pagenum = 3;
							ResetPage();
						}
					}else if (mapnum == 8) {
						if(pagenum != 4){
							ClickableMapScript.instanse.SetSaveLoadClicMap("saveloadimage","Savepage4");
							pagenum = 4;
							ResetPage();
						}
					}else if (mapnum == 9) {
						if(pagenum != 5){
							ClickableMapScript.instanse.SetSaveLoadClicMap("saveloadimage","Savepage5");
							pagenum = 5;
							ResetPage();
						}
					}else if (mapnum == 10) {
						if(pagenum != 6){
							ClickableMapScript.instanse.SetSaveLoadClicMap("saveloadimage","Savepage6");
							pagenum = 6;
							ResetPage();
						}
					}else if (mapnum == 11) {
						if(pagenum != 7){
							ClickableMapScript.instanse.SetSaveLoadClicMap("saveloadimage","Savepage7");
							pagenum = 7;
							ResetPage();
						}
					}else if (mapnum == 12) {
						if(pagenum != 8){
							ClickableMapScript.instanse.SetSaveLoadClicMap("saveloadimage","Savepage8");
							pagenum = 8;
							ResetPage();
						}
					}else if (mapnum == 13) {
						if(pagenum != 9){
							ClickableMapScript.instanse.SetSaveLoadClicMap("saveloadimage","Savepage9");
							pagenum = 9;
							ResetPage();
						}
					}else if (mapnum == 14) {
						if(pagenum != 10){
							ClickableMapScript.instanse.SetSaveLoadClicMap("saveloadimage","Savepage10");
							pagenum = 10;
							ResetPage();
						}
					}else if (15<=mapnum&&mapnum<=18) {
						// For example, region 17 selects row 3.
						thouchbox = mapnum-14;
					}
				}
			}
			// Arrow keys and Enter work in phase 3 with either layout.
			CursorControll ();
		}



		if (acmv == 10) {
			// While a scene change is running, a click or key press blacks out the screen at once,
			// unless a dialog is showing.
			if (blpass == true && InformationScript.instanse.showDaialog == false) {
				if (Input.GetMouseButtonDown (0) || Input.anyKeyDown) {
					blsw = true;
					Debug.Log ("CallBK");
				}
			}
		}
		if (acmv == 1) {
			// Moves to 11 so the title dialog is requested only once.
			acmv = 11;
			InformationScript.instanse.LogBaclTitle ("save");

		} else if (acmv == 2) {
			// The fade-out callback blacks the screen; the scene load itself is driven by the acmv
			// 10 countdown on later frames.
			acmv = 10;
			FadeInOutScript.StartAlphaFade (Color.black,false,0.4f,0f,()=>{
				blsw = true;
			});
			lebelname = "LoadScene";
			resetswitch =true;
			blpass = true;
		} else if (acmv == 3) {
			acmv = 10;
			FadeInOutScript.StartAlphaFade (Color.black,false,0.4f,0f,()=>{
				blsw = true;
			});
			lebelname = "GameMain";
			resetswitch =true;
			acrosstimer = 0.5f;
			blpass = true;
		} else if (acmv == 10) {
			acrosstimer -= Time.deltaTime;
			if (acrosstimer < 0 && lebelname != string.Empty) {
				Application.LoadLevel (lebelname);
				acrosstimer =1f;
			}
		}

		// Page changes clicked in OnGUI are applied here, outside the GUI pass.
		if (ButtonChack == 1) {
			ResetPage ();
			ButtonChack = 0;
		}
		
		if (thouchbox != 0) {
			if (onecatch == true) {
				onecatch = false;
				WakuMove ();
				
				didflg [9] = 0;
				didflg [10] = 0;
				didflg [11] = 0;
				didflg [12] = 0;
			}
			typenum = 4;
			// Example: page 3 and row 2 give 3*4+2-4=10.
			will_Savenum = (pagenum*4) + thouchbox-4;
			
			// An occupied slot opens a confirm dialog and leaves thouchbox set, so this block
			// keeps running every frame until InfoDoSave or InfoReset clears it; an empty slot is
			// saved straight away.
			if (savedata [will_Savenum] == 1) {
				InformationScript.instanse.LogDoSave();
			} else {
				CreateSeScript.instanse.LoadSE("sys_start");
				SaveActive ();
				ResetPage ();
				typenum = 3;
			}
		}

		ChackFullScreen ();
		// In windowed mode the window is kept at exactly the project size.
		if (Screen.fullScreen == false) {
			if (Screen.width != prj_sizex || Screen.height != prj_sizey) {
				Screen.SetResolution (prj_sizex, prj_sizey, false);
			}
		}
	}
	/// <summary>
	/// Handles a fullscreen toggle over several calls, one step per call, using cfwcnt. Step 0
	/// notices the change and sets a first resolution; step 1 blacks the screen; step 2 switches to
	/// a project-size window; step 3 applies the final fullscreen or windowed resolution, with
	/// offsets, and redoes SetPos; step 4 removes the black; step 5 only syncs oldFscreen.
	/// </summary>
	void ChackFullScWin(){
		if(feedcnt != 0){
			feedcnt -= Time.deltaTime;
			if(feedcnt < 0){
				feedcnt = 0;
			}
		}

		if (cfwcnt == 5) {
			oldFscreen = Screen.fullScreen;
			cfwcnt = 0;
			return;
		}else if(cfwcnt == 4){
			cfwcnt = 0;
			blsw = false;
			return;
		}else if(cfwcnt == 3){
			// Same aspect maths as Awake, but it also resizes the screen to match: the project
			// width is kept and the height grows, or the project height is kept and the width
			// grows.
			if(oldFscreen == true){
				if(prj_size == 1){
				
					if(Screen.currentResolution.height*16 > Screen.currentResolution.width*9){
						float tax = prj_sizex * Screen.currentResolution.height;
						float tay = tax / Screen.currentResolution.width;
						Screen.SetResolution(prj_sizex,(int)tay,true);
						winaspy = ((tay - prj_sizey)/2);
					}else{
						float asx = prj_sizey * Screen.currentResolution.width;
						float asy = asx / Screen.currentResolution.height;
						Screen.SetResolution((int)asy,prj_sizey,true);
						winaspx = ((asy - prj_sizex)/2);
					}
				}else if(prj_size == 2){
					if(Screen.currentResolution.height*4 > Screen.currentResolution.width*3){
						float tax = prj_sizex * Screen.currentResolution.height;
						float tay = tax / Screen.currentResolution.width;
						
						winaspy = ((tay - prj_sizey)/2);
					}else{
						float asx = prj_sizey * Screen.currentResolution.width;
						float asy = asx / Screen.currentResolution.height;
						Screen.SetResolution((int)asy,prj_sizey,true);
						winaspx = ((asy - prj_sizex)/2);
					}
				}
				SetPos();
			}else{
				Screen.SetResolution(prj_sizex,prj_sizey,false);
				winaspx = 0;
				winaspy = 0;
				SetPos();
			}
			cfwcnt = 4;
			return;
		}else if(cfwcnt == 2){
			Screen.SetResolution(prj_sizex,prj_sizey,false);
			cfwcnt = 3;
			return;
		}else if(cfwcnt == 1){
			Debug.Log ("CallBK");
			blsw = true;
			cfwcnt = 2;
			return;
		}else if(oldFscreen != Screen.fullScreen&&cfwcnt==0){
			oldFscreen = Screen.fullScreen;
			cfwcnt = 1;
			if(oldFscreen == true){
				Screen.SetResolution(prj_sizex,prj_sizey,false);
			}else{
				if(prj_size == 1){
					if(Screen.currentResolution.height*16 > Screen.currentResolution.width*9){
						float tax = prj_sizex * Screen.currentResolution.height;
						float tay = tax / Screen.currentResolution.width;
						
						Screen.SetResolution(prj_sizex,(int)tay,true);
						winaspy = ((tay - prj_sizey)/2);
					}else{
						float asx = prj_sizey * Screen.currentResolution.width;
						float asy = asx / Screen.currentResolution.height;
						Screen.SetResolution((int)asy,prj_sizey,true);
						winaspx = ((asy - prj_sizex)/2);
					}
				}else if(prj_size == 2){
					if(Screen.currentResolution.height*4 > Screen.currentResolution.width*3){
						float tax = prj_sizex * Screen.currentResolution.height;
						float tay = tax / Screen.currentResolution.width;
						
						Screen.SetResolution(prj_sizex,(int)tay,true);
						winaspy = ((tay - prj_sizey)/2);
					}else{
						float asx = prj_sizey * Screen.currentResolution.width;
						float asy = asx / Screen.currentResolution.height;
						Screen.SetResolution((int)asy,prj_sizey,true);
						winaspx = ((asy - prj_sizex)/2);
					}
				}
			}
		}
	}
	/// <summary>
	/// Reacts to a fullscreen toggle within a single call. Going fullscreen first sets a
	/// project-size window and then a fullscreen resolution that keeps one project dimension and
	/// stretches the other to the monitor's aspect; for example 1280x720 on 1920x1200 becomes
	/// 1280x800 with winaspy=40. Going windowed restores the project size and zeroes both offsets.
	/// Either way, SetPos then rebuilds the positions.
	/// </summary>
	void ChackFullScreen(){
		if(feedcnt != 0){
			feedcnt -= Time.deltaTime;
			if(feedcnt < 0){
				feedcnt = 0;
			}
		}

		if(oldFscreen != Screen.fullScreen){
			oldFscreen = Screen.fullScreen;
			if(Screen.fullScreen == true){
				// Only the offset on the stretched axis is written; the other keeps its current
				// value.
				if(prj_size == 1){
					if(Screen.currentResolution.height*16 > Screen.currentResolution.width*9){
						float tax = prj_sizex * Screen.currentResolution.height;
						float tay = tax / Screen.currentResolution.width;

						Screen.SetResolution(prj_sizex,prj_sizey,false);
						Screen.SetResolution(prj_sizex,(int)tay,true);
						winaspy = ((tay - prj_sizey)/2);
					}else{
						float asx = prj_sizey * Screen.currentResolution.width;
						float asy = asx / Screen.currentResolution.height;
						Screen.SetResolution(prj_sizex,prj_sizey,false);
						Screen.SetResolution((int)asy,prj_sizey,true);
						winaspx = ((asy - prj_sizex)/2);
					}
				}else if(prj_size == 2){
					if(Screen.currentResolution.height*4 > Screen.currentResolution.width*3){
						float tax = prj_sizex * Screen.currentResolution.height;
						float tay = tax / Screen.currentResolution.width;

						Screen.SetResolution(prj_sizex,prj_sizey,false);
						Screen.SetResolution(prj_sizex,(int)tay,true);
						winaspy = ((tay - prj_sizey)/2);
					}else{
						float asx = prj_sizey * Screen.currentResolution.width;
						float asy = asx / Screen.currentResolution.height;
						Screen.SetResolution(prj_sizex,prj_sizey,false);
						Screen.SetResolution((int)asy,prj_sizey,true);
						winaspx = ((asy - prj_sizex)/2);
					}
				}
				SetPos();
			}else{
				Screen.SetResolution(prj_sizex,prj_sizey,false);
				feedcnt = 1;
				winaspx = 0;
				winaspy = 0;
				SetPos();
			}
		}
	}

	/// <summary>
	/// Up and Down move CursorNum within 1 to 4 and stop at the ends, and either key picks row 1
	/// when nothing is picked yet. The frame is moved onto the picked row. Enter turns the picked
	/// row into thouchbox, which Update treats the same way as a click.
	/// </summary>
	private void CursorControll(){
		if (Input.GetKeyDown (KeyCode.UpArrow)) {
			if (CursorNum == 0) {
				CursorNum = 1;
			}else if(CursorNum == 2){
				CursorNum = 1;
			}else if(CursorNum == 3){
				CursorNum = 2;
			}else if(CursorNum == 4){
				CursorNum = 3;
			}
			
			if(CursorNum == 1){
				pos[17].x = pos[9].x;
				pos[17].y = pos[9].y;
			}
			if(CursorNum == 2){
				pos[17].x = pos[10].x;
				pos[17].y = pos[10].y;
			}
			if(CursorNum == 3){
				pos[17].x = pos[11].x;
				pos[17].y = pos[11].y;
			}
			if(CursorNum == 4){
				pos[17].x = pos[12].x;
				pos[17].y = pos[12].y;
			}
		}else if (Input.GetKeyDown (KeyCode.DownArrow)) {
			if (CursorNum == 0) {
				CursorNum = 1;
			}else if(CursorNum == 1){
				CursorNum = 2;
			}else if(CursorNum == 2){
				CursorNum = 3;
			}else if(CursorNum == 3){
				CursorNum = 4;
			}
			
			if(CursorNum == 1){
				pos[17].x = pos[9].x;
				pos[17].y = pos[9].y;
			}
			if(CursorNum == 2){
				pos[17].x = pos[10].x;
				pos[17].y = pos[10].y;
			}
			if(CursorNum == 3){
				pos[17].x = pos[11].x;
				pos[17].y = pos[11].y;
			}
			if(CursorNum == 4){
				pos[17].x = pos[12].x;
				pos[17].y = pos[12].y;
			}
		}else if (Input.GetKeyDown (KeyCode.RightArrow)) {
		}else if (Input.GetKeyDown (KeyCode.LeftArrow)) {
		}else if (Input.GetKeyDown (KeyCode.Return)||Input.GetKeyDown(KeyCode.KeypadEnter)) {
			// Enter does nothing until a row has been picked.
			if(CursorNum!=0){
				thouchbox = CursorNum;
			}
		}
	}
	
	/// <summary>
	/// Rebuilds the four rows of the current page. For each occupied slot it loads savedataNNt as
	/// the thumbnail and the caption from savedataNNd, with NN zero-padded to two digits; free
	/// slots get the placeholder image and an empty caption. Page 2, for example, reads slots 05 to
	/// 08.
	/// </summary>
	private void ResetPage(){
		for (int i = 0; i < savetext.Length; i++) {
			savetext [i] = string.Empty;
		}
		// The loop only does work when i equals pagenum, so page numbers 1 to 39 are handled and
		// any other page is left with empty captions.
		for(int i = 1;i<40;i++){
			if(pagenum==i){
				if(savedata[(i*4)-3]==1){
					t2d[12] = LoadTexture2D("SaveData","savedata"+((i*4)-3).ToString("D2")+"t");
					
					savetext [0] = LoadSaveData ("savedata" + ((i * 4) - 3).ToString ("D2") + "d");
				}else{
					t2d[12] =  LoadTexture2D ("saveloadimage",sl_hide);
				}
				if(savedata[(i*4)-2]==1){
					t2d[13] = LoadTexture2D("SaveData","savedata"+((i*4)-2).ToString("D2")+"t");
					
					savetext [1] = LoadSaveData ("savedata" + ((i * 4) - 2).ToString ("D2") + "d");
				}else{
					t2d[13] =  LoadTexture2D ("saveloadimage",sl_hide);
				}
				if(savedata[(i*4)-1]==1){
					t2d[14] = LoadTexture2D("SaveData","savedata"+((i*4)-1).ToString("D2")+"t");
					
					savetext [2] = LoadSaveData ("savedata" + ((i * 4) - 1).ToString ("D2") + "d");
				}else{
					t2d[14] =  LoadTexture2D ("saveloadimage",sl_hide);
				}
				if(savedata[(i*4)]==1){
					t2d[15] = LoadTexture2D("SaveData","savedata"+((i*4)).ToString("D2")+"t");
					
					savetext [3] = LoadSaveData ("savedata" + ((i * 4) - 0).ToString ("D2") + "d");
				}else{
					t2d[15] =  LoadTexture2D ("saveloadimage",sl_hide);
				}
			}
		}
		// The old thumbnail textures are freed by the unload on the next Update.
		resetswitch = true;
		if (FreeSW) {
			// With the clickable map, the captions and the four thumbnails are handed to
			// ClickableMapScript instead of being drawn here.
			Texture2D[] bt2d = new Texture2D[4];
			bt2d [0] = t2d [12];
			bt2d [1] = t2d [13];
			bt2d [2] = t2d [14];
			bt2d [3] = t2d [15];

			ClickableMapScript.instanse.GetSavedataSet(savetext,bt2d);
		}
	}

	/// <summary>
	/// Moves the selection frame onto the row in thouchbox; any other value leaves it where it is.
	/// </summary>
	void WakuMove() {
		if (thouchbox == 1) {
			pos [17].x = pos [9].x;
			pos [17].y = pos [9].y;
		}
		if (thouchbox == 2) {
			pos [17].x = pos [10].x;
			pos [17].y = pos [10].y;
		}
		if (thouchbox == 3) {
			pos [17].x = pos [11].x;
			pos [17].y = pos [11].y;
		}
		if (thouchbox == 4) {
			pos [17].x = pos [12].x;
			pos [17].y = pos [12].y;
		}
	}
	
	/// <summary>
	/// Clears the row choice, asks QSaveQLoadScript to save into will_Savenum, builds a thumbnail
	/// from the savedata99d record, and writes it as PNG to savedataNNt.png in the save folder.
	/// Slot 7 becomes "savedata07t.png" and slot 12 becomes "savedata12t.png". ReadSaveData then
	/// flags the new slot so ResetPage can show it.
	/// </summary>
	private void SaveActive(){
		thouchbox = 0;
		
		QSaveQLoadScript.instanse.SavePageSave (will_Savenum);
		t2d[19] = LoadThumpic (99);
		
		byte[] savepng = t2d [19].EncodeToPNG ();
		string will_savename;
		if(will_Savenum<10){
			will_savename = "savedata0" + will_Savenum + "t.png";
		}else{
			will_savename = "savedata" + will_Savenum + "t.png";
		}
		File.WriteAllBytes(FileLoad.SavePath()+"/"+will_savename,savepng);
		ReadSaveData ();
		resetswitch =true;
	}

	//文字表示
	void OnGUI () {
		// Only the built-in layout is drawn here. A button click is acted on only when
		// Input.GetMouseButtonUp(0) is also true during that GUI event. Each button's tooltip
		// carries an id ("1" to "12") that HoverChack reads after the controls are laid out.
		GUI.depth = 3;
		if (FreeSW == false) {
			GUI.DrawTexture (new Rect (winaspx,winaspy,t2d [0].width, t2d [0].height), t2d [0]);
			
			// The current page's button is drawn as a plain image, so it cannot be clicked.
			if (pagenum == 1)
				GUI.DrawTexture (new Rect (pos [4].x, pos [4].y, t2d [4].width, t2d [4].height), t2d [4]);
			if (pagenum == 2)
				GUI.DrawTexture (new Rect (pos [5].x, pos [5].y, t2d [5].width, t2d [5].height), t2d [5]);
			if (pagenum == 3)
				GUI.DrawTexture (new Rect (pos [6].x, pos [6].y, t2d [6].width, t2d [6].height), t2d [6]);
			if (pagenum == 4)
				GUI.DrawTexture (new Rect (pos [7].x, pos [7].y, t2d [7].width, t2d [7].height), t2d [7]);
			if (pagenum == 5)
				GUI.DrawTexture (new Rect (pos [8].x, pos [8].y, t2d [8].width, t2d [8].height), t2d [8]);
			if (typenum == 1 || typenum == 2 || typenum == 3 || typenum == 4) {
				for (int i = 1; i < 6; i++) {
					if (i < 6) {
						if (pagenum != i) {
							// The tooltip is the button's t2d index, so page 2's button reports
							// "5".
							if (GUI.Button (new Rect (pos [3 + i].x, pos [3 + i].y, t2d [3 + i].width, t2d [3 + i].height), new GUIContent (t2d [3 + i], string.Empty + (3 + i)), gstyle)) {
								if (Input.GetMouseButtonUp (0)) {
									// The page switch is stored in PlayerPrefs, and the slot
									// reload is left to Update through ButtonChack.
									pagenum = i;                                                           //button
									ButtonChack = 1;
									Debug.Log ("Page:" + i);
									t2d [3 + i] = LoadTexture2D ("saveloadimage", pbtn_sel_on [i - 1]);
									PlayerPrefs.SetInt ("SLPageN", pagenum);
									CreateSeScript.instanse.LoadSE ("sys_yes");
								}
							}
						}
					}
				}
			}
			if (typenum == 3 || typenum == 10 || typenum == 11) {
				if (GUI.Button (new Rect (pos [1].x, pos [1].y, t2d [1].width, t2d [1].height), new GUIContent (t2d [1], "1"), gstyle)) {
					if (Input.GetMouseButtonUp (0)) {
						typenum = 4;
						t2d [1] = LoadTexture2D ("saveloadimage", btn_start_on);
						acmv = 1;
						CreateSeScript.instanse.LoadSE("sys_yes");
					}
				}
				if (GUI.Button (new Rect (pos [2].x, pos [2].y, t2d [2].width, t2d [2].height), new GUIContent (t2d [2], "2"), gstyle)) {
					if (Input.GetMouseButtonUp (0)) {
						typenum = 4;
						acmv = 2;
						t2d [2] = LoadTexture2D ("saveloadimage", btn_load_on);
						CreateSeScript.instanse.LoadSE("sys_yes");
					}
				}
				if (GUI.Button (new Rect (pos [3].x, pos [3].y, t2d [3].width, t2d [3].height), new GUIContent (t2d [3], "3"), gstyle)) {
					if (Input.GetMouseButtonUp (0)) {
						typenum = 4;
						acmv = 3;
						Debug.Log ("config");
						t2d [3] = LoadTexture2D ("saveloadimage", btn_back_on);
						CreateSeScript.instanse.LoadSE("sys_yes");
					}
				}
				// Invisible 720x108 hit areas over the four slot rows; a click sets thouchbox for
				// Update.
				if (GUI.Button (new Rect (pos [9].x, pos [9].y, 720, 108), new GUIContent (string.Empty, "9"), gstyle)) {
					if (Input.GetMouseButtonUp (0)) {
						thouchbox = 1;
					}
				}
				if (GUI.Button (new Rect (pos [10].x, pos [10].y, 720, 108), new GUIContent (string.Empty, "10"), gstyle)) {
					if (Input.GetMouseButtonUp (0)) {
						thouchbox = 2;
					}
				}
				if (GUI.Button (new Rect (pos [11].x, pos [11].y, 720, 108), new GUIContent (string.Empty, "11"), gstyle)) {
					if (Input.GetMouseButtonUp (0)) {
						thouchbox = 3;
					}
				}
				if (GUI.Button (new Rect (pos [12].x, pos [12].y, 720, 108), new GUIContent (string.Empty, "12"), gstyle)) {
					if (Input.GetMouseButtonUp (0)) {
						thouchbox = 4;
					}
				}
				// Thumbnails are drawn at each row position plus its offset, at the size of
				// t2d[18].
				GUI.DrawTexture (new Rect (pos [9].x + pos [13].x, pos [9].y + pos [13].y, t2d [18].width, t2d [18].height), t2d [12]);
				GUI.DrawTexture (new Rect (pos [10].x + pos [14].x, pos [10].y + pos [14].y, t2d [18].width, t2d [18].height), t2d [13]);
				GUI.DrawTexture (new Rect (pos [11].x + pos [15].x, pos [11].y + pos [15].y, t2d [18].width, t2d [18].height), t2d [14]);
				GUI.DrawTexture (new Rect (pos [12].x + pos [16].x, pos [12].y + pos [16].y, t2d [18].width, t2d [18].height), t2d [15]);
				GUI.DrawTexture (new Rect (pos [17].x, pos [17].y, t2d [17].width, t2d [17].height), t2d [17]);
			}
			// In the lead-in and busy phases the same images are drawn without buttons, so nothing
			// can be clicked.
			if (typenum == 1 || typenum == 2 || typenum == 4) {
				GUI.DrawTexture (new Rect (pos [1].x, pos [1].y, t2d [1].width, t2d [1].height), t2d [1]);
				GUI.DrawTexture (new Rect (pos [2].x, pos [2].y, t2d [2].width, t2d [2].height), t2d [2]);
				GUI.DrawTexture (new Rect (pos [3].x, pos [3].y, t2d [3].width, t2d [3].height), t2d [3]);
				GUI.DrawTexture (new Rect (pos [9].x + pos [13].x, pos [9].y + pos [13].y, t2d [18].width, t2d [18].height), t2d [12]);
				GUI.DrawTexture (new Rect (pos [10].x + pos [14].x, pos [10].y + pos [14].y, t2d [18].width, t2d [18].height), t2d [13]);
				GUI.DrawTexture (new Rect (pos [11].x + pos [15].x, pos [11].y + pos [15].y, t2d [18].width, t2d [18].height), t2d [14]);
				GUI.DrawTexture (new Rect (pos [12].x + pos [16].x, pos [12].y + pos [16].y, t2d [18].width, t2d [18].height), t2d [15]);
				GUI.DrawTexture (new Rect (pos [17].x, pos [17].y, t2d [17].width, t2d [17].height), t2d [17]);
			}
			// Draws captions for occupied slots and the four slot numbers of the current page.
			// Example for page 3: ib=9, so row 1 shows a single 9 at numpos[0], while row 2 shows
			// 10 as a 1 at numpos[6] and a 0 at numpos[7].
			for (int i = 1; i < 40; i++) {
				if (pagenum == i) {
					if (savedata [(i * 4) - 3] == 1) {
						GUI.Label (new Rect (pos [9].x + loadtxt_x, pos [9].y + loadtxt_y, 720 + loadtxt_w, 110 + loadtxt_h), savetext [0], fstyle);
					}
					if (savedata [(i * 4) - 2] == 1) {
						GUI.Label (new Rect (pos [10].x + loadtxt_x, pos [10].y + loadtxt_y, 720 + loadtxt_w, 110 + loadtxt_h), savetext [1], fstyle);
					}
					if (savedata [(i * 4) - 1] == 1) {
						GUI.Label (new Rect (pos [11].x + loadtxt_x, pos [11].y + loadtxt_y, 720 + loadtxt_w, 110 + loadtxt_h), savetext [2], fstyle);
					}
					if (savedata [(i * 4) - 0] == 1) {
						GUI.Label (new Rect (pos [12].x + loadtxt_x, pos [12].y + loadtxt_y, 720 + loadtxt_w, 110 + loadtxt_h), savetext [3], fstyle);
					}

					int ib = i * 4 - 3;
					if (ib < 10) {
						GUI.DrawTexture (new Rect (numpos [0].x, numpos [0].y, buttonnum [ib].width, buttonnum [ib].height), buttonnum [ib]);
					} else {
						GUI.DrawTexture (new Rect (numpos [4].x, numpos [4].y, buttonnum [ib / 10].width, buttonnum [ib / 10].height), buttonnum [ib / 10]);
						GUI.DrawTexture (new Rect (numpos [5].x, numpos [5].y, buttonnum [ib % 10].width, buttonnum [ib % 10].height), buttonnum [ib % 10]);
					}

					if (ib + 1 < 10) {
						GUI.DrawTexture (new Rect (numpos [1].x, numpos [1].y, buttonnum [(ib + 1) % 10].width, buttonnum [(ib + 1) % 10].height), buttonnum [(ib + 1) % 10]);
					} else {
						GUI.DrawTexture (new Rect (numpos [6].x, numpos [6].y, buttonnum [(ib + 1) / 10].width, buttonnum [(ib + 1) / 10].height), buttonnum [(ib + 1) / 10]);
						GUI.DrawTexture (new Rect (numpos [7].x, numpos [7].y, buttonnum [(ib + 1) % 10].width, buttonnum [(ib + 1) % 10].height), buttonnum [(ib + 1) % 10]);
					}

					if (ib + 2 < 10) {
						GUI.DrawTexture (new Rect (numpos [2].x, numpos [2].y, buttonnum [(ib + 2) % 10].width, buttonnum [(ib + 2) % 10].height), buttonnum [(ib + 2) % 10]);
					} else {
						GUI.DrawTexture (new Rect (numpos [8].x, numpos [8].y, buttonnum [(ib + 2) / 10].width, buttonnum [(ib + 2) / 10].height), buttonnum [(ib + 2) / 10]);
						GUI.DrawTexture (new Rect (numpos [9].x, numpos [9].y, buttonnum [(ib + 2) % 10].width, buttonnum [(ib + 2) % 10].height), buttonnum [(ib + 2) % 10]);
					}

					if (ib + 3 < 10) {
						GUI.DrawTexture (new Rect (numpos [3].x, numpos [3].y, buttonnum [(ib + 3) % 10].width, buttonnum [(ib + 3) % 10].height), buttonnum [(ib + 3) % 10]);
					} else {
						GUI.DrawTexture (new Rect (numpos [10].x, numpos [10].y, buttonnum [(ib + 3) / 10].width, buttonnum [(ib + 3) / 10].height), buttonnum [(ib + 3) / 10]);
						GUI.DrawTexture (new Rect (numpos [11].x, numpos [11].y, buttonnum [(ib + 3) % 10].width, buttonnum [(ib + 3) % 10].height), buttonnum [(ib + 3) % 10]);
					}
				}
			}
		}
		// Drawn last so that it covers the whole screen during transitions.
		if (blsw == true)
			GUI.DrawTexture (new Rect (0,0,Screen.width,Screen.height), bgblack);

		// Called after the buttons so that GUI.tooltip holds the control under the mouse in this
		// pass.
		HoverChack ();
	}
	
	/// <summary>
	/// While a tooltip is present, its id is compared with the last applied hover state, the
	/// affected button images swap between normal and highlighted, and one hover sound plays if any
	/// button changed. When no tooltip is present, timecount runs down; it is reduced on every
	/// OnGUI call, and Unity may call OnGUI more than once per frame. After the timeout every hover
	/// image is restored, and the frame is hidden if no row is hovered or picked by keyboard.
	/// </summary>
	private void HoverChack(){
		string strtooltip = string.Empty;
		if (InformationScript.instanse.showDaialog == false) {
			// While a dialog is showing, the tooltip is ignored, so hover effects pause.
			strtooltip = GUI.tooltip;
		}
		if (strtooltip != string.Empty) {
			timecount = 0.3f;
			if (typenum == 3) {
				if (strtooltip == "1") {
					nowflg [1] = 1;
				}else{
					nowflg [1] = 0;
				}
				if (strtooltip == "2") {
					nowflg [2] = 1;
				}else{
					nowflg [2] = 0;
				}
				if (strtooltip == "3") {
					nowflg [3] = 1;
				}else{
					nowflg [3] = 0;
				}
				if (strtooltip == "4") {
					nowflg [4] = 1;
				}else{
					nowflg [4] = 0;
				}
				if (strtooltip == "5") {
					nowflg [5] = 1;
				}else{
					nowflg [5] = 0;
				}
				if (strtooltip == "6") {
					nowflg [6] = 1;
				}else{
					nowflg [6] = 0;
				}
				if (strtooltip == "7") {
					nowflg [7] = 1;
				}else{
					nowflg [7] = 0;
				}
				if (strtooltip == "8") {
					nowflg [8] = 1;
				}else{
					nowflg [8] = 0;
				}
				if (strtooltip == "9") {
					nowflg [9] = 1;
				}else{
					nowflg [9] = 0;
				}
				if (strtooltip == "10") {
					nowflg [10] = 1;
				}else{
					nowflg [10] = 0;
				}
				if (strtooltip == "11") {
					nowflg [11] = 1;
				}else{
					nowflg [11] = 0;
				}
				if (strtooltip == "12") {
					nowflg [12] = 1;
				}else{
					nowflg [12] = 0;
				}
				if (strtooltip == "13") {
					nowflg [13] = 1;
				}else{
					nowflg [13] = 0;
				}
				
				// Ids 21 to 40 are tracked here; the swap logic below only reads ids 1 to 12.
				for (int i = 21; i< 41; i++){
					if (strtooltip == string.Empty + i) {
						nowflg [i] = 1;
					}else{
						nowflg [i] = 0;
					}
				}
				
				// Collects whether any button changed so the hover sound plays once, not once per
				// button.
				int sw = 0;
				if (nowflg [1] != didflg [1]) {
					sw =1;
					didflg [1] = nowflg [1];
					if (strtooltip == "1") {
						t2d[1] = LoadTexture2D ("saveloadimage", btn_start_on);
					}else{
						t2d[1] = LoadTexture2D ("saveloadimage", btn_start);
					}
				}
				if (nowflg [2] != didflg [2]) {
					sw =1;
					didflg [2] = nowflg [2];
					if (strtooltip == "2") {
						t2d[2] = LoadTexture2D("saveloadimage",btn_load_on);
					}else{
						t2d[2] = LoadTexture2D("saveloadimage",btn_load);
					}
				}
				
				if (nowflg [3] != didflg [3]) {
					sw =1;
					didflg [3] = nowflg [3];
					if (strtooltip == "3") {
						t2d[3] = LoadTexture2D("saveloadimage",btn_back_on);
					}else{
						t2d[3] = LoadTexture2D("saveloadimage",btn_back);
					}
				}
				// The current page's button is skipped so it keeps its highlighted image.
				if (nowflg [4] != didflg [4]) {
					if(pagenum != 1){
						sw =1;
						didflg [4] = nowflg [4];
						if (strtooltip == "4") {
							t2d[4] = LoadTexture2D("saveloadimage",pbtn_sel_on[0]);
						}else{
							t2d[4] = LoadTexture2D("saveloadimage",pbtn_sel[0]);
						}
					}
				}
				if (nowflg [5] != didflg [5]) {
					if(pagenum != 2){
						sw =1;
						didflg [5] = nowflg [5];
						if (strtooltip == "5") {
							t2d[5] = LoadTexture2D("saveloadimage",pbtn_sel_on[1]);
						}else{
							t2d[5] = LoadTexture2D("saveloadimage",pbtn_sel[1]);
						}
					}
				}
				if (nowflg [6] != didflg [6]) {
					if(pagenum != 3){
						sw =1;
						didflg [6] = nowflg [6];
						if (strtooltip == "6") {
							t2d[6] = LoadTexture2D("saveloadimage",pbtn_sel_on[2]);
						}else{
							t2d[6] = LoadTexture2D("saveloadimage",pbtn_sel[2]);
						}
					}
				}
				if (nowflg [7] != didflg [7]) {
					if(pagenum != 4){
						sw =1;
						didflg [7] = nowflg [7];
						if (strtooltip == "7") {
							t2d[7] = LoadTexture2D("saveloadimage",pbtn_sel_on[3]);
						}else{
							t2d[7] = LoadTexture2D("saveloadimage",pbtn_sel[3]);
						}
					}
				}
				if (nowflg [8] != didflg [8]) {
					if(pagenum != 5){
						sw =1;
						didflg [8] = nowflg [8];
						if (strtooltip == "8") {
							t2d[8] = LoadTexture2D("saveloadimage",pbtn_sel_on[4]);
						}else{
							t2d[8] = LoadTexture2D("saveloadimage",pbtn_sel[4]);
						}
					}
				}
				// didflg for the slot rows stays 0 here, so the frame is moved onto the hovered
				// row on every call while the mouse stays over it. Rows 2 to 4 also clear the
				// keyboard pick; row 1 does not.
				if (nowflg [9] != didflg [9]) {
					pos [17].x = pos [9].x;
					pos [17].y = pos [9].y;
				}
				if (nowflg [10] != didflg [10]) {
					pos [17].x = pos [10].x;
					pos [17].y = pos [10].y;
					CursorNum = 0;
				}
				if (nowflg [11] != didflg [11]) {
					pos [17].x = pos [11].x;
					pos [17].y = pos [11].y;
					CursorNum = 0;
				}
				if (nowflg [12] != didflg [12]) {
					pos [17].x = pos [12].x;
					pos [17].y = pos [12].y;
					CursorNum = 0;
				}
				
				if (sw == 1) {
					CreateSeScript.instanse.LoadSE("sys_over");
				}
			}
		} else {
			timecount -= Time.deltaTime;
			
			if (timecount < 0) {
				// After a timeout, the next reset can happen only after a further second without a
				// tooltip.
				timecount = 1f;
				if (didflg [1] == 1) {
					nowflg [1] = 0;
					didflg [1] = 0;
					
					t2d[1] = LoadTexture2D("saveloadimage",btn_start);
				}
				if (didflg [2] == 1) {
					nowflg [2] = 0;
					didflg [2] = 0;
					t2d[2] = LoadTexture2D("saveloadimage",btn_load);
				}
				if (didflg [3] == 1) {
					nowflg [3] = 0;
					didflg [3] = 0;
					t2d[3] = LoadTexture2D("saveloadimage",btn_back);
				}
				if (didflg [4] == 1) {
					if(pagenum != 1){
						nowflg [4] = 0;
						didflg [4] = 0;
						t2d[4] = LoadTexture2D("saveloadimage",pbtn_sel[0]);
					}
				}
				if (didflg [5] == 1) {
					if(pagenum != 2){
						nowflg [5] = 0;
						didflg [5] = 0;
						t2d[5] = LoadTexture2D("saveloadimage",pbtn_sel[1]);
					}
				}
				if (didflg [6] == 1) {
					if(pagenum != 3){
						nowflg [6] = 0;
						didflg [6] = 0;
						t2d[6] = LoadTexture2D("saveloadimage",pbtn_sel[2]);
					}
				}
				if (didflg [7] == 1) {
					if(pagenum != 4){
						nowflg [7] = 0;
						didflg [7] = 0;
						t2d[7] = LoadTexture2D("saveloadimage",pbtn_sel[3]);
					}
				}
				if (didflg [8] == 1) {
					if(pagenum != 5){
						nowflg [8] = 0;
						didflg [8] = 0;
						t2d[8] = LoadTexture2D("saveloadimage",pbtn_sel[4]);
					}
				}
				if (didflg [9] == 1) {
					nowflg [9] = 0;
					didflg [9] = 0;
				}
				if (didflg [10] == 1) {
					nowflg [10] = 0;
					didflg [10] = 0;
				}
				if (didflg [11] == 1) {
					nowflg [11] = 0;
					didflg [11] = 0;
				}
				if (didflg [12] == 1) {
					nowflg [12] = 0;
					didflg [12] = 0;
				}
				
				// The frame is parked off screen at (2000,2000) only when no row is hovered and no
				// row is picked by keyboard.
				if (didflg [9] == 0 && didflg [10] == 0 && didflg [11] == 0 && didflg [12] == 0 && CursorNum == 0) {
					pos [17].x = 2000;
					pos [17].y = 2000;
				}
			}
		}
	}
	
	public void PushEsc(){
		// Behaves like the back button: acmv 3 fades out and loads GameMain.
		typenum = 4;
		acmv = 3;
	}

	public void InfoReset(){
		// Cancel path of the overwrite dialog: returns to the input phase and drops the chosen
		// row.
		typenum = 3;
		thouchbox = 0;
	}

	public void InfoDoSave(){
		// Confirm path of the overwrite dialog: saves into the will_Savenum set by Update,
		// refreshes the page, and returns to input.
		SaveActive ();
		ResetPage ();
		typenum = 3;
		thouchbox = 0;
	}

	public void ChangeBG(string file_name){
		// Replaces the built-in background with an image from the bgimage folder.
		t2d[0] = LoadTexture2D ("bgimage",file_name);
	}

	//以下読み込み系スクリプト集
	void SavesystemRead(){
		// Reads the system saveload file as UTF-8, splits it into non-empty lines, then splits
		// each line on spaces and '='. Only FileNotFoundException is caught.
		FileInfo info = FileLoad.Filepathinfo("system","saveload");
		
		try
		{
			using (var file = new StreamReader(info.OpenRead(), Encoding.UTF8))
			{
				var separator = new char[] {'\r', '\n'};
				savesystem = (file.ReadToEnd().Split(separator, StringSplitOptions.RemoveEmptyEntries));
			}
		}
		catch (FileNotFoundException)
		{
			UnityEngine.Debug.Log("ファイルが見つかりません。");
		}
		string[] splt;
		var space = new char[]{' ','='};
		for(int i=0;i<savesystem.Length;i++){
			// For example, "page1 = a b" becomes ["page1","a","b"].
			splt = savesystem[i].Split(space, StringSplitOptions.RemoveEmptyEntries);
			// The first six lines are read by position: the two wall images, then normal and
			// highlighted names for the save, load, start and back buttons. Every later line is
			// matched on its first word.
			if(i==0)
				wall_save = splt[0];
			else if(i==1)
				wall_load = splt[0];
			else if(i==2){
				btn_save = splt[0];
					btn_save_on = splt[1];
			}else if(i==3){
				btn_load = splt[0];
					btn_load_on = splt[1];
			}else if(i==4){
				btn_start = splt[0];
					btn_start_on = splt[1];
			}else if(i==5){
				btn_back = splt[0];
					btn_back_on = splt[1];
			}else if(splt[0]=="page1"){
				pbtn_sel[0] = splt[1];
					pbtn_sel_on[0] = splt[2];
			}else if(splt[0]=="page2"){
				pbtn_sel[1] = splt[1];
					pbtn_sel_on[1] = splt[2];
			}else if(splt[0]=="page3"){
				pbtn_sel[2] = splt[1];
					pbtn_sel_on[2] = splt[2];
			}else if(splt[0]=="page4"){
				pbtn_sel[3] = splt[1];
					pbtn_sel_on[3] = splt[2];
			}else if(splt[0]=="page5"){
				pbtn_sel[4] = splt[1];
					pbtn_sel_on[4] = splt[2];
			}else if(splt[0]=="page6"){
				pbtn_sel[5] = splt[1];
					pbtn_sel_on[5] = splt[2];
			}else if(splt[0]=="page7"){
				pbtn_sel[6] = splt[1];
					pbtn_sel_on[6] = splt[2];
			}else if(splt[0]=="page8"){
				pbtn_sel[7] = splt[1];
					pbtn_sel_on[7] = splt[2];
			}else if(splt[0]=="page9"){
				pbtn_sel[8] = splt[1];
					pbtn_sel_on[8] = splt[2];
			}else if(splt[0]=="page10"){
				pbtn_sel[9] = splt[1];
					pbtn_sel_on[9] = splt[2];
			}else if(splt[0]=="sam_bgs"){
				sl_sam_bg = splt[1];
			}else if(splt[0]=="hide"){
				sl_hide = splt[1];
			}else if(splt[0]=="waku"){
				sl_waku = splt[1];
			}else if(splt[0]=="num0"){
				number_0= splt[1];
			}else if(splt[0]=="num1"){
				number_1 = splt[1];
			}else if(splt[0]=="num2"){
				number_2 = splt[1];
			}else if(splt[0]=="num3"){
				number_3 = splt[1];
			}else if(splt[0]=="num4"){
				number_4 = splt[1];
			}else if(splt[0]=="num5"){
				number_5 = splt[1];
			}else if(splt[0]=="num6"){
				number_6 = splt[1];
			}else if(splt[0]=="num7"){
				number_7 = splt[1];
			}else if(splt[0]=="num8"){
				number_8 = splt[1];
			}else if(splt[0]=="num9"){
				number_9 = splt[1];
			}else if(splt[0]=="FontColor"){
				// FontColor takes 0 to 255 channel values, so "FontColor 255 128 0" becomes (1,
				// about 0.502, 0, 1).
				float r = 0;
				float g = 0;
				float b = 0;
				r = float.Parse(splt[1]);
				g = float.Parse(splt[2]);
				b = float.Parse(splt[3]);
				
				FontColor = new Color(r/255,g/255,b/255,1);
			}
		}
	}
	
	private byte[] LoadBytes(string path)
	{
		// Reads the whole file into one array; closing the reader also closes the stream.
		System.IO.FileStream fs = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read);
		System.IO.BinaryReader bin = new System.IO.BinaryReader(fs);
		byte[] result = bin.ReadBytes((int)bin.BaseStream.Length);
		bin.Close();
		return result;
	}
	// 画像読み込み
	public Texture2D LoadTexture2D(string folder_name,string file_name) { 
		// Delegates to FileLoad, which resolves the folder and file name.
		return FileLoad.LoadTexture2D (folder_name, file_name);
	}

	//セーブデータロード
	string LoadSaveData(string pas){
		// Returns the caption of a save record: its thirteenth non-empty line, with "[r]" turned
		// into a space and "nowtext " removed. For example, "nowtext Hello[r]world" becomes "Hello
		// world". If the file is missing, texts keeps the lines of the previous record.
		FileInfo info = new FileInfo(FileLoad.SavePath()+"/"+pas);
		try
		{
			using (var file = new StreamReader(info.OpenRead(), Encoding.UTF8))
			{
				var separator = new char[] {'\r', '\n'};
				texts = (file.ReadToEnd().Split(separator, StringSplitOptions.RemoveEmptyEntries));
			}
		}
		catch (FileNotFoundException)
		{
			UnityEngine.Debug.Log("シナリオファイルが見つかりません。");
		}

		string tmptxt = texts[12];
		tmptxt = tmptxt.Replace("[r]"," ");
		tmptxt = tmptxt.Replace("nowtext ",string.Empty);
		return tmptxt;
	}

	/// <summary>
	/// Builds a thumbnail for the record savedataNNd, using the value of its last BG line, or
	/// "empty" when there is none. A background listed in ThumList is loaded in full and blended
	/// with its overlay; otherwise Thumbnail/&lt;bg&gt;_t is used if present; otherwise the stored
	/// thumbnail is used, which is thumbnail99 for pas 99 and savedataNNt for other slots.
	/// </summary>
	Texture2D LoadThumpic(int pas){
		Texture2D tex = new Texture2D (0, 0);
		string[] texts = new string[1];
		string savedatadname = "savedata"+pas.ToString("D2")+"d";
		if (pas == 99) {
			savedatadname = "savedata99d";
		}
			FileInfo info = new FileInfo(FileLoad.SavePath()+"/"+
			                             savedatadname);
		string chackbgname ="empty";
		try
		{
			using (var file = new StreamReader(info.OpenRead(), Encoding.UTF8))
			{
				var separator = new char[] {'\r', '\n'};
				texts = (file.ReadToEnd().Split(separator, StringSplitOptions.RemoveEmptyEntries));

				string[] splt;
				var space = new char[]{' ','='};
				for(int i = 0;i<texts.Length;i++){
					splt = texts[i].Split(space, StringSplitOptions.RemoveEmptyEntries);
					// Each BG line overwrites the previous one, so the last line in the record
					// decides.
					if(splt[0]=="BG"){
						chackbgname = splt[1];
					}
				}
				Debug.Log("chackbgname "+ chackbgname);
			}
		}
		catch (FileNotFoundException)
		{
			UnityEngine.Debug.Log("シナリオファイルが見つかりません。");
		}

		if (ChackThumList (chackbgname)) {
			Debug.Log("tex1"+chackbgname);
			tex = FileLoad.LoadTexture2D ("bgimage", chackbgname);
			UpdateThumPic(tex,chackbgname);
		} else {
			if (FileLoad.SarchPic ("Thumbnail", chackbgname + "_t")) {
				Debug.Log("tex2"+chackbgname);
				tex = FileLoad.LoadTexture2D ("Thumbnail", chackbgname + "_t");
			} else {
				Debug.Log("tex3"+pas.ToString("D2"));
				if(pas.ToString("D2") == "99"){
					tex = FileLoad.LoadTexture2D("SaveData","thumbnail99");
				}else{
					tex = FileLoad.LoadTexture2D("SaveData","savedata"+pas.ToString("D2")+"t");
				}
			}
		}
		return(tex);
	}

	/// <summary>
	/// Searches the first column of ThumList for filename. Length divided by Rank gives the row
	/// count for a two-column array: three rows give 6/2=3. Rows skipped as headers are null and
	/// never match.
	/// </summary>
	private static bool ChackThumList(string filename){
		bool ret = false;
		Debug.Log ("ThumList.Length=" + ThumList.Length);
		Debug.Log ("ThumList.Rank=" + ThumList.Rank);
		for(int i = 0;i<(ThumList.Length/ThumList.Rank);i++){
			Debug.Log ("i=" + i);
			if(ThumList[i,0] == filename){
				ret = true;
				// Pushing i past the end ends the loop after the first match.
				i = ThumList.Length + 1;
			}
		}
		return ret;
	}

	/// <summary>
	/// Finds the overlay name listed for bgname, loads it from the Thumbnail folder, and adds each
	/// overlay pixel's colour, scaled by its alpha, to the matching pixel of tex. For example, base
	/// red 0.4 plus overlay red 0.5 at alpha 0.6 gives 0.7. It expects the overlay to have at least
	/// as many pixels as tex, and changes tex in place before returning it.
	/// </summary>
	private static Texture2D UpdateThumPic (Texture2D tex,string bgname) {
		Debug.Log ("UpdateThumPic");
		string sampic =string.Empty;
		for(int i = 0;i<ThumList.Length;i++){
			if(ThumList[i,0] == bgname){
				sampic = ThumList[i,1];
				i =ThumList.Length;
			}
		}

		Texture2D input = FileLoad.LoadTexture2D ("Thumbnail", sampic);

		Color[] thumcolor, sampiccolor;
		Color thumcol = Color.clear;
		Color spmpccol = Color.clear;

		thumcolor = tex.GetPixels(0, 0, tex.width, tex.height);
		sampiccolor = input.GetPixels(0, 0, input.width, input.height);
		Debug.Log ("ColorMig r=" + thumcolor [0].r + " r="+sampiccolor[0].r+" a="+sampiccolor[0].a);
		for (int i = 0; i < thumcolor.Length; i++){
			thumcolor[i].r = thumcolor[i].r + (sampiccolor [i].r*sampiccolor [i].a);
			thumcolor[i].g = thumcolor[i].g + (sampiccolor [i].g*sampiccolor [i].a);
			thumcolor[i].b = thumcolor[i].b + (sampiccolor [i].b*sampiccolor [i].a);
		}
		
		tex.SetPixels(thumcolor);
		tex.Apply();

		return(tex);
	}

	/// <summary>
	/// Rebuilds ThumList from the system ThumList file, one row per non-empty line in "background =
	/// overlay" form. It starts from an empty list, so a missing file leaves no entries.
	/// </summary>
	private void SetThumList(){
		string[] texts = new string [1];
		ThumList = new string [0,2];
		FileInfo info_sys2 = FileLoad.Filepathinfo("system","ThumList");
		try
		{
			using (var file = new StreamReader(info_sys2.OpenRead(), Encoding.UTF8))
			{
				var separator = new char[] {'\r', '\n'};
				texts = (file.ReadToEnd().Split(separator, StringSplitOptions.RemoveEmptyEntries));
				Debug.Log ("LoadThumtexts.Length = " + texts.Length);
				ThumList = new string[texts.Length, 2];
				string[] splt;
				var space = new char[] { ' ', '=' };
				for (int i = 0; i < texts.Length; i++) {
					splt = texts[i].Split(space, StringSplitOptions.RemoveEmptyEntries);
					Debug.Log ("ThumList=" + texts[i]);
					// Lines containing the header marker are skipped, leaving their row null.
					if (splt[0].IndexOf("対応CG名") != -1) {
						continue;
					}
					ThumList[i,0] = splt[0];
					ThumList[i,1] = splt[1];
				}
			}
		}
		catch (FileNotFoundException)
		{
			UnityEngine.Debug.Log("シナリオファイルが見つかりません。");
		}
	}
}
