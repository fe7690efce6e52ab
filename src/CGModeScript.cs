/*
 * Runs a CG gallery screen: thumbnails sit on pages of twenty slots, unlocked slots can be opened
 * and stepped through frame by frame, and buttons lead to other modes. Start reads the layout,
 * settings and BGM files, the CGset list of every frame and the DidCG list of seen frames, and
 * ChackSet matches the two into per-slot frame names, unlock flags and a completion percentage.
 * Update runs a state machine on typenum: 1 waits after a fade, 3 takes input, 10 leaves the
 * scene, and 11 shows a CG through ShowCG. When FreeSW is set, ClickableMapScript handles
 * hit-testing and display; otherwise OnGUI draws the widgets and HoverChack tracks hovering
 * through GUI tooltips. Fullscreen letterbox offsets (winaspx, winaspy) are added to every
 * position by SetPos.
 */
using System;
using System.IO;
using UnityEngine;

//CGモード処理を司るスクリプト
public class CGModeScript : MonoBehaviour
{
	/// <summary>
	/// Set to the running instance in Start.
	/// </summary>
	public static CGModeScript instanse;
	private int text_num;
	/// <summary>
	/// Lines of the CGset file, each "slot name" or "slot name sub", split on spaces and '='.
	/// </summary>
	private string[] texts;
	/// <summary>
	/// Lines of the system bgm file; only the second line is parsed.
	/// </summary>
	private string[] soundname;
	/// <summary>
	/// Slot number parsed from each CGset line; ChackSet resizes it to the larger of the CGset and
	/// DidCG line counts, so entries past the CGset lines stay 0.
	/// </summary>
	private int[] ar0num = new int[200];
	private int[] cut0num = new int[200];
	/// <summary>
	/// Indexed [slot, frame]: background file names of the unlocked frames, appended by ChackSet in
	/// CGset line order, which becomes the viewing order.
	/// </summary>
	private string[,] cgfname = new string[200,100];
	/// <summary>
	/// Parallel to cgfname: overlay image for the same frame, String.Empty when the frame has none.
	/// </summary>
	private string[,] cgsubfname = new string[200,100];
	/// <summary>
	/// Number of unlocked frames stored per slot, and so the next free column in cgfname.
	/// </summary>
	private int[] cgfcnt = new int[200];
	/// <summary>
	/// Number of CGset lines per slot, unlocked or not; a slot is clickable only when this is
	/// nonzero, and it is the total in the "n / total" counter.
	/// </summary>
	private int[] countofcg = new int[200];
	/// <summary>
	/// 1x1 opaque black texture stretched over the screen while blsw is true.
	/// </summary>
	private Texture2D bgblack;
	/// <summary>
	/// When true, OnGUI draws the black cover last, over everything else.
	/// </summary>
	private bool blsw;

	/// <summary>
	/// Fullscreen state seen on the last check; a difference from Screen.fullScreen marks a toggle.
	/// </summary>
	private bool oldFscreen;
	private int CursorNum;
	/// <summary>
	/// Scene loaded once the transition timer runs out; while empty, nothing is loaded.
	/// </summary>
	private string lebelname = String.Empty;
	private string bgmname;
	private Texture2D clear;
	/// <summary>
	/// Seconds state 10 waits after starting the fade before loading the scene.
	/// </summary>
	private float acrosstimer = 0.4f;
	/// <summary>
	/// Grace time in seconds before hover flags are cleared after the tooltip goes empty.
	/// </summary>
	private float timecount;
	
	private int fignum_num;
	/// <summary>
	/// Lines of the DidCG save file: names of frames the player has seen.
	/// </summary>
	private string[] figtexts;
	private string url = String.Empty;
	
	private int CGnumCount;
	private int MaxPageNum;
	private int MaxCgNum;
	private int AllDidNum;
	/// <summary>
	/// Completion percentage drawn at pos[26].
	/// </summary>
	private int parnum;
	/// <summary>
	/// Per slot: 1 when at least one of its frames is unlocked, else 0.
	/// </summary>
	private int[] cgsamnesw = new int[200];
	/// <summary>
	/// Tooltip id (29 to 32) of the hovered page button, 0 otherwise.
	/// </summary>
	private int pagebuttonhover;
	/// <summary>
	/// Step counter for ChackFullScWin; 0 means no switch in progress.
	/// </summary>
	private int cfwcnt;
	/// <summary>
	/// Counts down to 0 after returning to a window.
	/// </summary>
	private float feedcnt;
	/// <summary>
	/// Texture slots: 0 page background, 1 to 4 mode buttons, 5 to 24 thumbnails, 25 full CG, 26
	/// translucent dim, 27 CG overlay.
	/// </summary>
	private Texture2D[] t2d;
	/// <summary>
	/// 1-based page; page p covers slots 20p-19 through 20p.
	/// </summary>
	private int pagenum = 1;
	/// <summary>
	/// Only indices 8 to 13 get images: normal and "on" pictures for page buttons 1 to 3.
	/// </summary>
	private Texture2D[] pagebutton;
	/// <summary>
	/// Seconds timer shared by the fade-in wait of state 1 and the click delay while viewing a CG.
	/// </summary>
	private float countnum;
	private int size = 30;
	/// <summary>
	/// True until the first ShowCG call of a viewing has started its fade; reset when the viewing
	/// ends.
	/// </summary>
	private bool sw2 = true;
	/// <summary>
	/// 1-based frame being shown while viewing; 0 when idle, and 100 or more ends the viewing.
	/// </summary>
	private int CGstate;
	/// <summary>
	/// Set when a right click ended a viewing, so the next PushRigth call does not also leave the
	/// screen.
	/// </summary>
	private bool pushright;
	/// <summary>
	/// Screen state: 1 waits before taking input, 3 selects, 10 leaves the scene, 11 views a CG.
	/// </summary>
	public int typenum;
	/// <summary>
	/// Slot being viewed; 0 when none.
	/// </summary>
	private int callCG;
	/// <summary>
	/// Empty style, so buttons draw only their texture.
	/// </summary>
	GUIStyle Buttonstyle = new GUIStyle();
	GUIStyle style;
	GUIStyle numstyle;
	/// <summary>
	/// Destination picked in AcrossScene: 1 CGMode, 2 SceneMode, 3 SoundMode, 4 GameTitle.
	/// </summary>
	public int asn;
	/// <summary>
	/// 0 until AcrossScene has been started for the current transition.
	/// </summary>
	private int ass;
	string hover = string.Empty;
	/// <summary>
	/// Scene named in PlayerPrefs "from" on entry; the BGM starts only when it is GameTitle or
	/// SoundMode.
	/// </summary>
	private string GameFrom;
	/// <summary>
	/// True when the page background has _t and _p variants; ClickableMapScript then takes over
	/// drawing and clicks.
	/// </summary>
	private bool FreeSW;
	/// <summary>
	/// Lines of syscg; the first six are read by position, the rest by key.
	/// </summary>
	private string[] system;
	private string CGpage;
	private string Mode_CG;
	private string Mode_CG_on;
	private string Mode_Scene;
	private string Mode_Scene_on;
	private string Mode_Sound;
	private string Mode_Sound_on;
	private string Mode_Back;
	private string Mode_Back_on;
	private string cg_hide;
	/// <summary>
	/// Thumbnail file per slot, stored at slot-1, from "ThumN" lines of syscg.
	/// </summary>
	private string[] Thumbnail = new string[200];
	/// <summary>
	/// Screen positions indexed like t2d, plus 25 for the full CG and 26 for the percentage label.
	/// </summary>
	private Vector2[] pos = new Vector2[27];
	/// <summary>
	/// Entries 4 to 6 place page buttons 1 to 3; entry 7 can only be set from poscg.
	/// </summary>
	private Vector2[] buttonpos = new Vector2[8];
	/// <summary>
	/// Per tooltip id: hovered in this GUI pass (nowflg) versus the last state acted on (didflg); a
	/// difference triggers sounds and image swaps once.
	/// </summary>
	private int[] nowflg = new int[55];
	private int[] didflg = new int[55];
	/// <summary>
	/// Material folder name; TextTestOut writes under it.
	/// </summary>
	private string FileName = "GameMaterial";
	/// <summary>
	/// Design resolution; Awake overwrites it from PlayerPrefs, where a missing key reads as 0.
	/// </summary>
	private int prj_sizex = 1280;
	private int prj_sizey = 720;
	/// <summary>
	/// Aspect mode: 1 for 16:9, 2 for 4:3.
	/// </summary>
	private int prj_size = 1;
	/// <summary>
	/// Letterbox offset in pixels that centres the design area in fullscreen; 0 in a window.
	/// </summary>
	private float winaspx;
	private float winaspy;
	/// <summary>
	/// Layout variant from the first syscg line; SetPos knows 0 and 1.
	/// </summary>
	private int cgbuttonset;
	
	void Awake()
	{
		// Loads the design resolution and, when starting in fullscreen, works out the letterbox
		// offset before SetPos first runs.
		FileName = FileLoad.MaterialName;
		prj_sizex = PlayerPrefs.GetInt("prj_sizex");
		prj_sizey = PlayerPrefs.GetInt("prj_sizey");
		prj_size = PlayerPrefs.GetInt("prj_size");
		oldFscreen = Screen.fullScreen;

		if(Screen.fullScreen){
			if(prj_size == 1){
				// Taller than 16:9: keep the design width and pad vertically. For 1280x720 on a
				// 1280x1024 desktop, 1024*16 > 1280*9, so ox = 1280*1024, oy = 1024 and winaspy =
				// (1024-720)/2 = 152.
				if (Screen.currentResolution.height*16 > Screen.currentResolution.width*9)
				{
					float ox = prj_sizex * Screen.currentResolution.height;
					float oy = ox/Screen.currentResolution.width;
					winaspy = ((oy-prj_sizey)/2);
				} else {
					// Wider than 16:9 or exactly 16:9: keep the design height and pad
					// horizontally. On 1920x1080, oy = 720*1920/1080 = 1280, so winaspx = 0.
					float ox = prj_sizey * Screen.currentResolution.width;
					float oy = ox/Screen.currentResolution.height;
					winaspx = ((oy-prj_sizex)/2);
				}
			}else if(prj_size == 2){
				//4:3
				if (Screen.currentResolution.height*4 > Screen.currentResolution.width*3)
				{
					float ox = prj_sizex * Screen.currentResolution.height;
					float oy = ox/Screen.currentResolution.width;
					winaspy = ((oy-prj_sizey)/2);
				} else {
					float ox = prj_sizey * Screen.currentResolution.width;
					float oy = ox/Screen.currentResolution.height;
					winaspx = ((oy-prj_sizex)/2);
				}
			}
		}
	}
	
