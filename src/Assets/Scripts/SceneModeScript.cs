/*
 * Runs the scene-recall gallery screen. Start reads several text files: button image names and
 * layout choice from system/sysscene, positions from system/posscene, the BGM name, the slot list
 * from recallimage/SceneSet and seen flags from the save's DidScene. It turns them into
 * Scenesamnesw, which maps each gallery slot to a playable scene number. Update is a state machine
 * on typenum: 1 starts the BGM, 3 accepts input, 10 fades out to another mode screen, and 11
 * stores a jump target in PlayerPrefs and loads GameMain. Drawing is done by OnGUI with
 * immediate-mode buttons, unless custom map images exist; then ClickableMapScript draws and
 * reports clicks. Fullscreen changes recompute the winaspx/winaspy offsets and rerun SetPos.
 */
using System.IO;
using System.Text;
using System;
using UnityEngine.UI;
using UnityEngine;


/// <summary>
/// Start must run before other scripts use instanse, because that is where the static reference is
/// assigned.
/// </summary>
public class SceneModeScript : MonoBehaviour
{
	#region 変数宣言

	//他スクリプトからの参照用
	public static SceneModeScript instanse;
	int text_num;//配列の要素管理
	/// <summary>
	/// Lines of recallimage/SceneSet as filled by LoadSceneConfig. ChackSet reads each line as slot
	/// number, scene number and optional thumbnail name.
	/// </summary>
	string[] texts;//テキスト読み込み用
	int fignum_num;
	/// <summary>
	/// Lines of the save file DidScene. Line j describes scene j+1: a line of exactly "0" means
	/// unseen, and a first token of 1 marks a seen scene with an optional storage name.
	/// </summary>
	string[] figtexts;



	/// <summary>
	/// After ChackSet runs, this is indexed by scene number minus one. It holds the storage name of
	/// each seen scene, or "data" when its line gives none; other entries stay null.
	/// </summary>
	string[] scenes_storage_read;
	string[] soundname; //bgmの名前を格納する
	/// <summary>
	/// The second token of the second line of system/bgm, played when state 1 ends.
	/// </summary>
	string bgmname; //bgmの名前を格納する

	//フレームカウンター
	float timecount;
	/// <summary>
	/// A 1x1 opaque black texture, stretched over the screen while blsw is set so the view stays
	/// covered during loads and resizes.
	/// </summary>
	Texture2D bgblack;

	/// <summary>
	/// The fullscreen state seen last frame; a difference from Screen.fullScreen is what triggers
	/// the resize logic.
	/// </summary>
	private bool oldFscreen;
	//画面切り替え処理保険(ロード中一瞬固まる欠点修正)
	bool blsw;

	//カーソル表示
	int CursorNum = 0;

	//シーン管理
	int MaxSceneNum = 0;//総シーン数
	/// <summary>
	/// Holds the highest slot number listed in SceneSet, not a page count. OnGUI compares it with
	/// 20, 40 and 60 to decide which page buttons appear.
	/// </summary>
	int MaxPageNum = 0;//ページ数
	/// <summary>
	/// Per-slot state indexed by slot number from 1: -1 means nothing is listed, 0 means listed but
	/// unseen (drawn hidden), and a positive value is the scene number to jump to.
	/// </summary>
	int[] Scenesamnesw = new int[250];//各シーンの既読フラグ  各シーンを飛ばす数値
	/// <summary>
	/// Set to the number of lines in DidScene.
	/// </summary>
	int AllDidNum = 0;//既読シーン数
	/// <summary>
	/// Percentage of listed slots whose scene is seen, shown as a label and passed to
	/// ClickableMapScript.
	/// </summary>
	int parnum = 0;
	/// <summary>
	/// Hover flags indexed by tooltip id. nowflg is this pass's state and didflg is the state
	/// already acted on, so images and sounds change only when the two differ.
	/// </summary>
	int[] nowflg = new int[35];
	int[] didflg = new int[35];
	/// <summary>
	/// Tooltip id of the hovered page button (25–32), or 0 when none is hovered.
	/// </summary>
	int pagebuttonhover = 0;


	//システム書き出し用
	Texture2D clear;
	/// <summary>
	/// The Unity scene to load once acrosstimer runs out. It stays empty until AcrossScene or state
	/// 11 sets it, which blocks any load.
	/// </summary>
	string lebelname = string.Empty;//どのシーンを呼び出すか
	/// <summary>
	/// Starts at 0.4 s, the same length as the fade-out started before a transition, so the load
	/// begins as the screen turns black.
	/// </summary>
	float acrosstimer = 0.4f;
	/// <summary>
	/// A 1-based page; each page shows 20 slots, so page n covers slots (n-1)*20+1 to n*20.
	/// </summary>
	int pagenum = 1;
	/// <summary>
	/// Length of t2d. Index 0 is the background, 1–4 are the mode buttons, 5–24 are the page's
	/// thumbnails and 26 is the dimming overlay; 25 stays a 0x0 placeholder.
	/// </summary>
	int size = 27;
	Texture2D[] t2d;
	/// <summary>
	/// Only indices 8–15 are loaded: normal and "_on" images of page buttons 1–4, in pairs.
	/// </summary>
	Texture2D[] pagebutton;
	/// <summary>
	/// Thumbnail file name per slot, from the third token of a SceneSet line.
	/// </summary>
	string[] Thumbnail = new string[250];
	GUIStyle Buttonstyle = new GUIStyle();
	/// <summary>
	/// Indices 4–7 are the positions of page buttons 1–4 used by OnGUI. All entries are rebuilt and
	/// shifted by the letterbox offset in SetPos.
	/// </summary>
	Vector2[] buttonpos = new Vector2[8];

	/// <summary>
	/// Raw lines of system/sysscene; systemRead assigns them by position.
	/// </summary>
	string[] system;
	/// <summary>
	/// Layout selector from the first sysscene line; SetPos has a table for 0 and for 1.
	/// </summary>
	int cenbuttonset = 0;
	string Scenepage;
	string Mode_CG;
	string Mode_CG_on;
	string Mode_Scene;
	string Mode_Scene_on;
	string Mode_Sound;
	string Mode_Sound_on;
	string Mode_Back;
	string Mode_Back_on;
	string sen_hide;
	/// <summary>
	/// Screen position of each t2d element at the same index; pos[25] places the percentage label.
	/// </summary>
	Vector2[] pos = new Vector2[27];

	//シーン呼び出し
	float countnum;
	/// <summary>
	/// Incremented by ChackSet for every listed slot whose scene is seen; it feeds parnum.
	/// </summary>
	int count;
	/// <summary>
	/// Screen state: 1 means entering, 3 means interactive, 10 means leaving to another mode, and
	/// 11 means launching a scene. OnGUI also draws for state 2.
	/// </summary>
	public int typenum = 1;
	/// <summary>
	/// Slot index of the chosen thumbnail; its Scenesamnesw value gives the scene to jump to.
	/// </summary>
	int callScene = 0;
	/// <summary>
	/// Destination chosen for state 10: 1 is CGMode, 2 is SceneMode, 3 is SoundMode and 4 is
	/// GameTitle, as mapped by AcrossScene.
	/// </summary>
	public int asn = 0;
	/// <summary>
	/// 0 until the one-time setup of state 10 or 11 has run, so the fade and the PlayerPrefs writes
	/// happen once.
	/// </summary>
	int ass = 0;

	GUIStyle style;
	/// <summary>
	/// Storage name written to PlayerPrefs "storagetarget" when a scene is launched.
	/// </summary>
	string stjscene;
	/// <summary>
	/// The screen this one was opened from, read from PlayerPrefs "from" before Start overwrites
	/// that key.
	/// </summary>
	string GameFrom;
	//フルスクリーンフラグ
	int prj_sizex = 1280;//画面サイズX
	/// <summary>
	/// Base window height. Together with prj_sizex it is the windowed resolution that Update keeps
	/// restoring.
	/// </summary>
	int prj_sizey = 720;
	/// <summary>
	/// Fullscreen mode: 1 pads one axis against a 16:9 test and 2 uses a 4:3 test. It also picks
	/// the fixed layout table in SetPos.
	/// </summary>
	int prj_size = 1;
	/// <summary>
	/// Step counter for ChackFullScWin's frame-by-frame resize sequence; 0 means idle.
	/// </summary>
	int cfwcnt = 0;//フルスクリーン、仮初
	/// <summary>
	/// True when custom map images exist. ClickableMapScript then handles drawing and clicks, and
	/// OnGUI draws only the black cover.
	/// </summary>
	bool FreeSW = false;//カスタム画面が存在するか
	/// <summary>
	/// Pixel offsets that center the base layout inside a fullscreen resolution of another aspect
	/// ratio; they are added to every position in SetPos.
	/// </summary>
	float winaspx = 0, winaspy = 0;
	/// <summary>
	/// Counts down to 0; set to 1 when fullscreen is left.
	/// </summary>
	float feedcnt = 0;

	#endregion

	// Use this for initialization
	#region 準備

