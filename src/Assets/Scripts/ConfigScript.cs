using UnityEngine;
using System;
using System.IO;
using System.Text;

public class ConfigScript : MonoBehaviour
{
		/// <summary>
		/// Static handle to this screen, assigned in SetScreen and again in Start, so it points at
		/// the most recently started instance.
		/// </summary>
		public static ConfigScript instanse;

		/// <summary>
		/// Textures for the 30 UI slots, indexed like pos: 0 is the background, 1 to 3 the scene,
		/// start and return buttons, 4 to 21 the paired option buttons, 22 to 29 the BGM, SE and
		/// voice mute, test and slider-thumb images. A slot that is never loaded keeps the 0x0
		/// placeholder made in Start, so reading its width and height gives 0.
		/// </summary>
		Texture2D[] t2d;
		Texture2D clear;
		/// <summary>
		/// Seconds elapsed in start-up phases 1 and 2; Start seeds it with 1 so phase 1 completes
		/// on the first Update.
		/// </summary>
		float countnum;
		/// <summary>
		/// Screen phase read by Update and OnGUI: 1 and 2 are the timed start-up, 3 accepts input,
		/// 10 leaves the screen and 11 restores button images for one frame before going back to 3.
		/// OnGUI draws static images in 1, 2, 4, 10 and 11 and live controls only in 3.
		/// </summary>
		int typenum;
		/// <summary>
		/// Hover clear timer: set to 0.3 while any control shows a tooltip and counted down while
		/// none does; when it goes below zero HoverChack clears the hover images and restarts it at
		/// 1.
		/// </summary>
		float timecount;
		/// <summary>
		/// 1x1 opaque black texture stretched over the whole screen whenever blsw is true.
		/// </summary>
		Texture2D bgblack;
		/// <summary>
		/// When true, OnGUI covers everything with bgblack; fade callbacks and the display-switch
		/// sequence set it so the frame is hidden while scenes change or a resolution is applied.
		/// </summary>
		bool blsw;

		/// <summary>
		/// Exit route chosen before entering phase 10 and read by AcrossScene: 1 back to the scene
		/// through InformationScript, 2 through InformationScript when called from GameMain and
		/// otherwise to GameTitle, 3 to GameMain, 5 to GameTitle.
		/// </summary>
		int asn;
		/// <summary>
		/// 0 until AcrossScene has run in phase 10, then 1 so later frames only count down
		/// acrosstimer; the Escape path sets it to 1 directly, which skips AcrossScene.
		/// </summary>
		int ass;
		/// <summary>
		/// Lines of the SystemData save file as last read by LoadSystem.
		/// </summary>
		public string[] texts;
		/// <summary>
		/// Option fields edited by the buttons and written by SaveSystem; the initial values here
		/// stay in effect when no save file exists.
		/// </summary>
		public bool NonReadSkip;
		public bool MessegeColor = true;
		/// <summary>
		/// Text speed 1 to 4, matching option slots 8 to 11; AutoSpeed uses slots 12 to 15 the same
		/// way.
		/// </summary>
		public int WordSpeed = 2;
		public int AutoSpeed = 2;
		/// <summary>
		/// Mute flags for BGM, SE and voice; while a flag is set the live volume is 0 and the level
		/// to restore is kept in BBGMvol, BSEvol or BCVvol.
		/// </summary>
		public bool BGMsw;
		public bool SEsw;
		public bool CVsw;
		/// <summary>
		/// Set in Start when PlayerPrefs holds a jumptarget; only then is the slot 1 button drawn
		/// and clickable.
		/// </summary>
		public bool TypeScene;
		/// <summary>
		/// Name of the scene that opened this screen, read from the from key in PlayerPrefs; it
		/// picks the exit scene and whether the slot 3 button is shown.
		/// </summary>
		public static string GameFrom;
		public bool VoiceBGMDown = true;
		public bool VoiceOffChangePage = true;
		/// <summary>
		/// True for windowed display; Awake seeds it from Screen.fullScreen and it decides which
		/// display button shows its selected image.
		/// </summary>
		public bool ScreenWindow = true;
		/// <summary>
		/// Group code of the control just clicked: ResetButton uses it to pick which textures to
		/// restore and whether to play the click sound, and a nonzero value stops HoverChack
		/// playing the hover sound in that pass before HoverChack sets it back to 0.
		/// </summary>
		int ButtonChack;
		/// <summary>
		/// Last fullscreen state this screen has acted on; ChackFullScreen compares it with
		/// Screen.fullScreen to spot a change made outside the buttons, and the display buttons set
		/// it to the target mode before the switch sequence starts.
		/// </summary>
		bool oldFscreen;
		/// <summary>
		/// Counts ResetButton calls so Resources.UnloadUnusedAssets runs on every sixth call.
		/// </summary>
		int MemoryResetCount;
		bool windowresetflg;
		/// <summary>
		/// Live volumes from 0 to 1, bound to the three sliders and pushed to the sound scripts.
		/// </summary>
		public float BGMvol = 0.8f;
		public float SEvol = 1;
		public float CVvol = 1;
		/// <summary>
		/// Restore levels for muting: copied from the live value in each phase 3 GUI pass while
		/// unmuted, and put back into it when the mute button is pressed again.
		/// </summary>
		float BBGMvol = 0.8f;
		float BSEvol = 1;
		float BCVvol = 1;
		string FileName = "GameMaterial";
		/// <summary>
		/// Line buffer shared by configsetRead and ReadConfpos; each call replaces it, and
		/// configsetRead has finished with its lines before SetPos calls ReadConfpos.
		/// </summary>
		string[] conset;
		/// <summary>
		/// Slot count; t2d, pos, nowflg and didflg all hold 30 entries.
		/// </summary>
		int size = 30;
		/// <summary>
		/// Empty style, so buttons, labels and sliders draw only their texture content with no skin
		/// background or frame.
		/// </summary>
		GUIStyle Buttonstyle = new GUIStyle();
		Vector2[] pos = new Vector2[30];
		/// <summary>
		/// Hover state per slot for the current pass (1 means hovered); didflg holds the state
		/// whose image is currently shown, so an image is reloaded only when the two differ.
		/// </summary>
		int[] nowflg = new int[30];
		int[] didflg = new int[30];
		/// <summary>
		/// Scene to load when acrosstimer runs out in phase 10; while it is empty no scene is
		/// loaded here, which is the case when InformationScript handles the exit.
		/// </summary>
		string lebelname = string.Empty;
		/// <summary>
		/// Delay before loading lebelname, 0.4 s on the first exit to line up with the 0.4 s fade;
		/// after a load request it is set to 1 s.
		/// </summary>
		float acrosstimer = 0.4f;
		/// <summary>
		/// Option state sent to ClickableMapScript.GetConflg: [0] NonReadSkip, [1] MessegeColor,
		/// [2] WordSpeed, [3] AutoSpeed, [4] VoiceBGMDown, [5] VoiceOffChangePage, [6]
		/// ScreenWindow, the flags as 1 or 0 and the speeds as their value; [7] to [9] stay 0.
		/// </summary>
		int[] conflg = new int[10];
		/// <summary>
		/// True when the Configpage, Configpage_t and Configpage_p images all exist; then the
		/// per-button textures are not loaded, OnGUI draws no button layer and clicks arrive
		/// through ClickableMapScript in Update.
		/// </summary>
		bool FreeSW;
		string config_bg;
		/// <summary>
		/// Image names read by configsetRead, a normal name and an _on name for each config key.
		/// </summary>
		string config_btn_scene;
		string config_btn_start;
		string config_btn_return;
		string config_btn_read_1;
		string config_btn_read_2;
		string config_btn_fc_1;
		string config_btn_fc_2;
		string config_btn_w_spd_1;
		string config_btn_w_spd_2;
		string config_btn_w_spd_3;
		string config_btn_w_spd_4;
		string config_btn_a_spd_1;
		string config_btn_a_spd_2;
		string config_btn_a_spd_3;
		string config_btn_a_spd_4;
		string config_btn_vb_1;
		string config_btn_vb_2;
		string config_btn_cv_1;
		string config_btn_cv_2;
		string config_btn_disp_1;
		string config_btn_disp_2;
		string config_btn_b_mute;
		string config_btn_b_slider;
		string config_btn_s_mute;
		string config_btn_s_test;
		string config_btn_s_slider;
		string config_btn_v_mute;
		string config_btn_v_test;
		string config_btn_v_slider;
		string config_btn_scene_on;
		string config_btn_start_on;
		string config_btn_return_on;
		string config_btn_read_1_on;
		string config_btn_read_2_on;
		string config_btn_fc_1_on;
		string config_btn_fc_2_on;
		string config_btn_w_spd_1_on;
		string config_btn_w_spd_2_on;
		string config_btn_w_spd_3_on;
		string config_btn_w_spd_4_on;
		string config_btn_a_spd_1_on;
		string config_btn_a_spd_2_on;
		string config_btn_a_spd_3_on;
		string config_btn_a_spd_4_on;
		string config_btn_vb_1_on;
		string config_btn_vb_2_on;
		string config_btn_cv_1_on;
		string config_btn_cv_2_on;
		string config_btn_disp_1_on;
		string config_btn_disp_2_on;
		string config_btn_b_mute_on;
		string config_btn_b_slider_on;
		string config_btn_s_mute_on;
		string config_btn_s_test_on;
		string config_btn_s_slider_on;
		string config_btn_v_mute_on;
		string config_btn_v_test_on;
		string config_btn_v_slider_on;
		/// <summary>
		/// Width and height of each slider track, plus an x/y offset added to the thumb image;
		/// 227x26 with no offset unless the config file or the click map changes it.
		/// </summary>
		Rect SliderPos = new Rect(0, 0, 227, 26);
		/// <summary>
		/// Seconds left before a button-started display switch may continue; set to 0.8 on click
		/// and counted down to 0 in ChackFullScreen.
		/// </summary>
		float feedcnt = 0;
		/// <summary>
		/// Step of the display switch in ChackFullScreen: 0 idle, 1 waiting for feedcnt, 2 one
		/// frame behind the black cover, 3 apply the resolution, 4 uncover and fade.
		/// </summary>
		int cfwcnt = 0;
		/// <summary>
		/// Layout preset 1, 2 or 3 from the first line of the config file, chosen in SetPos.
		/// </summary>
		int consettype = 1;
		/// <summary>
		/// Number of test voice clips, from the second config line; samvoplay picks one below it.
		/// </summary>
		int samvoicenum = 1;

		/// <summary>
		/// Letterbox offsets in pixels, added to every slot position and to the background in
		/// fullscreen when the display aspect differs from the project's; 0 in a window.
		/// </summary>
		float winaspx = 0;
		float winaspy = 0;
		/// <summary>
		/// Project resolution and aspect mode; Awake overwrites them from PlayerPrefs, where a
		/// missing key reads as 0. prj_size 1 compares the display against 16:9 and 2 against 4:3.
		/// </summary>
		int prj_sizex = 1280;
		int prj_sizey = 720;
		int prj_size = 1;


		/// <summary>
		/// Captures display state before Start: ScreenWindow mirrors the current mode and the
		/// project size comes from PlayerPrefs, so SetScreen can compute offsets from it.
		/// </summary>
		void Awake ()
		{
				// Material name taken from FileLoad as the screen wakes.
				FileName = FileLoad.MaterialName;
				oldFscreen = Screen.fullScreen;
				ScreenWindow = !Screen.fullScreen;
				prj_sizex = PlayerPrefs.GetInt ("prj_sizex");
				prj_sizey = PlayerPrefs.GetInt ("prj_sizey");
				prj_size = PlayerPrefs.GetInt ("prj_size");
		}

		/// <summary>
		/// Sets the camera to project height (integer halving, so an odd height rounds down) and
		/// computes the fullscreen letterbox offset. In 16:9 mode a display at least as wide as
		/// 16:9 gets a side offset: 1280x720 on 2560x1080 gives x0 = 720*2560/1080 = 1706.7 and
		/// winaspx = 213.3; a taller display gets a top offset: on 1280x1024, y0 = 1280*1024/1280 =
		/// 1024 and winaspy = 152. In a window no offset is computed here.
		/// </summary>
		void SetScreen ()
		{
				//カメラの画面サイズをゲームのサイズに設定
				Camera.main.orthographicSize = prj_sizey / 2;

				instanse = this;

				// Records the mode the offsets are computed for, so ChackFullScreen does not treat
				// the starting mode as a change.
				oldFscreen = Screen.fullScreen;

				if (Screen.fullScreen) {
						if (prj_size == 1) {
								//横が大きい
								if (Screen.currentResolution.height * 16 <= Screen.currentResolution.width * 9) {
										float y0 = prj_sizey * Screen.currentResolution.width;
										float x0 = y0 / Screen.currentResolution.height;
										winaspx = (x0 - prj_sizex) / 2;
								} else {//縦が大きい
										float x0 = prj_sizex * Screen.currentResolution.height;
										float y0 = x0 / Screen.currentResolution.width;
										winaspy = (y0 - prj_sizey) / 2;
								}
						} else if (prj_size == 2) {
					// The 4:3 mode uses the same formulas with a 4:3 threshold: a 1024x768 project
					// on 1920x1080 passes 4320 <= 5760, so x0 = 768*1920/1080 = 1365.3 and winaspx
					// = 170.7.
					if (Screen.currentResolution.height * 4 <= Screen.currentResolution.width * 3) {
								float y0 = prj_sizey * Screen.currentResolution.width;
								float x0 = y0 / Screen.currentResolution.height;
								winaspx = (x0 - prj_sizex) / 2;
						} else {//縦が大きい
								float x0 = prj_sizex * Screen.currentResolution.height;
								float y0 = x0 / Screen.currentResolution.width;
								winaspy = (y0 - prj_sizey) / 2;
						}
				}
				}
		}