	// Use this for initialization
	void Start()
	{
		// Reads the previous scene, then records this one so the next scene sees "CGMode".
		GameFrom = PlayerPrefs.GetString("from");
		PlayerPrefs.SetString("from", "CGMode");

		FadeInOutScript.StartAlphaFade (Color.black, true, 1, 0.1f);

		instanse = this;
		// Placeholder textures give every slot a valid width and height before anything is loaded.
		t2d = new Texture2D[size];
		for(int i=0; i < size; i++){
			t2d[i] = new Texture2D(0, 0);
		}
		// Empty strings rather than null, because ChackSet, ShowCG and TextTestOut compare these
		// tables with String.Empty.
		for(int i = 0; i < 200; i++){
			cgfcnt[i] = 0;
			
			for(int j = 0; j < 100; j++){
				cgfname[i,j] = String.Empty;
				cgsubfname[i,j] = String.Empty;
			}
			countofcg[i] = 0;
			Thumbnail[i] = String.Empty;
		}
		bgblack = new Texture2D(1,1);
		bgblack.SetPixel(0,0, new Color(0f, 0f, 0f, 1f));
		bgblack.Apply();
		// Fully transparent texture used as the overlay when a frame has no sub image.
		clear = new Texture2D(1,1);
		clear.SetPixel(0,0, new Color(0f, 0f, 0f, 0f));
		clear.Apply();
		// With countnum at 1, the first Update already fails countnum < 1, so state 1 moves
		// straight on to state 3 and may start the BGM.
		countnum = 1f;
		typenum = 1;

		// CGpage1 is tried first; if it exists without both variants, the plain CGpage fallback is
		// not tried and FreeSW stays false.
		if(FileLoad.SarchPic("recallimage", "CGpage1")){
			if(FileLoad.SarchPic("recallimage", "CGpage1_t") && FileLoad.SarchPic("recallimage", "CGpage1_p")){
				FreeSW = true;

				ClickableMapScript.instanse.SetRecallClicMap("recallimage", "CGpage1");
			}
		}else if(FileLoad.SarchPic("recallimage", "CGpage_t") && FileLoad.SarchPic("recallimage", "CGpage_p")){
			FreeSW = true;

			ClickableMapScript.instanse.SetRecallClicMap("recallimage", "CGpage");
		}

		// Must run before the texture loads and SetPos below, which use the file names and
		// cgbuttonset it sets.
		systemRead();
		pagebutton = new Texture2D[18];
		for(int i = 0; i < 18; i++){
			pagebutton[i] = new Texture2D(0, 0);
		}
		pagebutton[8] = LoadTexture2D("recallimage", "Page_btn1");
		pagebutton[9] = LoadTexture2D("recallimage", "Page_btn1_on");
		pagebutton[10] = LoadTexture2D("recallimage", "Page_btn2");
		pagebutton[11] = LoadTexture2D("recallimage", "Page_btn2_on");
		pagebutton[12] = LoadTexture2D("recallimage", "Page_btn3");
		pagebutton[13] = LoadTexture2D("recallimage", "Page_btn3_on");
		// Without the clickable map, load the page background, the highlighted CG-mode button, the
		// other mode buttons and the hidden image in every thumbnail slot until ReadThumbnail
		// replaces them.
		if(FreeSW == false){
			t2d[0] = LoadTexture2D("recallimage", CGpage);
			t2d[1] = LoadTexture2D("recallimage", Mode_CG_on);
			t2d[2] = LoadTexture2D("recallimage", Mode_Scene);
			t2d[3] = LoadTexture2D("recallimage", Mode_Sound);
			t2d[4] = LoadTexture2D("recallimage", Mode_Back);
			t2d[5] = LoadTexture2D("recallimage", cg_hide);
			t2d[6] = LoadTexture2D("recallimage", cg_hide);
			t2d[7] = LoadTexture2D("recallimage", cg_hide);
			t2d[8] = LoadTexture2D("recallimage", cg_hide);
			t2d[9] = LoadTexture2D("recallimage", cg_hide);
			t2d[10] = LoadTexture2D("recallimage", cg_hide);
			t2d[11] = LoadTexture2D("recallimage", cg_hide);
			t2d[12] = LoadTexture2D("recallimage", cg_hide);
			t2d[13] = LoadTexture2D("recallimage", cg_hide);
			t2d[14] = LoadTexture2D("recallimage", cg_hide);
			t2d[15] = LoadTexture2D("recallimage", cg_hide);
			t2d[16] = LoadTexture2D("recallimage", cg_hide);
			t2d[17] = LoadTexture2D("recallimage", cg_hide);
			t2d[18] = LoadTexture2D("recallimage", cg_hide);
			t2d[19] = LoadTexture2D("recallimage", cg_hide);
			t2d[20] = LoadTexture2D("recallimage", cg_hide);
			t2d[21] = LoadTexture2D("recallimage", cg_hide);
			t2d[22] = LoadTexture2D("recallimage", cg_hide);
			t2d[23] = LoadTexture2D("recallimage", cg_hide);
		}
		// 40% black used to dim thumbnails.
		t2d[26] = new Texture2D(1, 1);
		t2d[26].SetPixel(0,0, new Color(0f, 0f, 0f, 0.4f));
		t2d[26].Apply();
		SetPos();
		SoundNameRead();
		style = new GUIStyle();
		style.fontSize = 32;
		style.richText = true;
		style.wordWrap = false;

		style.alignment = TextAnchor.MiddleCenter;
		style.normal.textColor = Color.white;
		// Black copy of the label style, drawn 2 px offset as a shadow under the white text.
		numstyle = new GUIStyle();
		numstyle.fontSize = 32;
		numstyle.richText = true;
		numstyle.wordWrap = false;

		numstyle.alignment = TextAnchor.MiddleCenter;
		numstyle.normal.textColor = Color.black;
		// Order matters: ChackSet needs texts and figtexts from the two loaders, and ReadThumbnail
		// needs the cgsamnesw flags ChackSet sets.
		LoadCGConfig();
		LoadCGData();
		ChackSet();
		ReadThumbnail();
		// The int overload of Random.Range excludes the upper bound, so this picks 1 or 2 and
		// plays one of two voices.
		switch(UnityEngine.Random.Range(1,3)){
		case 1:
			CreateVoiceScript.instanse.LoadSound("sys_cg001");
			break;
		case 2:
			CreateVoiceScript.instanse.LoadSound("sys_cg002");
			break;
		}
	}
	
	void SetPos()
	{
		// Rebuilds every position from hard-coded design coordinates, lets poscg override them,
		// then adds the letterbox offset; it is called again on each fullscreen change.
		buttonpos[0] = new Vector2(70,157);
		buttonpos[1] = new Vector2(70,157+61);
		buttonpos[2] = new Vector2(70,157+(61*2));
		buttonpos[3] = new Vector2(70,157+(61*3));
		buttonpos[4] = new Vector2(995,523);
		buttonpos[5] = new Vector2(1075,523);
		buttonpos[6] = new Vector2(1155,523);
		buttonpos[7] = new Vector2(0,0);

		// 4:3 layout: fixed mode-button row and thumbnail grid.
		if(prj_size == 2){
			pos[0] = new Vector2(0,0);
			pos[1] = new Vector2(161,63);
			pos[2] = new Vector2(318,63);
			pos[3] = new Vector2(475,63);
			
			pos[4] = new Vector2(658,58);
			
			pos[5] = new Vector2(102,130);
			pos[6] = new Vector2(272,130);
			pos[7] = new Vector2(442,130);
			pos[8] = new Vector2(612,130);
			
			pos[9] = new Vector2(102,260);
			pos[10] = new Vector2(272,260);
			pos[11] = new Vector2(442,260);
			pos[12] = new Vector2(612,260);
			
			pos[13] = new Vector2(102,390);
			pos[14] = new Vector2(272,390);
			pos[15] = new Vector2(442,390);
			pos[16] = new Vector2(612,390);
			
			pos[17] = new Vector2(627,373);
			pos[18] = new Vector2(807,373);
			pos[19] = new Vector2(987,373);
			
			pos[20] = new Vector2(267,481);
			pos[21] = new Vector2(447,481);
			pos[22] = new Vector2(627,481);
			pos[23] = new Vector2(807,481);
			pos[24] = new Vector2(987,481);
			
			pos[25] = new Vector2(0,0);
			pos[26] = new Vector2(0,0);

		}else{
		//切り抜きレートが1280*720の場合
			if(cgbuttonset == 0){
				pos[0] = new Vector2(0,0);
				pos[1] = new Vector2(212+293,57+605);
				pos[2] = new Vector2(394+293,57+605);
				pos[3] = new Vector2(576+293,57+605);
				pos[4] = new Vector2(758+293,57+605);

				pos[5] = new Vector2(30+293,76);
				pos[6] = new Vector2(212+293,76);
				pos[7] = new Vector2(394+293,76);
				pos[8] = new Vector2(576+293,76);
				pos[9] = new Vector2(758+293,76);

				pos[10] = new Vector2(30+293,76+109);
				pos[11] = new Vector2(212+293,76+109);
				pos[12] = new Vector2(394+293,76+109);
				pos[13] = new Vector2(576+293,76+109);
				pos[14] = new Vector2(758+293,76+109);

				pos[15] = new Vector2(30+293,76+(109*2));
				pos[16] = new Vector2(212+293,76+(109*2));
				pos[17] = new Vector2(394+293,76+(109*2));
				pos[18] = new Vector2(576+293,76+(109*2));
				pos[19] = new Vector2(758+293,76+(109*2));

				pos[20] = new Vector2(30+293,76+(109*3));
				pos[21] = new Vector2(212+293,76+(109*3));
				pos[22] = new Vector2(394+293,76+(109*3));
				pos[23] = new Vector2(576+293,76+(109*3));
				pos[24] = new Vector2(758+293,76+(109*3));

				pos[25] = new Vector2(0,0);
				pos[26] = new Vector2(0,0);
			}else if(cgbuttonset == 1){
				// Variant 1: a grid from x = 66 in steps of 200 and y = 127 in steps of 120, with
				// the mode buttons in a column at x = 1118, 80 px apart.
				pos[0] = new Vector2(0,0);
				pos[1] = new Vector2(1118,319);
				pos[2] = new Vector2(1118,399);
				pos[3] = new Vector2(1118,479);
				pos[4] = new Vector2(1118,559);

				pos[5] = new Vector2(66,127);
				pos[6] = new Vector2(266,127);
				pos[7] = new Vector2(466,127);
				pos[8] = new Vector2(666,127);
				pos[9] = new Vector2(866,127);
				pos[10] = new Vector2(66,127+120);
				pos[11] = new Vector2(266,127+120);
				pos[12] = new Vector2(466,127+120);
				pos[13] = new Vector2(666,127+120);
				pos[14] = new Vector2(866,127+120);
				pos[15] = new Vector2(66,127+(120*2));
				pos[16] = new Vector2(266,127+(120*2));
				pos[17] = new Vector2(466,127+(120*2));
				pos[18] = new Vector2(666,127+(120*2));
				pos[19] = new Vector2(866,127+(120*2));
				pos[20] = new Vector2(66,127+(120*3));
				pos[21] = new Vector2(266,127+(120*3));
				pos[22] = new Vector2(466,127+(120*3));
				pos[23] = new Vector2(666,127+(120*3));
				pos[24] = new Vector2(866,127+(120*3));

				pos[25] = new Vector2(0,0);
				pos[26] = new Vector2(0,0);
			}
		}
		// Runs after the defaults so poscg entries win; its coordinates are also in design space
		// and get the offset below.
		ReadCGpos();
		// When a branch above has rebuilt every entry, repeated calls do not stack the offset.
		for(int i = 0; i < pos.Length; i++){
			pos[i].x = pos[i].x + winaspx;
			pos[i].y = pos[i].y + winaspy;
		}
		for(int i = 0; i < 8; i++){
			buttonpos[i].x = buttonpos[i].x + winaspx;
			buttonpos[i].y = buttonpos[i].y + winaspy;
		}
	}
	
