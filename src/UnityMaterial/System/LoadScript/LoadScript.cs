/*
 * Runs a paged save-slot load screen. Start reads the "saveload" system file for image names,
 * loads those textures, marks which numbered save files exist, and fills the four slots of the
 * current page. Then Update advances a phase value (typenum) from a short intro, to interaction,
 * to leaving, and acmv picks where leaving goes. When clickable-map images exist (FreeSW),
 * ClickableMapScript does hit-testing and gets the slot data; otherwise OnGUI draws and hit-tests
 * everything itself. Fullscreen changes recompute the letterbox offsets winaspx/winaspy, and
 * SetPos re-applies them to every stored position.
 */
using UnityEngine;
using System.IO;
using System.Text;
using System.Linq;
using System;


public class LoadScript : MonoBehaviour
{

	/// <summary>
	/// Assigned in Start, so it is null until this component has started.
	/// </summary>
	public static LoadScript instanse;//インスタンスプロパティ

	/// <summary>
	/// Screen phase: 1 and 2 are timed intro waits, 3 accepts input, 4 is leaving or waiting on a
	/// dialog. Start sets countnum to 1, so phase 1 ends on the first Update and only the 0.4 s
	/// phase 2 wait remains.
	/// </summary>
	public static int typenum = 0;
	/// <summary>
	/// Leave action read while typenum is 4: 1 title button, 2 save scene, 3 return to GameMain, 5
	/// title via Esc, 10 fading and waiting to load lebelname, 11 waiting after the title
	/// confirmation dialog was raised.
	/// </summary>
	public static int acmv = 0;

	/// <summary>
	/// 1x1 opaque black texture stretched over the screen whenever blsw is true.
	/// </summary>
	private Texture2D bgblack;			// 背景がなかったりする場合の背景
	private bool blsw;					// bgの表示

	public Font mplusfont;				// 文字用のフォント
	/// <summary>
	/// Length of t2d, texts and savetext, all reallocated in Start.
	/// </summary>
	private int size = 21;				// Texture2Dの配列の数

	/// <summary>
	/// Indices: 0 background, 1 start, 2 save, 3 back, 4-8 page 1-5 buttons, 12-15 the four slot
	/// thumbnails, 17 cursor frame, 18 blank 144x81 used only for its size.
	/// </summary>
	private Texture2D[] t2d;			// オブジェクトに入れるtextire2dの配列
	/// <summary>
	/// Set after textures are swapped; the next Update clears it and calls
	/// Resources.UnloadUnusedAssets once.
	/// </summary>
	private bool resetswitch;			// オブジェクトのセットをするための切り替え
	private float countnum = 0;			// ボタンのフェードインのカウント
	private bool oldFscreen = false;	// フルスクリーンのチェック
	private Texture2D clear;			// ボタンが切り替わる際の隙間を埋める消すテクスチャー
	/// <summary>
	/// Digit images indexed by the digit they show, used to draw slot numbers.
	/// </summary>
	private Texture2D[] buttonnum = new Texture2D[10];	// 保存データの数字の切り替え
	/// <summary>
	/// Slot 1-4 picked with the arrow keys; 0 means none, and mouse hover resets it to 0.
	/// </summary>
	private int CursorNum;
	private bool windowresetflg;		// ウィンドウの画面サイズを表示したら変えるためのスイッチ
	/// <summary>
	/// Slot 1-4 chosen this frame by click, map or Enter; Update acts on it and sets it back to 0.
	/// </summary>
	private int thouchbox;				// 保存データボックスのタッチ判定
	/// <summary>
	/// Set to 1 by a page button so that the next Update reloads the page through ResetPage.
	/// </summary>
	private int ButtonChack;			// ボタンのタッチ判定
	/// <summary>
	/// Step counter for the staged fullscreen switch in ChackFullScWin; 0 means idle.
	/// </summary>
	private int cfwcnt;					// ウインドウの切り替え中にボタンを押したら無視するため
	private Texture2D[] pagebutton = new Texture2D[20];	// ページ切り替えのテクスチャー
	/// <summary>
	/// Scene name loaded once acrosstimer runs out; while empty, no scene is loaded.
	/// </summary>
	private string lebelname = string.Empty;				// 次に進むシーンのの名前
	/// <summary>
	/// Countdown in seconds started when fullscreen is left; the fullscreen checks run it down to
	/// 0.
	/// </summary>
	private float feedcnt;				// フルスクリーンの切り替えが終わったら背景を黒いものからもとのものに戻すための時間差
	/// <summary>
	/// Absolute save number (1-based) handed to QSaveQLoadScript when the load runs.
	/// </summary>
	private int will_loadnum;			// ロードするデータの番号

	/// <summary>
	/// True when clickable-map images were found in Start; selects the map-driven path over the
	/// OnGUI-drawn one.
	/// </summary>
	private bool FreeSW = false;

	private string FileName = "GameMaterial";
	/// <summary>
	/// Defaults are replaced in Awake from PlayerPrefs; prj_size 1 selects the 16:9 checks and
	/// layout, 2 the 4:3 checks and the alternate layout.
	/// </summary>
	private int prj_sizex = 1280;
	private int prj_sizey = 720;
	private int prj_size = 1;

	/// <summary>
	/// Letterbox offsets added to drawn positions so the project-sized area is centered in a
	/// fullscreen display of a different aspect.
	/// </summary>
	private float winaspx = 0f;
	private float winaspy = 0f;

	// システムファイルから読み込んだもの=========
	private string wall_save ;
	private string wall_load ;
	private string btn_save  ;
	private string btn_save_on;
	private string btn_load  ;
	private string btn_load_on ;
	private string btn_start  ;
	private string btn_start_on;
	private string btn_back  ;
	private string btn_back_on;
	private string pbtn_sel1 ;
	private string pbtn_sel1_on;
	private string pbtn_sel2 ;
	private string pbtn_sel2_on;
	private string pbtn_sel3 ;
	private string pbtn_sel3_on;
	private string pbtn_sel4 ;
	private string pbtn_sel4_on;
	private string pbtn_sel5 ;
	private string pbtn_sel5_on;
	/// <summary>
	/// Indexed by page number minus one and filled from the "page1".."page10" lines of the system
	/// file; the _on array holds the highlighted images.
	/// </summary>
	private string[] pbtn_sel = new string[10];
	private string[] pbtn_sel_on = new string[10];
	private string sl_sam_bg ;
	private string sl_hide  ;
	private string sl_waku  ;
	private string number_0 ;
	private string number_1 ;
	private string number_2 ;
	private string number_3 ;
	private string number_4 ;
	private string number_5 ;
	private string number_6 ;
	private string number_7 ;
	private string number_8 ;
	private string number_9 ;
	//=========================

	private string[] loadsystem;		// システムデータから読み込んだ配列
	/// <summary>
	/// Alpha 0 means no FontColor line was read; Start then uses white text.
	/// </summary>
	private Color FontColor = new Color (0, 0, 0, 0);

	/// <summary>
	/// Idle timer for HoverChack: reset to 0.3 while a tooltip is present, and highlights are
	/// reverted when it drops below 0.
	/// </summary>
	private float timecount = 0;		// ボタンを置いた判定がうまくいかなかった際にローカルの時間でチェックさせる
	/// <summary>
	/// Seconds between entering acmv 10 and loading the scene; after a load call it is reset to 1.
	/// </summary>
	private float acrosstimer = 0.4f;	// 次のシーンへいくまでの時間を挟むためのカウント
	/// <summary>
	/// Label rectangle relative to a slot: offset (170,10), size 720-190=530 by 110-30=80.
	/// </summary>
	private int loadtxt_x = 170;
	private int loadtxt_y = 10;
	private int loadtxt_w = -190;
	private int loadtxt_h = -30;

	/// <summary>
	/// Text style for slot descriptions; configured in Start.
	/// </summary>
	private GUIStyle fstyle = new GUIStyle();	// 文章を整形
	/// <summary>
	/// Empty style, so GUI.Button draws only its image and nothing for empty content.
	/// </summary>
	private GUIStyle gstyle = new GUIStyle();	// ボタンのスタイル

	private static int text_num;				// 文章どこから表示するかのカウント
	/// <summary>
	/// Scene that opened this screen, read from the "from" preference; it decides whether save/back
	/// are offered and where Esc goes.
	/// </summary>
	public static string GameFrom;				// 前のシーン
	/// <summary>
	/// Overwritten by LoadSaveData with the non-blank lines of the last save text file read.
	/// </summary>
	private static string[] texts = new string[21];	// シナリオ用の文章を入れておく配列

	// 保存データがあるかどうか
	private int[] savedata = new int[99];
	// 保存データファイルから読み込んだ文章
	private string[] savetext = new string[21];

	private int pagenum = 1;
	private int[] nowflg = new int[50];		// オブジェクトの切り替えがあるかどうか
	private int[] didflg = new int[50];		// 変更が行われたかどうか


	// 座標をとるため==========================
	// 背景座標　0 スタートボタン　1 セーブボタン　2 ロードボタン　3 ページ1
	// 4 ページ2　5 ページ3　6 ページ4　7 ページ5　8 カーソル枠 9 10 11 12 保存データボックス 13 14 15 16 保存データ文 17 18 
	private Vector2[] pos = new Vector2[21];
	// ページ背景用の場所0、背景　1スロット1　2スロット2　3スロット3　4スロット4
	// 5ページ1ボタン　6ページ2ボタン　7ページ3ボタン　8ページ4ボタン　9ページ5ボタン
	private Vector2[] pagepos = new Vector2[21];
	// 1 2 3 4 5行目の下　6 7 8 9 10行目の下
	private Vector2[] numpos = new Vector2[12];
	//========================================