		/// <summary>
		/// Builds the screen in a fixed order: letterbox offsets, entry bookkeeping, config names,
		/// button images, saved options, then final positions and selected-button images.
		/// configsetRead must come before SetPos, and LoadSystem before RoadConfigData, because
		/// each later step reads fields the earlier one fills.
		/// </summary>
		void Start ()
		{
				SetScreen ();

				// A pending jumptarget enables the slot 1 button.
				if (PlayerPrefs.GetString ("jumptarget") != string.Empty) {
						TypeScene = true;
				}

				// Reads the caller's scene name, then writes GameConfig into the same key so the
				// next scene sees this screen as its caller.
				GameFrom = PlayerPrefs.GetString ("from");
				PlayerPrefs.SetString ("from", "GameConfig");

				FadeInOutScript.StartAlphaFade (Color.black, true, 1.0f, 0.0f);

				instanse = this;

				// Forced on before loading; LoadSystem replaces it when a save file exists.
				VoiceOffChangePage = true;

				// Every slot starts as a 0x0 texture so a slot never loaded still has a width and
				// height, both 0.
				t2d = new Texture2D[size];
				for (int i = 0; i < size; i++) {
						t2d [i] = new Texture2D (0, 0);
				}

				// countnum = 1 makes phase 1 end on the first Update; phase 2 then waits about one
				// second before input is accepted.
				countnum = 1;
				typenum = 1;
				asn = 0;
				ass = 0;
				// SetPixel changes only the CPU copy; Apply uploads it so the texture actually
				// draws black.
				bgblack = new Texture2D (1, 1);
				bgblack.SetPixel (0, 0, new Color (0, 0, 0, 1));
				bgblack.Apply ();
				clear = new Texture2D (1, 1);
				clear.SetPixel (0, 0, new Color (0, 0, 0, 0));
				clear.Apply ();

				configsetRead ();

				// Full-page mode needs all three Configpage images; if any one is missing the
				// per-button images below are used instead.
				if (FileLoad.SarchPic ("configimage", "Configpage") && FileLoad.SarchPic ("configimage", "Configpage_t") && FileLoad.SarchPic ("configimage", "Configpage_p")) {
						FreeSW = true;
						// Hands the Configpage images to ClickableMapScript; in this mode Update
						// reads the clicked area from it through RetMapnum.
						ClickableMapScript.instanse.SetconfClicMap ("configimage", "Configpage");
						blsw = false;
				}
				
				if (!FreeSW) {
						// Loads the unselected image of every button; RoadConfigData later swaps
						// in the selected image for each option pair. Slots 8 to 11 and 12 to 15
						// load the same speed images.
						t2d [0] = LoadTexture2D ("configimage", "wall_menu");		
						t2d [1] = LoadTexture2D ("configimage", "btn_scene_00");
						t2d [2] = LoadTexture2D ("configimage", "btn_start_00");
						t2d [3] = LoadTexture2D ("configimage", "btn_return_00");
						t2d [4] = LoadTexture2D ("configimage", "btn_read_00");
						t2d [5] = LoadTexture2D ("configimage", "btn_read_10");
						t2d [6] = LoadTexture2D ("configimage", "btn_fc_00");
						t2d [7] = LoadTexture2D ("configimage", "btn_fc_10");
						t2d [8] = LoadTexture2D ("configimage", "btn_spd_00");
						t2d [9] = LoadTexture2D ("configimage", "btn_spd_10");
						t2d [10] = LoadTexture2D ("configimage", "btn_spd_20");
						t2d [11] = LoadTexture2D ("configimage", "btn_spd_30");
						t2d [12] = LoadTexture2D ("configimage", "btn_spd_00");
						t2d [13] = LoadTexture2D ("configimage", "btn_spd_10");
						t2d [14] = LoadTexture2D ("configimage", "btn_spd_20");
						t2d [15] = LoadTexture2D ("configimage", "btn_spd_30");
						t2d [16] = LoadTexture2D ("configimage", "btn_vb_00");
						t2d [17] = LoadTexture2D ("configimage", "btn_vb_10");
						t2d [18] = LoadTexture2D ("configimage", "btn_cv_00");
						t2d [19] = LoadTexture2D ("configimage", "btn_cv_10");
						t2d [20] = LoadTexture2D ("configimage", "btn_disp_00");
						t2d [21] = LoadTexture2D ("configimage", "btn_disp_10");
						t2d [22] = LoadTexture2D ("configimage", "btn_mute_00");
						t2d [24] = LoadTexture2D ("configimage", "btn_mute_02");
						t2d [25] = LoadTexture2D ("configimage", "btn_test_00");
						t2d [27] = LoadTexture2D ("configimage", "btn_mute_04");
						t2d [28] = LoadTexture2D ("configimage", "btn_test_00");
				}

				// Slider thumbs are loaded in both modes because the slider part of OnGUI runs
				// whatever FreeSW is.
				t2d [23] = LoadTexture2D ("configimage", "btn_slider_00");
				t2d [26] = LoadTexture2D ("configimage", "btn_slider_00");
				t2d [29] = LoadTexture2D ("configimage", "btn_slider_00");
				// First SetPos, after configsetRead, so the display-button image names are known.
				SetPos ();
				// Saved options replace the field defaults before they are reported to the click
				// map and turned into selected images.
				LoadSystem ();
				if (FreeSW) {
						// Gives the click map the current selections in the same layout Update
						// uses for conflg.
						int[] cfl = new int[10];
						for (int i = 0; i < 10; i++)
								cfl [i] = 0;

						if (NonReadSkip) {
								cfl [0] = 1;
						}
			
						if (MessegeColor) {
								cfl [1] = 1;
						}
			
						cfl [2] = WordSpeed;
						cfl [3] = AutoSpeed;
			
						if (VoiceBGMDown) {
								cfl [4] = 1;
						}
			
						if (VoiceOffChangePage) {
								cfl [5] = 1;
						}
			
						if (ScreenWindow) {
								cfl [6] = 1;
						}

						ClickableMapScript.instanse.GetConflg (cfl);

						// Slider positions from the click map; the SetPos call below reads them
						// again and adds the letterbox offset.
						pos [23] = ClickableMapScript.instanse.Getsliderpos (1);
						pos [26] = ClickableMapScript.instanse.Getsliderpos (2);
						pos [29] = ClickableMapScript.instanse.Getsliderpos (3);

						// Index 4 of Getsliderpos carries a track size rather than a position: x
						// is the width and y the height. A value equal to the default leaves any
						// size from the config file in place, and a 0 result falls back to 227 or
						// 26.
						Vector2 mostposS = ClickableMapScript.instanse.Getsliderpos (4);
						if (mostposS.x != 227)
								SliderPos.width = mostposS.x;
						if (mostposS.y != 26)
								SliderPos.height = mostposS.y;
						if (SliderPos.width == 0)
								SliderPos.width = 227;
						if (SliderPos.height == 0)
								SliderPos.height = 26;
				}

				// Second SetPos, so positions reflect the click map and ScreenWindow as they stand
				// after loading.
				SetPos ();
				//ローカルフォルダから読み込み
				RoadConfigData ();

				// Next(2) returns 0 or 1, so the greeting clip is sys_co001 or sys_co002.
				System.Random rndplayvoice = new System.Random ();
				int rndplayvoicenum = rndplayvoice.Next (2) + 1;
				CreateVoiceScript.instanse.LoadSound ("sys_co00" + rndplayvoicenum);
		}

		/// <summary>
		/// Rebuilds all slot positions: display-button images for the current mode, the preset
		/// chosen by consettype, per-slot overrides from posconfig, click-map slider positions in
		/// full-page mode, and last the letterbox offset. Code that changes winaspx or winaspy
		/// calls it again so the new offset reaches the positions.
		/// </summary>
		void SetPos ()
		{
				// In a window the windowed button shows its _on image and the fullscreen button
				// its normal one; in fullscreen the pair is reversed.
				if (ScreenWindow) {
						t2d [20] = LoadTexture2D ("configimage", config_btn_disp_1_on);
						t2d [21] = LoadTexture2D ("configimage", config_btn_disp_2);
				} else {
						t2d [20] = LoadTexture2D ("configimage", config_btn_disp_1);
						t2d [21] = LoadTexture2D ("configimage", config_btn_disp_2_on);
				}

				// Preset coordinates are in project pixels with a top-left origin, as IMGUI uses.
				if (consettype == 1) {
						pos [0] = new Vector2 (0, 0);
						pos [1] = new Vector2 (752, 20);
						pos [2] = new Vector2 (897, 20);
						pos [3] = new Vector2 (1042, 20);
						pos [4] = new Vector2 (757, 390);
						pos [5] = new Vector2 (902, 390);
						pos [6] = new Vector2 (757, 447);
						pos [7] = new Vector2 (902, 447);
						pos [8] = new Vector2 (755, 278);
						pos [9] = new Vector2 (825, 278);
						pos [10] = new Vector2 (895, 278);
						pos [11] = new Vector2 (965, 278);
						pos [12] = new Vector2 (755, 330);
						pos [13] = new Vector2 (825, 330);
						pos [14] = new Vector2 (895, 330);
						pos [15] = new Vector2 (965, 330);
						pos [16] = new Vector2 (757, 172);
						pos [17] = new Vector2 (902, 172);
						pos [18] = new Vector2 (757, 226);
						pos [19] = new Vector2 (902, 226);
						pos [20] = new Vector2 (757, 115);
						pos [21] = new Vector2 (902, 115);
						pos [22] = new Vector2 (585, 508);
						pos [23] = new Vector2 (625, 511);
						pos [24] = new Vector2 (585, 558);
						pos [25] = new Vector2 (885, 552);
						pos [26] = new Vector2 (625, 561);
						pos [27] = new Vector2 (585, 608);
						pos [28] = new Vector2 (885, 602);
						pos [29] = new Vector2 (625, 611);
				} else if (consettype == 2) {
						pos [1] = new Vector2 (687, 662);
						pos [2] = new Vector2 (869, 662);
						pos [3] = new Vector2 (1051, 662);
						pos [4] = new Vector2 (462, 363);
						pos [5] = new Vector2 (607, 363);
						pos [6] = new Vector2 (462, 419);
						pos [7] = new Vector2 (607, 419);
						pos [8] = new Vector2 (464, 266);
						pos [9] = new Vector2 (534, 261);
						pos [10] = new Vector2 (604, 255);
						pos [11] = new Vector2 (674, 249);
						pos [12] = new Vector2 (464, 320);
						pos [13] = new Vector2 (534, 315);
						pos [14] = new Vector2 (604, 309);
						pos [15] = new Vector2 (674, 303);
						pos [16] = new Vector2 (462, 496);
						pos [17] = new Vector2 (607, 496);
						pos [18] = new Vector2 (462, 552);
						pos [19] = new Vector2 (607, 552);
						pos [20] = new Vector2 (462, 173);
						pos [21] = new Vector2 (607, 173);
						pos [22] = new Vector2 (794, 254);
						pos [23] = new Vector2 (932, 264);
						pos [24] = new Vector2 (794, 308);
						pos [25] = new Vector2 (1196, 311);
						pos [26] = new Vector2 (932, 318);
						pos [27] = new Vector2 (794, 362);
						pos [28] = new Vector2 (1196, 365);
						pos [29] = new Vector2 (932, 372);
				} else if (consettype == 3) {
						pos [0] = new Vector2 (0, 0);
						pos [1] = new Vector2 (752, 5);
						pos [2] = new Vector2 (897, 5);
						pos [3] = new Vector2 (1042, 5);
						pos [4] = new Vector2 (757, 398);
						pos [5] = new Vector2 (902, 398);
						pos [6] = new Vector2 (757, 455);
						pos [7] = new Vector2 (902, 455);
						pos [8] = new Vector2 (755, 276);
						pos [9] = new Vector2 (825, 276);
						pos [10] = new Vector2 (895, 276);
						pos [11] = new Vector2 (965, 276);
						pos [12] = new Vector2 (755, 328);
						pos [13] = new Vector2 (825, 328);
						pos [14] = new Vector2 (895, 328);
						pos [15] = new Vector2 (965, 328);
						pos [16] = new Vector2 (757, 178);
						pos [17] = new Vector2 (902, 178);
						pos [18] = new Vector2 (757, 234);
						pos [19] = new Vector2 (902, 234);
						pos [20] = new Vector2 (757, 125);
						pos [21] = new Vector2 (902, 125);
						pos [22] = new Vector2 (723, 525);
						pos [23] = new Vector2 (752, 525);
						pos [24] = new Vector2 (723, 588);
						pos [25] = new Vector2 (997, 585);
						pos [26] = new Vector2 (752, 588);
						pos [27] = new Vector2 (723, 651);
						pos [28] = new Vector2 (997, 648);
						pos [29] = new Vector2 (752, 651);
				}
				
				// Lines in posconfig replace single slots of the preset.
				ReadConfpos ();
				
				// In full-page mode the slider tracks follow the click map, overriding both the
				// preset and posconfig.
				if (FreeSW) {
						pos [23] = ClickableMapScript.instanse.Getsliderpos (1);
						pos [26] = ClickableMapScript.instanse.Getsliderpos (2);
						pos [29] = ClickableMapScript.instanse.Getsliderpos (3);
				}
				
				
				// Shifts every slot by the letterbox offset; e.g. winaspx 213.3 moves a button at
				// x 752 to 965.3.
				for (int i = 0; i < 30; i++) {
						pos [i].x = pos [i].x + winaspx;
						pos [i].y = pos [i].y + winaspy;
				}
		}

		/// <summary>
		/// Loads the selected image for the chosen option of each pair, leaving the other at the
		/// unselected image Start loaded. It uses the fixed _01 and _11 image names, not the config
		/// names. A WordSpeed or AutoSpeed outside 1 to 3 selects the fourth button, so a saved 4
		/// highlights slot 11 or 15.
		/// </summary>
		void RoadConfigData ()
		{
				if (NonReadSkip) {
						t2d [4] = LoadTexture2D ("configimage", "btn_read_01");
				} else
						t2d [5] = LoadTexture2D ("configimage", "btn_read_11");

				if (MessegeColor) {
						t2d [6] = LoadTexture2D ("configimage", "btn_fc_01");
				} else
						t2d [7] = LoadTexture2D ("configimage", "btn_fc_11");

				if (WordSpeed == 1) {
					t2d [8] = LoadTexture2D ("configimage", "btn_spd_01");
				} else if (WordSpeed == 2) {
					t2d [9] = LoadTexture2D ("configimage", "btn_spd_11");
				} else if (WordSpeed == 3) {
					t2d [10] = LoadTexture2D ("configimage", "btn_spd_21");
				} else {
					t2d [11] = LoadTexture2D ("configimage", "btn_spd_31");
				}

				if (AutoSpeed == 1) {
						t2d [12] = LoadTexture2D ("configimage", "btn_spd_01");
				} else if (AutoSpeed == 2) {
						t2d [13] = LoadTexture2D ("configimage", "btn_spd_11");
				} else if (AutoSpeed == 3) {
						t2d [14] = LoadTexture2D ("configimage", "btn_spd_21");
				} else {
						t2d [15] = LoadTexture2D ("configimage", "btn_spd_31");
				}

				if (VoiceBGMDown) {
						t2d [16] = LoadTexture2D ("configimage", "btn_vb_01");
				} else {
						t2d [17] = LoadTexture2D ("configimage", "btn_vb_11");
				}

				if (VoiceOffChangePage) {
						t2d [18] = LoadTexture2D ("configimage", "btn_cv_01");
				} else {
						t2d [19] = LoadTexture2D ("configimage", "btn_cv_11");
				}

				if (ScreenWindow) {
						t2d [20] = LoadTexture2D ("configimage", "btn_disp_01");
				} else{
						t2d [21] = LoadTexture2D ("configimage", "btn_disp_11");
			}
		}