	void ChackSet()
	{
		// Builds per-slot data from CGset and DidCG. For example, line "3 ev01" with "ev01" in
		// DidCG gives cgfname[3,0] = "ev01", cgfcnt[3] = 1 and cgsamnesw[3] = 1.
		string name = " ";
		string[] tex;
		char[] delim = {' ', '='};
		int getAll_CG_Num = 0;
		MaxCgNum = texts.Length;
		AllDidNum = figtexts.Length;
		// Sized to the larger count so the arrays cover every line; extra entries stay 0 and are
		// counted into countofcg[0] below.
		if(MaxCgNum < AllDidNum){
			ar0num = new int[AllDidNum];
		}else{
			ar0num = new int[MaxCgNum];
		}
		for(int i = 0; i < MaxCgNum; i++){
			ar0num[i] = 0;
		}
		// First pass: parse slot numbers and track the largest one in MaxPageNum.
		for(int i = 0; i < MaxCgNum; i++){
			name = texts[i];
			tex = name.Split(delim, StringSplitOptions.RemoveEmptyEntries);
			ar0num[i] = int.Parse(tex[0]);
			if(MaxPageNum < ar0num[i]){
				MaxPageNum = ar0num[i];
			}
		}
		// Second pass compares each CGset line with every DidCG line; a repeated name in DidCG
		// adds the frame again.
		for(int i = 0; i < MaxCgNum; i++){
			name = texts[i];
			tex = name.Split(delim, StringSplitOptions.RemoveEmptyEntries);
			for(int j = 0; j < AllDidNum; j++){
				// Two tokens mean a plain frame, matched on its name; three tokens match on the
				// sub name and store both images.
				if(tex.Length < 3){
					if(tex[1] == figtexts[j]){
						getAll_CG_Num++;
						cgsamnesw[ar0num[i]] = 1;
						// Slots must stay below 200 and frames per slot below 100 to fit the
						// tables.
						int cgnum = int.Parse(tex[0]);
						cgfname[cgnum,cgfcnt[cgnum]] = figtexts[j];
						cgsubfname[cgnum,cgfcnt[cgnum]] = String.Empty;
						cgfcnt[cgnum]++;
					}
				}else{
					Debug.Log("1="+tex[1]+" 2="+tex[2]+" j="+figtexts[j]);
					if(tex[2] == figtexts[j]){
						Debug.Log("GetCutin");
						getAll_CG_Num++;
						cgsamnesw[ar0num[i]] = 1;
						int cgnum = int.Parse(tex[0]);
						cgfname[cgnum,cgfcnt[cgnum]] = tex[1];
						cgsubfname[cgnum,cgfcnt[cgnum]] = tex[2];
						cgfcnt[cgnum]++;
					}
				}
			}
		}
		// Counts every CGset line per slot, unlocked or not.
		for(int i = 0; i < ar0num.Length; i++){
			countofcg[ar0num[i]]++;
		}
		CGnumCount = 0;
		for(int i = 0; i < 24; i ++){
			for(int j = 0; j < ar0num.Length; j ++){
				if(MaxPageNum < ar0num[j]){
					MaxPageNum = ar0num[j];
				}
				if(ar0num[j] == i){
					CGnumCount = CGnumCount + 1;
					i = i + 1;
				}
			}
		}
		// Integer percent, truncated: 12 matches out of 30 lines gives 12*100/30 = 40; with no
		// CGset lines it is 0.
		parnum = MaxCgNum == 0 ? 0 : getAll_CG_Num * 100 / MaxCgNum;
	}
	
	void ReadThumbnail()
	{
		// Loads the 20 thumbnails of the current page into t2d[5..24]. Page 2 covers slots 21 to
		// 40, and Thumbnail[(2-1)*20+count1] is the entry stored for slot 21+count1.
		int count1 = 0;
		for(int i = pagenum * 20 - 19; i < pagenum * 20 + 1; i++){
			if(cgsamnesw[i] == 1){
				t2d[count1 + 5] = LoadTexture2D("Thumbnail", Thumbnail[(pagenum-1)*20+count1]);
			}else{
				// Locked slots show the hidden image.
				t2d[count1 + 5] = LoadTexture2D("Thumbnail", cg_hide);
			}
			count1 = count1+ 1;
		}
		if(FreeSW){
			// Passes unlock flags and page to the clickable map so it can show the thumbnails.
			ClickableMapScript.instanse.GetThumSet(cgsamnesw,pagenum);
		}
	}
	
	void Update()
	{
		// C dumps the frame tables to a text file.
		if(Input.GetKeyDown(KeyCode.C)){
			TextTestOut();
		}
		
		// State 1: once a second has passed, start the BGM when arriving from title or sound mode,
		// then accept input in state 3.
		if (typenum == 1) {
			if(countnum < 1){
				countnum = countnum + Time.deltaTime;
			}else{
				if(GameFrom == "GameTitle" || GameFrom == "SoundMode"){
					CreateSoundScript.instanse.LoadSound(bgmname);
				}
				
				countnum = 0;
				typenum = 3;
				ass = 0;
			}
		}
		// State 10: the first frame starts the fade and chooses the scene; after that, any input
		// raises the black cover, and the scene loads when the 0.4 s timer runs out.
		if (typenum == 10) {
			if(ass == 0){
				AcrossScene();
				ass = 1;
			}else{
				if(Input.GetMouseButtonDown(0) || Input.anyKeyDown){
					blsw = true;
				}
				//黒画面が終了したら
				acrosstimer -= Time.deltaTime;
				if (acrosstimer < 0) {
					if(lebelname != string.Empty){
						Application.LoadLevel (lebelname);
						//一応リロード
						acrosstimer = 1;
					}
				}
			}
		}
		// Clickable map input: ids 2 to 4 change mode, 5 to 14 pick pages 1 to 10, 15 to 34 pick
		// thumbnails.
		if(typenum == 3 && FreeSW){
			if(Input.GetMouseButtonDown(0)){
				int mapnum = ClickableMapScript.instanse.RetMapnum();
				if(mapnum == 2){
					asn = 2;
					typenum = 10;
					CreateSeScript.instanse.LoadSE("sys_yes");
				}else if(mapnum == 3){
					asn = 3;
					typenum = 10;
					CreateSeScript.instanse.LoadSE("sys_yes");
				}else if(mapnum == 4){
					asn = 4;
					typenum = 10;
					CreateSeScript.instanse.LoadSE("sys_yes");
				}else if(mapnum == 5){
					if(pagenum != 1){
						ClickableMapScript.instanse.SetRecallClicMap("recallimage", "CGpage1");
						pagenum = 1;
						ClickableMapScript.instanse.GetThumSet(cgsamnesw,pagenum);
					}
				}else if(mapnum == 6){
					if(pagenum != 2){
						ClickableMapScript.instanse.SetRecallClicMap("recallimage", "CGpage2");
						pagenum = 2;
						ClickableMapScript.instanse.GetThumSet(cgsamnesw,pagenum);
					}
				}else if(mapnum == 7){
					if(pagenum != 3){
						ClickableMapScript.instanse.SetRecallClicMap("recallimage", "CGpage3");
						pagenum = 3;
						ClickableMapScript.instanse.GetThumSet(cgsamnesw,pagenum);
					}
				}else if(mapnum == 8){
					if(pagenum != 4){
						ClickableMapScript.instanse.SetRecallClicMap("recallimage", "CGpage4");
						pagenum = 4;
						ClickableMapScript.instanse.GetThumSet(cgsamnesw,pagenum);
					}
				}else if(mapnum == 9){
					if(pagenum != 5){
						ClickableMapScript.instanse.SetRecallClicMap("recallimage", "CGpage5");
						pagenum = 5;
						ClickableMapScript.instanse.GetThumSet(cgsamnesw,pagenum);
					}
				}else if(mapnum == 10){
					if(pagenum != 6){
						ClickableMapScript.instanse.SetRecallClicMap("recallimage", "CGpage6");
						pagenum = 6;
						ClickableMapScript.instanse.GetThumSet(cgsamnesw,pagenum);
					}
				}else if(mapnum == 11){
					if(pagenum != 7){
						ClickableMapScript.instanse.SetRecallClicMap("recallimage", "CGpage7");
						pagenum = 7;
						ClickableMapScript.instanse.GetThumSet(cgsamnesw,pagenum);
					}
				}else if(mapnum == 12){
					if(pagenum != 8){
						ClickableMapScript.instanse.SetRecallClicMap("recallimage", "CGpage8");
						pagenum = 8;
						ClickableMapScript.instanse.GetThumSet(cgsamnesw,pagenum);
					}
				}else if(mapnum == 13){
					if(pagenum != 9){
						ClickableMapScript.instanse.SetRecallClicMap("recallimage", "CGpage9");
						pagenum = 9;
						ClickableMapScript.instanse.GetThumSet(cgsamnesw,pagenum);
					}
				}else if(mapnum == 14){
					if(pagenum != 10){
						ClickableMapScript.instanse.SetRecallClicMap("recallimage", "CGpage10");
						pagenum = 10;
						ClickableMapScript.instanse.GetThumSet(cgsamnesw,pagenum);
					}
				}else if(15 <= mapnum && mapnum <= 34){
					// Thumbnail id to slot: page 1, id 15 gives 20-34+15 = 1; page 2, id 34 gives
					// 40.
					if(countofcg[pagenum * 20 - 34 + mapnum] != 0){
						typenum = 11;
						callCG = pagenum * 20 - 34 + mapnum;
					}
				}
			}
		}
		
		// State 11: an unlocked slot shows frame 1 at once; after 0.2 s a Return or left release
		// advances, and a right release jumps to 100 to end. A locked slot returns to state 3.
		if (typenum == 11 && callCG != 0) {
			if( cgsamnesw[callCG] == 1){
				if(CGstate == 0){
					CGstate = 1;
					countnum = 0;
					ShowCG();
				}
				countnum += Time.deltaTime;
				if(countnum > 0.2){
					if (Input.GetKeyDown(KeyCode.Return) || Input.GetMouseButtonUp(0)) {
						CGstate = CGstate + 1;
						countnum = 0;
						ShowCG();
					} else if (Input.GetMouseButtonUp(1)) {
						pushright = true;
						CGstate = 100;
						ShowCG();
					}
				}
			}else{
				typenum = 3;
				callCG = 0;
			}
		}
		// Checked every frame; in a window, the size is forced back to the design resolution.
		ChackFullScreen();
		if(!Screen.fullScreen){
			if(Screen.width != prj_sizex || Screen.height != prj_sizey){
				Screen.SetResolution(prj_sizex, prj_sizey, false);
			}
		}
	}
	