	void Awake(){
		// Project size and mode come from values written elsewhere; GetInt gives 0 when a key is
		// missing.
		FileName = FileLoad.MaterialName;
		prj_sizex = PlayerPrefs.GetInt("prj_sizex");
		prj_sizey = PlayerPrefs.GetInt("prj_sizey");
		prj_size = PlayerPrefs.GetInt("prj_size");
		
		// Remembered so ChackFullScreen can detect a later toggle.
		oldFscreen = Screen.fullScreen;
		/*
		 * フルスクリーンの場合の画面を調整するための文
		 */

		if(Screen.fullScreen){
			// Compares aspect ratios without division: H*16 > W*9 means the display is taller than
			// 16:9. Example with 1280x720 on 1280x1024: 16384 > 11520, tay = 1280*1024/1280 =
			// 1024, winaspy = (1024-720)/2 = 152. On 2560x1080 the else branch gives asy =
			// 720*2560/1080 ≈ 1706.7, winaspx ≈ 213.3.
			if(prj_size == 1){
				if((Screen.currentResolution.height * 16) > (Screen.currentResolution.width * 9)){
					float tax = prj_sizex * Screen.currentResolution.height;
					float tay = tax / Screen.currentResolution.width;
					winaspy = (tay - prj_sizey)/2.0f;
				}else{
					float asx = prj_sizey * Screen.currentResolution.width;
					float asy = asx / Screen.currentResolution.height;
					winaspx = (asy - prj_sizex)/2.0f;
				}
				// Returning here skips the prj_size 2 block, which does not apply anyway.
				return;
			}
			// Same fitting for 4:3 projects: H*4 > W*3 means the display is taller than 4:3.
			if(prj_size == 2){
				if((Screen.currentResolution.height * 4) > (Screen.currentResolution.width * 3)){
					float tax = prj_sizex * Screen.currentResolution.height;
					float tay = tax / Screen.currentResolution.width;
					winaspy = (tay - prj_sizey)/2.0f;
				}else{
					float asx = prj_sizey * Screen.currentResolution.width;
					float asy = asx / Screen.currentResolution.height;
					winaspx = (asy - prj_sizex)/2.0f;
				}
			}
		}
	}
	public string LoadFrom(){
		return GameFrom;
	}

	void Start () {
		// セーブされたページを呼びだす
		pagenum = PlayerPrefs.GetInt("SLPageN", 1);
		// システムから何からの司令で来たかを判断する
		GameFrom = PlayerPrefs.GetString("from");
		FadeInOutScript.StartAlphaFade(Color.black, true, 0.4f,0.1f);
		PlayerPrefs.SetString("from","LoadScene");
		instanse = this;

		// Replaces the field arrays so that all three have exactly size entries.
		t2d = new Texture2D[size];
		texts = new string[size];
		savetext = new string[size];

		// 0x0 placeholder textures let OnGUI read width/height before real images are assigned.
		for(int i = 0;i < size;i++){
			t2d[i] = new Texture2D(0, 0);
			savetext[i] = string.Empty;
			texts[i] = string.Empty;
		}
		for(int i = 0;i < pagebutton.Length;i++){
			pagebutton[i] = new Texture2D(0, 0);
		}
		for(int i = 0;i < nowflg.Length;i++){
			nowflg[i] = 0;
		}
		for(int i = 0;i < nowflg.Length;i++){
			didflg[i] = 0;
		}
		// Pages 1-5 start marked as changed, so the first idle pass in HoverChack reloads the
		// normal image of every page button except the current one.
		didflg[4] = 1;
		didflg[5] = 1;
		didflg[6] = 1;
		didflg[7] = 1;
		didflg[8] = 1;
		
		clear = new Texture2D(1, 1); 
		clear.SetPixel(0, 0, new Color(0, 0, 0, 0));
		clear.Apply();

		// countnum 1 makes phase 1 finish on the first Update (see typenum).
		countnum = 1f;
		typenum = 1;

		// Must run before any texture load below, because those loads use the names it fills.
		LoadsystemRead();

		// The map's load mode is turned on only when the "Loadpage1_l" image exists and the base
		// preference is GameTitle.
		if(FileLoad.SarchPic("saveloadimage", "Loadpage1_l") && PlayerPrefs.GetString("base") == "GameTitle"){
			ClickableMapScript.instanse.SetLoad(true);
		}else{
			ClickableMapScript.instanse.SetLoad(false);
		}
		
		// Map mode needs "Loadpage1" plus either per-page _t/_p images (map chosen by pagenum) or
		// shared "Loadpage" _t/_p images (one map for all pages). If neither pair exists, FreeSW
		// stays false and OnGUI draws the screen.
		if(FileLoad.SarchPic("saveloadimage", "Loadpage1")){
			if(FileLoad.SarchPic("saveloadimage", "Loadpage1_t") && FileLoad.SarchPic("saveloadimage", "Loadpage1_p")){
				FreeSW = true;
				ClickableMapScript.instanse.SetSaveLoadClicMap("saveloadimage","Loadpage"+pagenum);
				
			}
			else if(FileLoad.SarchPic("saveloadimage", "Loadpage_t") && FileLoad.SarchPic("saveloadimage", "Loadpage_p")){
				FreeSW = true;
				ClickableMapScript.instanse.SetSaveLoadClicMap("saveloadimage","Loadpage");
				
			}
		}

		// 背景を黒く
		bgblack = new Texture2D(1, 1); 
		bgblack.SetPixel(0, 0, new Color(0, 0, 0, 1));
		bgblack.Apply();
		
		// Textures for the OnGUI path; in map mode these names are not loaded here.
		if(FreeSW == false){
			// 背景のロード
			t2d[0] = LoadTexture2D("saveloadimage",wall_load);
			// スタートボタンのロード
			t2d[1] = LoadTexture2D("saveloadimage",btn_start);
			// セーブボタンのロード
			t2d[2] = LoadTexture2D("saveloadimage",btn_save);
			// バックボタンのロード
			t2d[3] = LoadTexture2D("saveloadimage",btn_back);
			// ページボタン
			t2d[4] = LoadTexture2D("saveloadimage",pbtn_sel[0]);
			t2d[5] = LoadTexture2D("saveloadimage",pbtn_sel[1]);
			t2d[6] = LoadTexture2D("saveloadimage",pbtn_sel[2]);
			t2d[7] = LoadTexture2D("saveloadimage",pbtn_sel[3]);
			t2d[8] = LoadTexture2D("saveloadimage",pbtn_sel[4]);
			// ページボタン
			if(pagenum == 1){
				t2d[4] = LoadTexture2D("saveloadimage",pbtn_sel_on[0]);
			}
			if(pagenum == 2){
				t2d[5] = LoadTexture2D("saveloadimage",pbtn_sel_on[1]);
			}
			if(pagenum == 3){
				t2d[6] = LoadTexture2D("saveloadimage",pbtn_sel_on[2]);
			}
			if(pagenum == 4){
				t2d[7] = LoadTexture2D("saveloadimage",pbtn_sel_on[3]);
			}
			if(pagenum == 5){
				t2d[8] = LoadTexture2D("saveloadimage",pbtn_sel_on[4]);
			}
			// Until ResetPage runs, every slot shows the hide image.
			t2d[12] = LoadTexture2D("saveloadimage",sl_hide);
			t2d[13] = LoadTexture2D("saveloadimage",sl_hide);
			t2d[14] = LoadTexture2D("saveloadimage",sl_hide);
			t2d[15] = LoadTexture2D("saveloadimage",sl_hide);
			t2d[16] = LoadTexture2D("saveloadimage",sl_hide);
			// 保存データの枠を呼ぶ
			t2d[17] = LoadTexture2D("saveloadimage",sl_waku);
			// 保存データ画像が空だった時の処理
			t2d[18] = new Texture2D(144,81);
			//画像の数字
			buttonnum[0] = LoadTexture2D("saveloadimage",number_0);
			buttonnum[1] = LoadTexture2D("saveloadimage",number_1);
			buttonnum[2] = LoadTexture2D("saveloadimage",number_2);
			buttonnum[3] = LoadTexture2D("saveloadimage",number_3);
			buttonnum[4] = LoadTexture2D("saveloadimage",number_4);
			buttonnum[5] = LoadTexture2D("saveloadimage",number_5);
			buttonnum[6] = LoadTexture2D("saveloadimage",number_6);
			buttonnum[7] = LoadTexture2D("saveloadimage",number_7);
			buttonnum[8] = LoadTexture2D("saveloadimage",number_8);
			buttonnum[9] = LoadTexture2D("saveloadimage",number_9);
			
			Debug.Log("0="+number_0+" wh="+buttonnum[0].width+" 2="+buttonnum[0].height);
		}

		// サイズの調整
		SetPos();

		fstyle.fontSize = 16;
		fstyle.richText = true;
		fstyle.font = mplusfont;
		fstyle.wordWrap = true;
		fstyle.alignment = TextAnchor.UpperLeft;
		// フォントの種類を変える
		if(FontColor.a != 0){
			fstyle.normal.textColor = FontColor;
			ClickableMapScript.instanse.SetFontColor(FontColor);
		}else{
			fstyle.normal.textColor = Color.white;
		}

		// セーブデータのチェック
		ReadSaveData();	
		// csvファイルを読み込んで、ボタンを押せるか押せないかの情報の取得を行う
		ResetPage();

		// Next(3) gives 0-2, so the voice name ends in 1, 2 or 3 after the +1.
		System.Random rnd = new System.Random();
		int voicenum = rnd.Next(3)+1;
		CreateVoiceScript.instanse.LoadSound("sys_lo00"+voicenum);
	}