		/// <summary>
		/// Per-frame driver: advances the start-up phases, handles click-map input in phase 3, runs
		/// the exit in phase 10, pushes volumes while the left button is held, handles Escape and
		/// right click, steps the display switch and keeps a window at project size.
		/// </summary>
		void Update ()
		{
				// Phase 1 ends on the first frame because Start seeds countnum at 1; on leaving it
				// the loaded volumes go to the four sound scripts once, the loop SE sharing the SE
				// volume.
				if (typenum == 1) {
						if (countnum < 1)
								countnum += Time.deltaTime;
						else {
								countnum = 0;
								typenum = 2;
								CreateSoundScript.instanse.ChackBGMVol (BGMvol);
								CreateSeScript.instanse.ChackSEVol (SEvol);
								CreateLoopSeScript.instanse.ChackSEVol (SEvol);
								CreateVoiceScript.instanse.ChackVoiceVol (CVvol);
						}
				}
				// Phase 2 counts one second from 0 before input is enabled, about 60 frames at 60
				// fps.
				if (typenum == 2) {
						if (countnum < 1)
							countnum += Time.deltaTime;
						else {
							countnum = 0;
							typenum = 3;
						}
				}
				if (typenum == 3) {
						// Click-map input for full-page mode: map numbers run one above the t2d
						// slot of the same control, so 5 sets what slot 4 sets and 21 what slot 20
						// sets.
						if (Input.GetMouseButtonDown (0)) {
								int clicchack = ClickableMapScript.instanse.RetMapnum ();
								Debug.Log ("Click this" + typenum + " num=" + clicchack);
								// Map 1 leaves through route 2; map 2 goes to GameMain via route 3
								// when called from GameMain, through route 2 when called from
								// GameTitle, and does nothing for any other caller.
								if (clicchack == 1) {
									asn = 2;
									typenum = 10;
									CreateSeScript.instanse.LoadSE ("sys_yes");
								} else if (clicchack == 2) {
										if (GameFrom == "GameMain") {
											asn = 3;
											typenum = 10;
												CreateSeScript.instanse.LoadSE ("sys_yes");
										} else if (GameFrom == "GameTitle") {
											asn = 2;
											typenum = 10;
												CreateSeScript.instanse.LoadSE ("sys_yes");
										}
								} else if (clicchack == 5) {
										NonReadSkip = true;
								} else if (clicchack == 6) {
										NonReadSkip = false;
								} else if (clicchack == 7) {
										MessegeColor = true;
								} else if (clicchack == 8) {
										MessegeColor = false;
								} else if (clicchack == 9) {
										WordSpeed = 1;
								} else if (clicchack == 10) {
										WordSpeed = 2;
								} else if (clicchack == 11) {
										WordSpeed = 3;
								} else if (clicchack == 12) {
										WordSpeed = 4;
								} else if (clicchack == 13) {
										AutoSpeed = 1;
								} else if (clicchack == 14) {
										AutoSpeed = 2;
								} else if (clicchack == 15) {
										AutoSpeed = 3;
								} else if (clicchack == 16) {
										AutoSpeed = 4;
								} else if (clicchack == 17) {
										VoiceBGMDown = true;
								} else if (clicchack == 18) {
										VoiceBGMDown = false;
								} else if (clicchack == 19) {
										VoiceOffChangePage = true;
								} else if (clicchack == 20) {
										VoiceOffChangePage = false;
								} else if (clicchack == 21) {
										// Windowed request, acted on only while in fullscreen:
										// oldFscreen gets the target mode, cfwcnt 1 starts the
										// switch in ChackFullScreen, and feedcnt 0.8 holds it back
										// while the 1.5 s fade runs.
										if (ScreenWindow == false) {
												ButtonChack = 7;
												ResetButton ();
											t2d [20] = LoadTexture2D ("configimage", config_btn_disp_1_on);
												ScreenWindow = true;
												oldFscreen = false;
												cfwcnt = 1;
												// The fade callback raises the black cover when the
												// fade ends; ChackFullScreen also raises it once
												// feedcnt runs out.
												FadeInOutScript.StartAlphaFade (Color.black, false, 1.5f, 0.0f, () => {
														blsw = true;
												});
												feedcnt = 0.8f;
										}
								} else if (clicchack == 22) {
										// Fullscreen request, the mirror of the windowed case:
										// only acted on while windowed.
										if (ScreenWindow == true) {
												ButtonChack = 7;
												ResetButton ();
											t2d [21] = LoadTexture2D ("configimage", config_btn_disp_2_on);
												ScreenWindow = false;
												oldFscreen = true;
												cfwcnt = 1;
												FadeInOutScript.StartAlphaFade (Color.black, false, 1.5f, 0.0f, () => {
														blsw = true;
												});
												feedcnt = 0.8f;
										}
								} else if (clicchack == 23) {
										// Map mutes set the live volume to 0 without touching
										// BGMsw, SEsw or CVsw.
										BGMvol = 0.0f;
								} else if (clicchack == 25) {
										SEvol = 0.0f;
								} else if (clicchack == 26) {
										CreateSeScript.instanse.LoadSE ("sys_yes");
								} else if (clicchack == 28) {
										CVvol = 0.0f;
								} else if (clicchack == 29) {
										// Pushes the voice volume first so the test clip plays at
										// the current slider level.
										CreateVoiceScript.instanse.ChackVoiceVol (CVvol);
										samvoplay ();
								}
				
								// Any option click from 5 to 22 re-sends the whole option state,
								// so the click map can show the new selection.
								if (clicchack >= 5 && clicchack < 23) {
										for (int i = 0; i < 10; i++)
												conflg [i] = 0;
					
										if (NonReadSkip) {
												conflg [0] = 1;
										}
					
										if (MessegeColor) {
												conflg [1] = 1;
										}
					
										conflg [2] = WordSpeed;
										conflg [3] = AutoSpeed;
					
										if (VoiceBGMDown) {
												conflg [4] = 1;
										}
					
										if (VoiceOffChangePage) {
												conflg [5] = 1;
										}
					
										if (ScreenWindow) {
												conflg [6] = 1;
										}

										ClickableMapScript.instanse.GetConflg (conflg);
								}
						}
				}
				// Exit phase: AcrossScene runs once, then acrosstimer counts down and the scene in
				// lebelname is requested once the timer is below 0 and a name is set.
				if (typenum == 10) {
						if (ass == 0) {
								AcrossScene ();
								ass = 1;
						} else {
								acrosstimer -= Time.deltaTime;
								if (acrosstimer < 0 && lebelname != string.Empty) {
										Application.LoadLevel (lebelname);
										acrosstimer = 1.0f;
								}
						}
				}
				// Phase 11 restores the images of the group in ButtonChack for one frame and then
				// returns to input.
				if (typenum == 11) {
						ResetButton ();
						typenum = 3;
				}

				// While the left button is held, each frame pushes the four volumes, so dragging a
				// slider is heard at once.
				if (Input.GetMouseButton (0)) {
						CreateSoundScript.instanse.ChackBGMVol(BGMvol);
						CreateSeScript.instanse.ChackSEVol(SEvol);
						CreateLoopSeScript.instanse.ChackSEVol(SEvol);
						CreateVoiceScript.instanse.ChackVoiceVol(CVvol);
				}
				
				// Escape or right-button release leaves straight away: options are saved, a 0.4 s
				// fade starts and ass = 1 skips AcrossScene, so phase 10 only waits for
				// acrosstimer.
				if (Input.GetKeyDown (KeyCode.Escape) ||
						Input.GetMouseButtonUp (1)) {
						SaveSystem ();
						if (GameFrom == "GameMain") {
								FadeInOutScript.StartAlphaFade (Color.black, false, 0.4f, 0.0f, () => {
										blsw = true;
								});
								lebelname = "GameMain";
								typenum = 10;
								ass = 1;
						} else {
								FadeInOutScript.StartAlphaFade (Color.black, false, 0.4f, 0.0f, () => {
										blsw = true;
								});
								lebelname = "GameTitle";
								typenum = 10;
								ass = 1;
						}
				}

				// Steps the display switch each frame, whatever the phase.
				ChackFullScreen ();

				// In a window, a size other than the project resolution is put back; e.g. a window
				// dragged to 1000x600 returns to 1280x720 with the default project size.
				if (!Screen.fullScreen) {
						if (Screen.width != prj_sizex || Screen.height != prj_sizey) {
								Screen.SetResolution (prj_sizex, prj_sizey, false);
						}
				}
		}

		void ChackFullScWin ()
		{
				if (feedcnt != 0) {
						feedcnt -= Time.deltaTime;
						if (feedcnt < 0)
								feedcnt = 0;
				}

				if (cfwcnt == 5) {
						oldFscreen = Screen.fullScreen;
						cfwcnt = 0;
				} else if (cfwcnt == 4) {
						cfwcnt = 0;
						blsw = false;
				} else if (cfwcnt == 3) {
						if (oldFscreen) {
								if (prj_size == 1) {
										//横が大きい
										if (Screen.currentResolution.height * 16 <= Screen.currentResolution.width * 9) {
												float y0 = prj_sizey * Screen.currentResolution.width;
												float x0 = y0 / Screen.currentResolution.height;
												Screen.SetResolution ((int)x0, prj_sizey, true);
												winaspx = (x0 - prj_sizex) / 2;
										} else {//縦が大きい
												float x0 = prj_sizex * Screen.currentResolution.height;
												float y0 = x0 / Screen.currentResolution.width;
												Screen.SetResolution (prj_sizex, (int)y0, true);
												winaspy = (y0 - prj_sizey) / 2;
										}
								} else if (prj_size == 2) {
										winaspx = 0;
										winaspy = 0;
										Screen.SetResolution (prj_sizex, prj_sizey, true);
								}
								SetPos ();
						} else {
								Screen.SetResolution (prj_sizex, prj_sizey, false);
								winaspx = 0;
								winaspy = 0;
								SetPos ();
						}
						cfwcnt = 4;
				} else if (cfwcnt == 2) {
						Screen.SetResolution (prj_sizex, prj_sizey, false);
						cfwcnt = 3;
				} else if (cfwcnt == 1) {
						blsw = true;
						cfwcnt = 2;
				} else if (oldFscreen != Screen.fullScreen && cfwcnt == 0) {
						oldFscreen = Screen.fullScreen;
						//ユニティエディター時に失敗するので、移動不可！
						cfwcnt = 1;
			
						if (oldFscreen) {
								Screen.SetResolution (prj_sizex, prj_sizey, false);
						} else {
								if (prj_size == 1) {
										//横が大きい
										if (Screen.currentResolution.height * 16 <= Screen.currentResolution.width * 9) {
												float y0 = prj_sizey * Screen.currentResolution.width;
												float x0 = y0 / Screen.currentResolution.height;
												Screen.SetResolution ((int)x0, prj_sizey, true);
												winaspx = (x0 - prj_sizex) / 2;
										} else {//縦が大きい
												float x0 = prj_sizex * Screen.currentResolution.height;
												float y0 = x0 / Screen.currentResolution.width;
												Screen.SetResolution (prj_sizex, (int)y0, true);
												winaspy = (y0 - prj_sizey) / 2;
										}
								} else if (prj_size == 2) {
										winaspx = 0;
										winaspy = 0;
										Screen.SetResolution (prj_sizex, prj_sizey, true);
								}
						}
				}
		}