	void ChackFullScWin()
	{
		// Multi-call version of the fullscreen switch: a detected change starts cfwcnt at 1, and
		// each later call advances one step: 1 raises the black cover, 2 goes windowed at design
		// size, 3 applies the resolution for the recorded state and rebuilds positions, 4 drops
		// the cover and returns to 0.
		if(feedcnt != 0){
			feedcnt = feedcnt - Time.deltaTime;
			if(feedcnt<0){
				feedcnt = 0;
			}
		}
		// Step 5 only resyncs the recorded state.
		if(cfwcnt == 5){
			oldFscreen = Screen.fullScreen;
			cfwcnt = 0;
		}else if(cfwcnt == 4){
			cfwcnt = 0;
			blsw = false;
		}else if(cfwcnt == 3){
			if(oldFscreen){
				if(prj_size == 1){
					if (Screen.currentResolution.height*16 > Screen.currentResolution.width*9)
					{
						float ox = prj_sizex * Screen.currentResolution.height;
						float oy = ox/Screen.currentResolution.width;
						Screen.SetResolution(prj_sizex, (int)oy, true);
						winaspy = ((oy-prj_sizey)/2);
					} else {
						float ox = prj_sizey * Screen.currentResolution.width;
						float oy = ox/Screen.currentResolution.height;
						Screen.SetResolution((int)oy, prj_sizey, true);
						winaspx = ((oy-prj_sizex)/2);
					}
				}else if(prj_size == 2){
					winaspx = 0;
					winaspy = 0;
					Screen.SetResolution(prj_sizex, prj_sizey, true);
				}
				SetPos();
			}else{
				Screen.SetResolution(prj_sizex, prj_sizey, false);
				winaspx = 0;
				winaspy = 0;
				SetPos();
			}
			cfwcnt = 4;
		}else if(cfwcnt == 2){
			Screen.SetResolution(prj_sizex, prj_sizey, false);
			cfwcnt = 3;
		}else if(cfwcnt == 1){
			blsw = true;
			cfwcnt = 2;
		}else if(oldFscreen != Screen.fullScreen && cfwcnt == 0){
			oldFscreen = Screen.fullScreen;
			cfwcnt = 1;
			if(oldFscreen){
				Screen.SetResolution(prj_sizex, prj_sizey, false);
			}else{
				if(prj_size == 1){
					if (Screen.currentResolution.height*16 > Screen.currentResolution.width*9)
					{
						float ox = prj_sizex * Screen.currentResolution.height;
						float oy = ox/Screen.currentResolution.width;
						Screen.SetResolution(prj_sizex, (int)oy, true);
						winaspy = ((oy-prj_sizey)/2);
					} else {
						float ox = prj_sizey * Screen.currentResolution.width;
						float oy = ox/Screen.currentResolution.height;
						Screen.SetResolution((int)oy, prj_sizey, true);
						winaspx = ((oy-prj_sizex)/2);
					}
				}else if(prj_size == 2){
					winaspx = 0;
					winaspy = 0;
					Screen.SetResolution(prj_sizex, prj_sizey, true);
				}
			}
		}
	}
	
	void ChackFullScreen()
	{
		// Single-call switch: on a toggle into fullscreen, the window is set at design size first,
		// then fullscreen with one dimension padded to the desktop aspect; the other offset keeps
		// its value.
		if(feedcnt != 0){
			feedcnt = feedcnt - Time.deltaTime;
			if(feedcnt<0){
				feedcnt = 0;
			}
		}
		if(oldFscreen != Screen.fullScreen){
			oldFscreen = Screen.fullScreen;
			if(Screen.fullScreen){
				if(prj_size == 1){
					if (Screen.currentResolution.height*16 > Screen.currentResolution.width*9)
					{
						float ox = prj_sizex * Screen.currentResolution.height;
						float oy = ox/Screen.currentResolution.width;
						Screen.SetResolution(prj_sizex, prj_sizey, false);
						// Example: 1280x720 on a 1280x1024 desktop requests 1280x1024 fullscreen
						// and offsets drawing by 152 px vertically.
						Screen.SetResolution(prj_sizex, (int)oy, true);
						winaspy = ((oy-prj_sizey)/2);
					} else {
						float ox = prj_sizey * Screen.currentResolution.width;
						float oy = ox/Screen.currentResolution.height;
						Screen.SetResolution(prj_sizex, prj_sizey, false);
						Screen.SetResolution((int)oy, prj_sizey, true);
						winaspx = ((oy-prj_sizex)/2);
					}
				}else if(prj_size == 2){
					if (Screen.currentResolution.height*4 > Screen.currentResolution.width*3)
					{
						float ox = prj_sizex * Screen.currentResolution.height;
						float oy = ox/Screen.currentResolution.width;
						Screen.SetResolution(prj_sizex, prj_sizey, false);
						Screen.SetResolution(prj_sizex, (int)oy, true);
						winaspy = ((oy-prj_sizey)/2);
					} else {
						float ox = prj_sizey * Screen.currentResolution.width;
						float oy = ox/Screen.currentResolution.height;
						Screen.SetResolution(prj_sizex, prj_sizey, false);
						Screen.SetResolution((int)oy, prj_sizey, true);
						winaspx = ((oy-prj_sizex)/2);
					}
				}
				SetPos();
			}else{
				// Back to a window: restore the design size, clear both offsets and rebuild
				// positions.
				Screen.SetResolution(prj_sizex, prj_sizey, false);
				feedcnt = 1;
				//ちょっと見栄え悪いけど、ウィンドウに戻す時はもうカクカクしてもいいやと
				winaspx = 0;
				winaspy = 0;
				SetPos();
			}
		}
	}
	
	void CursorControll()
	{
		// Moves a keyboard cursor over ids laid out like the tooltips: 2 to 4 form the mode column
		// and 5 to 24 the 5x4 grid; moves past a grid edge are ignored, except right from the last
		// column and left from the mode column.
		if (Input.GetKeyDown (KeyCode.UpArrow)) {
			if (CursorNum == 0) {
				CursorNum = 2;
			} else if (CursorNum == 3) {
				CursorNum = 2;
			} else if (CursorNum == 4) {
				CursorNum = 3;
			} else if (CursorNum == 10 || CursorNum == 11 || CursorNum == 12 || CursorNum == 13 || CursorNum == 14) {
				CursorNum = CursorNum - 5;
			} else if (CursorNum == 15 || CursorNum == 16 || CursorNum == 17 || CursorNum == 18 || CursorNum == 19) {
				CursorNum = CursorNum - 5;
			} else if (CursorNum == 20 || CursorNum == 21 || CursorNum == 22 || CursorNum == 23 || CursorNum == 24) {
				CursorNum = CursorNum - 5;
			}
		}else if (Input.GetKeyDown (KeyCode.DownArrow)) {
			if(CursorNum == 0){
				CursorNum = 2;
			}else if(CursorNum == 2){
				CursorNum = 3;
			}else if(CursorNum == 3){
				CursorNum = 4;
			} else if (CursorNum == 5 || CursorNum == 6 || CursorNum == 7 || CursorNum == 8 || CursorNum == 9) {
				CursorNum = CursorNum + 5;
			} else if (CursorNum == 10 || CursorNum == 11 || CursorNum == 12 || CursorNum == 13 || CursorNum == 14) {
				CursorNum = CursorNum + 5;
			} else if (CursorNum == 15 || CursorNum == 16 || CursorNum == 17 || CursorNum == 18 || CursorNum == 19) {
				CursorNum = CursorNum + 5;
			}
		}else if (Input.GetKeyDown (KeyCode.RightArrow)) {
			if(CursorNum == 0){
				CursorNum = 2;
			}else if(CursorNum == 9 || CursorNum == 14 || CursorNum == 19 || CursorNum == 24){
				CursorNum = 2;
			}else if(CursorNum == 5 || CursorNum == 6 || CursorNum == 7 || CursorNum == 8){
				CursorNum = CursorNum + 1;
			}else if(CursorNum == 10 || CursorNum == 11 || CursorNum == 12 || CursorNum == 13){
				CursorNum = CursorNum + 1;
			}else if(CursorNum == 15 || CursorNum == 16 || CursorNum == 17 || CursorNum == 18){
				CursorNum = CursorNum + 1;
			}else if(CursorNum == 20 || CursorNum == 21 || CursorNum == 22 || CursorNum == 23){
				CursorNum = CursorNum + 1;
			}
		}else if (Input.GetKeyDown (KeyCode.LeftArrow)) {
			if(CursorNum == 0){
				CursorNum = 2;
			}else if(CursorNum == 2 || CursorNum == 3 || CursorNum == 4){
				CursorNum = 5;
			}else if(CursorNum == 6 || CursorNum == 7 || CursorNum == 8 || CursorNum == 9){
				CursorNum = CursorNum - 1;
			}else if(CursorNum == 11 || CursorNum == 12 || CursorNum == 13 || CursorNum == 14){
				CursorNum = CursorNum - 1;
			}else if(CursorNum == 16 || CursorNum == 17 || CursorNum == 18 || CursorNum == 19){
				CursorNum = CursorNum - 1;
			}else if(CursorNum == 21 || CursorNum == 22 || CursorNum == 23 || CursorNum == 24){
				CursorNum = CursorNum - 1;
			}
		} else if (Input.GetKeyDown (KeyCode.Return)) {
			if(CursorNum == 1){
			}else if(CursorNum == 2){
			}else if(CursorNum == 3){
			}
		}
	}
	