	/// <summary>
	/// Rebuilds every position from constants and then adds the current offsets, so calling it
	/// again after an offset change does not stack offsets.
	/// </summary>
	void SetPos(){
	//=========================
	// 背景を置く座標
		pagepos[0] = new Vector2(  0.0f,   0.0f);

		pagepos[1] = new Vector2( 661.0f,   8.0f);
		pagepos[2] = new Vector2( 701.0f,   8.0f);
		pagepos[3] = new Vector2( 661.0f,  48.0f);
		pagepos[4] = new Vector2( 701.0f,  48.0f);
		pagepos[5] = new Vector2( 661.0f,  88.0f);
		pagepos[6] = new Vector2( 701.0f,  88.0f);
		pagepos[7] = new Vector2( 661.0f, 128.0f);
		pagepos[8] = new Vector2( 701.0f, 128.0f);
		pagepos[9] = new Vector2( 661.0f, 168.0f);
		pagepos[10]= new Vector2( 701.0f, 168.0f);
		pagepos[11]= new Vector2( 661.0f, 208.0f);
		pagepos[12]= new Vector2( 701.0f, 208.0f);
		pagepos[13]= new Vector2( 661.0f, 248.0f);
		pagepos[14]= new Vector2( 701.0f, 248.0f);
		pagepos[15]= new Vector2( 661.0f, 288.0f);
		pagepos[16]= new Vector2( 701.0f, 288.0f);
		pagepos[17]= new Vector2( 661.0f, 328.0f);
		pagepos[18]= new Vector2( 701.0f, 328.0f);
		pagepos[19]= new Vector2( 661.0f, 368.0f);
		pagepos[20]= new Vector2( 701.0f, 368.0f);

		// Alternate layout for 4:3 projects; any other prj_size value uses the 16:9 layout.
		if(prj_size == 2){
			pos[0] = new Vector2(  0.0f,   0.0f);
			
			pos[2] = new Vector2( 638.0f, 544.0f);
			pos[1] = new Vector2( 638.0f, 544.0f);
			pos[3] = new Vector2( 638.0f, 544.0f);

			pos[4] = new Vector2(   5.0f, 150.0f);
			pos[5] = new Vector2(   5.0f, 180.0f);
			pos[6] = new Vector2(   5.0f, 210.0f);
			pos[7] = new Vector2(   5.0f, 240.0f);
			pos[8] = new Vector2(   5.0f, 270.0f);
			
			pos[9]  = new Vector2(  95.0f,  64.0f);
			pos[10] = new Vector2(  95.0f, 166.0f);
			pos[11] = new Vector2(  95.0f, 268.0f);
			pos[12] = new Vector2(  95.0f, 370.0f);
			pos[13] = new Vector2(  95.0f, 472.0f);

			pos[14]= new Vector2( 179.0f, 241.0f);
			pos[15]= new Vector2( 179.0f, 353.0f);
			pos[16]= new Vector2( 179.0f, 465.0f);
			// 2000,2000 places the cursor frame off screen; the frame is hidden after each SetPos.
			pos[17]= new Vector2(2000.0f,2000.0f);
			pos[18]= new Vector2(  19.0f,  19.0f);
			
			numpos[1]= new Vector2( 82.0f,104.0f);
			numpos[2]= new Vector2( 82.0f,206.0f);
			numpos[3]= new Vector2( 82.0f,308.0f);
			numpos[4]= new Vector2( 82.0f,410.0f);
			numpos[5]= new Vector2( 82.0f,512.0f);
			
			numpos[6]= new Vector2( 71.0f,104.0f);
			numpos[7]= new Vector2( 71.0f,206.0f);
			numpos[8]= new Vector2( 71.0f,308.0f);
			numpos[9]= new Vector2( 71.0f,410.0f);
			numpos[0]= new Vector2( 71.0f,512.0f);
			numpos[10]=new Vector2( 71.0f,512.0f);
			numpos[11]=new Vector2(695.0f,443.0f);
		}else{
			pos[0] = new Vector2(  0,  0);
			pos[2] = new Vector2(702.0f, 20.0f);
			pos[1] = new Vector2(872.0f, 20.0f);
			pos[3] = new Vector2(1042.0f,20.0f);
			
			pos[4] = new Vector2(610.0f, 625.0f);
			pos[5] = new Vector2(720.0f, 625.0f);
			pos[6] = new Vector2(830.0f, 625.0f);
			pos[7] = new Vector2(940.0f, 625.0f);
			pos[8] = new Vector2(1050.0f, 625.0f);
			
			pos[9] = new Vector2( 284.0f, 123.0f);
			pos[10] = new Vector2( 284.0f, 243.0f);
			pos[11] =new Vector2( 284.0f, 363.0f);
			pos[12] =new Vector2( 284.0f, 483.0f);
			pos[13] =new Vector2(  13.0f,  14.0f);
			// pos[13..16] are offsets added to the slot positions when thumbnails are drawn, not
			// screen positions.
			pos[14]= new Vector2(  13.0f,  14.0f);
			pos[15]= new Vector2(  13.0f,  14.0f);
			pos[16]= new Vector2(  13.0f,  14.0f);
			pos[17]= new Vector2(2000.0f, 2000.0f);
			pos[18]= new Vector2(  19.0f,  19.0f);
			
			// In this layout numpos 0-3 place the single digit of slots 1-4, and pairs 4/5, 6/7,
			// 8/9 and 10/11 place the tens and ones digits.
			numpos[0]= new Vector2( 262.0f, 190.0f);
			numpos[1]= new Vector2( 262.0f, 310.0f);
			numpos[2]= new Vector2( 262.0f, 430.0f);
			numpos[3]= new Vector2( 262.0f, 550.0f);
			numpos[4]= new Vector2( 247.0f, 190.0f);
			numpos[5]= new Vector2( 262.0f, 190.0f);
			numpos[6]= new Vector2( 247.0f, 310.0f);
			numpos[7]= new Vector2( 262.0f, 310.0f);
			numpos[8]= new Vector2( 247.0f, 430.0f);
			numpos[9]= new Vector2( 262.0f, 430.0f);
			numpos[10]=new Vector2( 247.0f, 550.0f);
			numpos[11]=new Vector2( 262.0f, 550.0f);
		}
		// pagepos[20] is left unshifted by this bound.
		for(int i = 0;i < 20;i++){
			pagepos[i].x = pagepos[i].x + winaspx;
			pagepos[i].y = pagepos[i].y + winaspy;
		}
		// Only pos 0-12 are shifted; 13-16 are relative offsets and 17-18 are not screen positions
		// to be shifted.
		for(int i = 0;i < 13;i++){
			pos[i].x = pos[i].x + winaspx;
			pos[i].y = pos[i].y + winaspy;
		}
		for(int i = 0;i < 12;i++){
			numpos[i].x = numpos[i].x + winaspx;
			numpos[i].y = numpos[i].y + winaspy;
		}
	}
	void ReadSaveData(){
		// Scans every file under the save path, including subfolders.
		string[] save = Directory.GetFiles(FileLoad.SavePath(), "*",SearchOption.AllDirectories);
		if(save != null){
			for(int i = 0;i < save.Length;i++){
				for(int j = 1;j < 99;j++){
					// Marks save j as present when a path contains "savedata0"+j+"d" or
					// "savedata"+j+"d". Example: "savedata05d" sets savedata[5], "savedata15d"
					// sets savedata[15]; only 1-98 are checked.
					if( (save[i].IndexOf("savedata0"+j+"d") >= 0) || (save[i].IndexOf("savedata"+j+"d") >= 0)){
						savedata[j] = 1;
					}
				}
			}
		}
	
	}