	void Awake()
	{
		// PlayerPrefs.GetInt returns 0 for a missing key, so the sizes depend on another screen
		// having stored them.
		prj_sizex = PlayerPrefs.GetInt("prj_sizex");//画面立ち上げ時横幅
		prj_sizey = PlayerPrefs.GetInt("prj_sizey");//画面立ち上げ時縦幅
		prj_size = PlayerPrefs.GetInt("prj_size");//fullScreenでの画面サイズ
		// Records the current state so ChackFullScreen does not treat the first frame as a toggle.
		oldFscreen = Screen.fullScreen;
		if (Screen.fullScreen)
		{
			if (prj_size == 1)
			{
				// The screen is taller than 16:9, so the width stays fixed and the extra height is
				// split above and below. For 1920x1200 with a 1280x720 base, wth2 = 1280*1200/1920
				// = 800 and winaspy = (800-720)/2 = 40.
				if (Screen.currentResolution.height * 16 > Screen.currentResolution.width * 9)
				{
					float wth1 = prj_sizex * Screen.currentResolution.height;
					float wth2 = wth1 / Screen.currentResolution.width;
					winaspy = (wth2 - prj_sizey) / 2;
				}
				else
				{
					// The screen is 16:9 or wider, so the height stays fixed. For 2560x1080, hgt2
					// = 720*2560/1080 ≈ 1706.7 and winaspx ≈ 213.3.
					float hgt1 = prj_sizey * Screen.currentResolution.width;
					float hgt2 = hgt1 / Screen.currentResolution.height;
					winaspx = (hgt2 - prj_sizex) / 2;
				}
			}
			else if (prj_size == 2)
			{
				// Same padding math against a 4:3 threshold. On 1920x1080 the else branch gives
				// hgt2 = 720*1920/1080 = 1280, so winaspx is 0 with a 1280 base.
				if (Screen.currentResolution.height * 4 > Screen.currentResolution.width * 3)
				{
					float wth1 = prj_sizex * Screen.currentResolution.height;
					float wth2 = wth1 / Screen.currentResolution.width;
					winaspy = (wth2 - prj_sizey) / 2;
				}
				else
				{
					float hgt1 = prj_sizey * Screen.currentResolution.width;
					float hgt2 = hgt1 / Screen.currentResolution.height;
					winaspx = (hgt2 - prj_sizex) / 2;
				}
			}
		}
	}

	void Start()
	{
		// Fades in from black as the screen opens.
		FadeInOutScript.StartAlphaFade(Color.black, true, 1f, 0.1f);
		// Cleared on entry; state 11 writes the key again only when a scene is actually chosen.
		PlayerPrefs.SetString("jumptarget", string.Empty);//3/7追加
		// Reads the previous screen before overwriting "from", so the next screen sees SceneMode
		// as its origin.
		GameFrom = PlayerPrefs.GetString("from");
		PlayerPrefs.SetString("from", "SceneMode");

		CreateVoiceScript.instanse.StopVoice();
		instanse = this;
		// A placeholder buffer; ChackSet replaces it with an array sized to DidScene.
		scenes_storage_read = new string[1000];
		for (int i = 0; i < scenes_storage_read.Length; i++)
		{
			scenes_storage_read[i] = string.Empty;
		}
		clear = new Texture2D(1, 1);
		clear.SetPixel(0, 0, new Color(0, 0, 0, 0));
		clear.Apply();
		// Every slot gets a 0x0 placeholder, so entries never loaded, such as index 25, have zero
		// size and draw nothing.
		t2d = new Texture2D[size];
		for (int i = 0; i < size; i++)
		{
			t2d[i] = new Texture2D(0, 0);
		}
		for (int i = 0; i < Thumbnail.Length; i++)
		{
			Thumbnail[i] = string.Empty;
		}
		// All slots start as -1 (not listed); ChackSet lowers listed ones to 0 or a scene number.
		for (int i = 0; i < Scenesamnesw.Length; i++)
		{
			Scenesamnesw[i] = -1;
		}

		// Only a return from GameMain or GameConfig restores the saved page; any other origin
		// opens page 1.
		if (GameFrom == "GameMain" || GameFrom == "GameConfig")
		{
			pagenum = PlayerPrefs.GetInt("ScenePage");
		}

		//初期化
		callScene = 0;
		countnum = 1;
		typenum = 1;
		count = 0;
		ass = 0;//画面切り替え保険

		// Must run before the texture loads and SetPos, because they use the image names and
		// cenbuttonset it fills.
		systemRead();
		pagebutton = new Texture2D[16];
		for (int i = 0; i < 16; i++)
		{
			pagebutton[i] = new Texture2D(0, 0);
		}
		// If "Scenepage1" exists, the paged custom map is used, but only when its _t and _p images
		// exist as well. Otherwise FreeSW stays false and the single "Scenepage" map is not tried.
		// The single map is checked only when "Scenepage1" is absent.
		if (FileLoad.SarchPic("recallimage", "Scenepage1"))
		{
			if (FileLoad.SarchPic("recallimage", "Scenepage1_t") && FileLoad.SarchPic("recallimage", "Scenepage1_p"))
			{
				FreeSW = true;
				ClickableMapScript.instanse.SetRecallClicMap("recallimage", "Scenepage" + pagenum);
			}
		}
		else if (FileLoad.SarchPic("recallimage", "Scenepage_t") && FileLoad.SarchPic("recallimage", "Scenepage_p"))
		{
			FreeSW = true;
			ClickableMapScript.instanse.SetRecallClicMap("recallimage", "Scenepage");
		}

		// The page button images are loaded in both drawing modes.
		pagebutton[8] = LoadTexture2D("recallimage", "Page_btn1");
		pagebutton[9] = LoadTexture2D("recallimage", "Page_btn1_on");
		pagebutton[10] = LoadTexture2D("recallimage", "Page_btn2");
		pagebutton[11] = LoadTexture2D("recallimage", "Page_btn2_on");
		pagebutton[12] = LoadTexture2D("recallimage", "Page_btn3");
		pagebutton[13] = LoadTexture2D("recallimage", "Page_btn3_on");
		pagebutton[14] = LoadTexture2D("recallimage", "Page_btn4");
		pagebutton[15] = LoadTexture2D("recallimage", "Page_btn4_on");

		bgblack = new Texture2D(1, 1);
		bgblack.SetPixel(0, 0, new Color(0, 0, 0, 1.0f));
		bgblack.Apply();

		// With a custom map the background and button images are drawn by ClickableMapScript, so
		// they are loaded here only for OnGUI mode.
		if (!FreeSW)
		{
			t2d[0] = LoadTexture2D("recallimage", Scenepage);
			t2d[1] = LoadTexture2D("recallimage", Mode_CG);
			// This screen is the scene mode, so its own mode button is loaded in the highlighted
			// "on" state and OnGUI draws it as a plain image.
			t2d[2] = LoadTexture2D("recallimage", Mode_Scene_on);
			t2d[3] = LoadTexture2D("recallimage", Mode_Sound);
			t2d[4] = LoadTexture2D("recallimage", Mode_Back);
			// Slots 5–24 start with the hidden image; ReadThumbnail replaces them per page.
			t2d[5] = LoadTexture2D("recallimage", sen_hide);
			t2d[6] = LoadTexture2D("recallimage", sen_hide);
			t2d[7] = LoadTexture2D("recallimage", sen_hide);
			t2d[8] = LoadTexture2D("recallimage", sen_hide);
			t2d[9] = LoadTexture2D("recallimage", sen_hide);
			t2d[10] = LoadTexture2D("recallimage", sen_hide);
			t2d[11] = LoadTexture2D("recallimage", sen_hide);
			t2d[12] = LoadTexture2D("recallimage", sen_hide);
			t2d[13] = LoadTexture2D("recallimage", sen_hide);
			t2d[14] = LoadTexture2D("recallimage", sen_hide);
			t2d[15] = LoadTexture2D("recallimage", sen_hide);
			t2d[16] = LoadTexture2D("recallimage", sen_hide);
			t2d[17] = LoadTexture2D("recallimage", sen_hide);
			t2d[18] = LoadTexture2D("recallimage", sen_hide);
			t2d[19] = LoadTexture2D("recallimage", sen_hide);
			t2d[20] = LoadTexture2D("recallimage", sen_hide);
			t2d[21] = LoadTexture2D("recallimage", sen_hide);
			t2d[22] = LoadTexture2D("recallimage", sen_hide);
			t2d[23] = LoadTexture2D("recallimage", sen_hide);
			t2d[24] = LoadTexture2D("recallimage", sen_hide);
		}
		// A 40%-alpha black pixel, stretched over seen thumbnails to dim them.
		t2d[26] = new Texture2D(1, 1);
		t2d[26].SetPixel(0, 0, new Color(0, 0, 0, 0.4f));
		t2d[26].Apply();

		// Must follow systemRead so cenbuttonset is known.
		SetPos();
		SoundNameRead();
		style = new GUIStyle();
		style.fontSize = 32;
		style.richText = true;
		style.wordWrap = false;
		style.alignment = TextAnchor.MiddleCenter;
		style.normal.textColor = Color.white;
		// Order matters: ChackSet parses texts and figtexts, which these two loads fill, and
		// ReadThumbnail needs the Scenesamnesw and Thumbnail values ChackSet builds.
		LoadSceneConfig();
		LoadSceneData();
		ChackSet();
		ReadThumbnail();

		System.Random random = new System.Random();
		// Next(2) returns 0 or 1, so the voice is "sys_se001" or "sys_se002".
		int voicenum = random.Next(2) + 1;
		CreateVoiceScript.instanse.LoadSound("sys_se00" + voicenum);
	}