	void ResetPage()
	{
		// Reloads the current page's thumbnails after pagenum changes.
		ReadThumbnail();
	}
	
	void AcrossScene()
	{
		// Each destination starts a 0.4 s fade whose completion raises the black cover; any other
		// asn leaves lebelname unchanged.
		if(asn == 1){
			FadeInOutScript.StartAlphaFade (Color.black, false, 0.4f, 0, () => {
				blsw = true;
			});
			lebelname = "CGMode";
		}else if(asn == 2){
			FadeInOutScript.StartAlphaFade (Color.black, false, 0.4f, 0, () => {
				blsw = true;
			});
			lebelname = "SceneMode";
		}else if(asn == 3){
			FadeInOutScript.StartAlphaFade (Color.black, false, 0.4f, 0, () => {
				blsw = true;
			});
			lebelname = "SoundMode";
		}else if(asn == 4){
			FadeInOutScript.StartAlphaFade (Color.black, false, 0.4f, 0, () => {
				blsw = true;
			});
			lebelname = "GameTitle";
		} 
	}
	
	void ShowCG()
	{
		// The first call of a viewing starts the fade; setting GameFrom to "CGMode" keeps state 1
		// from restarting the BGM when the viewing ends.
		if(sw2){
			sw2 = false;

			FadeInOutScript.StartAlphaFade (Color.black, true, 1, 0.5f);

			GameFrom = "CGMode";
		}
		if( callCG != 0) {
			// Frames are numbered from 1. With cgfcnt = 2, CGstate 1 loads column 0, 2 loads
			// column 1, and 3 equals cgfcnt+1, so it becomes 100 and n = 40 ends the loop.
			for(int n = 1; n < cgfcnt[callCG]+2; n++){
				if(CGstate == (cgfcnt[callCG]+1)){
					CGstate = 100;
					n = 40;
				}
				if(CGstate == n){
					UnityEngine.Debug.Log("CGstate="+CGstate);
					UnityEngine.Debug.Log("CGName="+cgfname[callCG, n-1]);
					t2d[25] = LoadTexture2D("bgimage", cgfname[callCG, n - 1]);
					if(cgsubfname[callCG, n-1] != string.Empty){
						// The overlay goes in t2d[27]; without a sub image the transparent texture
						// is used.
						t2d[27] = LoadTexture2D("bgimage", cgsubfname[callCG, n - 1]);
					}else{
						t2d[27] = clear;
					}
					if(FreeSW){
						ClickableMapScript.instanse.GetCGSet(t2d[25], t2d[27]);
					}
				}
			}

		}
		
		// Ending a viewing: notify the clickable map, return to state 1 with the timer at 0 so
		// input waits a second, clear the slot and free textures no longer used.
		if (CGstate > 99) {
			ClickableMapScript.instanse.CGend();
			sw2 = true;
			typenum = 1;
			callCG = 0;
			CGstate = 0;
			countnum = 0;
			Resources.UnloadUnusedAssets();
			FadeInOutScript.StartAlphaFade (Color.black, true, 1, 0.5f);
		}
	}
	