	void Update () {
		if(resetswitch){
			resetswitch = false;
			Resources.UnloadUnusedAssets ();
		}
		// ロードボタンを押すとボタンの元の状態になることと画像だけ出す処理を行う
		if(typenum == 1){

			if(countnum < 1){
				countnum += Time.deltaTime;
			}else{
				countnum = 0;
				typenum = 2;
			}
		}
		if(typenum == 2){
			if(countnum < 0.4){
				countnum += Time.deltaTime;
			}else{
				countnum = 0;
				typenum = 3;
			}
		}
		if(typenum == 4){
			// From the game, the title button only asks InformationScript to confirm and parks in
			// acmv 11, which no branch below handles. From anywhere else it fades out and heads to
			// the title.
			if(acmv == 1){
				if(GameFrom.Equals("GameMain") || GameFrom.Equals("SaveScene")){
					InformationScript.instanse.LogBaclTitle("load");
					acmv = 11;
				}else{
					acmv = 10;
					// The fade callback sets blsw, so the black cover stays up after the fade
					// finishes.
					FadeInOutScript.StartAlphaFade( Color.black ,false,0.4f,0.0f, ()=>{
						blsw = true;
					});
					lebelname = "GameTitle";
					resetswitch = true;
				}
			}else if(acmv == 2){
				acmv = 10;
				FadeInOutScript.StartAlphaFade( Color.black ,false,0.4f,0.0f, ()=>{
					blsw = true;
				});
				lebelname = "SaveScene";
				resetswitch = true;
			}else if(acmv == 3){
				acmv = 10;
				FadeInOutScript.StartAlphaFade( Color.black ,false,0.4f,0.0f, ()=>{
					blsw = true;
				});
				lebelname = "GameMain";
				resetswitch = true;
			}else if(acmv == 5){
				acmv = 10;
				FadeInOutScript.StartAlphaFade( Color.black ,false,0.4f,0.0f, ()=>{
					blsw = true;
				});
				lebelname = "GameTitle";
				resetswitch = true;
			}else if(acmv == 10 ){
				// Loads the scene once the timer is below zero; resetting to 1 stops a load call
				// every frame while the scene switch is pending.
				acrosstimer -= Time.deltaTime;
				if( acrosstimer < 0.0f && lebelname != string.Empty){
					Application.LoadLevel(lebelname);
					acrosstimer = 1;
				}
			}
			// A click or any key while leaving puts up the black cover at once, unless a dialog is
			// showing.
			if(acmv == 10 && InformationScript.instanse.showDaialog == false){
				if(Input.GetMouseButtonDown(0) || Input.anyKeyDown){
					blsw = true;
				}
			}
		}

		// オブジェクトのサイズ設定
		if(typenum == 3){
			// ボタンの画像に触れた際にだけ動くファイル
			if(FreeSW){
				// Map numbers: 1 start/title, 2 save and 3 back (both only when opened from the
				// game), 4 does nothing, 5-14 pages 1-10, 15-18 slots 1-4.
				if(Input.GetMouseButtonDown(0)){
					int now = ClickableMapScript.instanse.RetMapnum();
					if(now == 1){
						acmv = 1;
						typenum = 4;
						CreateSeScript.instanse.LoadSE("sys_yes");
					}else if(now == 2){
						if(GameFrom.Equals("GameMain") || GameFrom.Equals("SaveScene")){
							acmv = 2;
							typenum = 4;
							CreateSeScript.instanse.LoadSE("sys_yes");
						}
					}else if(now == 3){
						if(GameFrom.Equals("GameMain") || GameFrom.Equals("SaveScene")){
							acmv = 3;
							typenum = 4;
							CreateSeScript.instanse.LoadSE("sys_yes");
						}
					}else if(now == 4){
					}else if(now == 5){
						// Clicking the page already shown does nothing; otherwise the map and slot
						// data are switched to that page.
						if(pagenum != 1){
							ClickableMapScript.instanse.SetSaveLoadClicMap("saveloadimage","Loadpage1");
							pagenum = 1;
							ResetPage();
						}
					}else if(now == 6){
						if(pagenum != 2){
							ClickableMapScript.instanse.SetSaveLoadClicMap("saveloadimage","Loadpage2");
							pagenum = 2;
							ResetPage();
						}
					}else if(now == 7){
						if(pagenum != 3){
							ClickableMapScript.instanse.SetSaveLoadClicMap("saveloadimage","Loadpage3");
							pagenum = 3;
							ResetPage();
						}
					}else if(now == 8){
						if(pagenum != 4){
							ClickableMapScript.instanse.SetSaveLoadClicMap("saveloadimage","Loadpage4");
							pagenum = 4;
							ResetPage();
						}
					}else if(now == 9){
						if(pagenum != 5){
							ClickableMapScript.instanse.SetSaveLoadClicMap("saveloadimage","Loadpage5");
							pagenum = 5;
							ResetPage();
						}
					}else if(now == 10){
						if(pagenum != 6){
							ClickableMapScript.instanse.SetSaveLoadClicMap("saveloadimage","Loadpage6");
							pagenum = 6;
							ResetPage();
						}
					}else if(now == 11){
						if(pagenum != 7){
							ClickableMapScript.instanse.SetSaveLoadClicMap("saveloadimage","Loadpage7");
							pagenum = 7;
							ResetPage();
						}
					}else if(now == 12){
						if(pagenum != 8){
							ClickableMapScript.instanse.SetSaveLoadClicMap("saveloadimage","Loadpage8");
							pagenum = 8;
							ResetPage();
						}
					}else if(now == 13){
						if(pagenum != 9){
							ClickableMapScript.instanse.SetSaveLoadClicMap("saveloadimage","Loadpage9");
							pagenum = 9;
							ResetPage();
						}
					}else if(now == 14){
						if(pagenum != 10){
							ClickableMapScript.instanse.SetSaveLoadClicMap("saveloadimage","Loadpage10");
							pagenum = 10;
							ResetPage();
						}
					}else if(now >= 15 && now <= 18){
						// Maps area 15-18 to slot 1-4; the slot is handled below in this same
						// Update.
						thouchbox = now - 14;
					}
				}
			}
			// Arrow keys and Enter work in both the map and the OnGUI modes.
			CursorControll();
		}
		if(ButtonChack == 1){
			ResetPage();
			ButtonChack = 0;
		}
		if(thouchbox != 0){
			bool SaveDataSw = false;
			// The frame moves to the chosen slot even when that slot is empty.
			WakuMove();
			for(int i = 1;i < 40;i++){
				if(pagenum == i){
					for(int j = 0;j < 5;j++){
						// For the current page, j=0..3 tests whether save i*4-j exists for slot
						// 4-j, that is save pagenum*4-4+thouchbox. Example: page 2, slot 3 checks
						// savedata[7].
						if( savedata[i*4-j] == 1 && thouchbox == (4-j) ){
							SaveDataSw = true;
						}
					}
				}
			}
			if(SaveDataSw){
				typenum = 4;
				// Same index as the check above: page 2, slot 3 gives 2*4+3-4 = 7.
				will_loadnum = pagenum*4 + thouchbox - 4;
				// Only asks InformationScript to confirm; typenum 4 with no leave action keeps
				// input off until InfoDoLoad or InfoReset is called.
				InformationScript.instanse.LogDoLoad();
			}
			thouchbox = 0;
		}
		ChackFullScreen();
		// In windowed mode a resized window is set back to the project size each frame.
		if(!Screen.fullScreen){
			if(Screen.width != prj_sizex || Screen.height != prj_sizey){
				Screen.SetResolution(prj_sizex, prj_sizey, false);
			}
		}
	}
	/// <summary>
	/// Staged fullscreen switch, one step per call: on a change set cfwcnt 1, cover the screen
	/// (1→2), go windowed at project size (2→3), apply the target mode and offsets with SetPos
	/// (3→4), then remove the cover (4→0).
	/// </summary>
	void ChackFullScWin(){
		if(feedcnt != 0){
			feedcnt = feedcnt - Time.deltaTime;
			if(feedcnt<0){
				feedcnt = 0;
			}
		}
		if(cfwcnt == 5){
			oldFscreen = Screen.fullScreen;
			cfwcnt = 0;
		}else if(cfwcnt == 4){
			cfwcnt = 0;
			blsw = false;
		}else if(cfwcnt == 3){
			if(oldFscreen){
				// Same aspect fitting as Awake, but here the resolution is set as well as the
				// offset.
				if(prj_size == 1){

					if((Screen.currentResolution.height * 16) > (Screen.currentResolution.width * 9)){
						float tax = prj_sizex * Screen.currentResolution.height;
						float tay = tax / Screen.currentResolution.width;
						Screen.SetResolution(prj_sizex, (int)tay, true);
						winaspy = (tay - prj_sizey) / 2.0f;
					}else{
						float asx = prj_sizey * Screen.currentResolution.width;
						float asy = asx / Screen.currentResolution.height;
						Screen.SetResolution((int)asy, prj_sizey, true);

						winaspx = (asy - prj_sizex) / 2.0f;
					}
				}else if(prj_size == 2){

					if((Screen.currentResolution.height * 4) > (Screen.currentResolution.width * 3)){
						float tax = prj_sizex * Screen.currentResolution.height;
						float tay = tax / Screen.currentResolution.width;
						winaspy = (tay - prj_sizey)/2.0f;
					}else{
						float asx = prj_sizey * Screen.currentResolution.width;
						float asy = asx / Screen.currentResolution.height;
						Screen.SetResolution((int)asy, prj_sizey, true);

						winaspx = (asy - prj_sizex)/2.0f;
					}
				}
				SetPos();
			}else{
				Screen.SetResolution(prj_sizex, prj_sizey, false);
				winaspx = 0.0f;
				winaspy = 0.0f;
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

			// スクリーンサイズを変更
			cfwcnt = 1;
			if(oldFscreen){
				Screen.SetResolution(prj_sizex, prj_sizey, false);
			}else{
				if(prj_size == 1){
					if((Screen.currentResolution.height * 16) > (Screen.currentResolution.width * 9)){
						float tax = prj_sizex * Screen.currentResolution.height;
						float tay = tax / Screen.currentResolution.width;
						Screen.SetResolution(prj_sizex, (int)tay, true);
						winaspy = (tay - prj_sizey)/2.0f;
					}else{
						float asx = prj_sizey * Screen.currentResolution.width;
						float asy = asx / Screen.currentResolution.height;
						Screen.SetResolution((int)asy, prj_sizey, true);
						winaspx = (asy - prj_sizex)/2.0f;
					}
				}else if(prj_size == 2){
					if((Screen.currentResolution.height * 4) > (Screen.currentResolution.width * 3)){
						float tax = prj_sizex * Screen.currentResolution.height;
						float tay = tax / Screen.currentResolution.width;
						Screen.SetResolution(prj_sizex, (int)tay, true);
						winaspy = (tay - prj_sizey)/2.0f;
					}else{
						float asx = prj_sizey * Screen.currentResolution.width;
						float asy = asx / Screen.currentResolution.height;
						Screen.SetResolution((int)asy, prj_sizey, true);
						winaspx = (asy - prj_sizex)/2.0f;
					}
				}
			}

		}
	}
	/// <summary>
	/// Called every Update. When the fullscreen flag changes, it resizes and recomputes the
	/// letterbox offset in the same frame.
	/// </summary>
	void ChackFullScreen(){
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
					if((Screen.currentResolution.height * 16) > (Screen.currentResolution.width * 9)){
						float tax = prj_sizex * Screen.currentResolution.height;
						float tay = tax / Screen.currentResolution.width;
						// Drops to the windowed project size first, then requests fullscreen where
						// the short side equals the project size and the long side follows the
						// display aspect.
						Screen.SetResolution(prj_sizex, prj_sizey, false);
						Screen.SetResolution(prj_sizex, (int)tay, true);
						winaspy = (tay - prj_sizey)/2.0f;
					}else{
						float asx = prj_sizey * Screen.currentResolution.width;
						float asy = asx / Screen.currentResolution.height;
						Screen.SetResolution(prj_sizex, prj_sizey, false);
						Screen.SetResolution((int)asy, prj_sizey, true);
						winaspx = (asy - prj_sizex)/2.0f;
					}
				}else if(prj_size == 2){
					if((Screen.currentResolution.height * 4) > (Screen.currentResolution.width * 3)){
						float tax = prj_sizex * Screen.currentResolution.height;
						float tay = tax / Screen.currentResolution.width;
						Screen.SetResolution(prj_sizex, prj_sizey, false);
						Screen.SetResolution(prj_sizex, (int)tay, true);
						winaspy = (tay - prj_sizey)/2.0f;
					}else{
						float asx = prj_sizey * Screen.currentResolution.width;
						float asy = asx / Screen.currentResolution.height;
						Screen.SetResolution(prj_sizex, prj_sizey, false);
						Screen.SetResolution((int)asy, prj_sizey, true);
						winaspx = (asy - prj_sizex)/2.0f;
					}
				}

				// Re-applies positions with the new offset; without this, drawing would keep the
				// old offset.
				SetPos();
			}else{
				// Leaving fullscreen clears both offsets, because the window is then exactly the
				// project size.
				Screen.SetResolution(prj_sizex, prj_sizey, false);
				feedcnt = 1.0f;
				winaspx = 0.0f;
				winaspy = 0.0f;
				SetPos();
			}
		}
	}
	void CursorControll(){
		// Up and Down move between slots 1-4 and stop at the ends; from 0 either key selects slot
		// 1. The frame then moves to that slot's position.
		if(Input.GetKeyDown(KeyCode.UpArrow)){
			Debug.Log("CursorNum="+CursorNum);
			if(CursorNum == 0){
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
		}else if(Input.GetKeyDown(KeyCode.DownArrow)){
			Debug.Log("CursorNum="+CursorNum);
			if(CursorNum == 0){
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
		}else if(Input.GetKeyDown(KeyCode.LeftArrow)){
			
		}else if(Input.GetKeyDown(KeyCode.RightArrow)){
			
		}else if(Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter)){
			// Enter acts like a click on the selected slot; with nothing selected it is ignored.
			if(CursorNum != 0){
				thouchbox = CursorNum;
			}
		}
	}
	/// <summary>
	/// Clears the previous texts, then loads the thumbnail and text of saves pagenum*4-3 to
	/// pagenum*4. Example: page 3 reads savedata09t/09d through savedata12t/12d. A slot with no
	/// save gets the hide image.
	/// </summary>
	void ResetPage(){
		for(int i = 0;i < savetext.Length;i++){
			savetext[i] = string.Empty;
		}
		for(int i = 1;i < 40;i++){
			if(pagenum == i){
				if(savedata[i*4-3] == 1){
					// D2 pads to two digits, matching the "savedata0"+j form found by ReadSaveData
					// for saves below 10.
					t2d[12] = LoadTexture2D("SaveData","savedata"+( (i*4-3).ToString("D2") )+"t");
					savetext[0] = LoadSaveData("savedata"+((i*4-3).ToString("D2"))+"d");
				}else{
					t2d[12] = LoadTexture2D("saveloadimage",sl_hide);
				}
				if(savedata[i*4-2] == 1){
					t2d[13] = LoadTexture2D("SaveData","savedata"+( (i*4-2).ToString("D2") )+"t");
					savetext[1] = LoadSaveData("savedata"+((i*4-2).ToString("D2"))+"d");
				}else{
					t2d[13] = LoadTexture2D("saveloadimage",sl_hide);
				}
				if(savedata[i*4-1] == 1){
					t2d[14] = LoadTexture2D("SaveData","savedata"+( (i*4-1).ToString("D2") )+"t");
					savetext[2] = LoadSaveData("savedata"+((i*4-1).ToString("D2"))+"d");
				}else{
					t2d[14] = LoadTexture2D("saveloadimage",sl_hide);
				}
				if(savedata[i*4] == 1){
					t2d[15] = LoadTexture2D("SaveData","savedata"+( (i*4).ToString("D2") )+"t");
					savetext[3] = LoadSaveData("savedata"+((i*4).ToString("D2"))+"d");
				}else{
					t2d[15] = LoadTexture2D("saveloadimage",sl_hide);
				}
			}
		}
		
		// Replaced textures become unused; the next Update unloads them.
		resetswitch = true;
		// In map mode the map draws the slots, so it gets the four texts and thumbnails.
		if(FreeSW){
			Texture2D[] sv = new Texture2D[4];
			sv[0] = t2d[12];
			sv[1] = t2d[13];
			sv[2] = t2d[14];
			sv[3] = t2d[15];
			ClickableMapScript.instanse.GetSavedataSet(savetext,sv);
		}
	}
	/// <summary>
	/// Moves the cursor frame onto the slot in thouchbox; 0 leaves it where it is.
	/// </summary>
	void WakuMove(){
		if(thouchbox == 1){
			pos[17].x = pos[9].x;
			pos[17].y = pos[9].y;
		}
		if(thouchbox == 2){
			pos[17].x = pos[10].x;
			pos[17].y = pos[10].y;
		}
		if(thouchbox == 3){
			pos[17].x = pos[11].x;
			pos[17].y = pos[11].y;
		}
		if(thouchbox == 4){
			pos[17].x = pos[12].x;
			pos[17].y = pos[12].y;
		}
	}
	/// <summary>
	/// Runs the chosen load: hands will_loadnum to QSaveQLoadScript and marks the start as
	/// "LoadGame". acmv 10 then lets Update load GameMain after acrosstimer.
	/// </summary>
	void LoadActive(){
		Debug.Log( "across number="+will_loadnum);
		
		QSaveQLoadScript.instanse.LoadPageLoad(will_loadnum);
		
		Debug.Log("across to main");
		thouchbox = 0;
		PlayerPrefs.SetString("base","LoadGame");
		lebelname = "GameMain";

		FadeInOutScript.StartAlphaFade( Color.black ,false,0.4f,0.0f, ()=>{
			blsw = true;
		});

		acmv = 10;
		typenum = 4;
		
	}
	void OnGUI(){

		// Depth 3 decides the order of this GUI against other OnGUI scripts.
		GUI.depth = 3;
		if(FreeSW == false){
			
			// 背景の画像を表示
			GUI.DrawTexture( new Rect(winaspx,winaspy, t2d[0].width, t2d[0].height),t2d[0]);
			// The current page is drawn as a plain image; the other pages are drawn as clickable
			// buttons below.
			if(pagenum == 1){
				GUI.DrawTexture( new Rect(pos[4].x ,pos[4].y, t2d[4].width, t2d[4].height),t2d[4] );
			}
			if(pagenum == 2){
				GUI.DrawTexture( new Rect(pos[5].x ,pos[5].y, t2d[5].width, t2d[5].height),t2d[5] );
			}
			if(pagenum == 3){
				GUI.DrawTexture( new Rect(pos[6].x ,pos[6].y, t2d[6].width, t2d[6].height),t2d[6] );
			}
			if(pagenum == 4){
				GUI.DrawTexture( new Rect(pos[7].x ,pos[7].y, t2d[7].width, t2d[7].height),t2d[7] );
			}
			if(pagenum == 5){
				GUI.DrawTexture( new Rect(pos[8].x ,pos[8].y, t2d[8].width, t2d[8].height),t2d[8] );
			}
			if(typenum == 1 || typenum == 2 || typenum == 3 || typenum == 4){
				for(int i = 1;i < 6;i++){
					if(i < 6){
						if(pagenum != i){
							// Requires the button hit and a mouse release in the same pass. The
							// tooltip is the t2d index ("4"-"8"), which HoverChack reads back to
							// highlight it.
							if(GUI.Button( new Rect(pos[3+i].x ,pos[3+i].y, t2d[3+i].width, t2d[3+i].height),new GUIContent(t2d[3+i], (3+i).ToString()),gstyle)
							   && Input.GetMouseButtonUp(0)){
								pagenum = i;
								// The page is reloaded by Update through ButtonChack, and SLPageN
								// keeps the page for the next visit.
								ButtonChack = 1;
								Debug.Log("Page:"+i);
								t2d[3+i] = LoadTexture2D("saveloadimage",pbtn_sel_on[i-1]);
								PlayerPrefs.SetInt("SLPageN", pagenum);
								CreateSeScript.instanse.LoadSE("sys_yes");
							}
						}
					}else{
						if(pagenum != i){
							if(GUI.Button( new Rect(pos[13+i].x ,pos[13+i].y, t2d[14+i].width, t2d[14+i].height),new GUIContent(t2d[14+i], (7+i).ToString()),gstyle)
							   && Input.GetMouseButtonUp(0)){
								pagenum = i;
								ButtonChack = 1;
								t2d[14+i] = LoadTexture2D("saveloadimage",pbtn_sel_on[i-1]);
								PlayerPrefs.SetInt("SLPageN", pagenum);
								CreateSeScript.instanse.LoadSE("sys_yes");
							}
						}
					}
				}
			}
			if(typenum == 3 || typenum == 10 || typenum == 11){
				// Save and back are offered only when this screen was opened from the game or the
				// save screen.
				if(GameFrom.Equals("GameMain") || GameFrom.Equals("SaveScene")){
					if(GUI.Button( new Rect(pos[3].x ,pos[3].y, t2d[3].width, t2d[3].height),new GUIContent(t2d[3], "3"),gstyle) && Input.GetMouseButtonUp(0)){
						typenum = 4;
						acmv = 3;
						
						Debug.Log("config");
						t2d[3] = LoadTexture2D("saveloadimage",btn_back_on);
						CreateSeScript.instanse.LoadSE("sys_yes");
					}
					if( GUI.Button( new Rect(pos[2].x ,pos[2].y, t2d[2].width, t2d[2].height),new GUIContent(t2d[2], "2"),gstyle) && Input.GetMouseButtonUp(0)){
						typenum = 4;
						acmv = 2;
						
						Debug.Log("Load");
						t2d[2] = LoadTexture2D("saveloadimage",btn_save_on);
						CreateSeScript.instanse.LoadSE("sys_yes");
					}
				}
				if( GUI.Button( new Rect(pos[1].x ,pos[1].y, t2d[1].width, t2d[1].height),new GUIContent(t2d[1], "1"),gstyle) && Input.GetMouseButtonUp(0)){
					typenum = 4;
					t2d[1] = LoadTexture2D("saveloadimage",btn_start_on);
					acmv = 1;
					CreateSeScript.instanse.LoadSE("sys_yes");
				}
				
				// 保存枠
				if(GUI.Button(new Rect(pos[9].x, pos[9].y, 720, 108),new GUIContent(string.Empty, "9"),gstyle) && Input.GetMouseButtonUp(0)){
					thouchbox = 1;
				}
				if(GUI.Button(new Rect(pos[10].x, pos[10].y, 720, 108),new GUIContent(string.Empty, "10"),gstyle) && Input.GetMouseButtonUp(0)){
					thouchbox = 2;
				}
				if(GUI.Button(new Rect(pos[11].x, pos[11].y, 720, 108),new GUIContent(string.Empty, "11"),gstyle) && Input.GetMouseButtonUp(0)){
					thouchbox = 3;
				}
				if(GUI.Button(new Rect(pos[12].x, pos[12].y, 720, 108),new GUIContent(string.Empty, "12"),gstyle) && Input.GetMouseButtonUp(0)){
					thouchbox = 4;
				}
				// Thumbnail at slot position plus per-slot offset, always drawn at t2d[18]'s
				// 144x81 whatever the image size.
				GUI.DrawTexture(new Rect(pos[9].x + pos[13].x, pos[9].y + pos[13].y, t2d[18].width, t2d[18].height),t2d[12]);
				GUI.DrawTexture(new Rect(pos[10].x + pos[14].x, pos[10].y + pos[14].y, t2d[18].width, t2d[18].height),t2d[13]);
				GUI.DrawTexture(new Rect(pos[11].x + pos[15].x, pos[11].y + pos[15].y, t2d[18].width, t2d[18].height),t2d[14]);
				GUI.DrawTexture(new Rect(pos[12].x + pos[16].x, pos[12].y + pos[16].y, t2d[18].width, t2d[18].height),t2d[15]);
				
				GUI.DrawTexture(new Rect(pos[17].x,pos[17].y,t2d[17].width,t2d[17].height),t2d[17]);
			}
			
			// During the intro and while leaving, the same images are drawn without hit testing.
			if(typenum == 1 || typenum == 2 || typenum == 4){
							GUI.DrawTexture(new Rect(pos[1].x ,pos[1].y, t2d[1].width, t2d[1].height),t2d[1]);
							if(GameFrom.Equals("GameMain") || GameFrom.Equals("SaveScene")){
								GUI.DrawTexture(new Rect(pos[2].x ,pos[2].y, t2d[2].width, t2d[2].height),t2d[2]);
							}
							if(GameFrom.Equals("GameMain") || GameFrom.Equals("SaveScene")){
								GUI.DrawTexture(new Rect(pos[3].x ,pos[3].y, t2d[3].width, t2d[3].height),t2d[3]);
							}
				GUI.DrawTexture(new Rect(pos[9].x + pos[13].x, pos[9].y + pos[13].y, t2d[18].width, t2d[18].height),t2d[12]);
				GUI.DrawTexture(new Rect(pos[10].x + pos[14].x, pos[10].y + pos[14].y, t2d[18].width, t2d[18].height),t2d[13]);
				GUI.DrawTexture(new Rect(pos[11].x + pos[15].x, pos[11].y + pos[15].y, t2d[18].width, t2d[18].height),t2d[14]);
				GUI.DrawTexture(new Rect(pos[12].x + pos[16].x, pos[12].y + pos[16].y, t2d[18].width, t2d[18].height),t2d[15]);
				
				GUI.DrawTexture(new Rect(pos[17].x,pos[17].y,t2d[17].width,t2d[17].height),t2d[17]);
			}
			
			for(int i = 1;i < 40;i++){
				if(pagenum == i){
					if(savedata[i*4-3] == 1){
						// Text only for slots that have a save; the rectangle uses the loadtxt
						// offsets.
						GUI.Label(new Rect(pos[9].x + loadtxt_x, pos[9].y + loadtxt_y,720 + loadtxt_w, 110 + loadtxt_h),savetext[0],fstyle);
					}
					if(savedata[i*4-2] == 1){
						GUI.Label(new Rect(pos[10].x + loadtxt_x, pos[10].y + loadtxt_y,720 + loadtxt_w, 110 + loadtxt_h),savetext[1],fstyle);
					}
					if(savedata[i*4-1] == 1){
						GUI.Label(new Rect(pos[11].x + loadtxt_x, pos[11].y + loadtxt_y,720 + loadtxt_w, 110 + loadtxt_h),savetext[2],fstyle);
					}
					if(savedata[i*4] == 1){
						GUI.Label(new Rect(pos[12].x + loadtxt_x, pos[12].y + loadtxt_y,720 + loadtxt_w, 110 + loadtxt_h),savetext[3],fstyle);
					}
					// a is the first save number on the page; numbers under 10 use one digit,
					// others a tens and a ones image. Example: page 3 gives a=9, one digit "9",
					// then 10 as "1" and "0" at numpos[6]/[7].
					int a = i*4 - 3;
					if(a < 10){
						GUI.DrawTexture(new Rect(numpos[0].x, numpos[0].y, buttonnum[a].width, buttonnum[a].height),buttonnum[a]);
					}else{
						GUI.DrawTexture(new Rect(numpos[4].x, numpos[4].y, buttonnum[a/10].width, buttonnum[a/10].height),buttonnum[a/10]);
						GUI.DrawTexture(new Rect(numpos[5].x, numpos[5].y, buttonnum[a%10].width, buttonnum[a%10].height),buttonnum[a%10]);
					}
					if(a + 1 < 10){
						GUI.DrawTexture(new Rect(numpos[1].x, numpos[1].y, buttonnum[(a + 1)%10].width, buttonnum[(a + 1)%10].height),buttonnum[(a + 1)%10]);
					}else{
						GUI.DrawTexture(new Rect(numpos[6].x, numpos[6].y, buttonnum[(a + 1)/10].width, buttonnum[(a + 1)/10].height),buttonnum[(a + 1)/10]);
						GUI.DrawTexture(new Rect(numpos[7].x, numpos[7].y, buttonnum[(a + 1)%10].width, buttonnum[(a + 1)%10].height),buttonnum[(a + 1)%10]);
					}
					if(a + 2 < 10){
						GUI.DrawTexture(new Rect(numpos[2].x, numpos[2].y, buttonnum[(a + 2)%10].width, buttonnum[(a + 2)%10].height),buttonnum[(a + 2)%10]);
					}else{
						GUI.DrawTexture(new Rect(numpos[8].x, numpos[8].y, buttonnum[(a + 2)/10].width, buttonnum[(a + 2)/10].height),buttonnum[(a + 2)/10]);
						GUI.DrawTexture(new Rect(numpos[9].x, numpos[9].y, buttonnum[(a + 2)%10].width, buttonnum[(a + 2)%10].height),buttonnum[(a + 2)%10]);
					}
					if(a + 3 < 10){
						GUI.DrawTexture(new Rect(numpos[3].x, numpos[3].y, buttonnum[(a + 3)%10].width, buttonnum[(a + 3)%10].height),buttonnum[(a + 3)%10]);
					}else{
						GUI.DrawTexture(new Rect(numpos[10].x, numpos[10].y, buttonnum[(a + 3)/10].width, buttonnum[(a + 3)/10].height),buttonnum[(a + 3)/10]);
						GUI.DrawTexture(new Rect(numpos[11].x, numpos[11].y, buttonnum[(a + 3)%10].width, buttonnum[(a + 3)%10].height),buttonnum[(a + 3)%10]);
					}
				}
			}
		}
		// Drawn after everything else so it covers the whole screen, in either mode.
		if(blsw){
			GUI.DrawTexture( new Rect(winaspx,winaspy, Screen.width, Screen.height),bgblack);
		}
		// Runs after the buttons of this pass, so GUI.tooltip reflects what the mouse is over.
		HoverChack();
	}
	void HoverChack(){
		string tol = GUI.tooltip;
		// Hover is tracked through tooltips: nowflg is the current hover, didflg the state last
		// applied. A difference swaps the normal and _on image and plays one "sys_over" for the
		// frame.
		if(tol != string.Empty){
			timecount = 0.3f;
			if(typenum == 3){
				if(tol == "1"){
					nowflg[1] = 1;
				}else{
					nowflg[1] = 0;
				}
				if(tol == "2"){
					nowflg[2] = 1;
				}else{
					nowflg[2] = 0;
				}
				if(tol == "3"){
					nowflg[3] = 1;
				}else{
					nowflg[3] = 0;
				}
				if(tol == "4"){
					nowflg[4] = 1;
				}else{
					nowflg[4] = 0;
				}
				if(tol == "5"){
					nowflg[5] = 1;
				}else{
					nowflg[5] = 0;
				}
				if(tol == "6"){
					nowflg[6] = 1;
				}else{
					nowflg[6] = 0;
				}
				if(tol == "7"){
					nowflg[7] = 1;
				}else{
					nowflg[7] = 0;
				}
				if(tol == "8"){
					nowflg[8] = 1;
				}else{
					nowflg[8] = 0;
				}
				if(tol == "9"){
					nowflg[9] = 1;
				}else{
					nowflg[9] = 0;
				}
				if(tol == "10"){
					nowflg[10] = 1;
				}else{
					nowflg[10] = 0;
				}
				if(tol == "11"){
					nowflg[11] = 1;
				}else{
					nowflg[11] = 0;
				}
				if(tol == "12"){
					nowflg[12] = 1;
				}else{
					nowflg[12] = 0;
				}
				if(tol == "13"){
					nowflg[13] = 1;
				}else{
					nowflg[13] = 0;
				}
				// Flags for tooltips "21"-"40" are set or cleared the same way.
				for(int i = 21;i < 41;i++){
					if(tol == string.Empty+i){
						nowflg[i] = 1;
					}else{
						nowflg[i] = 0;
					}
				}

				// 前との変更有無のチェック
				int soundon = 0;// サウンドを流すフラグ
				if(nowflg[1] != didflg[1]){
					soundon = 1;
					didflg[1] = nowflg[1];
					if(tol == "1"){
						t2d[1] = LoadTexture2D("saveloadimage",btn_start_on);
					}else{
						t2d[1] = LoadTexture2D("saveloadimage",btn_start);
					}
				}
				if(nowflg[2] != didflg[2]){
					soundon = 1;
					didflg[2] = nowflg[2];
					if(tol == "2"){
						t2d[2] = LoadTexture2D("saveloadimage",btn_save_on);
					}else{
						t2d[2] = LoadTexture2D("saveloadimage",btn_save);
					}
				}
				if(nowflg[3] != didflg[3]){
					soundon = 1;
					didflg[3] = nowflg[3];
					if(tol == "3"){
						t2d[3] = LoadTexture2D("saveloadimage",btn_back_on);
					}else{
						t2d[3] = LoadTexture2D("saveloadimage",btn_back);
					}
				}
				// The current page's button is skipped so its selected image stays while hovering
				// or leaving it.
				if(nowflg[4] != didflg[4] && pagenum != 1){
					soundon = 1;
					didflg[4] = nowflg[4];
					if(tol == "4"){
						t2d[4] = LoadTexture2D("saveloadimage",pbtn_sel_on[0]);
					}else{
						t2d[4] = LoadTexture2D("saveloadimage",pbtn_sel[0]);
					}
				}
				if(nowflg[5] != didflg[5] && pagenum != 2){
					soundon = 1;
					didflg[5] = nowflg[5];
					if(tol == "5"){
						t2d[5] = LoadTexture2D("saveloadimage",pbtn_sel_on[1]);
					}else{
						t2d[5] = LoadTexture2D("saveloadimage",pbtn_sel[1]);
					}
				}
				if(nowflg[6] != didflg[6] && pagenum != 3){
					soundon = 1;
					didflg[6] = nowflg[6];
					if(tol == "6"){
						t2d[6] = LoadTexture2D("saveloadimage",pbtn_sel_on[2]);
					}else{
						t2d[6] = LoadTexture2D("saveloadimage",pbtn_sel[2]);
					}
				}
				if(nowflg[7] != didflg[7] && pagenum != 4){
					soundon = 1;
					didflg[7] = nowflg[7];
					if(tol == "7"){
						t2d[7] = LoadTexture2D("saveloadimage",pbtn_sel_on[3]);
					}else{
						t2d[7] = LoadTexture2D("saveloadimage",pbtn_sel[3]);
					}
				}
				if(nowflg[8] != didflg[8] && pagenum != 5){
					soundon = 1;
					didflg[8] = nowflg[8];
					if(tol == "8"){
						t2d[8] = LoadTexture2D("saveloadimage",pbtn_sel_on[4]);
					}else{
						t2d[8] = LoadTexture2D("saveloadimage",pbtn_sel[4]);
					}
				}
				if(nowflg[9] != didflg[9]){
					pos[17].x = pos[9].x;
					pos[17].y = pos[9].y;
					// Mouse hover takes over from keyboard selection.
					CursorNum = 0;
				}
				if(nowflg[10] != didflg[10]){
					pos[17].x = pos[10].x;
					pos[17].y = pos[10].y;
					CursorNum = 0;
				}
				if(nowflg[11] != didflg[11]){
					pos[17].x = pos[11].x;
					pos[17].y = pos[11].y;
					CursorNum = 0;
				}
				if(nowflg[12] != didflg[12]){
					pos[17].x = pos[12].x;
					pos[17].y = pos[12].y;
					CursorNum = 0;
				}
				if(soundon == 1){
					CreateSeScript.instanse.LoadSE("sys_over");
				}
			}
		}else{
			// With no tooltip the idle timer runs down from 0.3 s, then every highlighted button
			// is reset to its normal image and the check repeats each second.
			timecount -= Time.deltaTime;
			if(timecount < 0.0f){
				timecount = 1.0f;
				if(didflg[1] == 1){
					nowflg[1] = 0;
					didflg[1] = 0;
					t2d[1] = LoadTexture2D("saveloadimage",btn_start);
				}
				if(didflg[2] == 1){
					nowflg[2] = 0;
					didflg[2] = 0;
					t2d[2] = LoadTexture2D("saveloadimage",btn_save);
				}
				if(didflg[3] == 1){
					nowflg[3] = 0;
					didflg[3] = 0;
					t2d[3] = LoadTexture2D("saveloadimage",btn_back);
				}
				if(didflg[4] == 1 && pagenum != 1){
					nowflg[4] = 0;
					didflg[4] = 0;
					t2d[4] = LoadTexture2D("saveloadimage",pbtn_sel[0]);
				}
				if(didflg[5] == 1 && pagenum != 2){
					nowflg[5] = 0;
					didflg[5] = 0;
					t2d[5] = LoadTexture2D("saveloadimage",pbtn_sel[1]);
				}
				if(didflg[6] == 1 && pagenum != 3){
					nowflg[6] = 0;
					didflg[6] = 0;
					t2d[6] = LoadTexture2D("saveloadimage",pbtn_sel[2]);
				}
				if(didflg[7] == 1 && pagenum != 4){
					nowflg[7] = 0;
					didflg[7] = 0;
					t2d[7] = LoadTexture2D("saveloadimage",pbtn_sel[3]);
				}
				if(didflg[8] == 1 && pagenum != 5){
					nowflg[8] = 0;
					didflg[8] = 0;
					t2d[8] = LoadTexture2D("saveloadimage",pbtn_sel[4]);
				}
				if(didflg[9] == 1){
					nowflg[9] = 0;
					didflg[9] = 0;
				}
				if(didflg[10] == 1){
					nowflg[10] = 0;
					didflg[10] = 0;
				}
				if(didflg[11] == 1){
					nowflg[11] = 0;
					didflg[11] = 0;
				}
				if(didflg[12] == 1){
					nowflg[12] = 0;
					didflg[12] = 0;
				}
				if(didflg[13] == 1){
					nowflg[13] = 0;
					didflg[13] = 0;
				}
				// With nothing flagged and no keyboard selection, the frame is moved off screen.
				if(didflg[9] == 0 && didflg[10] == 0 && didflg[11] == 0 && didflg[12] == 0 && didflg[13] == 0 && CursorNum == 0){
					pos[17].x = 2000.0f;
					pos[17].y = 2000.0f;
				}
			}
		}
	}
	public void PushEsc(){
		// Esc returns to the game when opened from it, otherwise goes to the title; the phase is
		// not checked.
		if(GameFrom == "GameMain" || GameFrom == "SaveScene"){
			typenum = 4;
			acmv = 3;
		}else{
			typenum = 4;
			acmv = 5;
		}

	}
	/// <summary>
	/// Returns to the input phase with no slot chosen and the start button in its normal image.
	/// </summary>
	public void InfoReset(){
		typenum = 3;
		thouchbox = 0;
		t2d[1] = LoadTexture2D("saveloadimage",btn_start);
	}
	public void InfoDoLoad(){
		LoadActive();
	}
	/// <summary>
	/// Swaps the background for an image from the "bgimage" folder.
	/// </summary>
	public void ChangeBG(string file_name){
		t2d[0] = LoadTexture2D("bgimage",file_name);
	}
	/// <summary>
	/// Reads "system/postitle" lines of the form name x y and sets matching positions. Splitting on
	/// spaces and '=' makes "slot1 = 10 20" and "slot1=10 20" the same. A bad number throws
	/// FormatException, which is not caught here.
	/// </summary>
	void ReadTitlepos(){
		FileInfo fi = FileLoad.Filepathinfo("system", "postitle");
		try
		{
			using (StreamReader sr = new StreamReader(fi.OpenRead(), Encoding.UTF8))
			{
				string[] title;
				title = sr.ReadToEnd().Split(new char[]{'\r', '\n'},StringSplitOptions.RemoveEmptyEntries);
				for(int i = 0;i < title.Length;i++){
					string[] title2 = title[i].Split(new char[]{' ', '='},StringSplitOptions.RemoveEmptyEntries);
					if(title2[0] == "title"){
						pos[1] = new Vector2(int.Parse(title2[1]),int.Parse(title2[2]));
					}else if(title2[0] == "saveload"){
						pos[2] = new Vector2(int.Parse(title2[1]),int.Parse(title2[2]));
					}else if(title2[0] == "back"){
						pos[3] = new Vector2(int.Parse(title2[1]),int.Parse(title2[2]));
					}else if(title2[0] == "page1"){
						pos[4] = new Vector2(int.Parse(title2[1]),int.Parse(title2[2]));
					}else if(title2[0] == "page2"){
						pos[5] = new Vector2(int.Parse(title2[1]),int.Parse(title2[2]));
					}else if(title2[0] == "page3"){
						pos[6] = new Vector2(int.Parse(title2[1]),int.Parse(title2[2]));
					}else if(title2[0] == "page4"){
						pos[7] = new Vector2(int.Parse(title2[1]),int.Parse(title2[2]));
					}else if(title2[0] == "page5"){
						pos[8] = new Vector2(int.Parse(title2[1]),int.Parse(title2[2]));
					}else if(title2[0] == "slot1"){
						pos[9] = new Vector2(int.Parse(title2[1]),int.Parse(title2[2]));
					}else if(title2[0] == "slot2"){
						pos[10] = new Vector2(int.Parse(title2[1]),int.Parse(title2[2]));
					}else if(title2[0] == "slot3"){
						pos[11] = new Vector2(int.Parse(title2[1]),int.Parse(title2[2]));
					}else if(title2[0] == "slot4"){
						pos[12] = new Vector2(int.Parse(title2[1]),int.Parse(title2[2]));
					}else if(title2[0] == "slot1"){
						pos[13] = new Vector2(int.Parse(title2[1]),int.Parse(title2[2]));
					}else if(title2[0] == "slot2"){
						pos[14] = new Vector2(int.Parse(title2[1]),int.Parse(title2[2]));
					}else if(title2[0] == "slot3"){
						pos[15] = new Vector2(int.Parse(title2[1]),int.Parse(title2[2]));
					}else if(title2[0] == "slot4"){
						pos[16] = new Vector2(int.Parse(title2[1]),int.Parse(title2[2]));
					}else if(title2[0] == "slot1"){
						numpos[0] = new Vector2(int.Parse(title2[1]),int.Parse(title2[2]));
					}else if(title2[0] == "slot2"){
						numpos[1] = new Vector2(int.Parse(title2[1]),int.Parse(title2[2]));
					}else if(title2[0] == "slot3"){
						numpos[2] = new Vector2(int.Parse(title2[1]),int.Parse(title2[2]));
					}else if(title2[0] == "slot4"){
						numpos[3] = new Vector2(int.Parse(title2[1]),int.Parse(title2[2]));
					}else if(title2[0] == "slot1"){
						numpos[4] = new Vector2(int.Parse(title2[1]),int.Parse(title2[2]));
					}else if(title2[0] == "slot2"){
						numpos[5] = new Vector2(int.Parse(title2[1]),int.Parse(title2[2]));
					}else if(title2[0] == "slot3"){
						numpos[6] = new Vector2(int.Parse(title2[1]),int.Parse(title2[2]));
					}else if(title2[0] == "slot4"){
						numpos[7] = new Vector2(int.Parse(title2[1]),int.Parse(title2[2]));
					}else if(title2[0] == "slot1"){
						numpos[8] = new Vector2(int.Parse(title2[1]),int.Parse(title2[2]));
					}else if(title2[0] == "slot2"){
						numpos[9] = new Vector2(int.Parse(title2[1]),int.Parse(title2[2]));
					}else if(title2[0] == "slot3"){
						numpos[10] = new Vector2(int.Parse(title2[1]),int.Parse(title2[2]));
					}else if(title2[0] == "slot4"){
						numpos[11] = new Vector2(int.Parse(title2[1]),int.Parse(title2[2]));
					}
				}
			}
		}
		catch (System.IO.FileNotFoundException)
		{
			return;
		}
	}
	/// <summary>
	/// Reads "system/saveload". Each line is split on spaces and '='; the first six non-blank lines
	/// are positional (save wall, load wall, then save, load, start and back name pairs), and later
	/// lines are matched by their first word.
	/// </summary>
	void LoadsystemRead(){
		FileInfo fi = FileLoad.Filepathinfo("system", "saveload");
		try
		{
			using (StreamReader sr = new StreamReader(fi.OpenRead(), Encoding.UTF8))
			{
				// RemoveEmptyEntries drops blank lines, so the positional indices count only
				// non-blank lines.
				loadsystem = sr.ReadToEnd().Split(new char[]{'\r', '\n'},StringSplitOptions.RemoveEmptyEntries);
			}
		}
		catch (System.IO.FileNotFoundException)
		{
			Debug.Log("ファイルが見つかりません。");
			// With no file every name stays null and FontColor keeps alpha 0.
			return;
		}

		for(int i = 0;i < loadsystem.Length;i++){
			string[] set = loadsystem[i].Split(new char[]{' ', '='},StringSplitOptions.RemoveEmptyEntries);
			if(i == 0){
				wall_save = set[0];
			}else if(i == 1){
				wall_load = set[0];
			}else if(i == 2){
				btn_save = set[0];
				btn_save_on = set[1];
			}else if(i == 3){
				btn_load = set[0];
				btn_load_on = set[1];
			}else if(i == 4){
				btn_start = set[0];
				btn_start_on = set[1];
			}else if(i == 5){
				btn_back = set[0];
				btn_back_on = set[1];
			}else if(set[0] == "page1"){
				pbtn_sel[0] = set[1];
				pbtn_sel_on[0] = set[2];
			}else if(set[0] == "page2"){
				pbtn_sel[1] = set[1];
				pbtn_sel_on[1] = set[2];
			}else if(set[0] == "page3"){
				pbtn_sel[2] = set[1];
				pbtn_sel_on[2] = set[2];
			}else if(set[0] == "page4"){
				pbtn_sel[3] = set[1];
				pbtn_sel_on[3] = set[2];
			}else if(set[0] == "page5"){
				pbtn_sel[4] = set[1];
				pbtn_sel_on[4] = set[2];
			}else if(set[0] == "page6"){
				pbtn_sel[5] = set[1];
				pbtn_sel_on[5] = set[2];
			}else if(set[0] == "page7"){
				pbtn_sel[6] = set[1];
				pbtn_sel_on[6] = set[2];
			}else if(set[0] == "page8"){
				pbtn_sel[7] = set[1];
				pbtn_sel_on[7] = set[2];
			}else if(set[0] == "page9"){
				pbtn_sel[8] = set[1];
				pbtn_sel_on[8] = set[2];
			}else if(set[0] == "page10"){
				pbtn_sel[9] = set[1];
				pbtn_sel_on[9] = set[2];
			}else if(set[0] == "sam_bgl"){
				sl_sam_bg = set[1];
			}else if(set[0] == "hide"){
				sl_hide = set[1];
			}else if(set[0] == "waku"){
				sl_waku = set[1];
			}else if(set[0] == "num0"){
				number_0 = set[1];
			}else if(set[0] == "num1"){
				number_1 = set[1];
			}else if(set[0] == "num2"){
				number_2 = set[1];
			}else if(set[0] == "num3"){
				number_3 = set[1];
			}else if(set[0] == "num4"){
				number_4 = set[1];
			}else if(set[0] == "num5"){
				number_5 = set[1];
			}else if(set[0] == "num6"){
				number_6 = set[1];
			}else if(set[0] == "num7"){
				number_7 = set[1];
			}else if(set[0] == "num8"){
				number_8 = set[1];
			}else if(set[0] == "num9"){
				number_9 = set[1];
			}else if(set[0] == "FontColor"){
				float r = 0;
				float g = 0;
				float b = 0;
				
				r = float.Parse(set[1]);
				g = float.Parse(set[2]);
				b = float.Parse(set[3]);
				// Values are 0-255 and are scaled to 0-1 with alpha 1. Example: "FontColor 255 128
				// 0" gives (1, 0.502, 0, 1).
				FontColor = new Color(r/255,g/255,b/255,1);
				
				Debug.Log("GetColor r="+r+" g="+g+" b="+b+" ");
			}
		}
	}
	
	/// <summary>
	/// Reads the whole file at path into a byte array.
	/// </summary>
	private byte[] LoadBytes(string path){
		FileStream fstream = new FileStream(path, FileMode.Open, FileAccess.Read);
		
		BinaryReader bin = new BinaryReader(fstream);
		byte[] values = bin.ReadBytes((int)bin.BaseStream.Length);
		
		bin.Close();
		return values;
	}
	public Texture2D LoadTexture2D(string folder_name,string file_name){
		return FileLoad.LoadTexture2D(folder_name,file_name);
	}
	
	/// <summary>
	/// Reads a save text file and returns its 13th non-blank line with "[r]" turned into a space
	/// and "nowtext " removed. Example: "nowtext Hi[r]there" becomes "Hi there". A missing file
	/// returns an empty string.
	/// </summary>
	string LoadSaveData(string pas){
		FileInfo fi = new FileInfo(FileLoad.SavePath() + "/" + pas);
		
		try
		{
			using (StreamReader sr = new StreamReader(fi.OpenRead(), Encoding.UTF8))
			{
				texts = sr.ReadToEnd().Split(new char[]{'\r', '\n'},StringSplitOptions.RemoveEmptyEntries);
			}
		}
		catch (System.IO.FileNotFoundException)
		{
			Debug.Log("シナリオファイルが見つかりません。");
			return string.Empty;
		}
		// A file with fewer than 13 non-blank lines throws IndexOutOfRangeException here.
		string tmptxt = texts[12];
		tmptxt = tmptxt.Replace( "[r]"," ");
		tmptxt = tmptxt.Replace( "nowtext ",string.Empty);
		return tmptxt;
	}
}