	/// <summary>
	/// Rebuilds every position from constants, applies overrides from posscene, then adds the
	/// letterbox offsets. Because it starts from constants each time, repeated calls after a resize
	/// do not stack the offsets.
	/// </summary>
	void SetPos()
	{
		buttonpos[0] = new Vector2(70, 157);
		buttonpos[1] = new Vector2(70, 218);
		buttonpos[2] = new Vector2(70, 279);
		buttonpos[3] = new Vector2(70, 340);
		buttonpos[4] = new Vector2(995, 523);
		buttonpos[5] = new Vector2(1075, 523);
		buttonpos[6] = new Vector2(1155, 523);
		buttonpos[7] = new Vector2(0, 0);

		// prj_size 2 uses its own fixed table whatever cenbuttonset is.
		if (prj_size == 2)//フルスクリーン
		{
			pos[0] = new Vector2(0, 0);
			pos[1] = new Vector2(161, 63);
			pos[2] = new Vector2(318, 63);
			pos[3] = new Vector2(475, 63);
			pos[4] = new Vector2(658, 58);
			pos[5] = new Vector2(102, 130);
			pos[6] = new Vector2(272, 130);
			pos[7] = new Vector2(442, 130);
			pos[8] = new Vector2(612, 130);
			pos[9] = new Vector2(102, 260);
			pos[10] = new Vector2(272, 260);
			pos[11] = new Vector2(442, 260);
			pos[12] = new Vector2(612, 260);
			pos[13] = new Vector2(102, 390);
			pos[14] = new Vector2(272, 390);
			pos[15] = new Vector2(442, 390);
			pos[16] = new Vector2(612, 390);
			pos[17] = new Vector2(627, 373);
			pos[18] = new Vector2(807, 373);
			pos[19] = new Vector2(987, 373);
			pos[20] = new Vector2(267, 481);
			pos[21] = new Vector2(447, 481);
			pos[22] = new Vector2(627, 481);
			pos[23] = new Vector2(807, 481);
			pos[24] = new Vector2(987, 481);
			pos[25] = new Vector2(0, 0);
		}
		else if (cenbuttonset == 0)
		{
			pos[0] = new Vector2(0, 0);
			pos[1] = new Vector2(505, 662);
			pos[2] = new Vector2(687, 662);
			pos[3] = new Vector2(869, 662);
			pos[4] = new Vector2(1051, 662);
			pos[5] = new Vector2(323, 76);
			pos[6] = new Vector2(505, 76);
			pos[7] = new Vector2(687, 76);
			pos[8] = new Vector2(869, 76);
			pos[9] = new Vector2(1051, 76);
			pos[10] = new Vector2(323, 185);
			pos[11] = new Vector2(505, 185);
			pos[12] = new Vector2(687, 185);
			pos[13] = new Vector2(869, 185);
			pos[14] = new Vector2(1051, 185);
			pos[15] = new Vector2(323, 294);
			pos[16] = new Vector2(505, 294);
			pos[17] = new Vector2(687, 294);
			pos[18] = new Vector2(869, 294);
			pos[19] = new Vector2(1051, 294);
			pos[20] = new Vector2(323, 403);
			pos[21] = new Vector2(505, 403);
			pos[22] = new Vector2(687, 403);
			pos[23] = new Vector2(869, 403);
			pos[24] = new Vector2(1051, 403);
			pos[25] = new Vector2(0, 0);
		}
		else if (cenbuttonset == 1)
		{
			pos[0] = new Vector2(0, 0);
			pos[1] = new Vector2(1118, 319);
			pos[2] = new Vector2(1118, 399);
			pos[3] = new Vector2(1118, 479);
			pos[4] = new Vector2(1118, 559);
			pos[5] = new Vector2(66, 127);
			pos[6] = new Vector2(266, 127);
			pos[7] = new Vector2(466, 127);
			pos[8] = new Vector2(666, 127);
			pos[9] = new Vector2(866, 127);
			pos[10] = new Vector2(66, 247);
			pos[11] = new Vector2(266, 247);
			pos[12] = new Vector2(466, 247);
			pos[13] = new Vector2(666, 247);
			pos[14] = new Vector2(866, 247);
			pos[15] = new Vector2(66, 367);
			pos[16] = new Vector2(266, 367);
			pos[17] = new Vector2(466, 367);
			pos[18] = new Vector2(666, 367);
			pos[19] = new Vector2(866, 367);
			pos[20] = new Vector2(66, 487);
			pos[21] = new Vector2(266, 487);
			pos[22] = new Vector2(466, 487);
			pos[23] = new Vector2(666, 487);
			pos[24] = new Vector2(866, 487);
			pos[25] = new Vector2(0, 0);
		}
		//ボタン類を読み込んで変更を書ける
		ReadScenepos();

		// Only indices 0–25 are shifted; pos[26] is never drawn at its own position.
		for (int i = 0; i < 26; i++)
		{

			pos[i].x = pos[i].x + winaspx;
			pos[i].y = pos[i].y + winaspy;
		}
		for (int i = 0; i < 8; i++)
		{
			buttonpos[i].x = buttonpos[i].x + winaspx;
			buttonpos[i].y = buttonpos[i].y + winaspy;
		}
	}

	/// <summary>
	/// Fills Scenesamnesw, Thumbnail, MaxPageNum, count and scenes_storage_read from texts and
	/// figtexts, then reports the seen percentage. Both arrays must be loaded first.
	/// </summary>
	void ChackSet()
	{
		MaxSceneNum = 0;
		// Counts every DidScene line, whatever its value.
		AllDidNum = figtexts.Length;
		string valueline = string.Empty;
		string[] retexts;
		char[] array = { ' ', '=' };
		int numscene = 0;
		int storageScene = 0;

		for (int j = 0; j < texts.Length; j++)
		{
			// Lines containing the character 枠 are skipped and do not count as scenes.
			if (texts[j].IndexOf("枠") == -1)
			{
				MaxSceneNum++;
				valueline = texts[j];
				// Splitting on spaces and '=' with empty entries removed means "3 = 12 pic03"
				// gives slot 3, scene 12 and thumbnail "pic03".
				retexts = valueline.Split(array, System.StringSplitOptions.RemoveEmptyEntries);
				numscene = int.Parse(retexts[0]);
				storageScene = int.Parse(retexts[1]);
				if (MaxPageNum < numscene)
				{
					MaxPageNum = numscene;
				}
				// Slots of 250 or more are counted in MaxSceneNum and MaxPageNum but stored
				// nowhere, because the slot arrays have 250 entries.
				if (numscene < 250)
				{
					if (retexts.Length > 2)
					{
						Thumbnail[numscene] = retexts[2];
					}
					Scenesamnesw[numscene] = 0;
					// The slot becomes playable only if DidScene has a line for its scene and that
					// line is not exactly "0". For scene 12 that is line index 11, which needs at
					// least 12 lines.
					if (storageScene < figtexts.Length + 1 && figtexts[storageScene - 1] != "0")
					{
						Scenesamnesw[numscene] = int.Parse(retexts[1]);
						Debug.Log("num=" + numscene + " = " + retexts[1]);
						count++;
					}
				}
			}
		}
		// Replaces the Start buffer, so its length becomes the DidScene line count; unseen scenes
		// keep null.
		scenes_storage_read = new string[figtexts.Length];
		for (int j = 0; j < figtexts.Length; j++)
		{
			valueline = figtexts[j];
			retexts = valueline.Split(array, System.StringSplitOptions.RemoveEmptyEntries);
			numscene = int.Parse(retexts[0]);
			// For line j, "1 = ch2" stores "ch2" at index j, and a bare "1" stores "data".
			if (numscene == 1)
			{
				if (retexts.Length == 1)
				{
					scenes_storage_read[j] = "data";
				}
				else
				{
					scenes_storage_read[j] = retexts[1];
				}
			}
		}

		// The integer result rounds down: 15 seen out of 40 listed gives 1500/40 = 37. An empty
		// list gives 0 rather than a division by zero.
		parnum = MaxSceneNum == 0 ? 0 : count * 100 / MaxSceneNum;
		ClickableMapScript.instanse.GetParsent(parnum);
	}

	/// <summary>
	/// Loads the 20 thumbnails of the current page into t2d[5..24]. Slot i+(pagenum-1)*20 maps to
	/// t2d[i+4]; page 2 with i=1 is slot 21 in t2d[5].
	/// </summary>
	void ReadThumbnail()
	{
		//画像入れ替え			
		for (int i = 1; i < 21; i++)
		{
			//(pagenum - 1) * 20 = ページ数が2以上の時に表示するシーンを20個ずつずらす
			if (Scenesamnesw[i + ((pagenum - 1) * 20)] == 0 || Scenesamnesw[i + ((pagenum - 1) * 20)] == -1)
			{
				// Locked and unlisted slots both show the hidden image, so no thumbnail name is
				// needed for them.
				t2d[i + 4] = LoadTexture2D("Thumbnail", sen_hide);
			}
			else
			{
				t2d[i + 4] = LoadTexture2D("Thumbnail", Thumbnail[i + ((pagenum - 1) * 20)]);
			}
		}
		// In custom-map mode the map also receives the slot table and page so it can draw its own
		// thumbnails.
		if (FreeSW)
		{
			ClickableMapScript.instanse.GetThumSet(Scenesamnesw, pagenum);
		}
	}