	void OnGUI()
	{
		// Without the clickable map, this draws the whole screen; the black cover and tooltip
		// check run in both modes.
		GUI.depth = 3;
		if(FreeSW == false){
		GUI.DrawTexture(new Rect(winaspx, winaspy, t2d[0].width, t2d[0].height), t2d[0]);
		if(typenum == 3){
			// Page buttons 1 to 3: the current page shows its "on" image as a plain picture; other
			// pages are buttons. A click counts only when GUI.Button fires and the left button is
			// released in the same event.
			if(pagenum == 2 || pagenum == 3 || pagenum == 4){
				if (GUI.Button(new Rect(buttonpos[4].x, buttonpos[4].y, pagebutton[8].width, pagebutton[8].height), new GUIContent(pagebutton[8], "29"), Buttonstyle) && Input.GetMouseButtonUp(0)) {
					pagenum = 1;
					ResetPage();
				}
			}else if(pagenum == 1){
				GUI.DrawTexture(new Rect(buttonpos[4].x, buttonpos[4].y, pagebutton[9].width, pagebutton[9].height), pagebutton[9]);
			}
			if(pagenum == 1 || pagenum == 3 || pagenum == 4){
				if (GUI.Button(new Rect(buttonpos[5].x, buttonpos[5].y, pagebutton[10].width, pagebutton[10].height), new GUIContent(pagebutton[10], "30"), Buttonstyle) && Input.GetMouseButtonUp(0)) {
					pagenum = 2;
					ResetPage();
				}
			}else if(pagenum == 2){
				GUI.DrawTexture(new Rect(buttonpos[5].x, buttonpos[5].y, pagebutton[11].width, pagebutton[11].height), pagebutton[11]);
			}
			if(pagenum == 1 || pagenum == 2 || pagenum == 4){
				if (GUI.Button(new Rect(buttonpos[6].x, buttonpos[6].y, pagebutton[12].width, pagebutton[12].height), new GUIContent(pagebutton[12], "31"), Buttonstyle) && Input.GetMouseButtonUp(0)) {
					pagenum = 3;
					ResetPage();
				}
			}else if(pagenum == 3){
				GUI.DrawTexture(new Rect(buttonpos[6].x, buttonpos[6].y, pagebutton[13].width, pagebutton[13].height), pagebutton[13]);
			}
			// Hovering a page button that is not current shows its "on" image on top.
			if(pagebuttonhover == 29 && pagenum != 1){
				GUI.DrawTexture(new Rect(buttonpos[4].x, buttonpos[4].y, pagebutton[9].width, pagebutton[9].height), pagebutton[9]);
			}
			if(pagebuttonhover == 30 && pagenum != 2){
				GUI.DrawTexture(new Rect(buttonpos[5].x, buttonpos[5].y, pagebutton[11].width, pagebutton[11].height), pagebutton[11]);
			}
			if(pagebuttonhover == 31 && pagenum != 3){
				GUI.DrawTexture(new Rect(buttonpos[6].x, buttonpos[6].y, pagebutton[13].width, pagebutton[13].height), pagebutton[13]);
			}
			// Thumbnail i (5 to 24) maps to slot (pagenum-1)*20 + (i-4); t2d[5] on page 2 is slot
			// 21. Slots with no CGset lines are not buttons.
			if (countofcg[pagenum * 20 - 19] != 0 && GUI.Button(new Rect(pos[5].x, pos[5].y, t2d[5].width, t2d[5].height), new GUIContent(t2d[5], "5"), Buttonstyle) && Input.GetMouseButtonUp(0)) {
				typenum = 11;
				callCG = (pagenum-1)*20+1;
			}
			if (countofcg[pagenum * 20 - 18] != 0 && GUI.Button(new Rect(pos[6].x, pos[6].y, t2d[6].width, t2d[6].height), new GUIContent(t2d[6], "6"), Buttonstyle) && Input.GetMouseButtonUp(0)) {
				typenum = 11;
				callCG = (pagenum-1)*20+2;
			}
			if (countofcg[pagenum * 20 - 17] != 0 && GUI.Button(new Rect(pos[7].x, pos[7].y, t2d[7].width, t2d[7].height), new GUIContent(t2d[7], "7"), Buttonstyle) && Input.GetMouseButtonUp(0)) {
				typenum = 11;
				callCG = (pagenum-1)*20+3;
			}
			if (countofcg[pagenum * 20 - 16] != 0 && GUI.Button(new Rect(pos[8].x, pos[8].y, t2d[8].width, t2d[8].height), new GUIContent(t2d[8], "8"), Buttonstyle) && Input.GetMouseButtonUp(0)) {
				typenum = 11;
				callCG = (pagenum-1)*20+4;
			}
			if (countofcg[pagenum * 20 - 15] != 0 && GUI.Button(new Rect(pos[9].x, pos[9].y, t2d[9].width, t2d[9].height), new GUIContent(t2d[9], "9"), Buttonstyle) && Input.GetMouseButtonUp(0)) {
				typenum = 11;
				callCG = (pagenum-1)*20+5;
			}
			if (countofcg[pagenum * 20 - 14] != 0 && GUI.Button(new Rect(pos[10].x, pos[10].y, t2d[10].width, t2d[10].height), new GUIContent(t2d[10], "10"), Buttonstyle) && Input.GetMouseButtonUp(0)) {
				typenum = 11;
				callCG = (pagenum-1)*20+6;
			}
			if (countofcg[pagenum * 20 - 13] != 0 && GUI.Button(new Rect(pos[11].x, pos[11].y, t2d[11].width, t2d[11].height), new GUIContent(t2d[11], "11"), Buttonstyle) && Input.GetMouseButtonUp(0)) {
				typenum = 11;
				callCG = (pagenum-1)*20+7;
			}
			if (countofcg[pagenum * 20 - 12] != 0 && GUI.Button(new Rect(pos[12].x, pos[12].y, t2d[12].width, t2d[12].height), new GUIContent(t2d[12], "12"), Buttonstyle) && Input.GetMouseButtonUp(0)) {
				typenum = 11;
				callCG = (pagenum-1)*20+8;
			}
			if (countofcg[pagenum * 20 - 11] != 0 && GUI.Button(new Rect(pos[13].x, pos[13].y, t2d[13].width, t2d[13].height), new GUIContent(t2d[13], "13"), Buttonstyle) && Input.GetMouseButtonUp(0)) {
				typenum = 11;
				callCG = (pagenum-1)*20+9;
			}
			if (countofcg[pagenum * 20 - 10] != 0 && GUI.Button(new Rect(pos[14].x, pos[14].y, t2d[14].width, t2d[14].height), new GUIContent(t2d[14], "14"), Buttonstyle) && Input.GetMouseButtonUp(0)) {
				typenum = 11;
				callCG = (pagenum-1)*20+10;
			}
			if (countofcg[pagenum * 20 - 9] != 0 && GUI.Button(new Rect(pos[15].x, pos[15].y, t2d[15].width, t2d[15].height), new GUIContent(t2d[15], "15"), Buttonstyle) && Input.GetMouseButtonUp(0)) {
				typenum = 11;
				callCG = (pagenum-1)*20+11;
			}
			if (countofcg[pagenum * 20 - 8] != 0 && GUI.Button(new Rect(pos[16].x, pos[16].y, t2d[16].width, t2d[16].height), new GUIContent(t2d[16], "16"), Buttonstyle) && Input.GetMouseButtonUp(0)) {
				typenum = 11;
				callCG = (pagenum-1)*20+12;
			}
			if (countofcg[pagenum * 20 - 7] != 0 && GUI.Button(new Rect(pos[17].x, pos[17].y, t2d[17].width, t2d[17].height), new GUIContent(t2d[17], "17"), Buttonstyle) && Input.GetMouseButtonUp(0)) {
				typenum = 11;
				callCG = (pagenum-1)*20+13;
			}
			if (countofcg[pagenum * 20 - 6] != 0 && GUI.Button(new Rect(pos[18].x, pos[18].y, t2d[18].width, t2d[18].height), new GUIContent(t2d[18], "18"), Buttonstyle) && Input.GetMouseButtonUp(0)) {
				typenum = 11;
				callCG = (pagenum-1)*20+14;
			}
			if (countofcg[pagenum * 20 - 5] != 0 && GUI.Button(new Rect(pos[19].x, pos[19].y, t2d[19].width, t2d[19].height), new GUIContent(t2d[19], "19"), Buttonstyle) && Input.GetMouseButtonUp(0)) {
				typenum = 11;
				callCG = (pagenum-1)*20+15;
			}
			if (countofcg[pagenum * 20 - 4] != 0 && GUI.Button(new Rect(pos[20].x, pos[20].y, t2d[20].width, t2d[20].height), new GUIContent(t2d[20], "20"), Buttonstyle) && Input.GetMouseButtonUp(0)) {
				typenum = 11;
				callCG = (pagenum-1)*20+16;
			}
			if (countofcg[pagenum * 20 - 3] != 0 && GUI.Button(new Rect(pos[21].x, pos[21].y, t2d[21].width, t2d[21].height), new GUIContent(t2d[21], "21"), Buttonstyle) && Input.GetMouseButtonUp(0)) {
				typenum = 11;
				callCG = (pagenum-1)*20+17;
			}
			if (countofcg[pagenum * 20 - 2] != 0 && GUI.Button(new Rect(pos[22].x, pos[22].y, t2d[22].width, t2d[22].height), new GUIContent(t2d[22], "22"), Buttonstyle) && Input.GetMouseButtonUp(0)) {
				typenum = 11;
				callCG = (pagenum-1)*20+18;
			}
			if (countofcg[pagenum * 20 - 1] != 0 && GUI.Button(new Rect(pos[23].x, pos[23].y, t2d[23].width, t2d[23].height), new GUIContent(t2d[23], "23"), Buttonstyle) && Input.GetMouseButtonUp(0)) {
				typenum = 11;
				callCG = (pagenum-1)*20+19;
			}
			if (countofcg[pagenum * 20] != 0 && GUI.Button(new Rect(pos[24].x, pos[24].y, t2d[24].width, t2d[24].height), new GUIContent(t2d[24], "24"), Buttonstyle) && Input.GetMouseButtonUp(0)) {
				typenum = 11;
				callCG = (pagenum-1)*20+20;
			}
			// Dims unlocked thumbnails that are not hovered; pagenum*20-24+i is the same slot
			// mapping.
			for(int i = 5; i < 25; i++){
				if(nowflg[i] == 0 && cgsamnesw[pagenum * 20 - 24 + i] == 1){
					GUI.DrawTexture(new Rect(pos[i].x, pos[i].y, t2d[i].width, t2d[i].height), t2d[26]);
				}
			}
			GUI.DrawTexture(new Rect(pos[1].x, pos[1].y, t2d[1].width, t2d[1].height), t2d[1]);
			// Pressing a mode button swaps in its "on" image, plays a sound and starts the scene
			// change.
			if (GUI.Button(new Rect(pos[2].x, pos[2].y, t2d[2].width, t2d[2].height), new GUIContent(t2d[2], "2"), Buttonstyle) && Input.GetMouseButtonUp(0)) {
				asn = 2;
				typenum = 10;
				Debug.Log("Load");
				t2d[2] = LoadTexture2D("recallimage", Mode_Scene_on);
				CreateSeScript.instanse.LoadSE("sys_yes");
			}
			if (GUI.Button(new Rect(pos[3].x, pos[3].y, t2d[3].width, t2d[3].height), new GUIContent(t2d[3], "3"), Buttonstyle) && Input.GetMouseButtonUp(0)) {
				asn = 3;
				typenum = 10;
				Debug.Log("config");
				t2d[3] = LoadTexture2D("recallimage", Mode_Sound_on);
				CreateSeScript.instanse.LoadSE("sys_yes");
			}
			if (GUI.Button(new Rect(pos[4].x, pos[4].y, t2d[4].width, t2d[4].height), new GUIContent(t2d[4], "4"), Buttonstyle) && Input.GetMouseButtonUp(0)) {
				asn = 4;
				typenum = 10;
				Debug.Log("gyaraly");
				t2d[4] = LoadTexture2D("recallimage", Mode_Back_on);
				CreateSeScript.instanse.LoadSE("sys_yes");
			}
		}
		// In other states, the same screen is drawn as plain pictures without input, with every
		// unlocked thumbnail dimmed.
		if(typenum == 1 || typenum == 2 || typenum == 10 || typenum == 11){
				if(pagenum == 2 || pagenum == 3 || pagenum == 4){
					GUI.DrawTexture(new Rect(buttonpos[4].x, buttonpos[4].y, pagebutton[8].width, pagebutton[8].height), pagebutton[8]);
				}else if(pagenum == 1){
					GUI.DrawTexture(new Rect(buttonpos[4].x, buttonpos[4].y, pagebutton[9].width, pagebutton[9].height), pagebutton[9]);
				}
			
				if(pagenum == 1 || pagenum == 3 || pagenum == 4){
					GUI.DrawTexture(new Rect(buttonpos[5].x, buttonpos[5].y, pagebutton[10].width, pagebutton[10].height), pagebutton[10]);
				}else if(pagenum == 2){
					GUI.DrawTexture(new Rect(buttonpos[5].x, buttonpos[5].y, pagebutton[11].width, pagebutton[11].height), pagebutton[11]);
				}
			
				if(pagenum == 1 || pagenum == 2 || pagenum == 4){
					GUI.DrawTexture(new Rect(buttonpos[6].x, buttonpos[6].y, pagebutton[12].width, pagebutton[12].height), pagebutton[12]);
				}else if(pagenum == 3){
					GUI.DrawTexture(new Rect(buttonpos[6].x, buttonpos[6].y, pagebutton[13].width, pagebutton[13].height), pagebutton[13]);
				}
			
				GUI.DrawTexture(new Rect(pos[1].x, pos[1].y, t2d[1].width, t2d[1].height), t2d[1]);
				GUI.DrawTexture(new Rect(pos[2].x, pos[2].y, t2d[2].width, t2d[2].height), t2d[2]);
				GUI.DrawTexture(new Rect(pos[3].x, pos[3].y, t2d[3].width, t2d[3].height), t2d[3]);
				GUI.DrawTexture(new Rect(pos[4].x, pos[4].y, t2d[4].width, t2d[4].height), t2d[4]);
				for(int i = 5; i < 25; i++){
					if(countofcg[pagenum * 20 - 24 + i] != 0){
						GUI.DrawTexture(new Rect(pos[i].x, pos[i].y, t2d[5].width, t2d[5].height), t2d[i]);
					}
				}
				for(int i = 5; i < 25; i++){
					if(cgsamnesw[pagenum * 20 - 24 + i] == 1){
						GUI.DrawTexture(new Rect(pos[i].x, pos[i].y, t2d[i].width, t2d[i].height), t2d[26]);
					}
				}
			}
		
		// Completion percentage.
		GUI.Label(new Rect(pos[26].x, pos[26].y, 50, 20), string.Empty + parnum, style);
		if(typenum == 11 && callCG != 0){
			// Full CG drawn over the gallery while viewing.
			GUI.DrawTexture(new Rect(pos[25].x, pos[25].y, t2d[25].width, t2d[25].height), t2d[25]);
		}
		if(typenum == 11 && callCG != 0){
			// Counter "shown unlocked frame / total frames": a slot with 2 of 5 unlocked shows 1 /
			// 5, then 2 / 5. Black shadow first, offset by 2 px, then white text.
			GUI.Label(new Rect(50+2+winaspx, 650+2+winaspy, 20, 20), string.Empty + CGstate + " / " + countofcg[callCG], numstyle);
			GUI.Label(new Rect(50+winaspx, 650+winaspy, 20, 20), string.Empty + CGstate + " / " + countofcg[callCG], style);
		}
		}
		if(blsw){
			// Drawn last so it covers everything during transitions.
			GUI.DrawTexture(new Rect(winaspx, winaspy, Screen.width, Screen.height), bgblack);
		}
		// Runs after all widgets so GUI.tooltip holds this pass's hovered id.
		HoverChack();
	}