		/// <summary>
		/// Runs the display switch as a per-frame sequence keyed on cfwcnt, checked from the last
		/// step down. After a button click (cfwcnt 1, feedcnt 0.8) it waits for feedcnt to reach 0,
		/// blacks out the screen, lets one frame pass, applies the resolution for the mode in
		/// oldFscreen and rebuilds positions, then lifts the cover with a fade. While idle it also
		/// watches for a mode change made elsewhere, such as a system shortcut, and adopts it at
		/// once.
		/// </summary>
		void ChackFullScreen ()
		{
				// feedcnt is clamped at 0 so the equality checks below can match.
				if (feedcnt != 0) {
						feedcnt -= Time.deltaTime;
						if (feedcnt < 0)
								feedcnt = 0;
				}

				// Last step: uncovers the screen and calls StartAlphaFade with true, as Start does
				// on entry; oldFscreen is re-read so the new mode is not seen as an outside change
				// next frame.
				if (cfwcnt == 4) {
						cfwcnt = 0;
						blsw = false;
						FadeInOutScript.StartAlphaFade (Color.black, true, 1.0f, 0.1f);
						oldFscreen = Screen.fullScreen;
				} else if (cfwcnt == 3) {
						// oldFscreen already holds the target mode here. For fullscreen the
						// resolution is widened or heightened to the display aspect at project
						// size; e.g. 1280x720 on 1920x1080 gives exactly 1280x720 and winaspx 0,
						// while on 2560x1080 it gives 1706x720 and winaspx 213.3.
						if (oldFscreen) {
								if (prj_size == 1) {
										//横が大きい
										if (Screen.currentResolution.height * 16 <= Screen.currentResolution.width * 9) {
												float y0 = prj_sizey * Screen.currentResolution.width;
												float x0 = y0 / Screen.currentResolution.height;

												Screen.SetResolution ((int)x0, prj_sizey, true);
												winaspx = (x0 - prj_sizex) / 2;
										} else {//縦が大きい
												float x0 = prj_sizex * Screen.currentResolution.height;
												float y0 = x0 / Screen.currentResolution.width;

												Screen.SetResolution (prj_sizex, (int)y0, true);
												winaspy = (y0 - prj_sizey) / 2;
										}
								} else if (prj_size == 2) {
					// The 4:3 mode applies the same formulas against the 4:3 threshold.
					if (Screen.currentResolution.height * 4 <= Screen.currentResolution.width * 3) {
												float y0 = prj_sizey * Screen.currentResolution.width;
												float x0 = y0 / Screen.currentResolution.height;
												Screen.SetResolution ((int)x0, prj_sizey, true);
												winaspx = (x0 - prj_sizex) / 2;
										} else {//縦が大きい
												float x0 = prj_sizex * Screen.currentResolution.height;
												float y0 = x0 / Screen.currentResolution.width;
												Screen.SetResolution (prj_sizex, (int)y0, true);
												winaspy = (y0 - prj_sizey) / 2;
										}
								}
								SetPos ();
						} else {
								// Windowed target: project size with offsets cleared, then
								// positions rebuilt.
								Screen.SetResolution (prj_sizex, prj_sizey, false);
								winaspx = 0;
								winaspy = 0;
								SetPos ();
						}
						// Step 4 runs on the next frame.
						cfwcnt = 4;
				} else if (cfwcnt == 2) {
						// One-frame gap, so the black cover raised in step 1 is drawn before the
						// resolution changes.
						cfwcnt = 3;
				} else if (cfwcnt == 1 && feedcnt == 0) {
						blsw = true;
						cfwcnt = 2;
				} else if (oldFscreen != Screen.fullScreen && feedcnt == 0) {
						oldFscreen = Screen.fullScreen;
						if (Screen.fullScreen) {
								ButtonChack = 7;
								ResetButton ();
								// After ResetButton clears the pair, only the fullscreen button
								// gets its selected image.
								t2d [21] = LoadTexture2D ("configimage", "btn_disp_11");
								ScreenWindow = false;
								if (prj_size == 1) {
										//横が大きい
										if (Screen.currentResolution.height * 16 <= Screen.currentResolution.width * 9) {
												float y0 = prj_sizey * Screen.currentResolution.width;
												float x0 = y0 / Screen.currentResolution.height;
												Screen.SetResolution (prj_sizex, prj_sizey, false);
												Screen.SetResolution ((int)x0, prj_sizey, true);
												winaspx = (x0 - prj_sizex) / 2;
										} else {//縦が大きい
												float x0 = prj_sizex * Screen.currentResolution.height;
												float y0 = x0 / Screen.currentResolution.width;
												Screen.SetResolution (prj_sizex, prj_sizey, false);
												Screen.SetResolution (prj_sizex, (int)y0, true);
												winaspy = (y0 - prj_sizey) / 2;
										}
								} else if (prj_size == 2) {
					if (Screen.currentResolution.height * 4 <= Screen.currentResolution.width * 3) {
												float y0 = prj_sizey * Screen.currentResolution.width;
												float x0 = y0 / Screen.currentResolution.height;
												Screen.SetResolution (prj_sizex, prj_sizey, false);
												Screen.SetResolution ((int)x0, prj_sizey, true);
												winaspx = (x0 - prj_sizex) / 2;
										} else {//縦が大きい
												float x0 = prj_sizex * Screen.currentResolution.height;
												float y0 = x0 / Screen.currentResolution.width;
												Screen.SetResolution (prj_sizex, prj_sizey, false);
												Screen.SetResolution (prj_sizex, (int)y0, true);
												winaspy = (y0 - prj_sizey) / 2;
										}
								}
								SetPos ();
						} else {
								ButtonChack = 7;
								ResetButton ();
								t2d [20] = LoadTexture2D ("configimage", "btn_disp_01");
								ScreenWindow = true;
								// Outside change to a window: project size, offsets cleared and
								// positions rebuilt.
								Screen.SetResolution (prj_sizex, prj_sizey, false);
								winaspx = 0;
								winaspy = 0;
								SetPos ();
						}
				}
		}

		/// <summary>
		/// Puts one button group back to its unselected images before the caller loads the selected
		/// one, chosen by ButtonChack: 1 NonReadSkip, 2 MessegeColor, 3 WordSpeed, 4 AutoSpeed, 5
		/// VoiceBGMDown, 6 VoiceOffChangePage, 7 ScreenWindow; 8, 9 or 29, and 10 or 30 reload the
		/// BGM, SE and voice mute, test and slider images.
		/// </summary>
		void ResetButton ()
		{
				// The click sound is left out for codes 8, 9, 10 and 30, the three mute buttons
				// and the voice test button.
				if (ButtonChack != 8 && ButtonChack != 9 &&
						ButtonChack != 10 && ButtonChack != 30)
						CreateSeScript.instanse.LoadSE ("sys_yes");

				// MemoryResetCount reaches 6 on the sixth call, which passes the > 5 test, resets
				// it to 0 and unloads unused assets, so images no longer referenced from t2d can
				// be freed.
				MemoryResetCount++;
				if (MemoryResetCount > 5) {
						MemoryResetCount = 0;
						Resources.UnloadUnusedAssets ();
				}

				if (ButtonChack == 1) {
						t2d [4] = LoadTexture2D ("configimage", "btn_read_00");
						t2d [5] = LoadTexture2D ("configimage", "btn_read_10");
				} else if (ButtonChack == 2) {
						t2d [6] = LoadTexture2D ("configimage", "btn_fc_00");
						t2d [7] = LoadTexture2D ("configimage", "btn_fc_10");
				} else if (ButtonChack == 3) {
						t2d [8] = LoadTexture2D ("configimage", "btn_spd_00");
						t2d [9] = LoadTexture2D ("configimage", "btn_spd_10");
						t2d [10] = LoadTexture2D ("configimage", "btn_spd_20");
						t2d [11] = LoadTexture2D ("configimage", "btn_spd_30");
				} else if (ButtonChack == 4) {
						t2d [12] = LoadTexture2D ("configimage", "btn_spd_00");
						t2d [13] = LoadTexture2D ("configimage", "btn_spd_10");
						t2d [14] = LoadTexture2D ("configimage", "btn_spd_20");
						t2d [15] = LoadTexture2D ("configimage", "btn_spd_30");
				} else if (ButtonChack == 5) {
						t2d [16] = LoadTexture2D ("configimage", "btn_vb_00");
						t2d [17] = LoadTexture2D ("configimage", "btn_vb_10");
				} else if (ButtonChack == 6) {
						t2d [18] = LoadTexture2D ("configimage", "btn_cv_00");
						t2d [19] = LoadTexture2D ("configimage", "btn_cv_10");
				} else if (ButtonChack == 7) {
						t2d [20] = LoadTexture2D ("configimage", "btn_disp_00");
						t2d [21] = LoadTexture2D ("configimage", "btn_disp_10");
				} else if (ButtonChack == 8) {
						t2d [22] = LoadTexture2D ("configimage", "btn_mute_01");
						t2d [23] = LoadTexture2D ("configimage", "btn_slider_00");
				} else if (ButtonChack == 9) {
						t2d [24] = LoadTexture2D ("configimage", "btn_mute_03");
						t2d [25] = LoadTexture2D ("configimage", "btn_test_00");
						t2d [26] = LoadTexture2D ("configimage", "btn_slider_00");
				} else if (ButtonChack == 29) {
						t2d [24] = LoadTexture2D ("configimage", "btn_mute_02");
						t2d [25] = LoadTexture2D ("configimage", "btn_test_01");
						t2d [26] = LoadTexture2D ("configimage", "btn_slider_00");
				} else if (ButtonChack == 10) {
						t2d [27] = LoadTexture2D ("configimage", "btn_mute_05");
						t2d [28] = LoadTexture2D ("configimage", "btn_test_00");
						t2d [29] = LoadTexture2D ("configimage", "btn_slider_00");
				} else if (ButtonChack == 30) {
						t2d [27] = LoadTexture2D ("configimage", "btn_mute_04");
						t2d [28] = LoadTexture2D ("configimage", "btn_test_01");
						t2d [29] = LoadTexture2D ("configimage", "btn_slider_00");
				}
		}

		/// <summary>
		/// Saves the options, then starts the exit chosen by asn. Routes 3 and 5, and route 2 when
		/// not called from GameMain, fade out over 0.4 s and name the scene for Update to load;
		/// route 1, and route 2 from GameMain, hand over to InformationScript without setting
		/// lebelname, so Update requests no scene itself.
		/// </summary>
		void AcrossScene ()
		{
				SaveSystem ();
				if (asn == 1) {
						InformationScript.instanse.LogBackScene ();
				} else if (asn == 2) {
						if (GameFrom == "GameMain") {
								InformationScript.instanse.LogBaclTitle ("config");
						} else {
								FadeInOutScript.StartAlphaFade (Color.black, false, 0.4f, 0.0f, () => {
										blsw = true;
								});
								lebelname = "GameTitle";
								Resources.UnloadUnusedAssets ();
						}
				} else if (asn == 3) {
						FadeInOutScript.StartAlphaFade (Color.black, false, 0.4f, 0.0f, () => {
								blsw = true;
						});
					lebelname = "GameMain";
						Resources.UnloadUnusedAssets ();
				} else if (asn == 5) {
				FadeInOutScript.StartAlphaFade (Color.black, false, 0.4f, 0.0f, () => {
						blsw = true;
				});
						lebelname = "GameTitle";
						Resources.UnloadUnusedAssets ();
				}
		}

    //=============================================================================