	/// <summary>
	/// Called by OnGUI's page buttons after pagenum changes.
	/// </summary>
	void ResetPage()
	{
		ReadThumbnail();
	}

	#endregion

	// Update is called once per frame
	#region 動作コントロール
	void Update()
	{
		// Because Start sets countnum to 1, the BGM and the switch to state 3 happen on the first
		// frame. Later entries to state 1 would wait one second.
		if (typenum == 1)
		{
			if (countnum < 1f)
			{
				countnum += Time.deltaTime;
			}
			else
			{
				// BGM restarts only when arriving from these screens; from other origins no BGM
				// call is made here.
				if (GameFrom == "GameTitle" || GameFrom == "SoundMode" || GameFrom == "GameMain")
					CreateSoundScript.instanse.LoadSound(bgmname);
				countnum = 0;
				typenum = 3;
			}

		}

		// On its first frame, state 10 starts the fade via AcrossScene. It then counts down
		// acrosstimer and loads lebelname. Any input during the wait raises the black cover.
		if (typenum == 10)//次柵遷移
		{
			if (ass == 0)
			{
				AcrossScene();
				ass = 1;
			}
			else
			{

				if (Input.GetMouseButtonDown(0) || Input.anyKeyDown)
				{
					blsw = true;
				}


				acrosstimer -= Time.deltaTime;

				if (acrosstimer < 0f && lebelname != string.Empty)
				{
					Application.LoadLevel(lebelname);
					// Re-arming to 1 s keeps LoadLevel from being called again on every frame
					// while the load is pending.
					acrosstimer = 1f;
				}
			}


			if (Input.GetMouseButtonDown(0) || Input.anyKeyDown)
			{
				blsw = true;
			}
		}

		// In OnGUI mode, clicks are handled by the GUI buttons in OnGUI; only custom-map clicks
		// are handled here.
		if (typenum == 3)
		{
			CursorControll();
			if (FreeSW)
			{
				if (Input.GetMouseButtonDown(0))
				{
					// Map ids: 1 is CG, 3 is sound, 4 is title, 5–14 select pages 1–10, and 15–34
					// are the 20 slots of the current page.
					int mapnum = ClickableMapScript.instanse.RetMapnum();
					if (mapnum == 1)
					{
						asn = 1;
						typenum = 10;
						CreateSeScript.instanse.LoadSE("sys_yes");
					}
					else if (mapnum == 3)
					{
						asn = 3;
						typenum = 10;
						CreateSeScript.instanse.LoadSE("sys_yes");
					}
					else if (mapnum == 4)
					{
						asn = 4;
						typenum = 10;
						CreateSeScript.instanse.LoadSE("sys_yes");
					}
					else if (mapnum == 5)
					{
						if (pagenum != 1)
						{
							// A page change swaps the map image and resends the slot table;
							// clicking the current page does nothing.
							ClickableMapScript.instanse.SetRecallClicMap("recallimage", "Scenepage1");
							pagenum = 1;
							ClickableMapScript.instanse.GetThumSet(Scenesamnesw, pagenum);
						}
					}
					else if (mapnum == 6)
					{
						if (pagenum != 2)
						{
							ClickableMapScript.instanse.SetRecallClicMap("recallimage", "Scenepage2");
							pagenum = 2;
							ClickableMapScript.instanse.GetThumSet(Scenesamnesw, pagenum);
						}
					}
					else if (mapnum == 7)
					{
						if (pagenum != 3)
						{
							ClickableMapScript.instanse.SetRecallClicMap("recallimage", "Scenepage3");
							pagenum = 3;
							ClickableMapScript.instanse.GetThumSet(Scenesamnesw, pagenum);
						}
					}
					else if (mapnum == 8)
					{
						if (pagenum != 4)
						{
							ClickableMapScript.instanse.SetRecallClicMap("recallimage", "Scenepage4");
							pagenum = 4;
							ClickableMapScript.instanse.GetThumSet(Scenesamnesw, pagenum);
						}
					}
					else if (mapnum == 9)
					{
						if (pagenum != 5)
						{
							ClickableMapScript.instanse.SetRecallClicMap("recallimage", "Scenepage5");
							pagenum = 5;
							ClickableMapScript.instanse.GetThumSet(Scenesamnesw, pagenum);
						}
					}
					else if (mapnum == 10)
					{
						if (pagenum != 6)
						{
							ClickableMapScript.instanse.SetRecallClicMap("recallimage", "Scenepage6");
							pagenum = 6;
							ClickableMapScript.instanse.GetThumSet(Scenesamnesw, pagenum);
						}
					}
					else if (mapnum == 11)
					{
						if (pagenum != 7)
						{
							ClickableMapScript.instanse.SetRecallClicMap("recallimage", "Scenepage7");
							pagenum = 7;
							ClickableMapScript.instanse.GetThumSet(Scenesamnesw, pagenum);
						}
					}
					else if (mapnum == 12)
					{
						if (pagenum != 8)
						{
							ClickableMapScript.instanse.SetRecallClicMap("recallimage", "Scenepage8");
							pagenum = 8;
							ClickableMapScript.instanse.GetThumSet(Scenesamnesw, pagenum);
						}
					}
					else if (mapnum == 13)
					{
						if (pagenum != 9)
						{
							ClickableMapScript.instanse.SetRecallClicMap("recallimage", "Scenepage9");
							pagenum = 9;
							ClickableMapScript.instanse.GetThumSet(Scenesamnesw, pagenum);
						}
					}
					else if (mapnum == 14)
					{
						if (pagenum != 10)
						{
							ClickableMapScript.instanse.SetRecallClicMap("recallimage", "Scenepage10");
							pagenum = 10;
							ClickableMapScript.instanse.GetThumSet(Scenesamnesw, pagenum);
						}
					}
					else if (15 <= mapnum && mapnum <= 34)
					{
						// pagenum*20-34+mapnum converts a map id to a slot. On page 1, id 15 gives
						// slot 1; on page 2, id 34 gives slot 40.
						Debug.Log(" num=" + (pagenum * 20 - 34 + mapnum) + " flg=" + Scenesamnesw[pagenum * 20 - 34 + mapnum]);
						// Only seen slots (positive scene number) launch; 0 and -1 ignore the
						// click.
						if (Scenesamnesw[pagenum * 20 - 34 + mapnum] > 0)
						{
							typenum = 11;
							callScene = pagenum * 20 - 34 + mapnum;
						}
					}





				}
			}
		}

		if (typenum == 11)
		{
			if (ass == 0)
			{
				string csn = string.Empty;
				// The scene number is padded to three digits: 7 gives "*Scene007", 42 gives
				// "*Scene042" and 123 gives "*Scene123".
				if (Scenesamnesw[callScene] < 10)
				{
					csn = "*Scene00" + Scenesamnesw[callScene];
				}
				else if (Scenesamnesw[callScene] < 100)
				{
					csn = "*Scene0" + Scenesamnesw[callScene];
				}
				else
				{
					csn = "*Scene" + Scenesamnesw[callScene];
				}

				Debug.Log("stg=" + csn);
				PlayerPrefs.SetString("jumptarget", csn);
				// Looks up the storage name by scene number minus one, matching how ChackSet
				// filled the array.
				stjscene = scenes_storage_read[Scenesamnesw[callScene] - 1];
				PlayerPrefs.SetString("storagetarget", stjscene);
				// Saved so that returning from GameMain reopens this page (see Start).
				PlayerPrefs.SetInt("ScenePage", pagenum);
				Debug.Log("stjscene=" + stjscene);


				Debug.Log("callScene=" + callScene + " " + Scenesamnesw[callScene] + " =call ");

				// When the fade finishes, its callback sets blsw, so the screen stays black until
				// the load.
				FadeInOutScript.StartAlphaFade(Color.black, false, 0.4f, 0f, () => blsw = true);
				lebelname = "GameMain";
				ass = 1;
			}
			else
			{

				if (Input.GetMouseButtonDown(0) || Input.anyKeyDown)
				{
					blsw = true;
				}


				acrosstimer -= Time.deltaTime;

				if (acrosstimer < 0f && lebelname != string.Empty)
				{
					Application.LoadLevel(lebelname);
					acrosstimer = 1f;
				}
			}


			if (Input.GetMouseButtonDown(0) || Input.anyKeyDown)
			{
				blsw = true;
			}
		}

		if (typenum == 11)
		{
			if (Input.GetMouseButtonDown(0) || Input.anyKeyDown)
			{
				blsw = true;
			}
		}

		ChackFullScreen();
		// In windowed mode the window is pushed back to the base size whenever it differs, so the
		// window stays at that size.
		if (!Screen.fullScreen)
		{
			if (Screen.width != prj_sizex || Screen.height != prj_sizey)
			{
				Screen.SetResolution(prj_sizex, prj_sizey, false);
			}
		}
	}