	void HoverChack()
	{
		// Sets nowflg per tooltip id; thumbnails count only when their slot is unlocked. When
		// nowflg and didflg differ, images are swapped and the hover sound plays once. Example:
		// hovering "7" on page 1 with slot 3 unlocked sets nowflg[7] = 1 and plays "sys_over"
		// once.
		hover = GUI.tooltip;
		if(hover != String.Empty){
			timecount = 0.3f;
			if(typenum == 3){
				if (hover == "2"){
					nowflg[2] = 1;
				} else{
					nowflg[2] = 0;
				}
				if (hover == "3"){
					nowflg[3] = 1;
				} else{
					nowflg[3] = 0;
				}
				if (hover == "4"){
					nowflg[4] = 1;
				} else{
					nowflg[4] = 0;
				}
				
				if (hover == "5" && cgsamnesw[pagenum * 20 - 19] == 1){
					nowflg[5] = 1;
				} else{
					nowflg[5] = 0;
				}
				
				if (hover == "6" && cgsamnesw[pagenum * 20 - 18] == 1){
					nowflg[6] = 1;
				} else{
					nowflg[6] = 0;
				}
				if (hover == "7" && cgsamnesw[pagenum * 20 - 17] == 1){
					nowflg[7] = 1;
				} else{
					nowflg[7] = 0;
				}
				if (hover == "8" && cgsamnesw[pagenum * 20 - 16] == 1){
					nowflg[8] = 1;
				} else{
					nowflg[8] = 0;
				}
				if (hover == "9" && cgsamnesw[pagenum * 20 - 15] == 1){
					nowflg[9] = 1;
				} else{
					nowflg[9] = 0;
				}
				if (hover == "10" && cgsamnesw[pagenum * 20 - 14] == 1){
					nowflg[10] = 1;
				} else{
					nowflg[10] = 0;
				}
				if (hover == "11" && cgsamnesw[pagenum * 20 - 13] == 1){
					nowflg[11] = 1;
				} else{
					nowflg[11] = 0;
				}
				if (hover == "12" && cgsamnesw[pagenum * 20 - 12] == 1){
					nowflg[12] = 1;
				} else{
					nowflg[12] = 0;
				}
				if (hover == "13" && cgsamnesw[pagenum * 20 - 11] == 1){
					nowflg[13] = 1;
				} else{
					nowflg[13] = 0;
				}
				if (hover == "14" && cgsamnesw[pagenum * 20 - 10] == 1){
					nowflg[14] = 1;
				} else{
					nowflg[14] = 0;
				}
				if (hover == "15" && cgsamnesw[pagenum * 20 - 9] == 1){
					nowflg[15] = 1;
				} else{
					nowflg[15] = 0;
				}
				if (hover == "16" && cgsamnesw[pagenum * 20 - 8] == 1){
					nowflg[16] = 1;
				} else{
					nowflg[16] = 0;
				}
				if (hover == "17" && cgsamnesw[pagenum * 20 - 7] == 1){
					nowflg[17] = 1;
				} else{
					nowflg[17] = 0;
				}
				if (hover == "18" && cgsamnesw[pagenum * 20 - 6] == 1){
					nowflg[18] = 1;
				} else{
					nowflg[18] = 0;
				}
				if (hover == "19" && cgsamnesw[pagenum * 20 - 5] == 1){
					nowflg[19] = 1;
				} else{
					nowflg[19] = 0;
				}
				if (hover == "20" && cgsamnesw[pagenum * 20 - 4] == 1){
					nowflg[20] = 1;
				} else{
					nowflg[20] = 0;
				}
				if (hover == "21" && cgsamnesw[pagenum * 20 - 3] == 1){
					nowflg[21] = 1;
				} else{
					nowflg[21] = 0;
				}
				if (hover == "22" && cgsamnesw[pagenum * 20 - 2] == 1){
					nowflg[22] = 1;
				} else{
					nowflg[22] = 0;
				}
				if (hover == "23" && cgsamnesw[pagenum * 20 - 1] == 1){
					nowflg[23] = 1;
				} else{
					nowflg[23] = 0;
				}
				if (hover == "24" && cgsamnesw[pagenum * 20] == 1){
					nowflg[24] = 1;
				} else{
					nowflg[24] = 0;
				}
				if (hover == "25"){
					nowflg[25] = 1;
				} else{
					nowflg[25] = 0;
				}
				if (hover == "26"){
					nowflg[26] = 1;
				} else{
					nowflg[26] = 0;
				}
				if (hover == "27"){
					nowflg[27] = 1;
				} else{
					nowflg[27] = 0;
				}
				if (hover == "28"){
					nowflg[28] = 1;
				} else{
					nowflg[28] = 0;
				}
				if (hover == "29"){
					nowflg[29] = 1;
				} else{
					nowflg[29] = 0;
				}
				if (hover == "30"){
					nowflg[30] = 1;
				} else{
					nowflg[30] = 0;
				}
				if (hover == "31"){
					nowflg[31] = 1;
				} else{
					nowflg[31] = 0;
				}
				if (hover == "32"){
					nowflg[32] = 1;
				} else{
					nowflg[32] = 0;
				}
				
				int onSw = 0;
				
				// Mode buttons swap between normal and "on" images only on a change, not on every
				// frame.
				if(nowflg[2] != didflg[2]){
					didflg[2] = nowflg[2];
					if(hover == "2"){
						onSw = 1;
						t2d[2] = LoadTexture2D("recallimage", Mode_Scene_on);
					} else {
						t2d[2] = LoadTexture2D("recallimage", Mode_Scene);
					}
				}
				if(nowflg[3] != didflg[3]){
					didflg[3] = nowflg[3];
					if(hover == "3"){
						onSw = 1;
						t2d[3] = LoadTexture2D("recallimage", Mode_Sound_on);
					} else {
						t2d[3] = LoadTexture2D("recallimage", Mode_Sound);
					}
				}
				if(nowflg[4] != didflg[4]){
					didflg[4] = nowflg[4];
					if(hover == "4"){
						onSw = 1;
						t2d[4] = LoadTexture2D("recallimage", Mode_Back_on);
					} else {
						t2d[4] = LoadTexture2D("recallimage", Mode_Back);
					}
				}
				for(int i = 0; i < 20; i++){
					if(nowflg[i + 5] != didflg[i + 5] && cgsamnesw[pagenum * 20 - 19 + i] == 1){
						didflg[i + 5] = nowflg[i + 5];
						if(hover == ""+(i+5)){
							onSw = 1;
						}
					}
				}
				// pagebuttonhover resets whenever the tooltip is not a page-button id (25 to 32).
				if(hover != "25" && hover != "26" && hover != "27" && hover != "28" && hover != "29" && hover != "30" && hover != "31" && hover != "32" || hover == String.Empty){
					pagebuttonhover = 0;
				}
				if(nowflg[29] != didflg[29]){
					didflg[29] = nowflg[29];
					if(hover == "29"){
						onSw = 1;
						pagebuttonhover = 29;
					}
				}
				if(nowflg[30] != didflg[30]){
					didflg[30] = nowflg[30];
					if(hover == "30"){
						onSw = 1;
						pagebuttonhover = 30;
					}
				}
				if(nowflg[31] != didflg[31]){
					didflg[31] = nowflg[31];
					if(hover == "31"){
						onSw = 1;
						pagebuttonhover = 31;
					}
				}
				if(nowflg[32] != didflg[32]){
					didflg[32] = nowflg[32];
					if(hover == "32"){
						onSw = 1;
						pagebuttonhover = 32;
					}
				}
				if(onSw == 1){
					CreateSeScript.instanse.LoadSE("sys_over");
				}
				// Brings didflg in line with nowflg for every thumbnail id, locked ones included.
				for(int i = 1; i < 21; i++){
					if(nowflg[i + 4] != didflg[i + 4]){
						didflg[i + 4] = nowflg[i + 4];
					}
				}
			}
		}else{
			// With no tooltip, wait 0.3 s, then clear every hover flag and restore the normal
			// mode-button images.
			timecount = timecount - Time.deltaTime;
			if(timecount<0){
				pagebuttonhover = 0;
				timecount = 0.3f;
				if(didflg[2] == 1){
					nowflg[2] = 0;
					didflg[2] = 0;
					t2d[2] = LoadTexture2D("recallimage", Mode_Scene);
				}
				if(didflg[3] == 1){
					nowflg[3] = 0;
					didflg[3] = 0;
					t2d[3] = LoadTexture2D("recallimage", Mode_Sound);
				}
				if(didflg[4] == 1){
					nowflg[4] = 0;
					didflg[4] = 0;
					t2d[4] = LoadTexture2D("recallimage", Mode_Back);
				}
				
				for(int i = 5; i < 33; i++){
					if(didflg[i] == 1){
						nowflg[i] = 0;
						didflg[i] = 0;
					}
				}
			}
		}
	}
	
	public void PushEsc()
	{
		// Requests a return to the title screen through state 10.
		typenum = 10;
		asn = 4;
	}
	public void PushRigth()
	{
		// Goes to the title only when no CG is shown and the right click did not just end a
		// viewing; the flag skips one call, then clears.
		if(!pushright && CGstate == 0){
			typenum = 10;
			asn = 4;
			blsw = true;
		}
		pushright = false;
	}

	public void InfoReset()
	{
	}
	
	void ChangeBG(string file_name)
	{

	}

	private byte[] LoadBytes(string path) {
		// Reads the whole file into memory.
		FileStream filestream = new FileStream(path, FileMode.Open, FileAccess.Read);
		BinaryReader bin = new BinaryReader(filestream);
		byte[] result = bin.ReadBytes( (int)bin.BaseStream.Length);
		bin.Close();
		
		return result;
	}
	
	private byte[] LoadBytesDec(string path) {
		// Logs a missing path; opening the file then throws FileNotFoundException.
		if (!File.Exists(path)) {
			Debug.Log ("path=" + path);
		}
		FileStream filestream = new FileStream(path, FileMode.Open, FileAccess.Read);
		BinaryReader bin = new BinaryReader(filestream);
		byte[] result = bin.ReadBytes( (int)bin.BaseStream.Length);
		bin.Close();
		// Subtracts 100 from the first byte with byte wraparound, so 50 becomes 206.
		result[0]-=100;
		return result;
	}
	
	private Texture2D LoadTexture2D(string folder_name, string file_name) {
		// Delegates to FileLoad, which resolves folder and file name.
		return FileLoad.LoadTexture2D(folder_name, file_name);
	}