    void OnGUI()
    {
        // Draws the screen in each GUI pass: in button mode the background and, in phase 3,
        // clickable buttons whose tooltip text is their slot number, and in other phases the same
        // images without interaction. The sliders and mute and test buttons run in phase 3 in both
        // modes. The black cover goes on top, and HoverChack runs last because GUI.tooltip is
        // known only after the controls are drawn. A depth of 3 puts this GUI behind scripts with
        // a lower depth.
        GUI.depth = 3;
        if (!FreeSW)
        {
            // The background is placed by the letterbox offset directly, not through pos[0], at
            // its own pixel size.
            GUI.DrawTexture(new Rect(winaspx, winaspy,t2d[0].width,t2d[0].height), t2d[0]);
            if(typenum==3)
            {
                if (TypeScene == true)
                {
					// A button acts only when GUI.Button reports a click and the left button was
					// released in this frame. Slot 1 then exits by route 1 and shows its _on image
					// from the config names.
					if (GUI.Button(new Rect(pos[1].x, pos[1].y, t2d[1].width, t2d[1].height), new GUIContent(t2d[1], "1"), Buttonstyle))
                    {
                        
                            if (Input.GetMouseButtonUp(0))
                            {
								asn = 1;
								typenum = 10;
                                t2d[1] = LoadTexture2D("configimage", config_btn_scene_on);
                                CreateSeScript.instanse.LoadSE("sys_yes");
                            }
                        
                    }
				}

				if (GUI.Button(new Rect(pos[2].x, pos[2].y, t2d[2].width, t2d[2].height), new GUIContent(t2d[2], "2"), Buttonstyle))
                {
                    
                        if (Input.GetMouseButtonUp(0))
                        {
							asn = 2;
							typenum = 10;
                            t2d[2] = LoadTexture2D("configimage", config_btn_start_on);
                            CreateSeScript.instanse.LoadSE("sys_yes");
                        }
                    
                }
                if (GameFrom == "GameMain")
                {
					if (GUI.Button(new Rect(pos[3].x, pos[3].y, t2d[3].width, t2d[3].height), new GUIContent(t2d[3], "3"), Buttonstyle))
                    {
                       
                            if (Input.GetMouseButtonUp(0))
                            {
								asn = 3;
								typenum = 10;
                                t2d[3] = LoadTexture2D("configimage", config_btn_return_on);
                                CreateSeScript.instanse.LoadSE("sys_yes");
                            }
                    }
                }

				// Option buttons share one pattern: ButtonChack names the group, ResetButton puts
				// both images of the group back to unselected, then the clicked one gets its
				// selected image and the option field is set. E.g. clicking slot 5 resets 4 and 5,
				// loads btn_read_11 into 5 and clears NonReadSkip.
				if (GUI.Button(new Rect(pos[4].x, pos[4].y, t2d[4].width, t2d[4].height), new GUIContent(t2d[4], "4"), Buttonstyle))
                {
                    
                        if (Input.GetMouseButtonUp(0))
                        {
                            ButtonChack = 1;
                            ResetButton();
                            t2d[4] = LoadTexture2D("configimage", "btn_read_01");
                            NonReadSkip = true;
                        }
                    
                }
				if (GUI.Button(new Rect(pos[5].x, pos[5].y, t2d[5].width, t2d[5].height), new GUIContent(t2d[5], "5"), Buttonstyle))
                {
                    
                        if (Input.GetMouseButtonUp(0))
                        {
                            ButtonChack = 1;
                            ResetButton();
                            t2d[5] = LoadTexture2D("configimage", "btn_read_11");
                            NonReadSkip = false;
                        }
                    
                }
				if (GUI.Button(new Rect(pos[6].x, pos[6].y, t2d[6].width, t2d[6].height), new GUIContent(t2d[6], "6"), Buttonstyle))
                {
                    
                        if (Input.GetMouseButtonUp(0))
                        {
                            ButtonChack = 2;
                            ResetButton();
                            t2d[6] = LoadTexture2D("configimage", "btn_fc_01");
                            MessegeColor = true;
                        }
                    
                }
				if (GUI.Button(new Rect(pos[7].x, pos[7].y, t2d[7].width, t2d[7].height), new GUIContent(t2d[7], "7"), Buttonstyle))
                {
                    
                        if (Input.GetMouseButtonUp(0))
                        {
                            ButtonChack = 2;
                            ResetButton();
                            t2d[7] = LoadTexture2D("configimage", "btn_fc_11");
                            MessegeColor = false;
                        }
                    
                }
				if (GUI.Button(new Rect(pos[8].x, pos[8].y, t2d[8].width, t2d[8].height), new GUIContent(t2d[8], "8"), Buttonstyle))
                {
                    
                        if (Input.GetMouseButtonUp(0))
                        {
                            ButtonChack = 3;
                            ResetButton();
                            t2d[8] = LoadTexture2D("configimage", "btn_spd_01");
                            WordSpeed = 1;
                        }
                    
                }
				if (GUI.Button(new Rect(pos[9].x, pos[9].y, t2d[9].width, t2d[9].height), new GUIContent(t2d[9], "9"), Buttonstyle))
                {
                    
                        if (Input.GetMouseButtonUp(0))
                        {
                            ButtonChack = 3;
                            ResetButton();
                            t2d[9] = LoadTexture2D("configimage", "btn_spd_11");
                            WordSpeed = 2;
                        }
                    
                }
				if (GUI.Button(new Rect(pos[10].x, pos[10].y, t2d[10].width, t2d[10].height), new GUIContent(t2d[10], "10"), Buttonstyle))
                {
                    
                        if (Input.GetMouseButtonUp(0))
                        {
                            ButtonChack = 3;
                            ResetButton();
                            t2d[10] = LoadTexture2D("configimage", "btn_spd_21");
                            WordSpeed = 3;
                        }
                    
                }
				if (GUI.Button(new Rect(pos[11].x, pos[11].y, t2d[11].width, t2d[11].height), new GUIContent(t2d[11], "11"), Buttonstyle))
                {
                    
                        if (Input.GetMouseButtonUp(0))
                        {
                            ButtonChack = 3;
                            ResetButton();
                            t2d[11] = LoadTexture2D("configimage", "btn_spd_31");
                            WordSpeed = 4;
                        }
                    
                }
				if (GUI.Button(new Rect(pos[12].x, pos[12].y, t2d[12].width, t2d[12].height), new GUIContent(t2d[12], "12"), Buttonstyle))
                {
                    
                        if (Input.GetMouseButtonUp(0))
                        {
                            ButtonChack = 4;
                            ResetButton();
                            t2d[12] = LoadTexture2D("configimage", "btn_spd_01");
                            AutoSpeed = 1;
                        }
                    
                }
				if (GUI.Button(new Rect(pos[13].x, pos[13].y, t2d[13].width, t2d[13].height), new GUIContent(t2d[13], "13"), Buttonstyle))
                {
                    
                        if (Input.GetMouseButtonUp(0))
                        {
                            ButtonChack = 4;
                            ResetButton();
                            t2d[13] = LoadTexture2D("configimage", "btn_spd_11");
                            AutoSpeed = 2;
                        }
                    
                }
				if (GUI.Button(new Rect(pos[14].x, pos[14].y, t2d[14].width, t2d[14].height), new GUIContent(t2d[14], "14"), Buttonstyle))
                {
                    
                        if (Input.GetMouseButtonUp(0))
                        {
                            ButtonChack = 4;
                            ResetButton();
                            t2d[14] = LoadTexture2D("configimage", "btn_spd_21");
                            AutoSpeed = 3;
                        }
                    
                }
				if (GUI.Button(new Rect(pos[15].x, pos[15].y, t2d[15].width, t2d[15].height), new GUIContent(t2d[15], "15"), Buttonstyle))
                {
                    
                        if (Input.GetMouseButtonUp(0))
                        {
                            ButtonChack = 4;
                            ResetButton();
                            t2d[15] = LoadTexture2D("configimage", "btn_spd_31");
                            AutoSpeed = 4;
                        }
                    
                }
				if (GUI.Button(new Rect(pos[16].x, pos[16].y, t2d[16].width, t2d[16].height), new GUIContent(t2d[16], "16"), Buttonstyle))
                {
                    
                        if (Input.GetMouseButtonUp(0))
                        {
                            ButtonChack = 5;
                            ResetButton();
                            t2d[16] = LoadTexture2D("configimage", "btn_vb_01");
                            VoiceBGMDown = true;
                        }
                    
                }
				if (GUI.Button(new Rect(pos[17].x, pos[17].y, t2d[17].width, t2d[17].height), new GUIContent(t2d[17], "17"), Buttonstyle))
                {
                    
                        if (Input.GetMouseButtonUp(0))
                        {
                            ButtonChack = 5;
                            ResetButton();
                            t2d[17] = LoadTexture2D("configimage", "btn_vb_11");
                            VoiceBGMDown = false;
                        }
                    
                }
				if (GUI.Button(new Rect(pos[18].x, pos[18].y, t2d[18].width, t2d[18].height), new GUIContent(t2d[18], "18"), Buttonstyle))
                {
                    
                        if (Input.GetMouseButtonUp(0))
                        {
                            ButtonChack = 6;
                            ResetButton();
                            t2d[18] = LoadTexture2D("configimage", "btn_cv_01");
                            VoiceOffChangePage = true;
                        }
                    
                }
				if (GUI.Button(new Rect(pos[19].x, pos[19].y, t2d[19].width, t2d[19].height), new GUIContent(t2d[19], "19"), Buttonstyle))
                {
                    
                        if (Input.GetMouseButtonUp(0))
                        {
                            ButtonChack = 6;
                            ResetButton();
                            t2d[19] = LoadTexture2D("configimage", "btn_cv_11");
                            VoiceOffChangePage = false;
                        }
                    
                }
				// Display buttons start the ChackFullScreen switch only when the mode differs;
				// clicking the current mode just plays the sound. oldFscreen is flipped so step 3
				// applies the new mode.
				if (GUI.Button(new Rect(pos[20].x, pos[20].y, t2d[20].width, t2d[20].height), new GUIContent(t2d[20], "20"), Buttonstyle))
                {
                    
                        if (Input.GetMouseButtonUp(0))
                        {
                            if (ScreenWindow == false)
                            {
                                ButtonChack = 7;
                                ResetButton();
                                t2d[20] = LoadTexture2D("configimage", config_btn_disp_1_on);
                                ScreenWindow = true;
                                oldFscreen = !oldFscreen;
                                cfwcnt = 1;
								FadeInOutScript.StartAlphaFade (Color.black, false, 1.5f, 0.0f, () => {
										blsw = true;
								});
                                feedcnt = 0.8f;
                            }
                            else
                            {
                                CreateSeScript.instanse.LoadSE ("sys_yes");
                            }
                        }
                    
                }
				if (GUI.Button(new Rect(pos[21].x, pos[21].y, t2d[21].width, t2d[21].height), new GUIContent(t2d[21], "21"), Buttonstyle))
                {
                    
                        if (Input.GetMouseButtonUp(0))
                        {
                            if (ScreenWindow == true)
                            {
                                ButtonChack = 7;
                                ResetButton();
                                t2d[21] = LoadTexture2D("configimage", config_btn_disp_2_on);
                                ScreenWindow = false;
                                oldFscreen = !oldFscreen;
                                cfwcnt = 1;
								FadeInOutScript.StartAlphaFade (Color.black, false, 1.5f, 0.0f, () => {
										blsw = true;
								});
                                feedcnt = 0.8f;
                            }
                            else
                            {
                                CreateSeScript.instanse.LoadSE("sys_yes");
                            }
                        }
                    
                }
            }

			// Outside phase 3 the same images are drawn as plain textures, so the screen looks the
			// same while input is off; the slider thumbs are drawn further down.
			if (typenum == 1 || typenum == 2 || typenum == 4 || typenum == 10 || typenum == 11) {
				if (TypeScene == true)
						GUI.DrawTexture (new Rect (pos [1].x, pos [1].y, t2d [1].width, t2d [1].height), t2d [1]);
				GUI.DrawTexture (new Rect (pos [2].x, pos [2].y, t2d [2].width, t2d [2].height), t2d [2]);
				if (GameFrom == "GameMain") {
						GUI.DrawTexture (new Rect (pos [3].x, pos [3].y, t2d [3].width, t2d [3].height), t2d [3]);
				}
				GUI.DrawTexture (new Rect (pos [4].x, pos [4].y, t2d [4].width, t2d [4].height), t2d [4]);
				GUI.DrawTexture (new Rect (pos [5].x, pos [5].y, t2d [5].width, t2d [5].height), t2d [5]);
				GUI.DrawTexture (new Rect (pos [6].x, pos [6].y, t2d [6].width, t2d [6].height), t2d [6]);
				GUI.DrawTexture (new Rect (pos [7].x, pos [7].y, t2d [7].width, t2d [7].height), t2d [7]);
				GUI.DrawTexture (new Rect (pos [8].x, pos [8].y, t2d [8].width, t2d [8].height), t2d [8]);
				GUI.DrawTexture (new Rect (pos [9].x, pos [9].y, t2d [9].width, t2d [9].height), t2d [9]);
				GUI.DrawTexture (new Rect (pos [10].x, pos [10].y, t2d [10].width, t2d [10].height), t2d [10]);
				GUI.DrawTexture (new Rect (pos [11].x, pos [11].y, t2d [11].width, t2d [11].height), t2d [11]);
				GUI.DrawTexture (new Rect (pos [12].x, pos [12].y, t2d [12].width, t2d [12].height), t2d [12]);
				GUI.DrawTexture (new Rect (pos [13].x, pos [13].y, t2d [13].width, t2d [13].height), t2d [13]);
				GUI.DrawTexture (new Rect (pos [14].x, pos [14].y, t2d [14].width, t2d [14].height), t2d [14]);
				GUI.DrawTexture (new Rect (pos [15].x, pos [15].y, t2d [15].width, t2d [15].height), t2d [15]);
				GUI.DrawTexture (new Rect (pos [16].x, pos [16].y, t2d [16].width, t2d [16].height), t2d [16]);
				GUI.DrawTexture (new Rect (pos [17].x, pos [17].y, t2d [17].width, t2d [17].height), t2d [17]);
				GUI.DrawTexture (new Rect (pos [18].x, pos [18].y, t2d [18].width, t2d [18].height), t2d [18]);
				GUI.DrawTexture (new Rect (pos [19].x, pos [19].y, t2d [19].width, t2d [19].height), t2d [19]);
				GUI.DrawTexture (new Rect (pos [20].x, pos [20].y, t2d [20].width, t2d [20].height), t2d [20]);
				GUI.DrawTexture (new Rect (pos [21].x, pos [21].y, t2d [21].width, t2d [21].height), t2d [21]);
				GUI.DrawTexture (new Rect (pos [22].x, pos [22].y, t2d [22].width, t2d [22].height), t2d [22]);
				GUI.DrawTexture (new Rect (pos [24].x, pos [24].y, t2d [24].width, t2d [24].height), t2d [24]);
				GUI.DrawTexture (new Rect (pos [25].x, pos [25].y, t2d [25].width, t2d [25].height), t2d [25]);
				GUI.DrawTexture (new Rect (pos [27].x, pos [27].y, t2d [27].width, t2d [27].height), t2d [27]);
				GUI.DrawTexture (new Rect (pos [28].x, pos [28].y, t2d [28].width, t2d [28].height), t2d [28]);
			}
        }

        //スライダー
        if (typenum == 3)
        {
			// Slider block, run in both modes. BGM mute toggle: when muted the restore level comes
			// back, otherwise the volume drops to 0; the flag flips, options are saved and the BGM
			// volume is pushed at once.
			if (GUI.Button (new Rect (pos [22].x, pos [22].y, t2d [22].width, t2d [22].height), new GUIContent (t2d [22], "22"), Buttonstyle)) {
                
                if (Input.GetMouseButtonUp(0))
                {
                    ButtonChack = 8;
                    ResetButton();
                    if (BGMsw)
                    {
                        BGMvol = BBGMvol;
                    }
                    else
                    {
                        BGMvol = 0.0f;
                    }
                    BGMsw = !BGMsw;
                    SaveSystem ();
                    CreateSoundScript.instanse.ChackBGMVol (BGMvol);
                }
            }
			// The slider is invisible through the empty styles and only returns the dragged value;
			// the Label below draws the thumb image.
			BGMvol = GUI.HorizontalSlider(new Rect(pos[23].x, pos[23].y, SliderPos.width, SliderPos.height), BGMvol, 0, 1, Buttonstyle, Buttonstyle);
			// Thumb x is the track start plus volume times width, minus half the thumb width, plus
			// the config offset: pos x 625, volume 0.5, width 227 and a 20-pixel thumb give 625 +
			// 113.5 - 10 = 728.5. The y term centres the thumb on the track height. The thumb
			// width is an int, so its halving truncates.
			GUI.Label(new Rect(pos[23].x + (BGMvol * SliderPos.width - t2d[23].width / 2) + SliderPos.x , pos[23].y + (SliderPos.height / 2 - t2d[23].height / 2) + SliderPos.y, t2d[23].width, t2d[23].height), new GUIContent(t2d[23], "23"), Buttonstyle);
			// SE mute works like BGM mute but pushes the SE volume before saving, and only to
			// CreateSeScript.
			if (GUI.Button(new Rect(pos[24].x, pos[24].y, t2d[24].width, t2d[24].height), new GUIContent(t2d[24], "24"), Buttonstyle))
            {
                
                if (Input.GetMouseButtonUp(0))
                {
                    ButtonChack = 9;
                    ResetButton();
                    if (SEsw)
                    {
                        SEvol = BSEvol;
                    }
                    else
                    {
                        SEvol = 0.0f;
                    }
                    SEsw = !SEsw;
                    Debug.Log("SEsw=" + SEsw);
                    CreateSeScript.instanse.ChackSEVol (SEvol);
                    SaveSystem ();
                }
            }
			// SE test plays the click sound at the current SE volume.
			if (GUI.Button(new Rect(pos[25].x, pos[25].y, t2d[25].width, t2d[25].height), new GUIContent(t2d[25], "25"), Buttonstyle))
            {
                
                if (Input.GetMouseButtonUp(0))
                {
                    ButtonChack = 29;
                    ResetButton();
                    CreateSeScript.instanse.LoadSE ("sys_yes");
                }
            }
			SEvol = GUI.HorizontalSlider(new Rect(pos[26].x, pos[26].y, SliderPos.width, SliderPos.height), SEvol, 0, 1, Buttonstyle, Buttonstyle);
			GUI.Label(new Rect(pos[26].x + (SEvol * SliderPos.width - t2d[26].width / 2) + SliderPos.x, pos[26].y + (SliderPos.height / 2 - t2d[26].height / 2) + SliderPos.y, t2d[26].width, t2d[26].height), new GUIContent(t2d[26], "26"), Buttonstyle);

			// Voice mute toggles like the BGM one and saves the new state.
			if (GUI.Button(new Rect(pos[27].x, pos[27].y, t2d[27].width, t2d[27].height), new GUIContent(t2d[27], "27"), Buttonstyle))
            {
                
                if (Input.GetMouseButtonUp(0))
                {
                    ButtonChack = 10;
                    ResetButton();
                    if (CVsw)
                    {
                        CVvol = BCVvol;
                    }
                    else
                    {
                        CVvol = 0.0f;
                    }
                    CVsw = !CVsw;
                    SaveSystem ();
                }
            }
			// Voice test plays a random sample clip; code 30 keeps ResetButton from adding the
			// click sound.
			if (GUI.Button(new Rect(pos[28].x, pos[28].y, t2d[28].width, t2d[28].height), new GUIContent(t2d[28], "28"), Buttonstyle))
            {
                
                if (Input.GetMouseButtonUp(0))
                {
                    ButtonChack = 30;
                    samvoplay();
                    ResetButton();
                }
            }
			CVvol = GUI.HorizontalSlider(new Rect(pos[29].x, pos[29].y, SliderPos.width, SliderPos.height), CVvol, 0, 1, Buttonstyle, Buttonstyle);
			GUI.Label(new Rect(pos[29].x + (CVvol * SliderPos.width - t2d[29].width / 2) + SliderPos.x, pos[29].y + (SliderPos.height / 2 - t2d[29].height / 2) + SliderPos.y, t2d[29].width, t2d[29].height), new GUIContent(t2d[29], "29"), Buttonstyle);
			
            // Mute bookkeeping: while unmuted, the live level is copied as the level to restore;
            // while muted, dragging a slider off 0 clears the mute flag, so the next mute press
            // mutes again.
            if (!BGMsw)
            {
                BBGMvol = BGMvol;
            }
            else
            {
                if (BGMvol != 0.0f)
                    BGMsw = false;
            }

            if (!SEsw)
            {
                BSEvol = SEvol;
            }
            else
            {
                if (SEvol != 0.0f)
                    SEsw = false;
            }

            if (!CVsw)
            {
                BCVvol = CVvol;
            }
            else
            {
                if (CVvol != 0.0f)
                    CVsw = false;
            }
        }

		// Static slider thumbs for the inactive phases, placed by the same formula as the phase 3
		// labels.
		if (typenum == 1 || typenum == 2 || typenum == 4 || typenum == 10 || typenum == 11) {
			GUI.DrawTexture (new Rect (pos [23].x + (BGMvol * SliderPos.width - t2d [23].width / 2) + SliderPos.x, pos [23].y + (SliderPos.height / 2 - t2d [23].height / 2) + SliderPos.y, t2d [23].width, t2d [23].height), t2d [23]);
			GUI.DrawTexture (new Rect (pos [26].x + (SEvol * SliderPos.width - t2d [26].width / 2) + SliderPos.x, pos [26].y + (SliderPos.height / 2 - t2d [26].height / 2) + SliderPos.y, t2d [26].width, t2d [26].height), t2d [26]);
			GUI.DrawTexture (new Rect (pos [29].x + (CVvol * SliderPos.width - t2d [29].width / 2) + SliderPos.x, pos [29].y + (SliderPos.height / 2 - t2d [29].height / 2) + SliderPos.y, t2d [29].width, t2d [29].height), t2d [29]);
		}

        // The black cover is drawn after the controls, so it hides them during exits and display
        // switches.
        if (blsw)
        {
            GUI.DrawTexture(new Rect(0, 0, Screen.width,Screen.height), bgblack);
        }

        HoverChack();
    }

