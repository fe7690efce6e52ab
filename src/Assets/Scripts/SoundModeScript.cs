/*
 * Runs the sound-mode screen: on start it reads layout and image names from the system text
 * "syssound", reads track names from "sound", stops the current music and plays one of two system
 * voices. Update drives a state machine on typenum: 1 is a fade-in timer, 3 accepts input and 10
 * fades out and loads another scene chosen by asn through AcrossScene. If clickable-map images
 * exist (FreeSW), clicks are resolved to region numbers by ClickableMapScript; otherwise OnGUI
 * draws textured buttons and HoverChack swaps them to their "_on" images under the mouse. Whenever
 * fullscreen is toggled, the letterbox offsets winaspx/winaspy are recomputed and SetPos rebuilds
 * every button position from the layout tables, the possound file and those offsets.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Screen controller for sound mode; most state lives in private fields shared by Update, OnGUI and
/// the loaders below.
/// </summary>
public class SoundModeScript : MonoBehaviour {

	/// <summary>
	/// Set to the live screen in Start, giving other components one static way to reach it.
	/// </summary>
	public static SoundModeScript instanse = null;

	//解像度
	private int prj_sizex = 1280;
	private int prj_sizey = 720;
	/// <summary>
	/// Besides the values in the note, 2 selects 640x360 scaling, where the fullscreen offsets are
	/// always kept at zero; 1 gets aspect-aware fullscreen.
	/// </summary>
	private int prj_size = 1;//0ウインドウ 1フル

	/// <summary>
	/// When true, OnGUI covers the screen with the black texture; it is set by input during a
	/// transition, by the fade-out callbacks and by the fullscreen step sequence.
	/// </summary>
	private bool blsw = false;

	private Texture2D bgblack;
	private static string[] recalldata;

	/// <summary>
	/// Hover grace timer: reset to 0.3 while any tooltip exists, counted down otherwise, and when
	/// it drops below zero the highlighted buttons revert.
	/// </summary>
	private float timecount = 0;
	/// <summary>
	/// Offsets added to the drawing positions so the project-size canvas sits centred inside a
	/// fullscreen display of a different aspect ratio.
	/// </summary>
	private float winaspx = 0;//フルスク時の座標ｘ
	private float winaspy = 0;//フルスク時の座標ｙ

	private int CursorNum = 0;
	/// <summary>
	/// Texture slots by button index: 0 background, 1 to 4 mode buttons, 6 to 12 sound buttons;
	/// these indices match the pos entries and the tooltip strings.
	/// </summary>
	private Texture2D[] t2d;
	/// <summary>
	/// Indexed by playspund, so slots 1 to 7 are used; OnGUI draws the selected slot at pos[18].
	/// </summary>
	private Texture2D[] topsoundname;
	/// <summary>
	/// nowflg holds whether the mouse is over button i in this pass, didflg which image button i
	/// currently shows; a texture is reloaded only when the two differ, not on every pass.
	/// </summary>
	private int[] nowflg = new int[20];
	private int[] didflg = new int[20];
	/// <summary>
	/// Track names by zero-based index, filled by SoundNameRead.
	/// </summary>
	private string[] soundname;

	private int size = 23;

	//画面移動の文字-------
	string lebelname = string.Empty;
	/// <summary>
	/// Seconds from the start of the fade-out until LoadLevel; 0.4 equals the fade-out length used
	/// in AcrossScene.
	/// </summary>
	float acrosstimer = 0.4f;
	/// <summary>
	/// Start sets this to 1.0, so the first Update sees countnum &lt; 1 as false, clears it and
	/// moves straight to state 3.
	/// </summary>
	private float countnum;
	//----------

	//ウィンドウ状態チェック用
	private bool oldFscreen;
	/// <summary>
	/// An empty style makes GUI.Button draw only its texture, with no skin background or border.
	/// </summary>
	private GUIStyle Buttonstyle = new GUIStyle();
	/// <summary>
	/// Positions by index: 1 to 4 mode buttons, 6 to 17 sound buttons, 18 the track title, 19 to 25
	/// only set by possound entries.
	/// </summary>
	private Vector2[] pos = new Vector2[26];

	//type 1システムコールでフェンイン
	public static int typenum = 1;
	/// <summary>
	/// Which fixed-layout sound button (1 to 7) is selected; 0 means none, which also hides the
	/// title image.
	/// </summary>
	private int playspund = 0;

	//  >>フルスク時４
	//  >>フルスク時３　フルスク描画を行う
	//  >>フルスク時２　フルスク状態へ
	//  >>フルスク時１  黒を描画　１枚用
	//  >>フルスク切った
	//  ウィンドウサイズ変更０  ウインドウサイズ変更を行う
	private int cfwcnt = 0;
	/// <summary>
	/// Counted down to zero in ChackFullScWin; nothing else in the shown code reads it.
	/// </summary>
	private float feedcnt = 0;//フルスク時のフェード
	/// <summary>
	/// Target scene code read by AcrossScene: 1 CG mode, 2 scene mode, 3 this screen, 4 title;
	/// static so PushEsc and the click handlers set the same value.
	/// </summary>
	public static int asn = 0;
	/// <summary>
	/// Makes AcrossScene run only on the first Update in state 10.
	/// </summary>
	private int ass = 0;
	/// <summary>
	/// Counts ResetSound calls so an extra asset unload runs on every sixth one.
	/// </summary>
	private int MemoryResetCount = 0;
	/// <summary>
	/// True when clickable-map images were found; OnGUI then skips all of the fixed-layout drawing
	/// and Update handles the clicks.
	/// </summary>
	private bool FreeSW = false;
	/// <summary>
	/// Every non-empty line of "syssound", parsed by systemRead.
	/// </summary>
	private string[] system;//システム用テキストを格納する
	/// <summary>
	/// First line of "syssound"; selects the coordinate table in SetPos (0, 1, 3 or 4 have tables).
	/// </summary>
	private int soundbuttonset;
	private string Soundpage;
	private string Mode_CG;
	private string Mode_CG_on;
	private string Mode_Scene;
	private string Mode_Scene_on;
	private string Mode_Sound;
	private string Mode_Sound_on;
	private string Mode_Back;
	private string Mode_Back_on;
	private string Sound_01;
	private string Sound_01_on;
	private string Sound_02;
	private string Sound_02_on;
	private string Sound_03;
	private string Sound_03_on;
	private string Sound_04;
	private string Sound_04_on;
	private string Sound_05;
	private string Sound_05_on;
	private string Sound_06;
	private string Sound_06_on;
	private string Sound_07;
	private string Sound_07_on;
	private string Sound_08;
	private string Sound_08_on;
	private string Sound_09;
	private string Sound_09_on;
	private string Sound_10;
	private string Sound_10_on;
	private string Sound_11;
	private string Sound_11_on;
	private string Sound_12;
	private string Sound_12_on;
	/// <summary>
	/// Current free-format page, 1 to 10; keeps a click on the page already shown from reloading
	/// it.
	/// </summary>
	private int pagenum = 1;

	void Awake(){
		// Captures the starting mode so ChackFullScreen reacts only to later changes.
		oldFscreen = Screen.fullScreen;
		//解像度情報を読み込む
		prj_sizex = PlayerPrefs.GetInt("prj_sizex");
		prj_sizey = PlayerPrefs.GetInt("prj_sizey");

		//フルスク時
		if(Screen.fullScreen == true){
			//通常のプロジェクトを全画面　（アスペクト比を考慮して）

			//９：１６「高さと比率）
			if(Screen.currentResolution.height * 16 > Screen.currentResolution.width * 9 ){
				// Display taller than 16:9: the canvas keeps its width and grows in height. For
				// 1920x1200, 1200*16 = 19200 > 1920*9 = 17280, sx = 1280*1200, sy = 1536000/1920 =
				// 800 and winaspy = (800-720)/2 = 40.
				float sx = prj_sizex * Screen.currentResolution.height;
				float sy = sx/Screen.currentResolution.width;
				winaspy = (sy - prj_sizey)/2;

			//１６：９「幅と比率」
			}else{
				// Display as wide or wider than 16:9: here sy holds the scaled width. For
				// 2560x1080, sx = 720*2560 = 1843200, sy = 1843200/1080 ≈ 1706.7 and winaspx ≈
				// (1706.7-1280)/2 ≈ 213.3.
				float sx = prj_sizey * Screen.currentResolution.width;
				float sy = sx/Screen.currentResolution.height;
				winaspx = (sy - prj_sizex)/2;
			}
		}
	}

	// Use this for initialization
	void Start () {

		//フェードを描画
		FadeInOutScript.StartAlphaFade(Color.black, true, 1f ,0.1f );
		//どこから来たのかを取得しておく
		PlayerPrefs.SetString("from","SoundMode");
		
		//解像度情報を読み込む (幅と高さは Awake で)
		prj_size  = PlayerPrefs.GetInt("prj_size");
		// In 640x360 scaling mode any offsets Awake computed are dropped before SetPos uses them.
		if(prj_size == 2){
			winaspx = 0;
			winaspy = 0;
		}
		
		// Published here, after Awake, so other components reach this screen only once Start has
		// run.
		instanse = this;
		//t2dに値を設定する
		t2d = new Texture2D[size];
		for(int i=0; i<size; i++){
			// Every slot first gets an empty 0x0 texture, so slots never loaded (index 5, or all
			// of them in free-format mode) still report a width and height of zero to OnGUI.
			t2d[i] = new Texture2D(0 , 0);
		}
		// Thirteen slots so that indexing by playspund (1 to 7) stays in range.
		topsoundname = new Texture2D[13];
		for(int i=0; i<13; i++){
			topsoundname[i] = new Texture2D(0 , 0);
		}

		//明るくなっていく時間
		countnum = 1.0f;
		//フェードの番号１に設定
		typenum = 1;

		// Must run before the texture loads and SetPos, which need the image names and
		// soundbuttonset it reads.
		systemRead();

		// Free format needs the "_t" and "_p" variants of the page image; if "Soundpage1" exists
		// without them, FreeSW stays false and the "Soundpage" fallback is not tried.
		if( FileLoad.SarchPic("recallimage", "Soundpage1") ) {
			if(FileLoad.SarchPic("recallimage", "Soundpage1_t") && FileLoad.SarchPic("recallimage", "Soundpage1_p")){
				FreeSW = true;
				//CSVから選択肢の場所を取得しない場合（フリーフォーマット+CSV管理のシステムコール）
				ClickableMapScript.instanse.SetClicMap("recallimage", "Soundpage1");
			}
		}else if(FileLoad.SarchPic("recallimage", "Soundpage_t") && FileLoad.SarchPic("recallimage", "Soundpage_p")){
			// Single-page free format, using "Soundpage" in place of "Soundpage1".
			FreeSW = true;
			//CSVから選択肢の場所を取得しない場合（フリーフォーマット+CSV管理のシステムコール）
			ClickableMapScript.instanse.SetClicMap("recallimage", "Soundpage");
		}

		//切り替え時の黒背景
		bgblack = new Texture2D( 1, 1 );
		// A one-pixel opaque black texture is enough because DrawTexture stretches it over the
		// whole screen.
		bgblack.SetPixel( 0, 0, new Color( 0, 0, 0, 1) );
		// Apply uploads the SetPixel change to the GPU; without it the texture would not show the
		// pixel.
		bgblack.Apply();

		//回想にトップのパス以外をフリーフォーマットで登録する
		if(FreeSW == false){
			// Fixed layout: slot 3 takes the "_on" image of the sound-mode button because this
			// screen is that mode, and slot 5 stays empty.
			t2d[0] = LoadTexture2D("recallimage", Soundpage );
			t2d[1] = LoadTexture2D("recallimage", Mode_CG );
			t2d[2] = LoadTexture2D("recallimage", Mode_Scene );
			t2d[3] = LoadTexture2D("recallimage", Mode_Sound_on );
			t2d[4] = LoadTexture2D("recallimage", Mode_Back );

			// All seven tracks start in their normal image; ResetSound later swaps the selected
			// one.
			t2d[6] = LoadTexture2D("recallimage", Sound_01 );
			t2d[7] = LoadTexture2D("recallimage", Sound_02 );
			t2d[8] = LoadTexture2D("recallimage", Sound_03 );
			t2d[9] = LoadTexture2D("recallimage", Sound_04 );
			t2d[10] = LoadTexture2D("recallimage", Sound_05 );
			t2d[11] = LoadTexture2D("recallimage", Sound_06 );
			t2d[12] = LoadTexture2D("recallimage", Sound_07 );

		}
		// Runs after the offsets are settled in Awake and above, since SetPos adds them to every
		// position.
		SetPos();
		
		
		// Fills soundname, which both the free-format clicks and ResetSound index.
		SoundNameRead();

		//サウンドを止めておく
		CreateSoundScript.instanse.StopSound();
		
		System.Random rnd = new System.Random();
		// Next(2) returns 0 or 1, so rnd1 is 1 or 2 and the voice is "sys_so001" or "sys_so002".
		int rnd1 = rnd.Next(2) + 1;
		
		//サウンドの読み込み
		CreateVoiceScript.instanse.LoadSound("sys_so00"+rnd1);
	}

	/// <summary>
	/// Positions are rebuilt from zero on every call, so the fullscreen offsets added at the end
	/// are never applied twice when fullscreen is toggled repeatedly.
	/// </summary>
	private void SetPos(){
		//解像度をデフォルト座標変換
		for(int j=0;j<pos.Length;j++){
			pos[j] = new Vector2 (0 , 0 );
		}

		//640x360モード
		if(prj_size == 2){
			pos[0] = new Vector2 (0 , 0);
			pos[1] = new Vector2 (161 , 63 ); // はなす
			pos[2] = new Vector2 (318 , 63 ); // しらべる
			pos[3] = new Vector2 (475 , 63 ); // おくる
			pos[4] = new Vector2 (658 , 58 ); // もどる
			//音数字
			pos[5] = new Vector2 (0 , 0);
			pos[6] = new Vector2 (184 , 274 ); // サウンド01
			pos[7] = new Vector2 (184 , 345 ); // サウンド02
			pos[8] = new Vector2 (184 , 418 ); // サウンド03
			pos[9] = new Vector2 (459 , 274 ); // サウンド04
			pos[10] = new Vector2 (459 , 345 ); // サウンド05
			pos[11] = new Vector2 (459 , 418 ); // サウンド06
			//上の曲名
			pos[18] = new Vector2 (319 , 187); // サウンド06

		}else{
			// soundbuttonset 2 or any other value has no table, so only possound entries give
			// those buttons a position.
			if(soundbuttonset == 0){
				//左2行
				pos[0] = new Vector2 (0 , 0);
				pos[1] = new Vector2 (693 , 0 ); // はなす
				pos[2] = new Vector2 (838 , 0 ); // しらべる
				pos[3] = new Vector2 (983 , 0 ); // おくる
				pos[4] = new Vector2 (1128 , 0 ); // もどる
				//音数字
				pos[5] = new Vector2 (0 , 0);
				pos[6] = new Vector2 (415 , 138 ); // サウンド01
				pos[7] = new Vector2 (415 , 258 ); // サウンド02
				pos[8] = new Vector2 (415 , 378 ); // サウンド03
				pos[9] = new Vector2 (415 , 498 ); // サウンド04
			}else if(soundbuttonset == 1){
				//右2行
				pos[0] = new Vector2 (0 , 0);
				pos[1] = new Vector2 (1118, 319 ); // はなす
				pos[2] = new Vector2 (1118, 399 ); // しらべる
				pos[3] = new Vector2 (1118, 479 ); // おくる
				pos[4] = new Vector2 (1118, 559 ); // もどる
				//音数字
				pos[5] = new Vector2 (0 , 0);
				pos[6] = new Vector2 (415 , 138 ); // サウンド01
				pos[7] = new Vector2 (415 , 258 ); // サウンド02
				pos[8] = new Vector2 (415 , 378 ); // サウンド03
				pos[9] = new Vector2 (415 , 498 ); // サウンド04
				pos[10] = new Vector2 (0 , 0 ); // サウンド05
			}else if(soundbuttonset == 3){
				//10ボタン
				//上部-------
				pos[0] = new Vector2 (0 , 0);
				pos[1] = new Vector2 (693 , 0 ); // はなす
				pos[2] = new Vector2 (838 , 0 ); // しらべる
				pos[3] = new Vector2 (983 , 0 ); // おくる
				pos[4] = new Vector2 (1128 , 0 ); // もどる
				//音数字-------
				pos[5] = new Vector2 (0 , 0);
				// Two columns of six buttons, 60 px apart vertically: x 255 for indices 6 to 11
				// and x 630 for 12 to 17.
				pos[6] = new Vector2 (255 , 250 ); // サウンド01
				pos[7] = new Vector2 (255 , 310 ); // サウンド02
				pos[8] = new Vector2 (255 , 370 ); // サウンド03
				pos[9] = new Vector2 (255 , 430 ); // サウンド04
				pos[10] = new Vector2 (255 , 490 ); // サウンド05
				pos[11] = new Vector2 (255 , 550 ); // サウンド06
				pos[12] = new Vector2 (630 , 250 ); // サウンド01
				pos[13] = new Vector2 (630 , 310 ); // サウンド02
				pos[14] = new Vector2 (630 , 370 ); // サウンド03
				pos[15] = new Vector2 (630 , 430 ); // サウンド04
				pos[16] = new Vector2 (630 , 490 ); // サウンド05
				pos[17] = new Vector2 (630 , 550 ); // サウンド06
				//上の曲名
				pos[18] = new Vector2 (398 , 120 ); // サウンド06

			}else if(soundbuttonset == 4){
				// Alternating columns: even indices at x 386 and odd ones at x 847, each pair 120
				// px lower than the last.
				pos[0] = new Vector2 (0 , 0);
				pos[1] = new Vector2 (505 , 662 ); // はなす
				pos[2] = new Vector2 (687 , 662 ); // はなす
				pos[3] = new Vector2 (869 , 662 ); // しらべる
				pos[4] = new Vector2 (1051 , 662 ); // おくる
				//音数字
				pos[5] = new Vector2 (0 , 0);
				pos[6] = new Vector2 (386 , 138 ); // サウンド01
				pos[7] = new Vector2 (847 , 184 ); // サウンド01
				//上の曲名
				pos[18] = new Vector2 (398 , 120 ); // サウンド01
				pos[8] = new Vector2 (386 , 258 ); // サウンド01
				pos[9] = new Vector2 (847 , 304 ); // サウンド01
				pos[10] = new Vector2 (386 , 378 ); // サウンド01
				pos[11] = new Vector2 (847 , 424 ); // サウンド01
				pos[12] = new Vector2 (386 , 498 ); // サウンド01
			}
		}
		//posの位置を上書きする
		ReadSoundpos();
		
		// Only the first 20 entries get the offset; positions 20 to 25 from possound stay in raw
		// canvas coordinates.
		for(int j=0;j<20;j++){
			pos[j].x = pos[j].x +winaspx;
			pos[j].y = pos[j].y +winaspy;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Fade-in state: counts up to one second and then enables input by moving to state 3.
		if(typenum == 1){
			if(countnum < 1){
				countnum += Time.deltaTime;
			}else{
				countnum = 0 ;
				typenum =3;
			}
		}

		//シーン移動時
		if(typenum == 10){

			// First frame of the transition starts the fade-out and picks the scene; later frames
			// only run the timer.
			if(ass == 0){
				AcrossScene();
				ass = 1;
			}else{
				// Any click or key during the transition turns on the black cover.
				if(  Input.GetMouseButtonDown(0) || Input.anyKeyDown){
					blsw = true;
				}
				//シーンの移動
				acrosstimer -= Time.deltaTime;
				// After LoadLevel the timer is set to 1 so the load is not requested again on each
				// following frame.
				if(acrosstimer < 0){
					Application.LoadLevel(lebelname);
					//タイマーをリセット
					acrosstimer = 1;

				}
			}
			
			// Unlike the check above, this one also runs on the first frame of state 10.
			if(  Input.GetMouseButtonDown(0) || Input.anyKeyDown){
				blsw = true;
			}
		}



		// Free-format clicks are handled only while input is enabled; RetMapnum gives the number
		// of the clickable region under the pointer.
		if(  typenum == 3 && FreeSW == true && Input.GetMouseButtonDown(0)){
			// Region numbers: 1, 2 and 4 leave the screen, 3 does nothing because it is this mode,
			// 5 to 14 switch page, and 15 to 34 play a track.
			int num = ClickableMapScript.instanse.RetMapnum();
			//ボタンを左クリックした時の判定処理
			Debug.Log(" num="+num);
				//どのボタンボタンを左クリックしたのか（ボタン１の時）
				if(  num == 1){
					// Scene change to CG mode: state 10 makes the next Update call AcrossScene
					// with asn = 1.
					asn = 1 ;
					typenum = 10;
					CreateSeScript.instanse.LoadSE("sys_yes");
					
				}else if( num == 2){
					asn = 2 ;
					typenum = 10;
					CreateSeScript.instanse.LoadSE("sys_yes");
					
				}else if( num == 3){
					
					
				}else if( num == 4 ){
					asn = 4 ;
					typenum = 10;
					CreateSeScript.instanse.LoadSE("sys_yes");
					
				}else if( num == 5 ){
					
					// Pages 1 to 10 load the images "Soundpage1" to "Soundpage10" into the
					// clickable map.
					if(pagenum != 1){
						ClickableMapScript.instanse.SetRecallClicMap("recallimage", "Soundpage1");
						pagenum = 1;
					}
					
				}else if( num == 6 ){
					if(pagenum != 2){
						ClickableMapScript.instanse.SetRecallClicMap("recallimage", "Soundpage2");
						pagenum = 2;
					}
					
				}else if( num == 7 ){
					
					if(pagenum != 3){
						ClickableMapScript.instanse.SetRecallClicMap("recallimage", "Soundpage3");
						pagenum = 3;
					}
					
				}else if( num == 8 ){
					
					if(pagenum != 4){
						ClickableMapScript.instanse.SetRecallClicMap("recallimage", "Soundpage4");
						pagenum = 4;
					}
					
				}else if( num == 9 ){
					
					if(pagenum != 5){
						ClickableMapScript.instanse.SetRecallClicMap("recallimage", "Soundpage5");
						pagenum = 5;
					}
					
				}else if( num == 10 ){
					
					if(pagenum != 6){
						ClickableMapScript.instanse.SetRecallClicMap("recallimage", "Soundpage6");
						pagenum = 6;
					}
					
				}else if( num == 11 ){
					
					if(pagenum != 7){
						ClickableMapScript.instanse.SetRecallClicMap("recallimage", "Soundpage7");
						pagenum = 7;
					}
					
				}else if( num == 12 ){
					
					if(pagenum != 8){
						ClickableMapScript.instanse.SetRecallClicMap("recallimage", "Soundpage8");
						pagenum = 8;
					}
					
				}else if( num == 13 ){
					
					if(pagenum != 9){
						ClickableMapScript.instanse.SetRecallClicMap("recallimage", "Soundpage9");
						pagenum = 9;
					}
					
				}else if( num == 14 ){
					
					if(pagenum != 10){
						ClickableMapScript.instanse.SetRecallClicMap("recallimage", "Soundpage10");
						pagenum = 10;
					}
					
				}else if( 15 <= num && num <= 34 ){
					// Region 15 is track 0: clicking region 17, for example, plays soundname[2],
					// the third name read from "sound".
					Debug.Log(" len="+soundname.Length+ " mn-15="+ (num-15)+" name="+soundname[(num-15)] );
					CreateSoundScript.instanse.LoadSound(soundname[(num-15)]);
				}
		}
		
		//フルスクリーンのチェック
		ChackFullScreen();
		
		// In windowed mode any resize of the window is undone every frame, back to the project
		// size.
		if(Screen.fullScreen == false){
			if(Screen.width != prj_sizex || Screen.height != prj_sizey){
				Screen.SetResolution(prj_sizex, prj_sizey, false);
			}
		}
	}
	
	
	
	//フルスクリーンの変更チェック
	//フォアグラウンドで行う
	private void ChackFullScWin(){
		
		// Each call advances one step: a detected switch sets cfwcnt to 1, then 1 turns on the
		// black cover, 2 sets the windowed size, 3 applies the final resolution and rebuilds
		// positions, and 4 clears the cover and returns to idle.
		if(feedcnt != 0){
			feedcnt -= Time.deltaTime;
			if(feedcnt < 0){
				feedcnt = 0;
			}
		}
		
		//cfwcntだけ引き下げる
		if(cfwcnt == 5){
			// Re-syncs the stored mode and returns to idle without any other work.
			oldFscreen = Screen.fullScreen;
			cfwcnt = 0;
			
		}else if(cfwcnt == 4){
			cfwcnt = 0;
			blsw = false;
		}else if(cfwcnt == 3){
			//フルスク時
			if(oldFscreen == true){
				
				//通常のプロジェクト（PC）
				if(prj_size == 1){
					//通常のプロジェクトを全画面　（アスペクト比を考慮して）setResolution
					//９：１６「高さと比率）
					if(Screen.currentResolution.height * 16 > Screen.currentResolution.width * 9 ){
						float sx = prj_sizex * Screen.currentResolution.height;
						float sy = sx/Screen.currentResolution.width;
						// The height is truncated to whole pixels for SetResolution, while winaspy
						// keeps the fraction.
						Screen.SetResolution(prj_sizex, (int)sy, true);
						winaspy = (sy - prj_sizey)/2;
						
						//１６：９「幅と比率」
					}else{
						float sx = prj_sizey * Screen.currentResolution.width;
						float sy = sx/Screen.currentResolution.height;
						// sy holds the width in this branch, so it is the first argument of
						// SetResolution.
						Screen.SetResolution((int)sy, prj_sizey, true);
						winaspx = (sy - prj_sizex)/2;
					}
				}else if(prj_size == 2){
					//640x360のスケーリングで行う　SetResolution
					winaspx = 0;
					winaspy = 0;
					Screen.SetResolution(prj_sizex, prj_sizey, true);
				}
				// Positions are rebuilt only after the new offsets are set.
				SetPos();
				
			}else{
				//通常モードに戻る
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
			
			//黒塗り開始
			blsw = true;
			cfwcnt = 2;
			
			//フルスクをした場合/////////////////////////////
		}else if( oldFscreen != Screen.fullScreen && cfwcnt == 0){
			
			// The new mode is stored at once, so this branch triggers only once per switch.
			oldFscreen = Screen.fullScreen;
			
			//黒塗りの前の処理
			cfwcnt =1;
			
			//フルスクの切替わり
			if(oldFscreen == true){
				Screen.SetResolution(prj_sizex, prj_sizey, false);
				
				//フルスク解除
			}else{
				if(prj_size == 1){
					//通常のプロジェクトを全画面　（アスペクト比を考慮して）
					//９：１６「高さと比率）
					if(Screen.currentResolution.height * 16 > Screen.currentResolution.width * 9 ){
						float sx = prj_sizex * Screen.currentResolution.height;
						float sy = sx/Screen.currentResolution.width;
						Screen.SetResolution(prj_sizex, (int)sy, true);
						winaspy = (sy - prj_sizey)/2;
						
						//１６：９「幅と比率」
					}else{
						float sx = prj_sizey * Screen.currentResolution.width;
						float sy = sx/Screen.currentResolution.height;
						Screen.SetResolution((int)sy, prj_sizey, true);
						winaspx = (sy - prj_sizex)/2;
					}
				}else if(prj_size == 2){
					//640x360のスケーリングで行う　SetResolution
					winaspx = 0;
					winaspy = 0;
					Screen.SetResolution(prj_sizex, prj_sizey, true);
				}
			}
		}
	}
	
	//リアルタイムにフルスクリーンを設定する
	private void ChackFullScreen(){
		
		//フルスクリーンの切り替え
		if(oldFscreen != Screen.fullScreen){
			// Runs every frame from Update, but acts only on a frame where the fullscreen state
			// differs from the stored one.
			oldFscreen = Screen.fullScreen;
			
			if(Screen.fullScreen == true){
				//640x360のスケーリングで行う　SetResolution
				if(prj_size == 2){
					// 640x360 mode scales the project resolution to fill the screen, so there is
					// no letterbox offset.
					winaspx = 0;
					winaspy = 0;
					Screen.SetResolution(prj_sizex, prj_sizey, true);
				//通常のプロジェクトを全画面　（アスペクト比を考慮して）setResolution
				//９：１６「高さと比率）
				}else if(Screen.currentResolution.height * 16 > Screen.currentResolution.width * 9 ){
					float sx = prj_sizex * Screen.currentResolution.height;
					float sy = sx/Screen.currentResolution.width;
					Screen.SetResolution(prj_sizex, prj_sizey, false);//これが必要
					Screen.SetResolution(prj_sizex, (int)sy, true);
					// Only the offset along the axis with extra space changes; the other keeps its
					// previous value.
					winaspy = (sy - prj_sizey)/2;
					
				}else{//１６：９「幅と比率」
					float sx = prj_sizey * Screen.currentResolution.width;
					float sy = sx/Screen.currentResolution.height;
					Screen.SetResolution(prj_sizex, prj_sizey, false);
					Screen.SetResolution((int)sy, prj_sizey, true);
					winaspx = (sy - prj_sizex)/2;
				}
				
				SetPos();
			}else{
				// Leaving fullscreen restores the project-size window and removes both offsets.
				Screen.SetResolution(prj_sizex, prj_sizey, false);
				winaspx = 0;
				winaspy = 0;
				
				SetPos();
			}
		}
	}
	
	/// <summary>
	/// Moves CursorNum between the menu buttons and the sound column on arrow keys; 0 means no
	/// cursor yet, and any arrow key puts it on 1.
	/// </summary>
	private void CursorControll(){
		
		//上矢印キーを押されたとき
		if(Input.GetKeyDown(KeyCode.UpArrow)){
			//カーソルが上部の時
			if(CursorNum == 0){
				CursorNum = 1;
			}else if(CursorNum == 2){
				CursorNum = 1;
			}else if(CursorNum == 3){
				CursorNum = 2;
			}else if(CursorNum == 4){
				CursorNum = 3;
			}else if(CursorNum == 5){
				CursorNum = 4;
			}else if(CursorNum == 6){
				CursorNum = 5;
			}
			
			//下矢印キーを押されたとき
		}else if(Input.GetKeyDown(KeyCode.DownArrow)){
			if(CursorNum == 0){
				CursorNum = 1;
			}else if(CursorNum == 1){
				CursorNum = 2;
			}else if(CursorNum == 2){
				CursorNum = 4;
			}else if(CursorNum == 6){
				CursorNum = 7;
			}else if(CursorNum == 7){
				CursorNum = 8;
			}else if(CursorNum == 8){
				CursorNum = 9;
			}
			
			//右矢印キーを押されたとき
		}else if(Input.GetKeyDown(KeyCode.RightArrow)){
			if(CursorNum == 0){
				CursorNum = 1;
			}
			//  上部メニュー＝左列下
			else if( CursorNum == 6 || CursorNum == 7 || CursorNum == 8 || CursorNum == 9 ){
				CursorNum = 1;
			}
			
			//左矢印キーを押されたとき
		}else if(Input.GetKeyDown(KeyCode.LeftArrow)){
			if(CursorNum == 0){
				CursorNum = 1;
			}else if(CursorNum == 1 ||CursorNum == 2 ||CursorNum == 4){
				CursorNum = 6;
			}
		}else if(Input.GetKeyDown(KeyCode.Return)){
			if(CursorNum == 1){
				
			}else if(CursorNum == 2){
				
			}else if(CursorNum ==3){
				
			}
		}
	}
	
	//シーンの移動
	private void AcrossScene(){
		// Each branch starts a 0.4 s fade to black whose completion callback turns on the black
		// cover, and records the scene that Update loads once acrosstimer runs out.
		if(asn == 1){
			FadeInOutScript.StartAlphaFade(Color.black, false, 0.4f , 0, () => {
				blsw = true;
			});
			lebelname = "CGMode";
		}else if(asn == 2){
			FadeInOutScript.StartAlphaFade(Color.black, false, 0.4f , 0, () => {
				blsw = true;
			});
			lebelname = "SceneMode";
		}else if(asn == 3){
			FadeInOutScript.StartAlphaFade(Color.black, false, 0.4f , 0, () => {
				blsw = true;
			});
			lebelname = "SoundMode";
		}else if(asn == 4){
			FadeInOutScript.StartAlphaFade(Color.black, false, 0.4f , 0, () => {
				blsw = true;
			});
			lebelname = "GameTitle";
		}
	}


	/// <summary>
	/// Puts all seven track buttons back to their normal image, then gives the chosen one its "_on"
	/// image and plays its name. ResetSound(3), for example, sets t2d[8] to Sound_03_on and plays
	/// soundname[2].
	/// </summary>
	private void ResetSound(int num){
		Resources.UnloadUnusedAssets();
		// Stored before drawing so OnGUI shows this track as the selected, unclickable image and
		// HoverChack leaves its texture alone.
		playspund = num;
		
		t2d[6] = LoadTexture2D("recallimage", Sound_01 );
		t2d[7] = LoadTexture2D("recallimage", Sound_02 );
		t2d[8] = LoadTexture2D("recallimage", Sound_03 );
		t2d[9] = LoadTexture2D("recallimage", Sound_04 );
		t2d[10] = LoadTexture2D("recallimage", Sound_05 );
		t2d[11] = LoadTexture2D("recallimage", Sound_06 );
		t2d[12] = LoadTexture2D("recallimage", Sound_07 );
		
		if(playspund == 1){
			t2d[6] = LoadTexture2D("recallimage", Sound_01_on );
			CreateSoundScript.instanse.LoadSound(soundname[0]);
		}
		if(playspund == 2){
			t2d[7] = LoadTexture2D("recallimage", Sound_02_on );
			CreateSoundScript.instanse.LoadSound(soundname[1]);
		}
		if(playspund == 3){
			t2d[8] = LoadTexture2D("recallimage", Sound_03_on );
			CreateSoundScript.instanse.LoadSound(soundname[2]);
		}
		if(playspund == 4){
			t2d[9] = LoadTexture2D("recallimage", Sound_04_on );
			CreateSoundScript.instanse.LoadSound(soundname[3]);
		}
		if(playspund == 5){
			t2d[10] = LoadTexture2D("recallimage", Sound_05_on );
			CreateSoundScript.instanse.LoadSound(soundname[4]);
		}
		if(playspund == 6){
			t2d[11] = LoadTexture2D("recallimage", Sound_06_on );
			CreateSoundScript.instanse.LoadSound(soundname[5]);
		}
		if(playspund == 7){
			t2d[12] = LoadTexture2D("recallimage", Sound_07_on );
			CreateSoundScript.instanse.LoadSound(soundname[6]);
		}

		MemoryResetCount ++;
		// The count resets when it reaches 6, so every sixth call unloads assets a second time.
		if(MemoryResetCount > 5){
			MemoryResetCount = 0;
			Resources.UnloadUnusedAssets();
		}
	}
	
	
	void OnGUI(){
		// Sets the depth for this OnGUI; lower depth values are drawn on top.
		GUI.depth =3;
		
		//フリーフォーマットにする
		if(FreeSW == false){
			// The background is drawn at the letterbox offset in its own pixel size; pos[0] is not
			// used here.
			GUI.DrawTexture(new Rect(winaspx , winaspy , t2d[0].width ,t2d[0].height), t2d[0]);

			// Input state: the selected track is drawn as a plain texture so it cannot be chosen
			// again, and every other track is a button.
			if(typenum == 3){
				//フリーフォーマットにする
				if(playspund == 1){
					//3ボタン
					GUI.DrawTexture(new Rect(pos[6].x , pos[6].y , t2d[6].width ,t2d[6].height), t2d[6]);
				}else if(GUI.Button(new Rect(pos[6].x , pos[6].y , t2d[6].width ,t2d[6].height),new GUIContent(t2d[6] , "6"), Buttonstyle)){
					// GUI.Button reports a click on release; GetMouseButtonUp(0) limits it to the
					// left button, and the tooltip "6" matches the slot index so HoverChack can
					// find it.
					if(Input.GetMouseButtonUp(0)){
						ResetSound(1);
					}
				}
				if(playspund == 2){
					//4ボタン
					GUI.DrawTexture(new Rect(pos[7].x , pos[7].y , t2d[7].width ,t2d[7].height), t2d[7]);
				}else if(GUI.Button(new Rect(pos[7].x , pos[7].y , t2d[7].width ,t2d[7].height),new GUIContent(t2d[7] , "7"), Buttonstyle)){
					if(Input.GetMouseButtonUp(0)){
						ResetSound(2);
					}
				}
				if(playspund == 3){
					//5ボタン
					GUI.DrawTexture(new Rect(pos[8].x , pos[8].y , t2d[8].width ,t2d[8].height), t2d[8]);
				}else if(GUI.Button(new Rect(pos[8].x , pos[8].y , t2d[8].width ,t2d[8].height),new GUIContent(t2d[8] , "8"), Buttonstyle)){
					if(Input.GetMouseButtonUp(0)){
						ResetSound(3);
					}
				}
				if(playspund == 4){
					//6ボタン
					GUI.DrawTexture(new Rect(pos[9].x , pos[9].y , t2d[9].width ,t2d[9].height), t2d[9]);
				}else if(GUI.Button(new Rect(pos[9].x , pos[9].y , t2d[9].width ,t2d[9].height), new GUIContent(t2d[9] , "9"),Buttonstyle)){
					if(Input.GetMouseButtonUp(0)){
						ResetSound(4);
					}
				}
				if(playspund == 5){
					//7ボタン
					GUI.DrawTexture(new Rect(pos[10].x , pos[10].y , t2d[10].width ,t2d[10].height), t2d[10]);
				}else if(GUI.Button(new Rect(pos[10].x , pos[10].y , t2d[10].width ,t2d[10].height), new GUIContent(t2d[10] , "10"),Buttonstyle)){
					if(Input.GetMouseButtonUp(0)){
						ResetSound(5);
					}
				}
				if(playspund == 6){
					//8ボタン
					GUI.DrawTexture(new Rect(pos[11].x , pos[11].y , t2d[11].width ,t2d[11].height), t2d[11]);
				}else if(GUI.Button(new Rect(pos[11].x , pos[11].y , t2d[11].width ,t2d[11].height), new GUIContent(t2d[11] , "11"),Buttonstyle)){
					if(Input.GetMouseButtonUp(0)){
						ResetSound(6);
					}
				}

				if(playspund == 7){
					//7ボタン
					GUI.DrawTexture(new Rect(pos[12].x , pos[12].y , t2d[12].width ,t2d[12].height), t2d[12]);
				}else if(GUI.Button(new Rect(pos[12].x , pos[12].y , t2d[12].width ,t2d[12].height), new GUIContent(t2d[12] , "12"),Buttonstyle)){
					if(Input.GetMouseButtonUp(0)){
						ResetSound(7);
					}
				}
			}
			
			// Title image of the selected track, taken from topsoundname by the same number.
			if(playspund != 0){
				//上の曲名の描画
				GUI.DrawTexture(new Rect(pos[18].x , pos[18].y , topsoundname[playspund].width ,topsoundname[playspund].height), topsoundname[playspund]);
			}
			
			if(typenum == 3){
				// Choosing CG mode shows its "_on" image at once, so it stays highlighted while
				// the screen fades out.
				if(GUI.Button(new Rect(pos[1].x , pos[1].y , t2d[1].width ,t2d[1].height),new GUIContent(t2d[1] , "1"),Buttonstyle)){
					if(Input.GetMouseButtonUp(0)){
						
						asn = 1 ;
						typenum = 10;
						Debug.Log("CGmode");
						t2d[1] = LoadTexture2D("recallimage", Mode_CG_on );
						CreateSeScript.instanse.LoadSE("sys_yes");
					}
				}
				if(GUI.Button(new Rect(pos[2].x , pos[2].y , t2d[2].width ,t2d[2].height),new GUIContent(t2d[2] , "2"),Buttonstyle)){
					if(Input.GetMouseButtonUp(0)){
						
						asn = 2 ;
						typenum = 10;
						Debug.Log("Load");
						t2d[2] = LoadTexture2D("recallimage", Mode_Scene_on );
						CreateSeScript.instanse.LoadSE("sys_yes");
					}
				}
				
				// The sound-mode button is only drawn, since this screen is already that mode.
				GUI.DrawTexture(new Rect(pos[3].x , pos[3].y , t2d[3].width ,t2d[3].height), t2d[3]);
				
				if(GUI.Button(new Rect(pos[4].x , pos[4].y , t2d[4].width ,t2d[4].height), new GUIContent(t2d[4] , "4"),Buttonstyle)){
					if(Input.GetMouseButtonUp(0)){
						
						asn = 4 ;
						typenum = 10;
						t2d[4] = LoadTexture2D("recallimage", Mode_Back_on );
						CreateSeScript.instanse.LoadSE("sys_yes");
					}
				}
			}
			//描画されてしまうから
			if(typenum == 1 || typenum == 2 || typenum == 10){
				// Outside the input state the same images are drawn without buttons, so they stay
				// visible while clicks are ignored.
				GUI.DrawTexture(new Rect(pos[1].x , pos[1].y , t2d[1].width ,t2d[1].height), t2d[1]);
				GUI.DrawTexture(new Rect(pos[2].x , pos[2].y , t2d[2].width ,t2d[2].height), t2d[2]);
				GUI.DrawTexture(new Rect(pos[3].x , pos[3].y , t2d[3].width ,t2d[3].height), t2d[3]);
				GUI.DrawTexture(new Rect(pos[4].x , pos[4].y , t2d[4].width ,t2d[4].height), t2d[4]);
				
				//フリーフォーマットにする
				//3ボタン
				GUI.DrawTexture(new Rect(pos[6].x , pos[6].y , t2d[6].width ,t2d[6].height), t2d[6]);
				//4ボタン
				GUI.DrawTexture(new Rect(pos[7].x , pos[7].y , t2d[7].width ,t2d[7].height), t2d[7]);
				//5ボタン
				GUI.DrawTexture(new Rect(pos[8].x , pos[8].y , t2d[8].width ,t2d[8].height), t2d[8]);
				//6ボタン
				GUI.DrawTexture(new Rect(pos[9].x , pos[9].y , t2d[9].width ,t2d[9].height), t2d[9]);
				//7ボタン
				GUI.DrawTexture(new Rect(pos[10].x , pos[10].y , t2d[10].width ,t2d[10].height), t2d[10]);
				//8ボタン
				GUI.DrawTexture(new Rect(pos[11].x , pos[11].y , t2d[11].width ,t2d[11].height), t2d[11]);
				//7ボタン
				GUI.DrawTexture(new Rect(pos[12].x , pos[12].y , t2d[12].width ,t2d[12].height), t2d[12]);
				
			}
		}
		
		//---------- フェードを実行するときはブラックを表示する-----
		if(blsw == true){
			// The cover starts at the letterbox offset and spans the whole screen size.
			GUI.DrawTexture(new Rect(winaspx, winaspy, Screen.width, Screen.height), bgblack);
		}
		
		// Runs last so GUI.tooltip reflects the buttons drawn in this pass.
		HoverChack();
	}

	//マウスオーバー時のボタン画像の切り替え
	private void HoverChack(){
		// GUI.tooltip is the tooltip string of the button under the mouse, empty when there is
		// none.
		string tooltip = GUI.tooltip;
		if(tooltip != string.Empty){
			// Any hover restarts the short grace period used by the branch below.
			timecount = 0.3f;
			
			if(typenum == 3){
				//現在マウスが乗っているボタン
				if(tooltip == "1"){
					nowflg[1] = 1;
				}else{
					nowflg[1] = 0;
				}
				if(tooltip == "2"){
					nowflg[2] = 1;
				}else{
					nowflg[2] = 0;
				}
				if(tooltip == "4"){
					nowflg[4] = 1;
				}else{
					nowflg[4] = 0;
				}
				// Flags are tracked for 6 to 17, though only buttons 6 to 12 have image swaps
				// below.
				for(int i=6; i<18; i++){
					if(tooltip == string.Empty + i){
						nowflg[i] = 1;
					}else{
						nowflg[i] = 0;
					}
				}
				
				//効果音を鳴らすかどうか
				int overse = 0;
				
				//CGmode
				if(nowflg[1] != didflg[1]){
					// Recorded before the load so the swap runs once per enter and once per leave.
					didflg[1] = nowflg[1];
					if(tooltip == "1"){
						overse = 1;
						t2d[1] = LoadTexture2D("recallimage", Mode_CG_on );
					}else{
						t2d[1] = LoadTexture2D("recallimage", Mode_CG );
					}
				}
				
				//Sceneメニュー
				if(nowflg[2] != didflg[2]){
					didflg[2] = nowflg[2];
					if(tooltip == "2"){
						overse = 1;
						t2d[2] = LoadTexture2D("recallimage", Mode_Scene_on );
					}else{
						t2d[2] = LoadTexture2D("recallimage", Mode_Scene );
					}
				}
				
				//戻るメニュー
				if(nowflg[4] != didflg[4]){
					didflg[4] = nowflg[4];
					if(tooltip == "4"){
						overse = 1;
						t2d[4] = LoadTexture2D("recallimage", Mode_Back_on );
					}else{
						t2d[4] = LoadTexture2D("recallimage", Mode_Back );
					}
				}
				
				//曲名
				if(nowflg[6] != didflg[6] && playspund != 1){
					// The selected track is skipped so its "_on" image is not reset when the mouse
					// leaves it.
					didflg[6] = nowflg[6];
					if(tooltip == "6"){
						overse = 1;
						t2d[6] = LoadTexture2D("recallimage", Sound_01_on );
					}else{
						t2d[6] = LoadTexture2D("recallimage", Sound_01 );
					}
				}
				if(nowflg[7] != didflg[7] && playspund != 2){
					didflg[7] = nowflg[7];
					if(tooltip == "7"){
						overse = 1;
						t2d[7] = LoadTexture2D("recallimage", Sound_02_on );
					}else{
						t2d[7] = LoadTexture2D("recallimage", Sound_02 );
					}
				}
				if(nowflg[8] != didflg[8] && playspund != 3){
					didflg[8] = nowflg[8];
					if(tooltip == "8"){
						overse = 1;
						t2d[8] = LoadTexture2D("recallimage", Sound_03_on );
					}else{
						t2d[8] = LoadTexture2D("recallimage", Sound_03 );
					}
				}
				if(nowflg[9] != didflg[9] && playspund != 4){
					didflg[9] = nowflg[9];
					if(tooltip == "9"){
						overse = 1;
						t2d[9] = LoadTexture2D("recallimage", Sound_04_on );
					}else{
						t2d[9] = LoadTexture2D("recallimage", Sound_04 );
					}
				}
				if(nowflg[10] != didflg[10] && playspund != 5){
					didflg[10] = nowflg[10];
					if(tooltip == "10"){
						overse = 1;
						t2d[10] = LoadTexture2D("recallimage", Sound_05_on );
					}else{
						t2d[10] = LoadTexture2D("recallimage", Sound_05 );
					}
				}
				if(nowflg[11] != didflg[11] && playspund != 6){
					didflg[11] = nowflg[11];
					if(tooltip == "11"){
						overse = 1;
						t2d[11] = LoadTexture2D("recallimage", Sound_06_on );
					}else{
						t2d[11] = LoadTexture2D("recallimage", Sound_06 );
					}
				}
				if(nowflg[12] != didflg[12] && playspund != 7){
					didflg[12] = nowflg[12];
					if(tooltip == "12"){
						overse = 1;
						t2d[12] = LoadTexture2D("recallimage", Sound_07_on );
					}else{
						t2d[12] = LoadTexture2D("recallimage", Sound_07 );
					}
				}
				
				// Moving onto a button plays a single hover sound, even when several images change
				// in the same pass.
				if(overse == 1){
					CreateSeScript.instanse.LoadSE("sys_over");
				}
			}
		}else{
			// With no tooltip, the highlights revert after the timer runs out. Leaving a button
			// starts from 0.3, so it reverts about 0.3 s later; timecount is then set to 1, so
			// this check repeats every second.
			timecount -= Time.deltaTime;
			
			if(timecount < 0){
				timecount = 1;
				if(didflg[1] == 1){
					nowflg[1] = 0;
					didflg[1] = 0;
					t2d[1] = LoadTexture2D("recallimage", Mode_CG );
				}
				if(didflg[2] == 1){
					nowflg[2] = 0;
					didflg[2] = 0;
					t2d[2] = LoadTexture2D("recallimage", Mode_Scene );
				}
				if(didflg[4] == 1){
					nowflg[4] = 0;
					didflg[4] = 0;
					t2d[4] = LoadTexture2D("recallimage", Mode_Back );
				}
				if(didflg[6] == 1 && playspund !=1){
					nowflg[6] = 0;
					didflg[6] = 0;
					t2d[6] = LoadTexture2D("recallimage", Sound_01 );
				}
				if(didflg[7] == 1 && playspund !=2){
					nowflg[7] = 0;
					didflg[7] = 0;
					t2d[7] = LoadTexture2D("recallimage", Sound_02 );
				}
				if(didflg[8] == 1 && playspund !=3){
					nowflg[8] = 0;
					didflg[8] = 0;
					t2d[8] = LoadTexture2D("recallimage", Sound_03 );
				}
				if(didflg[9] == 1 && playspund !=4){
					nowflg[9] = 0;
					didflg[9] = 0;
					t2d[9] = LoadTexture2D("recallimage", Sound_04 );
				}
				if(didflg[10] == 1 && playspund !=5){
					nowflg[10] = 0;
					didflg[10] = 0;
					t2d[10] = LoadTexture2D("recallimage", Sound_05 );
				}
				if(didflg[11] == 1 && playspund !=6){
					nowflg[11] = 0;
					didflg[11] = 0;
					t2d[11] = LoadTexture2D("recallimage", Sound_06 );
				}
				if(didflg[12] == 1 && playspund !=7 ){
					nowflg[12] = 0;
					didflg[12] = 0;
					t2d[12] = LoadTexture2D("recallimage", Sound_07 );
				}
			}
		}
	}

	
	public void PushEsc(){
		// Starts the same fade-out to the title as the back button.
		typenum = 10;
		asn = 4 ;
	}
	public void ChangeBG(string file_name){
		// Replaces only the background slot, using an image from the "bgimage" folder.
		t2d[0] = LoadTexture2D("bgimage", file_name );
		
	}

	//possound を内部的に直接呼ぶ
	private void ReadSoundpos(){
		//アプリケーションがあるディレクトリから呼ぶ場合
		FileInfo fi = FileLoad.Filepathinfo("system" , "possound");
		// Each line is "key x y", split on spaces or '='. "Sound03=200 300", for example, gives
		// ["Sound03","200","300"] and sets pos[8] to (200, 300). Without the file, the table
		// values stay.
		try{
			using (StreamReader sr = new StreamReader(fi.OpenRead(), Encoding.UTF8)){
			// Splitting on both "\r" and "\n" with RemoveEmptyEntries handles either line ending
			// and drops blank lines.
			string[] data = sr.ReadToEnd().Split(new[] { "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries);
			string[] posdata;
			for(int i=0; i<data.Length; i++){
				posdata = data[i].Split(new[] { " ", "=" }, StringSplitOptions.RemoveEmptyEntries);
				//文章表示
				if(posdata[0] == "cg"){
					pos[1].x = int.Parse(posdata[1]);
					pos[1].y = int.Parse(posdata[2]);
					
				}else if(posdata[0] == "scene"){
					pos[2].x = int.Parse(posdata[1]);
					pos[2].y = int.Parse(posdata[2]);

				} else if(posdata[0] == "sound"){
					pos[3].x = int.Parse(posdata[1]);
					pos[3].y = int.Parse(posdata[2]);

				} else if(posdata[0] == "back"){
					pos[4].x = int.Parse(posdata[1]);
					pos[4].y = int.Parse(posdata[2]);

				} else if(posdata[0] == "Sound01"){
					// Track keys sit five below their pos index: Sound01 is pos[6] and Sound13 is
					// pos[18], the title position.
					pos[6].x = int.Parse(posdata[1]);
					pos[6].y = int.Parse(posdata[2]);

				} else if(posdata[0] == "Sound02"){
					pos[7].x = int.Parse(posdata[1]);
					pos[7].y = int.Parse(posdata[2]);

				} else if(posdata[0] == "Sound03"){
					pos[8].x = int.Parse(posdata[1]);
					pos[8].y = int.Parse(posdata[2]);

				} else if(posdata[0] == "Sound04"){
					pos[9].x = int.Parse(posdata[1]);
					pos[9].y = int.Parse(posdata[2]);

				} else if(posdata[0] == "Sound05"){
					pos[10].x = int.Parse(posdata[1]);
					pos[10].y = int.Parse(posdata[2]);

				} else if(posdata[0] == "Sound06"){
					pos[11].x = int.Parse(posdata[1]);
					pos[11].y = int.Parse(posdata[2]);

				} else if(posdata[0] == "Sound07"){
					pos[12].x = int.Parse(posdata[1]);
					pos[12].y = int.Parse(posdata[2]);

				} else if(posdata[0] == "Sound08"){
					pos[13].x = int.Parse(posdata[1]);
					pos[13].y = int.Parse(posdata[2]);
					
				} else if(posdata[0] == "Sound09"){
					pos[14].x = int.Parse(posdata[1]);
					pos[14].y = int.Parse(posdata[2]);
					
				} else if(posdata[0] == "Sound10"){
					pos[15].x = int.Parse(posdata[1]);
					pos[15].y = int.Parse(posdata[2]);
					
				} else if(posdata[0] == "Sound11"){
					pos[16].x = int.Parse(posdata[1]);
					pos[16].y = int.Parse(posdata[2]);
					
				} else if(posdata[0] == "Sound12"){
					pos[17].x = int.Parse(posdata[1]);
					pos[17].y = int.Parse(posdata[2]);

				} else if(posdata[0] == "Sound13"){
					pos[18].x = int.Parse(posdata[1]);
					pos[18].y = int.Parse(posdata[2]);

				} else if(posdata[0] == "Sound14"){
					pos[19].x = int.Parse(posdata[1]);
					pos[19].y = int.Parse(posdata[2]);

				} else if(posdata[0] == "Sound15"){
					pos[20].x = int.Parse(posdata[1]);
					pos[20].y = int.Parse(posdata[2]);

				} else if(posdata[0] == "Sound16"){
					pos[21].x = int.Parse(posdata[1]);
					pos[21].y = int.Parse(posdata[2]);
					
				} else if(posdata[0] == "Sound17"){
					pos[22].x = int.Parse(posdata[1]);
					pos[22].y = int.Parse(posdata[2]);
					
				} else if(posdata[0] == "Sound18"){
					pos[23].x = int.Parse(posdata[1]);
					pos[23].y = int.Parse(posdata[2]);
					
				} else if(posdata[0] == "Sound19"){
					pos[24].x = int.Parse(posdata[1]);
					pos[24].y = int.Parse(posdata[2]);
					
				} else if(posdata[0] == "Sound20"){
					pos[25].x = int.Parse(posdata[1]);
					pos[25].y = int.Parse(posdata[2]);
				}
			}
			}
		}catch (FileNotFoundException){
		}
		
	}

	//システム用テキストを格納する---------------------------------------
	private void systemRead(){
		//アプリケーションがあるディレクトリから呼ぶ場合
		FileInfo fi  = FileLoad.Filepathinfo("system" , "syssound");
		// Expected lines: 0 the layout number, 1 the background image, 2 to 5 the normal and "_on"
		// images for CG, Scene, Sound and Back, then "soundN normal on" lines in any order.
		try{
			using (StreamReader sr = new StreamReader(fi.OpenRead(), Encoding.UTF8)){
				system = sr.ReadToEnd().Split(new[] { "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries);
			}
		}catch (FileNotFoundException){
			// When the file is missing, only this message is logged and execution continues to the
			// loop.
			Debug.Log("ファイルが見つかりません。");
		}
		
		string[] data;
		// The first six lines are read by position, so a "soundN" key is recognised only from the
		// seventh line on.
		for(int i=0; i<system.Length; i++){
			data = system[i].Split(new[] { " ", "=" }, StringSplitOptions.RemoveEmptyEntries);
			//文章表示
			if(i == 0){
				// int.Parse throws on a non-numeric first line.
				soundbuttonset = int.Parse(data[0]);
				
			}else if(i == 1){
				Soundpage = data[0];
				
			}else if(i == 2){
				Mode_CG = data[0];
				Mode_CG_on = data[1];
				
			}else if(i == 3){
				Mode_Scene = data[0];
				Mode_Scene_on = data[1];
				
			}else if(i == 4){
				Mode_Sound = data[0];
				Mode_Sound_on = data[1];
				
			}else if(i == 5){
				Mode_Back = data[0];
				Mode_Back_on = data[1];
				
			}else if(data[0] == "sound1"){
				Sound_01 = data[1];
				Sound_01_on = data[2];
				
			}else if(data[0] == "sound2"){
				Sound_02 = data[1];
				Sound_02_on = data[2];
				
			}else if(data[0] == "sound3"){
				Sound_03 = data[1];
				Sound_03_on = data[2];
				
			}else if(data[0] == "sound4"){
				Sound_04 = data[1];
				Sound_04_on = data[2];
				
			}else if(data[0] == "sound5"){
				Sound_05 = data[1];
				Sound_05_on = data[2];
				
			}else if(data[0] == "sound6"){
				Sound_06 = data[1];
				Sound_06_on = data[2];
				
			}else if(data[0] == "sound7"){
				Sound_07 = data[1];
				Sound_07_on = data[2];
				
			}else if(data[0] == "sound8"){
				Sound_08 = data[1];
				Sound_08_on = data[2];
				
			}else if(data[0] == "sound9"){
				Sound_09 = data[1];
				Sound_09_on = data[2];
				
			}else if(data[0] == "sound10"){
				Sound_10 = data[1];
				Sound_10_on = data[2];
				
			}else if(data[0] == "sound11"){
				Sound_11 = data[1];
				Sound_11_on = data[2];
				
			}else if(data[0] == "sound12"){
				Sound_12 = data[1];
				Sound_12_on = data[2];
			}	
			
		}
	}
	
	//ファイルのバイトを取得
	private byte[] LoadBytes (string path) {
		// Reads the whole file into memory at once.
		FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);
		BinaryReader bin = new BinaryReader(fs);
		byte[] values = bin.ReadBytes((int)bin.BaseStream.Length);
		// Closing the reader also closes the FileStream it wraps.
		bin.Close();
		return values;
	}
	
	public Texture2D LoadTexture2D(string folder_name, string file_name){
		// All texture loads in this screen go through FileLoad with a folder and a file name.
		return FileLoad.LoadTexture2D(folder_name , file_name);
	}
	
	//回想の曲名のファイル設定を読み込む
	private void SoundSetRead(){
		// Reads "index=name" lines with an explicit zero-based index: "3=bgm05", for example, sets
		// soundname[3]; lines with fewer than two tokens are skipped.
		FileInfo fi = FileLoad.Filepathinfo("recallimage" , "Soundset");
		//テキストデータ取得
		//配列を200に設定
		soundname = new string[200];
		
		for(int i=0; i<200; i++){
			soundname[i] = string.Empty;
		}
		
		string[] data;
		try{
			using (StreamReader sr = new StreamReader(fi.OpenRead(), Encoding.UTF8)){
			string[] line_splice = sr.ReadToEnd().Split(new[] { "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries);
			
			//左側スペース右側データ（配列　配列）
			for(int i=0; i<line_splice.Length; i++){
				//エラー回避
				data = line_splice[i].Split(new[] { " ", "=" }, StringSplitOptions.RemoveEmptyEntries);
				if(data.Length > 1){
					soundname[int.Parse(data[0])] = data[1];
				}
			}
			}
		}catch (FileNotFoundException){
			Debug.Log("ファイルが見つかりません。");
		}
	}
	
	//回想のシーン名のファイル設定を読み込む
	private void SoundNameRead(){
		// Accepts two formats: one name per line, where the line order is the index, or
		// "number=name" lines numbered from 1, detected by the first line having two tokens.
		// Without the file, soundname stays 200 empty strings.
		FileInfo fi = FileLoad.Filepathinfo("system" , "sound");
		//テキストデータ取得
		//配列を200に設定
		soundname = new string[200];
		
		for(int i=0; i<200; i++){
			soundname[i] = string.Empty;
		}
		
		string[] data;
		try{
			using (StreamReader sr = new StreamReader(fi.OpenRead(), Encoding.UTF8)){
			
			//read in the overall string, then split it into lines
			soundname = sr.ReadToEnd().Split(new[] { "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries);
			
			//左側スペース右側データ（配列　配列）
			
			data = soundname[0].Split(new[] { " ", "=" }, StringSplitOptions.RemoveEmptyEntries);
			
			//1行目が番号=曲名の形式だった場合
			if(data.Length > 1){
				string[] data2;
				// The raw lines are kept so the array can be rebuilt as 200 empty slots and filled
				// by number.
				data2 = soundname;
				
				soundname = new string[200];
				for(int i=0; i<200; i++){
					soundname[i] = string.Empty;
				}
				
				for(int i=0; i <data2.Length; i++){
					//エラー回避
					data = data2[i].Split(new[] { " ", "=" }, StringSplitOptions.RemoveEmptyEntries);
					if(data.Length > 1){
						// Numbers start at 1, so "1=bgm01" fills soundname[0], the entry that
						// ResetSound(1) and region 15 play.
						soundname[int.Parse(data[0])-1] = data[1];
					}
				}
			}
			}
			
		}catch (FileNotFoundException){
			Debug.Log("ファイルが見つかりません。");
		}
	}
}