	/// <summary>
	/// Alternative toggle handler that spreads the resize over several calls. A change moves cfwcnt
	/// from 0 to 1; step 1 raises the black cover; step 2 goes windowed at base size; step 3
	/// applies the final mode and positions; step 4 lowers the cover and returns to idle.
	/// </summary>
	void ChackFullScWin()
	{
		if (feedcnt != 0)//フレーム調整
		{
			feedcnt -= Time.deltaTime;
			if (feedcnt < 0) feedcnt = 0;
		}
		// Step 5 only resyncs oldFscreen and returns to idle.
		if (cfwcnt == 5)
		{
			oldFscreen = Screen.fullScreen;
			cfwcnt = 0;
		}
		else if (cfwcnt == 4)
		{
			cfwcnt = 0;
			blsw = false;
		}
		else if (cfwcnt == 3)
		{
			if (oldFscreen)
			{
				// prj_size 1 uses the same 16:9 padding math as Awake, but here the padded
				// resolution is applied too.
				if (prj_size == 1)//横幅固定
				{
					if (Screen.currentResolution.height * 16 > Screen.currentResolution.width * 9)
					{
						float wth1 = prj_sizex * Screen.currentResolution.height;
						float wth2 = wth1 / Screen.currentResolution.width;
						Screen.SetResolution(prj_sizex, (int)wth2, true);
						winaspy = (wth2 - prj_sizey) / 2;
					}
					else
					{
						float hgt1 = prj_sizey * Screen.currentResolution.width;
						float hgt2 = hgt1 / Screen.currentResolution.height;
						Screen.SetResolution((int)hgt2, prj_sizey, true);
						winaspx = (hgt2 - prj_sizex) / 2;
					}
				}
				else if (prj_size == 2)//フルスクリーン
				{
					winaspx = 0;
					winaspy = 0;
					Screen.SetResolution(prj_sizex, prj_sizey, true);
				}
				SetPos();
			}
			else
			{
				Screen.SetResolution(prj_sizex, prj_sizey, false);
				winaspx = 0;
				winaspy = 0;
				SetPos();
			}
			cfwcnt = 4;
		}
		else if (cfwcnt == 2)
		{
			Screen.SetResolution(prj_sizex, prj_sizey, false);
			cfwcnt = 3;
		}
		else if (cfwcnt == 1)
		{
			blsw = true;
			cfwcnt = 2;
		}
		else if (oldFscreen != Screen.fullScreen && cfwcnt == 0)
		{
			oldFscreen = Screen.fullScreen;
			cfwcnt = 1;
			if (oldFscreen)
			{
				Screen.SetResolution(prj_sizex, prj_sizey, false);
			}
			else if (prj_size == 1)//横幅固定
			{
				if (Screen.currentResolution.height * 16 > Screen.currentResolution.width * 9)
				{
					float wth1 = prj_sizex * Screen.currentResolution.height;
					float wth2 = wth1 / Screen.currentResolution.width;
					Screen.SetResolution(prj_sizex, (int)wth2, true);
					winaspy = (wth2 - prj_sizey) / 2;
				}
				else
				{
					float hgt1 = prj_sizey * Screen.currentResolution.width;
					float hgt2 = hgt1 / Screen.currentResolution.height;
					Screen.SetResolution((int)hgt2, prj_sizey, true);
					winaspx = (hgt2 - prj_sizex) / 2;
				}

			}
			else if (prj_size == 2)//フルスクリーン
			{
				winaspx = 0;
				winaspy = 0;
				Screen.SetResolution(prj_sizex, prj_sizey, true);
			}
		}
	}

	//フルスクリーンチェック
	void ChackFullScreen()
	{
		if (feedcnt != 0)//フレーム調整
		{
			feedcnt -= Time.deltaTime;
			if (feedcnt < 0) feedcnt = 0;
		}
		if (oldFscreen != Screen.fullScreen)
		{
			oldFscreen = Screen.fullScreen;

			if (Screen.fullScreen)
			{
				if (prj_size == 1)//横幅固定
				{
					// Goes windowed at the base size first, then applies the padded fullscreen
					// resolution, so the new mode always starts from a known size. The offset math
					// matches Awake.
					if (Screen.currentResolution.height * 16 > Screen.currentResolution.width * 9)
					{
						float wth1 = prj_sizex * Screen.currentResolution.height;
						float wth2 = wth1 / Screen.currentResolution.width;
						Screen.SetResolution(prj_sizex, prj_sizey, false);
						Screen.SetResolution(prj_sizex, (int)wth2, true);
						winaspy = (wth2 - prj_sizey) / 2;
					}
					else
					{
						float hgt1 = prj_sizey * Screen.currentResolution.width;
						float hgt2 = hgt1 / Screen.currentResolution.height;
						Screen.SetResolution(prj_sizex, prj_sizey, false);
						Screen.SetResolution((int)hgt2, prj_sizey, true);
						winaspx = (hgt2 - prj_sizex) / 2;
					}

				}
				else if (prj_size == 2)//フルスクリーン
				{
					if (Screen.currentResolution.height * 4 > Screen.currentResolution.width * 3)
					{
						float wth1 = prj_sizex * Screen.currentResolution.height;
						float wth2 = wth1 / Screen.currentResolution.width;
						Screen.SetResolution(prj_sizex, prj_sizey, false);
						Screen.SetResolution(prj_sizex, (int)wth2, true);
						winaspy = (wth2 - prj_sizey) / 2;
					}
					else
					{
						float hgt1 = prj_sizey * Screen.currentResolution.width;
						float hgt2 = hgt1 / Screen.currentResolution.height;
						Screen.SetResolution(prj_sizex, prj_sizey, false);
						Screen.SetResolution((int)hgt2, prj_sizey, true);
						winaspx = (hgt2 - prj_sizex) / 2;
					}
				}
				// Positions must be rebuilt after the offsets change, or the layout would keep the
				// old centering.
				SetPos();
			}
			else
			{
				Screen.SetResolution(prj_sizex, prj_sizey, false);
				// Leaving fullscreen clears both offsets, so the layout returns to its unshifted
				// coordinates.
				feedcnt = 1;
				winaspx = 0;
				winaspy = 0;
				SetPos();
			}
		}
	}

	/// <summary>
	/// Arrow keys move CursorNum: the first press from 0 lands on 1, and up and down then step
	/// through 1–5.
	/// </summary>
	void CursorControll()
	{
		if (Input.GetKeyDown(KeyCode.UpArrow))//テンキー
		{
			if (CursorNum == 0)
			{
				CursorNum = 1;
			}
			else if (CursorNum == 2)
			{
				CursorNum = 1;
			}
			else if (CursorNum == 3)
			{
				CursorNum = 2;
			}
			else if (CursorNum == 4)
			{
				CursorNum = 3;
			}
			else if (CursorNum == 5)
			{
				CursorNum = 4;
			}
		}
		else if (Input.GetKeyDown(KeyCode.DownArrow))
		{
			if (CursorNum == 0)
			{
				CursorNum = 1;
			}
			else if (CursorNum == 2)
			{
				CursorNum = 3;
			}
			else if (CursorNum == 3)
			{
				CursorNum = 4;
			}
			else if (CursorNum == 4)
			{
				CursorNum = 5;
			}
		}
		else if (Input.GetKeyDown(KeyCode.RightArrow))
		{
			if (CursorNum == 0)
			{
				CursorNum = 1;
			}
		}
		else if (Input.GetKeyDown(KeyCode.LeftArrow))
		{
			if (CursorNum == 0)
			{
				CursorNum = 1;
			}
		}
	}

	/// <summary>
	/// Maps asn to its destination scene and starts a 0.4 s fade-out. Any other asn value leaves
	/// lebelname empty, so Update never loads a scene.
	/// </summary>
	void AcrossScene()
	{
		if (asn == 1)
		{
			FadeInOutScript.StartAlphaFade(Color.black, false, 0.4f, 0f, () => blsw = true);
			lebelname = "CGMode";
		}
		else if (asn == 2)
		{
			FadeInOutScript.StartAlphaFade(Color.black, false, 0.4f, 0f, () => blsw = true);
			lebelname = "SceneMode";
		}
		else if (asn == 3)
		{
			FadeInOutScript.StartAlphaFade(Color.black, false, 0.4f, 0f, () => blsw = true);
			lebelname = "SoundMode";
		}
		else if (asn == 4)
		{
			FadeInOutScript.StartAlphaFade(Color.black, false, 0.4f, 0f, () => blsw = true);
			lebelname = "GameTitle";
		}
	}

	#endregion
	#region 描画