    /// <summary>
    /// Plays a random test voice: Next(samvoicenum) gives 0 to samvoicenum - 1 and the number is
    /// zero-padded to three digits, so 7 plays testvoice007, 42 testvoice042 and 123 testvoice123;
    /// numbers of 1000 or more play nothing.
    /// </summary>
    void samvoplay()
    {
        System.Random rndvoice = new System.Random ();
        int rndvoicenum = rndvoice.Next (samvoicenum);
        if (rndvoicenum < 10)
            CreateVoiceScript.instanse.LoadSound ("testvoice00" + rndvoicenum);
        else if (rndvoicenum < 100)
            CreateVoiceScript.instanse.LoadSound ("testvoice0" + rndvoicenum);
        else if (rndvoicenum < 1000)
            CreateVoiceScript.instanse.LoadSound ("testvoice" + rndvoicenum);
    }

    /// <summary>
    /// Swaps button images on hover using the tooltip set by the control under the pointer in this
    /// GUI pass. In phase 3 each slot's hover flag is recomputed; a slot whose flag differs from
    /// didflg gets its hover or normal image, except an option button that is currently selected,
    /// which keeps its selected image. A change plays the hover sound unless a click happened in
    /// the same pass. With no tooltip, a timer clears the hover images after a delay.
    /// </summary>
    void HoverChack()
    {

       
        // GUI.tooltip is empty when the pointer is over no control that has tooltip text.
        string hovername = GUI.tooltip;
        if (hovername != string.Empty)
        {
            // Any hover rearms the clear timer.
            timecount = 0.3f;
        
            if (typenum == 3)
            {
                if (hovername == "1")
                    nowflg[1] = 1;
                else
                    nowflg[1] = 0;

                if (hovername == "2")
                    nowflg[2] = 1;
                else
                    nowflg[2] = 0;

                if (hovername == "3")
                    nowflg[3] = 1;
                else
                    nowflg[3] = 0;

                if (hovername == "4")
                    nowflg[4] = 1;
                else
                    nowflg[4] = 0;

                if (hovername == "5")
                    nowflg[5] = 1;
                else
                    nowflg[5] = 0;

                if (hovername == "6")
                    nowflg[6] = 1;
                else
                    nowflg[6] = 0;

                if (hovername == "7")
                    nowflg[7] = 1;
                else
                    nowflg[7] = 0;

                if (hovername == "8")
                    nowflg[8] = 1;
                else
                    nowflg[8] = 0;

                if (hovername == "9")
                    nowflg[9] = 1;
                else
                    nowflg[9] = 0;

                if (hovername == "10")
                    nowflg[10] = 1;
                else
                    nowflg[10] = 0;

                if (hovername == "11")
                    nowflg[11] = 1;
                else
                    nowflg[11] = 0;

                if (hovername == "12")
                    nowflg[12] = 1;
                else
                    nowflg[12] = 0;

                if (hovername == "13")
                    nowflg[13] = 1;
                else
                    nowflg[13] = 0;

                if (hovername == "14")
                    nowflg[14] = 1;
                else
                    nowflg[14] = 0;

                if (hovername == "15")
                    nowflg[15] = 1;
                else
                    nowflg[15] = 0;

                if (hovername == "16")
                    nowflg[16] = 1;
                else
                    nowflg[16] = 0;

                if (hovername == "17")
                    nowflg[17] = 1;
                else
                    nowflg[17] = 0;

                if (hovername == "18")
                    nowflg[18] = 1;
                else
                    nowflg[18] = 0;

                if (hovername == "19")
                    nowflg[19] = 1;
                else
                    nowflg[19] = 0;

                if (hovername == "20")
                    nowflg[20] = 1;
                else
                    nowflg[20] = 0;

                if (hovername == "21")
                    nowflg[21] = 1;
                else
                    nowflg[21] = 0;

                if (hovername == "22")
                    nowflg[22] = 1;
                else
                    nowflg[22] = 0;

                if (hovername == "23")
                    nowflg[23] = 1;
                else
                    nowflg[23] = 0;

                if (hovername == "24")
                    nowflg[24] = 1;
                else
                    nowflg[24] = 0;

                if (hovername == "25")
                    nowflg[25] = 1;
                else
                    nowflg[25] = 0;

                if (hovername == "26")
                    nowflg[26] = 1;
                else
                    nowflg[26] = 0;

                if (hovername == "27")
                    nowflg[27] = 1;
                else
                    nowflg[27] = 0;

                if (hovername == "28")
                    nowflg[28] = 1;
                else
                    nowflg[28] = 0;

                if (hovername == "29")
                    nowflg[29] = 1;
                else
                    nowflg[29] = 0;

                // vcheck records that an image changed in this pass, so the hover sound is due.
                int vcheck = 0;

                if (nowflg[1] != didflg[1])
                {
                    didflg[1] = nowflg[1];
                    // For slots 1 to 3 the sound is due only on entering hover, not on leaving.
                    if (hovername == "1") {
                        vcheck = 1;
                        t2d [1] = LoadTexture2D ("configimage", "btn_scene_01");
                    } else
                        t2d[1] = LoadTexture2D("configimage", "btn_scene_00");
                }

                if (nowflg[2] != didflg[2])
                {
                    didflg[2] = nowflg[2];
                    if (hovername == "2") {
                        vcheck = 1;
                        t2d [2] = LoadTexture2D ("configimage", "btn_start_01");
                    } else
                        t2d[2] = LoadTexture2D("configimage", "btn_start_00");
                }

                if (nowflg[3] != didflg[3])
                {
                    didflg[3] = nowflg[3];
                    if (hovername == "3") {
                        vcheck = 1;
                        t2d [3] = LoadTexture2D ("configimage", "btn_return_01");
                    } else
                        t2d[3] = LoadTexture2D("configimage", "btn_return_00");
                }

                // The selected-state test stops hover from replacing the selected image; didflg is
                // not updated while the option is selected, so the flags catch up once the option
                // changes.
                if (nowflg[4] != didflg[4] && NonReadSkip != true)
                {
                    vcheck = 1;
                    didflg[4] = nowflg[4];
                    if (hovername == "4") {
                        t2d [4] = LoadTexture2D ("configimage", "btn_read_01");
                    } else
                        t2d[4] = LoadTexture2D("configimage", "btn_read_00");
                }

                if (nowflg[5] != didflg[5] && NonReadSkip != false)
                {
                    vcheck = 1;
                    didflg[5] = nowflg[5];
                    if (hovername == "5") {
                        t2d [5] = LoadTexture2D ("configimage", "btn_read_11");
                    } else
                        t2d[5] = LoadTexture2D("configimage", "btn_read_10");
                }

                if (nowflg[6] != didflg[6] && MessegeColor != true)
                {
                    vcheck = 1;
                    didflg[6] = nowflg[6];
                    if (hovername == "6") {
                        t2d [6] = LoadTexture2D ("configimage", "btn_fc_01");
                    } else
                        t2d[6] = LoadTexture2D("configimage", "btn_fc_00");
                }

                if (nowflg[7] != didflg[7] && MessegeColor != false)
                {
                    vcheck = 1;
                    didflg[7] = nowflg[7];
                    if (hovername == "7") {
                        t2d [7] = LoadTexture2D ("configimage", "btn_fc_11");
                    } else
                        t2d[7] = LoadTexture2D("configimage", "btn_fc_10");
                }

                if (nowflg[8] != didflg[8] && WordSpeed != 1)
                {
                    vcheck = 1;
                    didflg[8] = nowflg[8];
                    if (hovername == "8") {
                        t2d [8] = LoadTexture2D ("configimage", "btn_spd_01");
                    } else
                        t2d[8] = LoadTexture2D("configimage", "btn_spd_00");
                }

                if (nowflg[9] != didflg[9] && WordSpeed != 2)
                {
                    vcheck = 1;
                    didflg[9] = nowflg[9];
                    if (hovername == "9") {
                        t2d [9] = LoadTexture2D ("configimage", "btn_spd_11");
                    } else
                        t2d[9] = LoadTexture2D("configimage", "btn_spd_10");
                }

                if (nowflg[10] != didflg[10] && WordSpeed != 3)
                {
                    vcheck = 1;
                    didflg[10] = nowflg[10];
                    if (hovername == "10") {
                        t2d [10] = LoadTexture2D ("configimage", "btn_spd_21");
                    } else
                        t2d[10] = LoadTexture2D("configimage", "btn_spd_20");
                }

                if (nowflg[11] != didflg[11] && WordSpeed != 4)
                {
                    vcheck = 1;
                    didflg[11] = nowflg[11];
                    if (hovername == "11") {
                        t2d [11] = LoadTexture2D ("configimage", "btn_spd_31");
                    } else
                        t2d[11] = LoadTexture2D("configimage", "btn_spd_30");
                }

                if (nowflg[12] != didflg[12] && AutoSpeed != 1)
                {
                    vcheck = 1;
                    didflg[12] = nowflg[12];
                    if (hovername == "12") {
                        t2d [12] = LoadTexture2D ("configimage", "btn_spd_01");
                    } else
                        t2d[12] = LoadTexture2D("configimage", "btn_spd_00");
                }

                if (nowflg[13] != didflg[13] && AutoSpeed != 2)
                {
                    vcheck = 1;
                    didflg[13] = nowflg[13];
                    if (hovername == "13") {
                        t2d [13] = LoadTexture2D ("configimage", "btn_spd_11");
                    } else
                        t2d[13] = LoadTexture2D("configimage", "btn_spd_10");
                }

                if (nowflg[14] != didflg[14] && AutoSpeed != 3)
                {
                    vcheck = 1;
                    didflg[14] = nowflg[14];
                    if (hovername == "14") {
                        t2d [14] = LoadTexture2D ("configimage", "btn_spd_21");
                    } else
                        t2d[14] = LoadTexture2D("configimage", "btn_spd_20");
                }

                if (nowflg[15] != didflg[15] && AutoSpeed != 4)
                {
                    vcheck = 1;
                    didflg[15] = nowflg[15];
                    if (hovername == "15") {
                        t2d [15] = LoadTexture2D ("configimage", "btn_spd_31");
                    } else
                        t2d[15] = LoadTexture2D("configimage", "btn_spd_30");
                }

                if (nowflg[16] != didflg[16] && VoiceBGMDown != true)
                {
                    vcheck = 1;
                    didflg[16] = nowflg[16];
                    if (hovername == "16") {
                        t2d [16] = LoadTexture2D ("configimage", "btn_vb_01");
                    } else
                        t2d[16] = LoadTexture2D("configimage", "btn_vb_00");
                }

                if (nowflg[17] != didflg[17] && VoiceBGMDown != false)
                {
                    vcheck = 1;
                    didflg[17] = nowflg[17];
                    if (hovername == "17") {
                        t2d [17] = LoadTexture2D ("configimage", "btn_vb_11");
                    } else
                        t2d[17] = LoadTexture2D("configimage", "btn_vb_10");
                }

                if (nowflg[18] != didflg[18] && VoiceOffChangePage != true)
                {
                    vcheck = 1;
                    didflg[18] = nowflg[18];
                    if (hovername == "18") {
                        t2d [18] = LoadTexture2D ("configimage", "btn_cv_01");
                    } else
                        t2d[18] = LoadTexture2D("configimage", "btn_cv_00");
                }

                if (nowflg[19] != didflg[19] && VoiceOffChangePage != false)
                {
                    vcheck = 1;
                    didflg[19] = nowflg[19];
                    if (hovername == "19") {
                        t2d [19] = LoadTexture2D ("configimage", "btn_cv_11");
                    } else
                        t2d[19] = LoadTexture2D("configimage", "btn_cv_10");
                }

                if (nowflg[20] != didflg[20] && ScreenWindow != true)
                {
                    vcheck = 1;
                    didflg[20] = nowflg[20];
                    if (hovername == "20") {
                        t2d [20] = LoadTexture2D ("configimage", "btn_disp_01");
                    } else
                        t2d[20] = LoadTexture2D("configimage", "btn_disp_00");
                }

                if (nowflg[21] != didflg[21] && ScreenWindow != false)
                {
                    vcheck = 1;
                    didflg[21] = nowflg[21];
                    if (hovername == "21") {
                        t2d [21] = LoadTexture2D ("configimage", "btn_disp_11");
                    } else
                        t2d[21] = LoadTexture2D("configimage", "btn_disp_10");
                }

                if (nowflg[22] != didflg[22])
                {
                    vcheck = 1;
                    didflg[22] = nowflg[22];
                    if (hovername == "22") {
                        t2d [22] = LoadTexture2D ("configimage", "btn_mute_01");
                    } else
                        t2d[22] = LoadTexture2D("configimage", "btn_mute_00");
                }

                if (nowflg[23] != didflg[23])
                {
                    vcheck = 1;
                    didflg[23] = nowflg[23];
                    if (hovername == "23") {
                        t2d [23] = LoadTexture2D ("configimage", "btn_slider_01");
                    } else
                        t2d[23] = LoadTexture2D("configimage", "btn_slider_00");
                }

                if (nowflg[24] != didflg[24])
                {
                    vcheck = 1;
                    didflg[24] = nowflg[24];
                    if (hovername == "24") {
                        t2d [24] = LoadTexture2D ("configimage", "btn_mute_03");
                    } else
                        t2d[24] = LoadTexture2D("configimage", "btn_mute_02");
                }

                if (nowflg[25] != didflg[25])
                {
                    vcheck = 1;
                    didflg[25] = nowflg[25];
                    if (hovername == "25") {
                        t2d [25] = LoadTexture2D ("configimage", "btn_test_01");
                    } else
                        t2d[25] = LoadTexture2D("configimage", "btn_test_00");
                }

                if (nowflg[26] != didflg[26])
                {
                    vcheck = 1;
                    didflg[26] = nowflg[26];
                    if (hovername == "26") {
                        t2d [26] = LoadTexture2D ("configimage", "btn_slider_01");
                    } else
                        t2d[26] = LoadTexture2D("configimage", "btn_slider_00");
                }

                if (nowflg[27] != didflg[27])
                {
                    vcheck = 1;
                    didflg[27] = nowflg[27];
                    if (hovername == "27") {
                        t2d [27] = LoadTexture2D ("configimage", "btn_mute_05");
                    } else
                        t2d[27] = LoadTexture2D("configimage", "btn_mute_04");
                }

                if (nowflg[28] != didflg[28])
                {
                    vcheck = 1;
                    didflg[28] = nowflg[28];
                    if (hovername == "28") {
                        t2d [28] = LoadTexture2D ("configimage", "btn_test_01");
                    } else
                        t2d[28] = LoadTexture2D("configimage", "btn_test_00");
                }

                if (nowflg[29] != didflg[29])
                {
                    vcheck = 1;
                    didflg[29] = nowflg[29];
                    if (hovername == "29") {
                        t2d [29] = LoadTexture2D ("configimage", "btn_slider_01");
                    } else
                        t2d[29] = LoadTexture2D("configimage", "btn_slider_00");
                }
          

                // A click sets ButtonChack, which holds back the hover sound in the same pass;
                // setting it back to 0 lets the next hover play it.
                if (vcheck == 1 && ButtonChack == 0)
                {
                    CreateSeScript.instanse.LoadSE("sys_over");
                }

                ButtonChack = 0;
            }
        }
        else
        {
            // Nothing hovered: the clear runs 0.3 s after the last hover, then the timer restarts
            // at 1 s, so it runs again each second while nothing is hovered.
            timecount -= Time.deltaTime;
            if (timecount < 0)
            {
                timecount = 1;

                if (didflg[1] == 1)
                {
                    nowflg[1] = 0;
                    didflg[1] = 0;
                    t2d[1] = LoadTexture2D("configimage", "btn_scene_00");
                }

                if (didflg[2] == 1)
                {
                    nowflg[2] = 0;
                    didflg[2] = 0;
                    t2d[2] = LoadTexture2D("configimage", "btn_start_00");
                }

                if (didflg[3] == 1)
                {
                    nowflg[3] = 0;
                    didflg[3] = 0;
                    t2d[3] = LoadTexture2D("configimage", "btn_return_00");
                }

                // Selected option buttons are skipped here as in the hover case, so their selected
                // image stays.
                if (didflg[4] == 1 && NonReadSkip != true)
                {
                    nowflg[4] = 0;
                    didflg[4] = 0;
                    t2d[4] = LoadTexture2D("configimage", "btn_read_00");
                }

                if (didflg[5] == 1 && NonReadSkip != false)
                {
                    nowflg[5] = 0;
                    didflg[5] = 0;
                    t2d[5] = LoadTexture2D("configimage", "btn_read_10");
                }

                if (didflg[6] == 1 && MessegeColor != true)
                {
                    nowflg[6] = 0;
                    didflg[6] = 0;
                    t2d[6] = LoadTexture2D("configimage", "btn_fc_00");
                }

                if (didflg[7] == 1 && MessegeColor != false)
                {
                    nowflg[7] = 0;
                    didflg[7] = 0;
                    t2d[7] = LoadTexture2D("configimage", "btn_fc_10");
                }

                if (didflg[8] == 1 && WordSpeed != 1)
                {
                    nowflg[8] = 0;
                    didflg[8] = 0;
                    t2d[8] = LoadTexture2D("configimage", "btn_spd_00");
                }

                if (didflg[9] == 1 && WordSpeed != 2)
                {
                    nowflg[9] = 0;
                    didflg[9] = 0;
                    t2d[9] = LoadTexture2D("configimage", "btn_spd_10");
                }

                if (didflg[10] == 1 && WordSpeed != 3)
                {
                    nowflg[10] = 0;
                    didflg[10] = 0;
                    t2d[10] = LoadTexture2D("configimage", "btn_spd_20");
                }

                if (didflg[11] == 1 && WordSpeed != 4)
                {
                    nowflg[11] = 0;
                    didflg[11] = 0;
                    t2d[11] = LoadTexture2D("configimage", "btn_spd_30");
                }

                if (didflg[12] == 1 && AutoSpeed != 1)
                {
                    nowflg[12] = 0;
                    didflg[12] = 0;
                    t2d[12] = LoadTexture2D("configimage", "btn_spd_00");
                }

                if (didflg[13] == 1 && AutoSpeed != 2)
                {
                    nowflg[13] = 0;
                    didflg[13] = 0;
                    t2d[13] = LoadTexture2D("configimage", "btn_spd_10");
                }

                if (didflg[14] == 1 && AutoSpeed != 3)
                {
                    nowflg[14] = 0;
                    didflg[14] = 0;
                    t2d[14] = LoadTexture2D("configimage", "btn_spd_20");
                }

                if (didflg[15] == 1 && AutoSpeed != 4)
                {
                    nowflg[15] = 0;
                    didflg[15] = 0;
                    t2d[15] = LoadTexture2D("configimage", "btn_spd_30");
                }

                if (didflg[16] == 1 && VoiceBGMDown != true)
                {
                    nowflg[16] = 0;
                    didflg[16] = 0;
                    t2d[16] = LoadTexture2D("configimage", "btn_vb_00");
                }

                if (didflg[17] == 1 && VoiceBGMDown != false)
                {
                    nowflg[17] = 0;
                    didflg[17] = 0;
                    t2d[17] = LoadTexture2D("configimage", "btn_vb_10");
                }

                if (didflg[18] == 1 && VoiceOffChangePage != true)
                {
                    nowflg[18] = 0;
                    didflg[18] = 0;
                    t2d[18] = LoadTexture2D("configimage", "btn_cv_00");
                }

                if (didflg[19] == 1 && VoiceOffChangePage != false)
                {
                    nowflg[19] = 0;
                    didflg[19] = 0;
                    t2d[19] = LoadTexture2D("configimage", "btn_cv_10");
                }

                if (didflg[20] == 1 && ScreenWindow != true)
                {
                    nowflg[20] = 0;
                    didflg[20] = 0;
                    t2d[20] = LoadTexture2D("configimage", "btn_disp_00");
                }

                if (didflg[21] == 1 && ScreenWindow != false)
                {
                    nowflg[21] = 0;
                    didflg[21] = 0;
                    t2d[21] = LoadTexture2D("configimage", "btn_disp_10");
                }

                if (didflg[22] == 1)
                {
                    nowflg[22] = 0;
                    didflg[22] = 0;
                    t2d[22] = LoadTexture2D("configimage", "btn_mute_00");
                }

                if (didflg[23] == 1)
                {
                    nowflg[23] = 0;
                    didflg[23] = 0;
                    t2d[23] = LoadTexture2D("configimage", "btn_slider_00");
                }

                if (didflg[24] == 1)
                {
                    nowflg[24] = 0;
                    didflg[24] = 0;
                    t2d[24] = LoadTexture2D("configimage", "btn_mute_02");
                }

                if (didflg[25] == 1)
                {
                    nowflg[25] = 0;
                    didflg[25] = 0;
                    t2d[25] = LoadTexture2D("configimage", "btn_test_00");
                }

                if (didflg[26] == 1)
                {
                    nowflg[26] = 0;
                    didflg[26] = 0;
                    t2d[26] = LoadTexture2D("configimage", "btn_slider_00");
                }

                if (didflg[27] == 1)
                {
                    nowflg[27] = 0;
                    didflg[27] = 0;
                    t2d[27] = LoadTexture2D("configimage", "btn_mute_04");
                }

                if (didflg[28] == 1)
                {
                    nowflg[28] = 0;
                    didflg[28] = 0;
                    t2d[28] = LoadTexture2D("configimage", "btn_test_00");
                }

                if (didflg[29] == 1)
                {
                    nowflg[29] = 0;
                    didflg[29] = 0;
                    t2d[29] = LoadTexture2D("configimage", "btn_slider_00");
                }
            }
        }
    }