	void ReadCGpos()
	{
		// Reads poscg lines of the form "key x y", split on spaces and '='. For example, "cg03 =
		// 400 200" gives tokens cg03, 400, 200 and sets pos[7] to (400,200). Unknown keys are
		// ignored, and a missing file keeps the defaults.
		FileInfo fi = FileLoad.Filepathinfo("system", "poscg");
		try
		{
			// FileOpen
			using (StreamReader sr = new StreamReader (fi.OpenRead (), System.Text.Encoding.UTF8))
			{
				string[] Delimiters = {"\r", "\n"};
				string[] temp = sr.ReadToEnd().Split(Delimiters, StringSplitOptions.RemoveEmptyEntries);
				string[] temp2;
				string[] Sdelim = { " ", "=" };
				for(int i = 0; i < temp.Length; i++){
					temp2 = temp[i].Split(Sdelim, StringSplitOptions.RemoveEmptyEntries);
					// cg, scene, sound and back map to pos 1 to 4; cg01 to cg20 map to pos 5 to
					// 24.
					if(temp2[0] == "cg"){
						pos[1] = new Vector2(int.Parse(temp2[1]), int.Parse(temp2[2]));
					}else if(temp2[0] == "scene"){
						pos[2] = new Vector2(int.Parse(temp2[1]), int.Parse(temp2[2]));
					}else if(temp2[0] == "sound"){
						pos[3] = new Vector2(int.Parse(temp2[1]), int.Parse(temp2[2]));
					}else if(temp2[0] == "back"){
						pos[4] = new Vector2(int.Parse(temp2[1]), int.Parse(temp2[2]));
					}else if(temp2[0] == "cg01"){
						pos[5] = new Vector2(int.Parse(temp2[1]), int.Parse(temp2[2]));
					}else if(temp2[0] == "cg02"){
						pos[6] = new Vector2(int.Parse(temp2[1]), int.Parse(temp2[2]));
					}else if(temp2[0] == "cg03"){
						pos[7] = new Vector2(int.Parse(temp2[1]), int.Parse(temp2[2]));
					}else if(temp2[0] == "cg04"){
						pos[8] = new Vector2(int.Parse(temp2[1]), int.Parse(temp2[2]));
					}else if(temp2[0] == "cg05"){
						pos[9] = new Vector2(int.Parse(temp2[1]), int.Parse(temp2[2]));
					}else if(temp2[0] == "cg06"){
						pos[10] = new Vector2(int.Parse(temp2[1]), int.Parse(temp2[2]));
					}else if(temp2[0] == "cg07"){
						pos[11] = new Vector2(int.Parse(temp2[1]), int.Parse(temp2[2]));
					}else if(temp2[0] == "cg08"){
						pos[12] = new Vector2(int.Parse(temp2[1]), int.Parse(temp2[2]));
					}else if(temp2[0] == "cg09"){
						pos[13] = new Vector2(int.Parse(temp2[1]), int.Parse(temp2[2]));
					}else if(temp2[0] == "cg10"){
						pos[14] = new Vector2(int.Parse(temp2[1]), int.Parse(temp2[2]));
					}else if(temp2[0] == "cg11"){
						pos[15] = new Vector2(int.Parse(temp2[1]), int.Parse(temp2[2]));
					}else if(temp2[0] == "cg12"){
						pos[16] = new Vector2(int.Parse(temp2[1]), int.Parse(temp2[2]));
					}else if(temp2[0] == "cg13"){
						pos[17] = new Vector2(int.Parse(temp2[1]), int.Parse(temp2[2]));
					}else if(temp2[0] == "cg14"){
						pos[18] = new Vector2(int.Parse(temp2[1]), int.Parse(temp2[2]));
					}else if(temp2[0] == "cg15"){
						pos[19] = new Vector2(int.Parse(temp2[1]), int.Parse(temp2[2]));
					}else if(temp2[0] == "cg16"){
						pos[20] = new Vector2(int.Parse(temp2[1]), int.Parse(temp2[2]));
					}else if(temp2[0] == "cg17"){
						pos[21] = new Vector2(int.Parse(temp2[1]), int.Parse(temp2[2]));
					}else if(temp2[0] == "cg18"){
						pos[22] = new Vector2(int.Parse(temp2[1]), int.Parse(temp2[2]));
					}else if(temp2[0] == "cg19"){
						pos[23] = new Vector2(int.Parse(temp2[1]), int.Parse(temp2[2]));
					}else if(temp2[0] == "cg20"){
						pos[24] = new Vector2(int.Parse(temp2[1]), int.Parse(temp2[2]));
					}else if(temp2[0] == "parnum"){
						pos[26] = new Vector2(int.Parse(temp2[1]), int.Parse(temp2[2]));
					}else if(temp2[0] == "page01"){
						buttonpos[4] = new Vector2(int.Parse(temp2[1]), int.Parse(temp2[2]));
					}else if(temp2[0] == "page02"){
						buttonpos[5] = new Vector2(int.Parse(temp2[1]), int.Parse(temp2[2]));
					}else if(temp2[0] == "page03"){
						buttonpos[6] = new Vector2(int.Parse(temp2[1]), int.Parse(temp2[2]));
					}else if(temp2[0] == "page04"){
						buttonpos[7] = new Vector2(int.Parse(temp2[1]), int.Parse(temp2[2]));
					}
				}
			}
		} catch (FileNotFoundException ) {
		}
	}

	void systemRead()
	{
		FileInfo fi = FileLoad.Filepathinfo("system", "syscg");
		try
		{
			// FileOpen
			using (StreamReader sr = new StreamReader (fi.OpenRead (), System.Text.Encoding.UTF8))
			{
				string[] Delimiters = {"\r", "\n"};
				system = sr.ReadToEnd().Split(Delimiters, StringSplitOptions.RemoveEmptyEntries);
			}
		} catch (FileNotFoundException ) {
			Debug.Log ("ファイルが見つかりません。");
		}
		string[] Sdelim = {" ", "="};
		string[] tes;
		// Parsing needs system to have been read from the file.
		for(int i = 0; i < system.Length; i++){
			tes = system[i].Split(Sdelim, StringSplitOptions.RemoveEmptyEntries);
			if(i == 0){
				cgbuttonset = int.Parse(tes[0]);
			}else if(i == 1){
				CGpage = tes[0];
			}else if(i == 2){
				Mode_CG = tes[0];
				Mode_CG_on = tes[1];
			}else if(i == 3){
				Mode_Scene = tes[0];
				Mode_Scene_on = tes[1];
			}else if(i == 4){
				Mode_Sound = tes[0];
				Mode_Sound_on = tes[1];
			}else if(i == 5){
				Mode_Back = tes[0];
				Mode_Back_on = tes[1];
			}else if(tes[0] == "cg_hide"){
				cg_hide = tes[1];
			}
			// Every line is also checked for "Thum1" to "Thum200"; "Thum5 a" stores "a" in
			// Thumbnail[4].
			for(int j = 1; j < 201; j++){
				if(tes[0] == "Thum" + j){
					Thumbnail[j - 1] = tes[1];
				}
			}
		}
	}
	
	void LoadCGConfig()
	{
		// Reads recallimage/CGset; if the file is missing, texts stays unset.
		FileInfo fi = FileLoad.Filepathinfo("recallimage", "CGset");
		try
		{
			// FileOpen
			using (StreamReader sr = new StreamReader (fi.OpenRead (), System.Text.Encoding.UTF8))
			{
				string[] Delimiters = {"\r", "\n"};
				texts = sr.ReadToEnd().Split(Delimiters, StringSplitOptions.RemoveEmptyEntries);
			}
		} catch (FileNotFoundException ) {
			Debug.Log ("シナリオファイルが見つかりません。");
		}
	}
	void LoadCGData()
	{
		// Reads DidCG from the save folder; a missing file gives an empty list, so no slot unlocks
		// and parnum becomes 0.
		FileInfo fi = new FileInfo(FileLoad.SavePath()+"/DidCG");
		Debug.Log("FileLoad.SavePath()="+FileLoad.SavePath());
		try
		{
			// FileOpen
			using (StreamReader sr = new StreamReader (fi.OpenRead (), System.Text.Encoding.UTF8))
			{
				string[] Delimiters = {"\r", "\n"};
				figtexts = sr.ReadToEnd().Split(Delimiters, StringSplitOptions.RemoveEmptyEntries);
			}
		} catch (FileNotFoundException ) {
			Debug.Log ("シナリオファイルが見つかりません。");
			figtexts = new string[0];
		}
	}
	
	void SoundNameRead()
	{
		// Only the second line of the bgm file is used; its second token is the name, so "title =
		// bgm01" gives "bgm01". A missing file leaves bgmname unset.
		FileInfo fi = FileLoad.Filepathinfo("system", "bgm");
		try
		{
			// FileOpen
			using (StreamReader sr = new StreamReader (fi.OpenRead (), System.Text.Encoding.UTF8))
			{
				string[] Delimiters = {"\r", "\n"};
				soundname = sr.ReadToEnd().Split(Delimiters, StringSplitOptions.RemoveEmptyEntries);
			}
		} catch (FileNotFoundException ) {
			Debug.Log ("ファイルが見つかりません。");
			return;
		}
		string[] Sdelim = {" ", "="};
		string[] tes = soundname[1].Split(Sdelim, StringSplitOptions.RemoveEmptyEntries);
		bgmname = tes[1];
	}
	
	void TextTestOut()
	{
		// Writes one line per slot 0 to 199 listing its stored frames; frames ev01 and ev02 with
		// sub face give " :0=ev01 :1=ev02+face".
		Debug.Log("Length=" + cgfname.Length + " :Rank=" + cgfname.Rank);
		// Overwrites TextTestOut.txt in the SaveData folder beside the data folder.
		StreamWriter txt01 = new StreamWriter (Application.dataPath + "/../"+ FileName +"/SaveData/TextTestOut.txt",false, System.Text.Encoding.UTF8);
		for(int l01 = 0; l01 < 200; l01++){
			string temp = String.Empty;
			for(int l02 = 0; l02 < 100; l02++){
				if(cgfname[l01,l02] != String.Empty){
					temp = temp + " :" + l02 + "=" + cgfname[l01,l02];
					if(cgsubfname[l01,l02] != String.Empty){
						temp = temp + "+" + cgsubfname[l01,l02];
					}
				}
			}
			txt01.WriteLine(string.Empty + temp);
		}
		txt01.Flush();
		txt01.Close();
	}
}