	void OnGUI()
	{

		// GUI.depth sets the draw order between OnGUI scripts; lower values draw on top.
		GUI.depth = 3;
		// In custom-map mode ClickableMapScript draws everything, and only the black cover below
		// is drawn here.
		if (!FreeSW)
		{


			GUI.DrawTexture(new Rect(winaspx, winaspy, t2d[0].width, t2d[0].height), t2d[0]);

			//要素配置
			if (typenum == 3)
			{

				// A page button appears once MaxPageNum passes its threshold. The current page's
				// button is drawn as a plain highlighted image, and the others are clickable with
				// tooltips "29"–"32".
				if (MaxPageNum > 20)
				{
					if (pagenum == 2 || pagenum == 3 || pagenum == 4)
					{
						if (GUI.Button(new Rect(buttonpos[4].x, buttonpos[4].y, pagebutton[8].width, pagebutton[8].height), new GUIContent(pagebutton[8], "29"), Buttonstyle))
						{
							// GUI.Button reports a click on mouse release; this extra check limits
							// the reaction to the left mouse button.
							if (Input.GetMouseButtonUp(0))
							{
								pagenum = 1;
								ResetPage();
							}
						}
					}
					else if (pagenum == 1)
					{
						GUI.DrawTexture(new Rect(buttonpos[4].x, buttonpos[4].y, pagebutton[9].width, pagebutton[9].height), pagebutton[9]);
					}
					if (pagenum == 1 || pagenum == 3 || pagenum == 4)
					{
						if (GUI.Button(new Rect(buttonpos[5].x, buttonpos[5].y, pagebutton[10].width, pagebutton[10].height), new GUIContent(pagebutton[10], "30"), Buttonstyle))
						{
							if (Input.GetMouseButtonUp(0))
							{
								pagenum = 2;
								ResetPage();
							}
						}
					}
					else if (pagenum == 2)
					{
						GUI.DrawTexture(new Rect(buttonpos[5].x, buttonpos[5].y, pagebutton[11].width, pagebutton[11].height), pagebutton[11]);
					}
				}
				if (MaxPageNum > 40)
				{
					if (pagenum == 1 || pagenum == 2 || pagenum == 4)
					{
						if (GUI.Button(new Rect(buttonpos[6].x, buttonpos[6].y, pagebutton[12].width, pagebutton[12].height), new GUIContent(pagebutton[12], "31"), Buttonstyle))
						{
							if (Input.GetMouseButtonUp(0))
							{
								pagenum = 3;
								ResetPage();
							}
						}
					}
					else if (pagenum == 3)
					{
						GUI.DrawTexture(new Rect(buttonpos[6].x, buttonpos[6].y, pagebutton[13].width, pagebutton[13].height), pagebutton[13]);
					}
				}
				if (MaxPageNum > 60)
				{
					//ボタン類は横を固定とする
					if (pagenum == 1 || pagenum == 2 || pagenum == 3)
					{
						if (GUI.Button(new Rect(buttonpos[7].x, buttonpos[7].y, pagebutton[14].width, pagebutton[14].height), new GUIContent(pagebutton[14], "32"), Buttonstyle))
						{
							if (Input.GetMouseButtonUp(0))
							{
								pagenum = 4;
								ResetPage();
							}
						}
					}
					else if (pagenum == 4)
					{
						GUI.DrawTexture(new Rect(buttonpos[7].x, buttonpos[7].y, pagebutton[15].width, pagebutton[15].height), pagebutton[15]);
					}
				}
				// Highlights page button 1 or 2 while hovered, using pagebuttonhover from
				// HoverChack.
				if (pagebuttonhover == 29)
				{
					GUI.DrawTexture(new Rect(buttonpos[4].x, buttonpos[4].y, pagebutton[9].width, pagebutton[9].height), pagebutton[9]);
				}
				if (pagebuttonhover == 30)
				{
					GUI.DrawTexture(new Rect(buttonpos[5].x, buttonpos[5].y, pagebutton[11].width, pagebutton[11].height), pagebutton[11]);
				}
				// Unlisted slots draw nothing. Locked slots draw the hidden image without a
				// button. Seen slots become buttons whose tooltip is their t2d index (5–24), which
				// HoverChack uses as the hover id.
				for (int i = 1; i < 21; i++)
				{
					if (Scenesamnesw[i + (pagenum - 1) * 20] != -1)
					{
						if (Scenesamnesw[i + (pagenum - 1) * 20] == 0)
						{
							GUI.DrawTexture(new Rect(pos[i + 4].x, pos[i + 4].y, t2d[i + 4].width, t2d[i + 4].height), t2d[i + 4]);
						}
						else if (GUI.Button(new Rect(pos[i + 4].x, pos[i + 4].y, t2d[i + 4].width, t2d[i + 4].height), new GUIContent(t2d[i + 4], "" + (i + 4)), Buttonstyle))
						{
							if (Input.GetMouseButtonUp(0))
							{
								typenum = 11;
								callScene = i + (pagenum - 1) * 20;
							}
						}
					}
				}

				for (int i = 5; i < 25; i++)
				{
					// Dims each seen thumbnail unless it is hovered. pagenum*20-24+i is the slot
					// of t2d index i: page 1 with i=5 is slot 1.
					if (nowflg[i] == 0 && Scenesamnesw[pagenum * 20 - 24 + i] != -1 && Scenesamnesw[pagenum * 20 - 24 + i] != 0)
					{
						GUI.DrawTexture(new Rect(pos[i].x, pos[i].y, t2d[i].width, t2d[i].height), t2d[26]);
					}

				}

				// The CG, sound and back buttons have tooltips "1", "3" and "4". A click swaps in
				// the "on" image, plays a sound and starts the state 10 transition.
				if (GUI.Button(new Rect(pos[1].x, pos[1].y, t2d[1].width, t2d[1].height), new GUIContent(t2d[1], "1"), Buttonstyle))
				{
					if (Input.GetMouseButtonUp(0))
					{
						asn = 1;
						typenum = 10;
						Debug.Log("CGmode");
						t2d[1] = LoadTexture2D("recallimage", Mode_CG_on);
						CreateSeScript.instanse.LoadSE("sys_yes");
					}
				}
				GUI.DrawTexture(new Rect(pos[2].x, pos[2].y, t2d[2].width, t2d[2].height), t2d[2]);

				if (GUI.Button(new Rect(pos[3].x, pos[3].y, t2d[3].width, t2d[3].height), new GUIContent(t2d[3], "3"), Buttonstyle))
				{
					if (Input.GetMouseButtonUp(0))
					{
						asn = 3;
						typenum = 10;
						Debug.Log("config");
						t2d[3] = LoadTexture2D("recallimage", Mode_Sound_on);
						CreateSeScript.instanse.LoadSE("sys_yes");
					}

				}
				if (GUI.Button(new Rect(pos[4].x, pos[4].y, t2d[4].width, t2d[4].height), new GUIContent(t2d[4], "4"), Buttonstyle))
				{
					if (Input.GetMouseButtonUp(0))
					{
						asn = 4;
						typenum = 10;
						Debug.Log("gyaraly");
						t2d[4] = LoadTexture2D("recallimage", Mode_Back_on);
						CreateSeScript.instanse.LoadSE("sys_yes");
					}

				}
			}
			// Outside state 3 the same layout is drawn from plain images with no buttons, so input
			// is ignored during entry and transitions. Every seen thumbnail is dimmed.
			if (typenum == 1 || typenum == 2 || typenum == 10 || typenum == 11)
			{
				if (MaxPageNum > 20)
				{
					if (pagenum == 2 || pagenum == 3 || pagenum == 4)
					{
						GUI.DrawTexture(new Rect(buttonpos[4].x, buttonpos[4].y, pagebutton[8].width, pagebutton[8].height), pagebutton[8]);
					}
					else if (pagenum == 1)
					{
						GUI.DrawTexture(new Rect(buttonpos[4].x, buttonpos[4].y, pagebutton[9].width, pagebutton[9].height), pagebutton[9]);
					}
					if (pagenum == 1 || pagenum == 3 || pagenum == 4)
					{
						GUI.DrawTexture(new Rect(buttonpos[5].x, buttonpos[5].y, pagebutton[10].width, pagebutton[10].height), pagebutton[10]);
					}
					else if (pagenum == 2)
					{
						GUI.DrawTexture(new Rect(buttonpos[5].x, buttonpos[5].y, pagebutton[11].width, pagebutton[11].height), pagebutton[11]);
					}
				}
				if (MaxPageNum > 40)
				{
					if (pagenum == 1 || pagenum == 2 || pagenum == 4)
					{
						GUI.DrawTexture(new Rect(buttonpos[6].x, buttonpos[6].y, pagebutton[12].width, pagebutton[12].height), pagebutton[12]);
					}
					else if (pagenum == 3)
					{
						GUI.DrawTexture(new Rect(buttonpos[6].x, buttonpos[6].y, pagebutton[13].width, pagebutton[13].height), pagebutton[13]);
					}
				}
				if (MaxPageNum > 60)
				{
					if (pagenum == 1 || pagenum == 2 || pagenum == 3)
					{
						GUI.DrawTexture(new Rect(buttonpos[7].x, buttonpos[7].y, pagebutton[14].width, pagebutton[14].height), pagebutton[14]);
					}
					else if (pagenum == 4)
					{
						GUI.DrawTexture(new Rect(buttonpos[7].x, buttonpos[7].y, pagebutton[15].width, pagebutton[15].height), pagebutton[15]);
					}
				}
				//要素配置
				GUI.DrawTexture(new Rect(pos[1].x, pos[1].y, t2d[1].width, t2d[1].height), t2d[1]);
				GUI.DrawTexture(new Rect(pos[2].x, pos[2].y, t2d[2].width, t2d[2].height), t2d[2]);
				GUI.DrawTexture(new Rect(pos[3].x, pos[3].y, t2d[3].width, t2d[3].height), t2d[3]);
				GUI.DrawTexture(new Rect(pos[4].x, pos[4].y, t2d[4].width, t2d[4].height), t2d[4]);
				//シーン表示
				for (int i = 5; i < 25; i++)
				{
					if (Scenesamnesw[pagenum * 20 - 24 + i] != -1)
					{
						GUI.DrawTexture(new Rect(pos[i].x, pos[i].y, t2d[i].width, t2d[i].height), t2d[i]);
						if (Scenesamnesw[pagenum * 20 - 24 + i] != 0)
						{
							GUI.DrawTexture(new Rect(pos[i].x, pos[i].y, t2d[i].width, t2d[i].height), t2d[26]);
						}
					}
				}
			}

			// Draws the seen percentage at the position given by posscene's "parnum" entry.
			GUI.Label(new Rect(pos[25].x, pos[25].y, 50, 20), "" + parnum, style);
			//画面切り替え保険

		}
		// Drawn after everything else, including in custom-map mode, so it hides the whole screen.
		if (blsw)
		{
			GUI.DrawTexture(new Rect(winaspx, winaspy, Screen.width, Screen.height), bgblack);
		}

		// Runs after the buttons so GUI.tooltip reflects the element under the mouse in this pass.
		HoverChack();
	}