    //============================================================
    public void PushEsc()
    {
        // Exit request from other code: phase 10 with route 3 back to GameMain when called from
        // there, otherwise route 5 to GameTitle; AcrossScene then runs on the next Update if ass
        // is still 0.
        if (GameFrom == "GameMain")
        {
			typenum = 10;
			asn = 3;
        }
        else
        {
			typenum = 10;
			asn = 5;
        }
    }

    public void InfoReset()
    {
        // Returns the screen to input: phase 3, with ass and asn cleared so a later exit runs
        // AcrossScene again, and the slot 1 and 2 images restored from the config names after
        // their _on images were shown.
        typenum = 3;
        ass = 0;
        asn = 0;
        t2d[1] = LoadTexture2D("configimage", config_btn_scene);
        t2d[2] = LoadTexture2D("configimage", config_btn_start);
    }

	public void ChangeBG(string file_name)
	{
		// Replaces the background slot with an image from the bgimage folder; OnGUI draws it at
		// its own size from the next pass.
		t2d [0] = LoadTexture2D("bgimage" , file_name);
	}
    //============================================================

    private byte[] LoadBytes(string path)
    {
        // Reading source-file
        FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);
        BinaryReader bin = new BinaryReader(fs);
        byte[] result = bin.ReadBytes((int)bin.BaseStream.Length);
        bin.Close();
        return result;
    }

    public Texture2D LoadTexture2D(string folder_name, string file_name)
    {
        // Every image load in this class goes through FileLoad.LoadTexture2D with a folder and a
        // file name.
        return FileLoad.LoadTexture2D(folder_name, file_name);
    }


    void ReadConfpos()
    {
        // Reads per-slot overrides from the posconfig file under system. Each line is split on
        // spaces and '=', so scene = 752 20 becomes scene, 752, 20 and sets pos[1] to (752, 20).
        // Unknown names are ignored and a missing file leaves the preset as it is.
        FileInfo filePath = FileLoad.Filepathinfo("system", "posconfig");

        try
        {
            using (var sr = new StreamReader(filePath.OpenRead(), Encoding.UTF8))
            {
                // Splitting on both CR and LF with empty entries removed treats CRLF files, LF
                // files and blank lines alike.
                conset = sr.ReadToEnd().Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

                for (int i = 0; i < conset.Length; i++)
                {

                    string[] scstr = conset[i].Split(new char[] { ' ', '=' }, StringSplitOptions.RemoveEmptyEntries);

                    // Names map to slots in t2d order, from scene at slot 1 to v_slider at slot
                    // 29.
                    if (scstr[0] == "scene")
                    {

                        pos[1] = new Vector2(int.Parse(scstr[1]), int.Parse(scstr[2]));

                    }
                    else if (scstr[0] == "back")
                    {
                        pos[2] = new Vector2(int.Parse(scstr[1]), int.Parse(scstr[2]));

                    }
                    else if (scstr[0] == "title")
                    {
                        pos[3] = new Vector2(int.Parse(scstr[1]), int.Parse(scstr[2]));
                    }
                    else if (scstr[0] == "NonReadSkipOn")
                    {
                        pos[4] = new Vector2(int.Parse(scstr[1]), int.Parse(scstr[2]));
                    }
                    else if (scstr[0] == "NonReadSkipOff")
                    {
                        pos[5] = new Vector2(int.Parse(scstr[1]), int.Parse(scstr[2]));
                    }
                    else if (scstr[0] == "MessegeColorOn")
                    {
                        pos[6] = new Vector2(int.Parse(scstr[1]), int.Parse(scstr[2]));
                    }
                    else if (scstr[0] == "MessegeColorOff")
                    {
                        pos[7] = new Vector2(int.Parse(scstr[1]), int.Parse(scstr[2]));
                    }
                    else if (scstr[0] == "WordSpeed1")
                    {
                        pos[8] = new Vector2(int.Parse(scstr[1]), int.Parse(scstr[2]));
                    }
                    else if (scstr[0] == "WordSpeed2")
                    {
                        pos[9] = new Vector2(int.Parse(scstr[1]), int.Parse(scstr[2]));
                    }
                    else if (scstr[0] == "WordSpeed3")
                    {
                        pos[10] = new Vector2(int.Parse(scstr[1]), int.Parse(scstr[2]));
                    }
                    else if (scstr[0] == "WordSpeed4")
                    {
                        pos[11] = new Vector2(int.Parse(scstr[1]), int.Parse(scstr[2]));
                    }
                    else if (scstr[0] == "AutoSpeed1")
                    {
                        pos[12] = new Vector2(int.Parse(scstr[1]), int.Parse(scstr[2]));
                    }
                    else if (scstr[0] == "AutoSpeed2")
                    {
                        pos[13] = new Vector2(int.Parse(scstr[1]), int.Parse(scstr[2]));
                    }
                    else if (scstr[0] == "AutoSpeed3")
                    {
                        pos[14] = new Vector2(int.Parse(scstr[1]), int.Parse(scstr[2]));
                    }
                    else if (scstr[0] == "AutoSpeed4")
                    {
                        pos[15] = new Vector2(int.Parse(scstr[1]), int.Parse(scstr[2]));
                    }
                    else if (scstr[0] == "VoiceBGMDownOn")
                    {
                        pos[16] = new Vector2(int.Parse(scstr[1]), int.Parse(scstr[2]));
                    }
                    else if (scstr[0] == "VoiceBGMDownOff")
                    {
                        pos[17] = new Vector2(int.Parse(scstr[1]), int.Parse(scstr[2]));
                    }
                    else if (scstr[0] == "VoiceOffChangePageOn")
                    {
                        pos[18] = new Vector2(int.Parse(scstr[1]), int.Parse(scstr[2]));
                    }
                    else if (scstr[0] == "VoiceOffChangePageOff")
                    {
                        pos[19] = new Vector2(int.Parse(scstr[1]), int.Parse(scstr[2]));
                    }
                    else if (scstr[0] == "ScreenWin")
                    {
                        pos[20] = new Vector2(int.Parse(scstr[1]), int.Parse(scstr[2]));
                    }
                    else if (scstr[0] == "ScreenFull")
                    {
                        pos[21] = new Vector2(int.Parse(scstr[1]), int.Parse(scstr[2]));
                    }
                    else if (scstr[0] == "b_mute")
                    {
                        pos[22] = new Vector2(int.Parse(scstr[1]), int.Parse(scstr[2]));
                    }
                    else if (scstr[0] == "b_slider")
                    {
                        pos[23] = new Vector2(int.Parse(scstr[1]), int.Parse(scstr[2]));
                    }
                    else if (scstr[0] == "s_mute")
                    {
                        pos[24] = new Vector2(int.Parse(scstr[1]), int.Parse(scstr[2]));
                    }
                    else if (scstr[0] == "s_test")
                    {
                        pos[25] = new Vector2(int.Parse(scstr[1]), int.Parse(scstr[2]));
                    }
                    else if (scstr[0] == "s_slider")
                    {
                        pos[26] = new Vector2(int.Parse(scstr[1]), int.Parse(scstr[2]));
                    }
                    else if (scstr[0] == "v_mute")
                    {
                        pos[27] = new Vector2(int.Parse(scstr[1]), int.Parse(scstr[2]));
                    }
                    else if (scstr[0] == "v_test")
                    {
                        pos[28] = new Vector2(int.Parse(scstr[1]), int.Parse(scstr[2]));
                    }
                    else if (scstr[0] == "v_slider")
                    {
                        pos[29] = new Vector2(int.Parse(scstr[1]), int.Parse(scstr[2]));
                    }
                }

            }
        }
        catch (FileNotFoundException)
        {
        }
    }

    private void configsetRead()
    {
        // Reads the config file under system. The first three lines are taken by position (layout
        // preset, test voice count, background name); later lines are keyed, key = normal on
        // giving a control's two image names, or a slider size or thumb offset.
        FileInfo filePath = FileLoad.Filepathinfo("system", "config");

        try
        {
            using (var sr = new StreamReader(filePath.OpenRead(), Encoding.UTF8))
            {
                conset = sr.ReadToEnd().Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            }
        }
        catch (FileNotFoundException)
        {
            Debug.Log("ファイルが見つかりません。");
        }

        for (int i = 0; i < conset.Length; i++)
        {

            // Spaces and '=' both separate tokens, so the = sign may be left out.
            string[] scstr = conset[i].Split(new char[] { ' ', '=' }, StringSplitOptions.RemoveEmptyEntries);

            // Only the first token of each of the first three lines is used; e.g. a first line of
            // 2 sets consettype 2.
            if (i == 0)
            {
                consettype = int.Parse(scstr[0]);
		}else if (i == 1) {
			samvoicenum = int.Parse (scstr [0]);
            }
            else if (i == 2)
            {
                config_bg = scstr[0];

            }
            else if (scstr[0] == "scene")
            {
                config_btn_scene = scstr[1];
                config_btn_scene_on = scstr[2];
            }
            else if (scstr[0] == "start")
            {
                config_btn_start = scstr[1];
                config_btn_start_on = scstr[2];
            }
            else if (scstr[0] == "return")
            {
                config_btn_return = scstr[1];
                config_btn_return_on = scstr[2];
            }
            else if (scstr[0] == "read_1")
            {
                config_btn_read_1 = scstr[1];
                config_btn_read_1_on = scstr[2];
            }
            else if (scstr[0] == "read_2")
            {
                config_btn_read_2= scstr[1];
                config_btn_read_2_on = scstr[2];
            }
            else if (scstr[0] == "fc_1")
            {
                config_btn_fc_1 = scstr[1];
                config_btn_fc_1_on = scstr[2];
            }
            else if (scstr[0] == "fc_2")
            {
                config_btn_fc_2 = scstr[1];
                config_btn_fc_2_on = scstr[2];
            }
            else if (scstr[0] == "w_spd_1")
            {
                config_btn_w_spd_1 = scstr[1];
                config_btn_w_spd_1_on = scstr[2];
            }
            else if (scstr[0] == "w_spd_2")
            {
                config_btn_w_spd_2 = scstr[1];
                config_btn_w_spd_2_on = scstr[2];
            }
            else if (scstr[0] == "w_spd_3")
            {
                config_btn_w_spd_3 = scstr[1];
                config_btn_w_spd_3_on = scstr[2];
            }
            else if (scstr[0] == "w_spd_4")
            {
                config_btn_w_spd_4 = scstr[1];
                config_btn_w_spd_4_on = scstr[2];
            }
            else if (scstr[0] == "a_spd_1")
            {
                config_btn_a_spd_1 = scstr[1];
                config_btn_a_spd_1_on = scstr[2];
            }
            else if (scstr[0] == "a_spd_2")
            {
                config_btn_a_spd_2 = scstr[1];
                config_btn_a_spd_2_on = scstr[2];
            }
            else if (scstr[0] == "a_spd_3")
            {
                config_btn_a_spd_3 = scstr[1];
                config_btn_a_spd_3_on = scstr[2];
            }
            else if (scstr[0] == "a_spd_4")
            {
                config_btn_a_spd_4 = scstr[1];
                config_btn_a_spd_4_on = scstr[2];
            }
            else if (scstr[0] == "vb_1")
            {
                config_btn_vb_1 = scstr[1];
                config_btn_vb_1_on = scstr[2];
            }
            else if (scstr[0] == "vb_2")
            {
                config_btn_vb_2 = scstr[1];
                config_btn_vb_2_on = scstr[2];
            }
            else if (scstr[0] == "cv_1")
            {
                config_btn_cv_1 = scstr[1];
                config_btn_cv_1_on = scstr[2];
            }
            else if (scstr[0] == "cv_2")
            {
                config_btn_cv_2 = scstr[1];
                config_btn_cv_2_on = scstr[2];
            }
            else if (scstr[0] == "disp_1")
            {
                config_btn_disp_1 = scstr[1];
                config_btn_disp_1_on = scstr[2];
            }
            else if (scstr[0] == "disp_2")
            {
                config_btn_disp_2 = scstr[1];
                config_btn_disp_2_on = scstr[2];
            }
            else if (scstr[0] == "b_mute")
            {
                config_btn_b_mute = scstr[1];
                config_btn_b_mute_on = scstr[2];
            }
            else if (scstr[0] == "b_slider")
            {
                config_btn_b_slider = scstr[1];
                config_btn_b_slider_on = scstr[2];
            }
            else if (scstr[0] == "s_mute")
            {
                config_btn_s_mute = scstr[1];
                config_btn_s_mute_on = scstr[2];
            }
            else if (scstr[0] == "s_test")
            {
                config_btn_s_test = scstr[1];
                config_btn_s_test_on = scstr[2];
            }
            else if (scstr[0] == "s_slider")
            {
                config_btn_s_slider = scstr[1];
                config_btn_s_slider_on = scstr[2];
            }
            else if (scstr[0] == "v_mute")
            {
                config_btn_v_mute = scstr[1];
                config_btn_v_mute_on = scstr[2];
            }
            else if (scstr[0] == "v_test")
            {
                config_btn_v_test = scstr[1];
                config_btn_v_test_on = scstr[2];
            }
            else if (scstr[0] == "v_slider")
            {
                config_btn_v_slider = scstr[1];
                config_btn_v_slider_on = scstr[2];
            }
            else if (scstr[0] == "NewSliderW")
            {
                // Zero values are ignored, so the 227x26 default track size and the zero thumb
                // offset stay in place.
                if (float.Parse(scstr[1]) != 0)
                {
                    SliderPos.width = float.Parse(scstr[1]);
                }
            }
            else if (scstr[0] == "NewSliderH")
            {
                if (float.Parse(scstr[1]) != 0)
                {
                    SliderPos.height = float.Parse(scstr[1]);
                }
            }
            else if (scstr[0] == "AddSliderX")
            {
                if (float.Parse(scstr[1]) != 0)
                {
                    SliderPos.x = float.Parse(scstr[1]);
                }
            }
            else if (scstr[0] == "AddSliderY")
            {
                if (float.Parse(scstr[1]) != 0)
                {
                    SliderPos.y = float.Parse(scstr[1]);
                }
            }
            
        }
    }

    //===============================
    //ロード・セーブ

    void SaveSystem()
    {
        // Overwrites SystemData under FileLoad.SavePath with 13 lines in the order LoadSystem
        // indexes them: 7 options, 3 volumes, 3 mute flags. Booleans are written as True or False,
        // which is what LoadSystem compares against.
        StreamWriter sw = new StreamWriter(FileLoad.SavePath() + "/SystemData", false, System.Text.Encoding.UTF8);//true＝追記,false＝上書き

        #region
        sw.WriteLine(NonReadSkip);
        sw.WriteLine(MessegeColor);
        sw.WriteLine(WordSpeed);
        sw.WriteLine(AutoSpeed);
        sw.WriteLine(VoiceBGMDown);
        sw.WriteLine(VoiceOffChangePage);
        sw.WriteLine(ScreenWindow);
        // A muted channel saves its restore level, so unmuting after a reload brings it back; e.g.
        // BGM muted from 0.6 saves 0.6 here and True as its flag.
        sw.WriteLine(BGMsw ? BBGMvol : BGMvol);
        sw.WriteLine(SEsw ? BSEvol : SEvol);
        sw.WriteLine(CVsw ? BCVvol : CVvol);
        sw.WriteLine(BGMsw);
        sw.WriteLine(SEsw);
        sw.WriteLine(CVsw);
        #endregion
              
        sw.Flush();
        sw.Close();
    }

    void LoadSystem()
    {
        // Restores options from SystemData; a missing file keeps the field defaults and returns
        // early. Files with only 10 lines load with every channel unmuted.
        FileInfo filePath = new FileInfo(FileLoad.SavePath() + "/SystemData");
        try
        {
            using (var sr = new StreamReader(filePath.OpenRead(), Encoding.UTF8))
            {
                texts = sr.ReadToEnd().Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            }
        }
        catch (FileNotFoundException)
        {
            Debug.Log("シナリオファイルが見つかりません。");
            return;
        }

        // Any value other than True reads as false.
        if (texts[0] == "True")
        {
            NonReadSkip = true;
        }
        else
        {
            NonReadSkip = false;
        }

        if (texts[1] == "True")
        {
            MessegeColor = true;
        }
        else
        {
            MessegeColor = false;
        }

        WordSpeed = int.Parse(texts[2]);
        AutoSpeed = int.Parse(texts[3]);

        if (texts[4] == "True")
        {
            VoiceBGMDown = true;
        }
        else
        {
            VoiceBGMDown = false;
        }
        if (texts[5] == "True")
        {
            VoiceOffChangePage = true;
        }
        else
        {
            VoiceOffChangePage = false;
        }

        //全画面=6が消されている

        BGMvol = float.Parse(texts[7]);
        SEvol = float.Parse(texts[8]);
        CVvol = float.Parse(texts[9]);

        // The loaded levels become the restore levels before the mute flags are applied, so a
        // muted channel can be brought back.
        BBGMvol = BGMvol;
        BSEvol = SEvol;
        BCVvol = CVvol;

        if (texts.Length > 10)//新規追加文
        {
            if (texts[10] == "True")
            {
                BGMsw = true;
                BGMvol = 0.0f;
            }
            else
            {
                BGMsw = false;
            }

            if (texts[11] == "True")
            {
                SEsw = true;
                SEvol = 0.0f;
            }
            else
            {
                SEsw = false;
            }

            if (texts[12] == "True")
            {
                CVsw = true;
                CVvol = 0.0f;
            }
            else
            {
                CVsw = false;
            }
        }
        else
        {
            BGMsw = false;
            SEsw = false;
            CVsw = false;
        }
    }

    void OnApplicationQuit()
    {
        // Saves on quit, so options changed without leaving the screen are kept.
        SaveSystem();
    }
}