	/// <summary>
	/// Turns GUI.tooltip into hover state. While a tooltip is shown, it updates the nowflg/didflg
	/// pairs, swaps mode button images and plays one hover sound per change. When no tooltip is
	/// shown, a countdown clears all hover state once it runs out.
	/// </summary>
	void HoverChack()
	{
		string hovername = GUI.tooltip;
		if (hovername != string.Empty)
		{
			// Each pass with a hovered element restarts the countdown, so the reset below waits
			// until the pointer has left everything.
			timecount = 0.3f;
			if (typenum == 3)
			{			//hoverを管理
				if (hovername == "1")
				{
					nowflg[1] = 1;
				}
				else
				{
					nowflg[1] = 0;
				}
				if (hovername == "3")
				{
					nowflg[3] = 1;
				}
				else
				{
					nowflg[3] = 0;
				}
				// Ids 4–32 are recomputed here, so nowflg[4] is set by this loop as well.
				for (int i = 4; i < 33; i++)
				{
					if (hovername == ("" + i))
					{
						nowflg[i] = 1;
					}
					else
					{
						nowflg[i] = 0;
					}
				}

				int hoverSwitch = 0;


				//ホバー判定(変更がない場合実行しない処理)

				if (nowflg[1] != didflg[1])
				{
					hoverSwitch = 1;
					didflg[1] = nowflg[1];
					if (hovername == "1")
					{
						t2d[1] = LoadTexture2D("recallimage", Mode_CG_on);
					}
					else
					{
						t2d[1] = LoadTexture2D("recallimage", Mode_CG);
					}
				}
				if (nowflg[3] != didflg[3])
				{
					hoverSwitch = 1;
					didflg[3] = nowflg[3];
					if (hovername == "3")
					{
						t2d[3] = LoadTexture2D("recallimage", Mode_Sound_on);
					}
					else
					{
						t2d[3] = LoadTexture2D("recallimage", Mode_Sound);
					}
				}
				if (nowflg[4] != didflg[4])
				{
					hoverSwitch = 1;
					didflg[4] = nowflg[4];
					if (hovername == "4")
					{
						t2d[4] = LoadTexture2D("recallimage", Mode_Back_on);
					}
					else
					{
						t2d[4] = LoadTexture2D("recallimage", Mode_Back);
					}
				}
				// Thumbnail hover changes only update flags and the sound; the dimming in OnGUI
				// reads nowflg directly.
				for (int i = 5; i < 25; i++)
				{
					if (nowflg[i] != didflg[i])
					{
						hoverSwitch = 1;
						didflg[i] = nowflg[i];
					}
				}


				// && binds tighter than ||, so this clears pagebuttonhover whenever the tooltip is
				// not one of "25"–"32".
				if (hovername != "25" && hovername != "26" && hovername != "27" && hovername != "28" && hovername != "29" && hovername != "30" && hovername != "31" && hovername != "32" || hovername == string.Empty)
				{
					pagebuttonhover = 0;
				}
				if (nowflg[25] != didflg[25])
				{
					didflg[25] = nowflg[25];
					if (hovername == "25")
					{
						hoverSwitch = 1;
						pagebuttonhover = 25;
					}
				}
				if (nowflg[26] != didflg[26])
				{
					didflg[26] = nowflg[26];
					if (hovername == "26")
					{
						hoverSwitch = 1;
						pagebuttonhover = 26;
					}
				}
				if (nowflg[27] != didflg[27])
				{
					didflg[27] = nowflg[27];
					if (hovername == "27")
					{
						hoverSwitch = 1;
						pagebuttonhover = 27;
					}
				}
				if (nowflg[28] != didflg[28])
				{
					didflg[28] = nowflg[28];
					if (hovername == "28")
					{
						hoverSwitch = 1;
						pagebuttonhover = 28;
					}
				}
				if (nowflg[29] != didflg[29])
				{
					didflg[29] = nowflg[29];
					if (hovername == "29")
					{
						hoverSwitch = 1;
						pagebuttonhover = 29;
					}
				}
				if (nowflg[30] != didflg[30])
				{
					didflg[30] = nowflg[30];
					if (hovername == "30")
					{
						hoverSwitch = 1;
						pagebuttonhover = 30;
					}
				}
				if (nowflg[31] != didflg[31])
				{
					didflg[31] = nowflg[31];
					if (hovername == "31")
					{
						hoverSwitch = 1;
						pagebuttonhover = 31;
					}
				}
				if (nowflg[32] != didflg[32])
				{
					didflg[32] = nowflg[32];
					if (hovername == "32")
					{
						hoverSwitch = 1;
						pagebuttonhover = 32;
					}
				}

				// The hover sound plays at most once per call, however many flags changed
				// together.
				if (hoverSwitch == 1)
				{
					CreateSeScript.instanse.LoadSE("sys_over");
				}
			}

		}
		else
		{
			// Count down from 0.3 while nothing is hovered. Once below zero it is reset to 1, so
			// the cleanup repeats at that interval.
			timecount -= Time.deltaTime;
			if (timecount < 0f)
			{
				pagebuttonhover = 0;
				timecount = 1f;

				// Restores the normal mode button images only if they were last shown as hovered.
				if (didflg[1] == 1)
				{
					nowflg[1] = 0;
					didflg[1] = 0;
					t2d[1] = LoadTexture2D("recallimage", Mode_CG);

				}
				if (didflg[3] == 1)
				{
					nowflg[3] = 0;
					didflg[3] = 0;
					t2d[3] = LoadTexture2D("recallimage", Mode_Sound);
				}
				if (didflg[4] == 1)
				{
					nowflg[4] = 0;
					didflg[4] = 0;
					t2d[4] = LoadTexture2D("recallimage", Mode_Back);
				}
				for (int i = 5; i < 33; i++)
				{
					if (didflg[i] == 1)
					{
						nowflg[i] = 0;
						didflg[i] = 0;
					}
				}
			}
		}
	}

	//外部からのイベント受付処理

	public void PushEsc()
	{
		// Called from outside (for example on Escape) to leave for the title screen through the
		// normal state 10 path.
		typenum = 10;
		asn = 4;
	}

	public void InfoReset()
	{

	}
	#endregion
	#region ファイル読み込み

	/// <summary>
	/// Reads system/posscene lines of the form "key = x y" and overrides the matching position;
	/// "Scene05 = 869 76" sets pos[9]. Keys not listed keep the table value. A missing file is
	/// ignored, and SetPos adds the offsets afterwards.
	/// </summary>
	private void ReadScenepos()//各ボタンの配置を読み込む
	{
		FileInfo posscene = FileLoad.Filepathinfo("system", "posscene");
		try
		{
			using (System.IO.StreamReader sr = new System.IO.StreamReader(posscene.OpenRead(), System.Text.Encoding.UTF8))
			{
				// テキストファイルを読み込む。

				char[] splitOn = { '\r', '\n' };
				string[] readtexts = sr.ReadToEnd().Split(splitOn, System.StringSplitOptions.RemoveEmptyEntries);
				char[] array = { ' ', '=' };
				foreach (string line in readtexts)
				{
					string[] retexts = line.Split(array, StringSplitOptions.RemoveEmptyEntries);
					if (retexts[0] == "cg")
					{
						pos[1] = new Vector2(int.Parse(retexts[1]), int.Parse(retexts[2]));
					}
					else if (retexts[0] == "scene")
					{
						pos[2] = new Vector2(int.Parse(retexts[1]), int.Parse(retexts[2]));
					}
					else if (retexts[0] == "sound")
					{
						pos[3] = new Vector2(int.Parse(retexts[1]), int.Parse(retexts[2]));
					}
					else if (retexts[0] == "back")
					{
						pos[4] = new Vector2(int.Parse(retexts[1]), int.Parse(retexts[2]));
					}
					else if (retexts[0] == "Scene01")
					{
						pos[5] = new Vector2(int.Parse(retexts[1]), int.Parse(retexts[2]));
					}
					else if (retexts[0] == "Scene02")
					{
						pos[6] = new Vector2(int.Parse(retexts[1]), int.Parse(retexts[2]));
					}
					else if (retexts[0] == "Scene03")
					{
						pos[7] = new Vector2(int.Parse(retexts[1]), int.Parse(retexts[2]));
					}
					else if (retexts[0] == "Scene04")
					{
						pos[8] = new Vector2(int.Parse(retexts[1]), int.Parse(retexts[2]));
					}
					else if (retexts[0] == "Scene05")
					{
						pos[9] = new Vector2(int.Parse(retexts[1]), int.Parse(retexts[2]));
					}
					else if (retexts[0] == "Scene06")
					{
						pos[10] = new Vector2(int.Parse(retexts[1]), int.Parse(retexts[2]));
					}
					else if (retexts[0] == "Scene07")
					{
						pos[11] = new Vector2(int.Parse(retexts[1]), int.Parse(retexts[2]));
					}
					else if (retexts[0] == "Scene08")
					{
						pos[12] = new Vector2(int.Parse(retexts[1]), int.Parse(retexts[2]));
					}
					else if (retexts[0] == "Scene09")
					{
						pos[13] = new Vector2(int.Parse(retexts[1]), int.Parse(retexts[2]));
					}
					else if (retexts[0] == "Scene10")
					{
						pos[14] = new Vector2(int.Parse(retexts[1]), int.Parse(retexts[2]));
					}
					else if (retexts[0] == "Scene11")
					{
						pos[15] = new Vector2(int.Parse(retexts[1]), int.Parse(retexts[2]));
					}
					else if (retexts[0] == "Scene12")
					{
						pos[16] = new Vector2(int.Parse(retexts[1]), int.Parse(retexts[2]));
					}
					else if (retexts[0] == "Scene13")
					{
						pos[17] = new Vector2(int.Parse(retexts[1]), int.Parse(retexts[2]));
					}
					else if (retexts[0] == "Scene14")
					{
						pos[18] = new Vector2(int.Parse(retexts[1]), int.Parse(retexts[2]));
					}
					else if (retexts[0] == "Scene15")
					{
						pos[19] = new Vector2(int.Parse(retexts[1]), int.Parse(retexts[2]));
					}
					else if (retexts[0] == "Scene16")
					{
						pos[20] = new Vector2(int.Parse(retexts[1]), int.Parse(retexts[2]));
					}
					else if (retexts[0] == "Scene17")
					{
						pos[21] = new Vector2(int.Parse(retexts[1]), int.Parse(retexts[2]));
					}
					else if (retexts[0] == "Scene18")
					{
						pos[22] = new Vector2(int.Parse(retexts[1]), int.Parse(retexts[2]));
					}
					else if (retexts[0] == "Scene19")
					{
						pos[23] = new Vector2(int.Parse(retexts[1]), int.Parse(retexts[2]));
					}
					else if (retexts[0] == "Scene20")
					{
						pos[24] = new Vector2(int.Parse(retexts[1]), int.Parse(retexts[2]));
					}
					else if (retexts[0] == "parnum")
					{
						pos[25] = new Vector2(int.Parse(retexts[1]), int.Parse(retexts[2]));
					}
					else if (retexts[0] == "page01")
					{
						buttonpos[4] = new Vector2(int.Parse(retexts[1]), int.Parse(retexts[2]));
					}
					else if (retexts[0] == "page02")
					{
						buttonpos[5] = new Vector2(int.Parse(retexts[1]), int.Parse(retexts[2]));
					}
					else if (retexts[0] == "page03")
					{
						buttonpos[6] = new Vector2(int.Parse(retexts[1]), int.Parse(retexts[2]));
					}
					else if (retexts[0] == "page04")
					{
						buttonpos[7] = new Vector2(int.Parse(retexts[1]), int.Parse(retexts[2]));
					}

				}
			}
		}
		catch (FileNotFoundException)
		{
		}

	}

	private void systemRead()//バトンの画像ファイル名読み込み
	{
		FileInfo sysscene = FileLoad.Filepathinfo("system", "sysscene");
		try
		{
			using (System.IO.StreamReader sr = new System.IO.StreamReader(sysscene.OpenRead(), System.Text.Encoding.UTF8))
			{
				// テキストファイルを読み込む。

				char[] splitOn = { '\r', '\n' };
				system = sr.ReadToEnd().Split(splitOn, System.StringSplitOptions.RemoveEmptyEntries);
			}
		}
		catch (FileNotFoundException)
		{
			Debug.Log("ファイルが見つかりません。");
		}
		string[] resystem;
		char[] array = { ' ', '=' };
		for (int i = 0; i < system.Length; i++)
		{
			resystem = system[i].Split(array, StringSplitOptions.RemoveEmptyEntries);
			if (i == 0)
			{
				cenbuttonset = int.Parse(resystem[0]);
			}
			else if (i == 1)
			{
				Scenepage = resystem[0];
			}
			else if (i == 2)
			{
				Mode_CG = resystem[0];
				Mode_CG_on = resystem[1];
			}
			else if (i == 3)
			{
				Mode_Scene = resystem[0];
				Mode_Scene_on = resystem[1];
			}
			else if (i == 4)
			{
				Mode_Sound = resystem[0];
				Mode_Sound_on = resystem[1];
			}
			else if (i == 5)
			{
				Mode_Back = resystem[0];
				Mode_Back_on = resystem[1];
			}
			else if (resystem[0] == "sen_hide")
			{
				sen_hide = resystem[1];
			}
		}
	}

	/// <summary>
	/// Reads the entire file at path into memory; the cast to int limits this to files shorter than
	/// int.MaxValue bytes.
	/// </summary>
	private static byte[] LoadBytes(string path)
	{
		FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read);
		BinaryReader binaryReader = new BinaryReader(fileStream);
		byte[] bytes = binaryReader.ReadBytes((int)binaryReader.BaseStream.Length);

		binaryReader.Close();

		return bytes;
	}

	// 例文：text = LoadTexture2D("savepic", savename);
	private Texture2D LoadTexture2D(string folder_name, string file_name)//指定フォルダ、ファイル名の画像を読み込む
	{
		// All image loads go through FileLoad with a folder and file name.
		return FileLoad.LoadTexture2D(folder_name, file_name);
	}

	void LoadSceneConfig()//シーンコンフィグ読み出し
	{
		// The slot list lives with the recall images, not in the save folder.
		FileInfo filescenedata = FileLoad.Filepathinfo("recallimage", "SceneSet");

		try
		{
			using (System.IO.StreamReader sr = new System.IO.StreamReader(filescenedata.OpenRead(), System.Text.Encoding.UTF8))
			{
				// テキストファイルを読み込んで、textsに渡す。

				char[] splitOn = { '\r', '\n' };
				texts = sr.ReadToEnd().Split(splitOn, System.StringSplitOptions.RemoveEmptyEntries);
			}
		}
		catch (FileNotFoundException)
		{
			Debug.Log("シナリオファイルが見つかりません。");
		}
	}

	void LoadSceneData()//シーンデータ読み出し
	{
		// DidScene is read from the save path, so the seen flags persist between sessions.
		FileInfo Scenedata = new FileInfo(FileLoad.SavePath() + "/DidScene");
		try
		{

			using (System.IO.StreamReader sr = new System.IO.StreamReader(Scenedata.OpenRead(), System.Text.Encoding.UTF8))
			{
				char[] splitOn = { '\r', '\n' };
				figtexts = sr.ReadToEnd().Split(splitOn, System.StringSplitOptions.RemoveEmptyEntries);
			}
		}
		catch (FileNotFoundException)
		{
			Debug.Log("シナリオファイルが見つかりません。");
		}

	}

	//BGMを鳴らす
	void SoundNameRead()
	{
		FileInfo soundname_t = FileLoad.Filepathinfo("system", "bgm");

		try
		{
			using (System.IO.StreamReader sr = new System.IO.StreamReader(soundname_t.OpenRead(), System.Text.Encoding.UTF8))
			{
				// テキストファイルを読み込む。

				char[] splitOn = { '\r', '\n' };
				soundname = sr.ReadToEnd().Split(splitOn, System.StringSplitOptions.RemoveEmptyEntries);
			}
		}
		catch (FileNotFoundException)
		{
			Debug.Log("ファイルが見つかりません。");
			// Returning here leaves bgmname unset.
			return;
		}
		string[] re_name;
		char[] array = { ' ', '=' };
		// Only the second line is used; its second token (after splitting on spaces and '=')
		// becomes the BGM name, so "x = y" yields "y".
		re_name = soundname[1].Split(array, StringSplitOptions.RemoveEmptyEntries);
		bgmname = re_name[1];
	}

	#endregion
}
