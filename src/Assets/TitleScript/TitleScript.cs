/*
 * Drives the game's title screen as a Unity MonoBehaviour. Awake and Start read the project
 * resolution from PlayerPrefs, and read the title layout, button images, home-page links and BGM
 * name from text files in the material folder. Start then picks a starting state from the scene
 * named in the "from" preference. Update runs a state machine held in titletype: logo pages, an
 * optional title movie, the main and gallery menus, the slide between them and the hand-off to
 * other scenes. OnGUI draws the textures in t2d at the offsets in pos and turns clicks into the
 * same state changes, while keyboard navigation, hover image swaps and the clickable-map path
 * share CursorNum, asn and titletype. Fullscreen toggles are watched every frame; they re-fit the
 * resolution, recompute winaspx/winaspy and rebuild every button position through SetPos.
 */
using System;
using UnityEngine;
using System.IO;
using System.Text;

public class TitleScript : MonoBehaviour
{
    public static string ComeFrom = "GameTitle";
    /// <summary>
    /// Set to this component in both SetScreen and Start, so public members such as EndOfMovie,
    /// InfoReset and ChangeBG can be reached through the static field; it holds the most recently
    /// started instance.
    /// </summary>
    public static TitleScript instanse;


    /// <summary>
    /// Replaced in Awake by FileLoad.MaterialName; Start uses it only to build the path of the
    /// optional title movie.
    /// </summary>
    private string FileName = "GameMaterial";

    /// <summary>
    /// Number of slots in t2d. Slots in use: 0 background, 1–5 main-menu buttons, 7–10 gallery
    /// buttons, 11 the extra first-scenario button, 13–15 the three side buttons, 22–24 the notice
    /// screen; every other slot stays a 0×0 texture.
    /// </summary>
    int size = 27;
    /// <summary>
    /// Hover-release delay used by HoverChack: reset to 0.3 while any tooltip is under the mouse,
    /// counted down otherwise, and set to 1 after each release sweep.
    /// </summary>
    private float timecount;
    /// <summary>
    /// 1×1 opaque black texture built in Start and stretched over the whole screen when blsw is
    /// set, and over the right-hand margin in fullscreen.
    /// </summary>
    Texture2D bgblack;
    public bool blsw; //画面を一時的に暗くしたときtrue

    Texture2D[] t2d;
    /// <summary>
    /// Single-pixel cursor highlight in the colour from the first line of the title file; rebuilt
    /// on every SetPos call and drawn slightly larger than the selected button.
    /// </summary>
    Texture2D cc2d;

    // ゲームウインドウの解像度
    int prj_sizex = 800;
    /// <summary>
    /// The defaults here are overwritten in Awake by PlayerPrefs.GetInt, which returns 0 for a
    /// missing key, so the stored sizes must already exist when this scene loads.
    /// </summary>
    int prj_sizey = 600;
    /// <summary>
    /// Selects the target aspect: 1 fits fullscreen against 16:9, 2 fits it against 4:3 and also
    /// forces the fixed 4:3 button layout in SetPos; any other value skips the fullscreen fitting
    /// entirely.
    /// </summary>
    int prj_size = 1;

    /// <summary>
    /// Screen positions indexed like t2d: 1–5 main buttons, 6–10 gallery column, 11–20 the
    /// another0–another9 entries of the postitle file (13–15 double as the side buttons), 21 HP,
    /// 22–23 notice-screen buttons. SetPos rebuilds all of them, including the winaspx/winaspy
    /// offset.
    /// </summary>
    Vector2[] pos = new Vector2[25];

    /// <summary>
    /// Seconds spent in the current timed state; each timed branch of Update adds Time.deltaTime
    /// until its threshold and then zeroes it. The skip input sets it to 10, which is above every
    /// threshold.
    /// </summary>
    float titlecount = 0;
    /// <summary>
    /// Name taken from the bgm file's first line and passed to CreateSoundScript.LoadSound; stays
    /// null when that file is missing.
    /// </summary>
    private string bgmname;
    /// <summary>
    /// Fullscreen state seen last; a difference from Screen.fullScreen is what starts the resize
    /// sequence in ChackFullScWin.
    /// </summary>
    private bool oldFscreen;
    /// <summary>
    /// Horizontal offset in pixels added to every sliding menu button's x in OnGUI; Update animates
    /// it while changeswitch is set, and it is 0 when the menu is at rest.
    /// </summary>
    private float tmcount;
    /// <summary>
    /// True while the slide between main menu and gallery runs; Update clears it once tmcount is
    /// back at 0 in a resting menu.
    /// </summary>
    private bool changeswitch = false;
    /// <summary>
    /// Set by AcrossScene when a target scene has been chosen; only then does Update count
    /// acrosstimer down and load lebelname.
    /// </summary>
    private bool acrossnow;
    /// <summary>
    /// Keyboard cursor: 0 is no selection, 1–5 and 11 pick main-menu buttons, and in the gallery
    /// 2–5 pick the gallery buttons, which OnGUI finds at index CursorNum + 5.
    /// </summary>
    int CursorNum = 0;
    string[] soundname;
    string[] titlesystem;
    /// <summary>
    /// Other values: 1 waits before the menu appears, 2 is the title movie, 5 the gallery menu, 6
    /// the slide back to the main menu, 11 leaving from the gallery, 20–28 the logo pages, and 53
    /// and 55 the notice screen opened from the main menu and from the gallery.
    /// </summary>
    int titletype; //3でメニュータイトル、4でギャラリー、10で画面フェードアウト中
    /// <summary>
    /// Value 3 lays the buttons out in a bottom row; any other value leaves them at (0, 0) plus the
    /// screen offset unless postitle sets them, and prj_size 2 overrides the choice in SetPos.
    /// </summary>
    int titlebuttonset; //0で右、1で左
    /// <summary>
    /// Number of logo pages, from the third non-blank line of the title file; 1 skips the logo
    /// sequence in Start, otherwise Update shows titlepage2 up to titlepage{logo_num}.
    /// </summary>
    int logo_num;
    /// <summary>
    /// Frames during which Update keeps blsw true; EndOfMovie sets it to 2.
    /// </summary>
    int blswcnt;
    /// <summary>
    /// Non-blank lines of the HomePageAddress file: index 0 is opened by side button 13 and map
    /// region 10, index 1 by side button 14, index 2 by notice button 23. Stays null when the file
    /// is missing.
    /// </summary>
    string[] HPA;
    string adressURL = string.Empty;
    /// <summary>
    /// Eleven GUIStyles with font size 22; a new GUIStyle has no background images, so buttons show
    /// only their texture.
    /// </summary>
    private GUIStyle[] style = new GUIStyle[11];
    /// <summary>
    /// Scene name chosen by AcrossScene; Update loads it only when non-empty.
    /// </summary>
    private string lebelname = string.Empty;
    /// <summary>
    /// Seconds Update waits after AcrossScene before loading the scene; AcrossScene sets 0.25 for
    /// game start and keeps the current value for other targets, and Update sets it to 1 after each
    /// load request.
    /// </summary>
    private float acrosstimer = 0.65f;

    /// <summary>
    /// Logo page currently shown; the counted sequence starts at 2 because Start already loads
    /// titlepage1 as the first background.
    /// </summary>
    private int logo_cnt = 1;

    int title_rnd_cha;

    /// <summary>
    /// True when video/title.ogv exists in the material folder; the menu is then preceded by the
    /// title movie in state 2.
    /// </summary>
    private bool MovieChack;

    /// <summary>
    /// Menu background name from the title file's third line; it is also the default for both
    /// clickable-map names.
    /// </summary>
    private string title_bg;
    private string title_freename1;
    private string title_freename2;
    /// <summary>
    /// Set once a clickable map has been installed from a "&lt;freename1&gt;_p" picture; OnGUI then
    /// draws none of its own background, cursor or buttons.
    /// </summary>
    private bool FreeSW;

    /// <summary>
    /// Normal-state image names for each button, read from the title file; "empty" makes
    /// LoadTexture2D return a 0×0 texture, which hides the button.
    /// </summary>
    private string title_start;
    private string title_load;
    private string title_config;
    private string title_gallery;
    private string title_exit;
    private string title_gallery2;
    private string title_cg;
    private string title_scene;
    private string title_sound;
    private string title_back;

    /// <summary>
    /// Hovered or chosen-state images for the same buttons, swapped in by HoverChack,
    /// CursorControll and the OnGUI buttons.
    /// </summary>
    private string title_start_on;
    private string title_load_on;
    private string title_config_on;
    private string title_gallery_on;
    private string title_exit_on;
    private string title_gallery2_on;
    private string title_cg_on;
    private string title_scene_on;
    private string title_sound_on;
    private string title_back_on;

    /// <summary>
    /// Cursor highlight colour as R, G, B, A on a 0–255 scale; SetPos divides each by 255.
    /// </summary>
    private float[] buttonbg = new float[4];

    /// <summary>
    /// Read only by ChackFullScreen: while set, the project-size window is applied again once
    /// feedcnt has run down to 0.
    /// </summary>
    private bool windowresetflg;
    /// <summary>
    /// Seconds left before that second windowed reset; both fullscreen checkers count it down and
    /// clamp it at 0.
    /// </summary>
    private float feedcnt;
    /// <summary>
    /// Hover state of each tooltip id in the current OnGUI pass; didflg holds the state the texture
    /// was last switched to, so a texture is reloaded only when the two differ.
    /// </summary>
    private int[] nowflg = new int[24];
    private int[] didflg = new int[24];
    /// <summary>
    /// Action picked before entering state 10 or 11: in the main menu 1 start, 2 load, 3 config, 4
    /// exit dialog; in the gallery 1 CG, 2 scene, 3 sound. AcrossScene reads it.
    /// </summary>
    private int asn;
    /// <summary>
    /// Latch so AcrossScene runs once per visit to state 10 or 11: Update sets it to 1 right after
    /// the call, and InfoReset clears it.
    /// </summary>
    private int ass;
    /// <summary>
    /// Step of the fullscreen-change sequence in ChackFullScWin: 0 idle, 1–3 the frames of the
    /// change, 4 one settling frame.
    /// </summary>
    private int cfwcnt;
    /// <summary>
    /// Scene that loaded this one, read from the "from" preference before Start overwrites it.
    /// </summary>
    private string GameFrom;
    /// <summary>
    /// Fourth token of the another0–another9 lines in postitle, "noset" otherwise; only
    /// anothersw[0] is tested, and its value "title" shows button 11 and lets the cursor reach it.
    /// </summary>
    private string[] anothersw = new string[10];
    /// <summary>
    /// Half of the extra width (winaspx) or height (winaspy) of a fitted fullscreen mode beyond the
    /// project size; added to every pos entry and to the background origin so the project area sits
    /// centred, and 0 when windowed.
    /// </summary>
    private float winaspx;
    private float winaspy;






    /// <summary>
    /// Runs before Start, so the resolution and screen offsets are in place before Start lays the
    /// buttons out with SetPos.
    /// </summary>
    void Awake()
    {
        FileName = FileLoad.MaterialName;//ファイルネーム変更

        prj_sizex = PlayerPrefs.GetInt("prj_sizex");
        prj_sizey = PlayerPrefs.GetInt("prj_sizey");
        prj_size = PlayerPrefs.GetInt("prj_size");
        SetScreen();
    }


    /// <summary>
    /// 画面サイズを反映する
    /// </summary>
    private void SetScreen()
    {
        // Integer division: a 720-pixel project height gives an orthographic size of 360, so on a
        // screen 720 pixels high one world unit spans one pixel vertically.
        Camera.main.orthographicSize = prj_sizey / 2;
        instanse = this;
        // Recording the current state here means ChackFullScWin sees no change on its first frame.
        oldFscreen = Screen.fullScreen;

        // Only a fullscreen start needs fitting; a windowed start keeps both offsets at 0, and
        // Update pins the window to the project size.
        if (Screen.fullScreen)
        {
            if (prj_size == 1)
            {
                // Compares aspect ratios without division: height*16 > width*9 holds when the
                // display is taller than 16:9. Example for a 1280×720 project on 1920×1200: 19200
                // > 17280, toll = 1280*1200/1920 = 800, so the mode becomes 1280×800 and winaspy =
                // (800-720)/2 = 40.
                if (Screen.currentResolution.height * 16 > Screen.currentResolution.width * 9)
                {
                    //フルスクリーンがプロジェクト比より細長い場合
                    float haba = prj_sizex * Screen.currentResolution.height;
                    float toll = haba / Screen.currentResolution.width;
                    // 起動時(2度張りガード)
                    Screen.SetResolution(prj_sizex, prj_sizey, false);
                    Screen.SetResolution(prj_sizex, (int)toll, true);
                    winaspy = (toll - prj_sizey) / 2;
                }
                else
                {
                    // Display wider than 16:9: the height is kept and the width grows. Example for
                    // 1280×720 on 2560×1080: naga = 720*2560/1080 ≈ 1706.7, the mode is 1706×720,
                    // and winaspx ≈ 213.3 is taken from the untruncated width.
                    float hoso = prj_sizey * Screen.currentResolution.width;
                    float naga = hoso / Screen.currentResolution.height;
                    // 起動時(2度張りガード)
                    Screen.SetResolution(prj_sizex, prj_sizey, false);
                    Screen.SetResolution((int)naga, prj_sizey, true);
                    winaspx = (naga - prj_sizex) / 2;
                }
            }
            else if (prj_size == 2)
            {
                // Same fitting against 4:3 for prj_size 2. Example for 800×600 on 1920×1080: 4320
                // > 5760 is false, so naga = 600*1920/1080 ≈ 1066.7, the mode is 1066×600 and
                // winaspx ≈ 133.3.
                if (Screen.currentResolution.height * 4 > Screen.currentResolution.width * 3)
                {
                    float haba = prj_sizex * Screen.currentResolution.height;
                    float toll = haba / Screen.currentResolution.width;
                    // 起動時(2度張りガード)
                    Screen.SetResolution(prj_sizex, prj_sizey, false);
                    Screen.SetResolution(prj_sizex, (int)toll, true);
                    winaspy = (toll - prj_sizey) / 2;
                }
                else
                {
                    float hoso = prj_sizey * Screen.currentResolution.width;
                    float naga = hoso / Screen.currentResolution.height;
                    // 起動時(2度張りガード)
                    Screen.SetResolution(prj_sizex, prj_sizey, false);
                    Screen.SetResolution((int)naga, prj_sizey, true);
                    winaspx = (naga - prj_sizex) / 2;
                }
            }
        }
    }

    void Start()
    {
        // Black fade with the true flag; the same call is made whenever a new page is shown after
        // the screen went dark.
        FadeInOutScript.StartAlphaFade(Color.black, true, 2.0f, 0f);

        // The previous scene's name has to be read before "from" is overwritten: the branches
        // further down depend on it, and the next scene will see "GameTitle".
        GameFrom = PlayerPrefs.GetString("from");
        PlayerPrefs.SetString("from", "GameTitle");
        PlayerPrefs.SetString("jumptarget", string.Empty);
        // Default scenario type; the extra button 11 replaces it with "ana0" just before starting
        // the game.
        PlayerPrefs.SetString("ScenarioTypeName", "main");

        //-----------------Constの読み込み-------
        //Const値を適用する
        QSaveQLoadScript.instanse.LoadSystem();
        // Silences any voice still playing from the previous scene before the title voice is
        // chosen at the end of Start.
        CreateVoiceScript.instanse.StopVoice();
        TexFadeScript.instanse.CallResSet();

        //サウンドセットを読み込む
        QSaveQLoadScript.instanse.InitSoundSet();

        // SetScreen runs a second time only for the 4:3 project, repeating the fullscreen fitting
        // and offset calculation done in Awake.
        if (prj_size == 2)
        {
            SetScreen();
        }

        // The path goes one level up from Application.dataPath and then into the material folder;
        // only the file's presence is tested here.
        string titlemoviepath = Application.dataPath + "/../" + FileName + "/video/title.ogv";
        if (File.Exists(titlemoviepath))
        {
            MovieChack = true;
        }

        instanse = this;

        // Every slot first gets an empty texture so OnGUI can read the width and height of slots
        // that are never loaded, such as 6, 12 and 16–21.
        t2d = new Texture2D[size];
        for (int i = 0; i < size; i++)
        {
            t2d[i] = new Texture2D(0, 0);
        }

        // Only the first 20 hover flags are cleared here; a new int array is already all zero, so
        // every entry starts at 0 either way.
        for (int i = 0; i < 20; i++)
        {
            nowflg[i] = 0;
            didflg[i] = 0;
        }

        // "noset" marks the another entries that the postitle file does not mention.
        for (int i = 0; i < anothersw.Length; i++)
        {
            anothersw[i] = "noset";
        }

        //HPのアドレスを読む
        FileInfo fi = FileLoad.Filepathinfo("system", "HomePageAddress");
        // Only FileNotFoundException is caught, so other IO errors propagate out of Start.
        // Splitting on CR and LF with empty entries removed drops blank lines, so HPA indices
        // count non-blank lines only.
        try
        {
            using (StreamReader sr = new StreamReader(fi.OpenRead(), Encoding.UTF8))
            {
                HPA = sr.ReadToEnd().Split(new[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
            }
        }
        catch (System.IO.FileNotFoundException e)
        {
            Debug.Log("ファイルが見つかりません。");
        }

        titlecount = 0;

        // Built once and reused by the black cover and the fullscreen margin in OnGUI.
        bgblack = new Texture2D(1, 1);
        bgblack.SetPixel(0, 0, new Color(0, 0, 0, 1));
        bgblack.Apply();

        // 20 is the first logo stage; the branches below replace it when logo_num is 1 or when the
        // title is reached from another scene.
        titletype = 20;

        // Cleared so that the map checks below see no name when the title file gives no background
        // line.
        title_freename1 = string.Empty;
        title_freename2 = string.Empty;
        //初期化
        title_start = "empty";
        // "empty" is the marker that LoadTexture2D turns into a 0×0 texture; titlesystemRead
        // overwrites only the buttons the title file lists.
        title_load = "empty";
        title_config = "empty";
        title_gallery = "empty";
        title_exit = "empty";
        title_gallery2 = "empty";
        title_cg = "empty";
        title_scene = "empty";
        title_sound = "empty";
        title_back = "empty";

        title_start_on = "empty";
        title_load_on = "empty";
        title_config_on = "empty";
        title_gallery_on = "empty";
        title_exit_on = "empty";
        title_gallery2_on = "empty";
        title_cg_on = "empty";
        title_scene_on = "empty";
        title_sound_on = "empty";
        title_back_on = "empty";

        // Order matters: titlesystemRead fills the image names, logo_num, title_bg, buttonbg and
        // titlebuttonset that the texture loads and SetPos below depend on.
        titlesystemRead();

        // Fills bgmname, which every later LoadSound call in this class uses.
        SoundNameRead();

        //背景
        t2d[0] = LoadTexture2D("titleimage", "titlepage1");
        //タイトル部分はデフォルトを先に読んで初期化
        //デフォルト
        t2d[1] = LoadTexture2D("titleimage", title_start);
        t2d[2] = LoadTexture2D("titleimage", title_load);
        t2d[3] = LoadTexture2D("titleimage", title_config);
        t2d[4] = LoadTexture2D("titleimage", title_gallery);
        t2d[5] = LoadTexture2D("titleimage", title_exit);
        t2d[7] = LoadTexture2D("titleimage", title_cg);
        t2d[8] = LoadTexture2D("titleimage", title_scene);
        t2d[9] = LoadTexture2D("titleimage", title_sound);
        t2d[10] = LoadTexture2D("titleimage", title_back);
        // The first-scenario, side and notice images use fixed names rather than title-file
        // entries; their _on variants are loaded by HoverChack.
        t2d[11] = LoadTexture2D("titleimage", "title_first");
        t2d[13] = LoadTexture2D("titleimage", "title_tw");
        t2d[14] = LoadTexture2D("titleimage", "title_hp");
        t2d[15] = LoadTexture2D("titleimage", "title_sp");

        t2d[22] = LoadTexture2D("titleimage", "kokuchi_back");
        t2d[23] = LoadTexture2D("titleimage", "kokuchi_hp");
        t2d[24] = LoadTexture2D("titleimage", "kokuchi");

        //タイトル部分はロゴ表示がされる場合切替
        if (logo_num == 1)
        {
            // A single logo page means no sequence: state 1 waits a second and then opens the menu
            // on the configured background.
            titletype = 1;
            t2d[0] = LoadTexture2D("titleimage", title_bg);
        }

        // Returning from play, config, load or save skips the logo pages: the background, the
        // clickable map and the BGM are set up at once, and the state jumps to the movie (2) or
        // straight to the menu (3).
        if (GameFrom == "GameMain" ||
            GameFrom == "GameConfig" ||
            GameFrom == "LoadScene" ||
            GameFrom == "SaveScene")
        {
            Debug.Log(string.Empty + title_bg);
            t2d[0] = LoadTexture2D("titleimage", title_bg);
            // A clickable map is used only when a "<freename1>_p" picture exists in titleimage;
            // otherwise OnGUI's image buttons stay in charge.
            if (title_freename1 != string.Empty && title_freename1 != "empty")
            {
                if (FileLoad.SarchPic("titleimage", title_freename1 + "_p"))
                {
                    ClickableMapScript.instanse.SetClicMap("titleimage", title_freename1);
                    FreeSW = true;
                }
            }
            
            // When "base" names another scene, it is set to GameTitle and the BGM loaded; the BGM
            // is loaded again after the movie check in either case.
            if (PlayerPrefs.GetString("base") != "GameTitle")
            {
                PlayerPrefs.SetString("base", "GameTitle");
                CreateSoundScript.instanse.LoadSound(bgmname);
            }

            if (MovieChack)
            {
                titletype = 2;
                blsw = true;
                TitleMovie.instanse.PlayOpMovie("title");
            }
            else
            {
                titletype = 3;
                blsw = false;
            }
            
            CreateSoundScript.instanse.LoadSound(bgmname);
        }

        // Returning from a gallery mode opens the gallery menu (state 5) directly, with no logo
        // pages and no movie.
        if (GameFrom == "CGMode" ||
            GameFrom == "SceneMode" ||
            GameFrom == "SoundMode")
        {
            titletype = 5;
            Debug.Log(string.Empty + title_bg);
            t2d[0] = LoadTexture2D("titleimage", title_bg);
            if (title_freename1 != string.Empty && title_freename1 != "empty")
            {
                if (FileLoad.SarchPic("titleimage", title_freename1 + "_p"))
                {
                    // The gallery uses the second map name (the background name plus "a" unless
                    // the title file's free line sets it), while the existence check above still
                    // tests the first name's "_p" picture.
                    ClickableMapScript.instanse.SetClicMap("titleimage", title_freename2);
                    FreeSW = true;
                }
            }
            CreateSoundScript.instanse.LoadSound(bgmname);
        }
        Debug.Log("FreeSW=" + FreeSW);

        // One style per button slot passed to GUI.Button; all share font size 22, and only style 0
        // gets a text colour.
        for (int i = 0; i < 11; i++)
        {
            style[i] = new GUIStyle();
            style[i].fontSize = 22;
        }

        style[0].normal.textColor = Color.cyan;

        for (int i = 0; i < pos.Length; i++)
        {
            pos[i] = new Vector2(0, 0);
        }

        // SetPos needs buttonbg, titlebuttonset and winaspx/winaspy, all of which are set by this
        // point.
        SetPos();

        // Releases assets that are no longer referenced, now that the title textures are loaded.
        Resources.UnloadUnusedAssets();

        //ボイスを流す
       System.Random Rnd = new System.Random();
        // Next(3) yields 0–2, so the voice played is one of sys_br001 to sys_br003.
        int iRnd = Rnd.Next(3) + 1;
        CreateVoiceScript.instanse.LoadSound("sys_br00" + iRnd);
    }

    /// <summary>
    /// 左右どちらか
    /// </summary>
    void SetPos()
    {
        float cr = buttonbg[0];
        float cg = buttonbg[1];
        float cb = buttonbg[2];
        float ca = buttonbg[3];

        // A new highlight texture is made on every call; the fullscreen checks call SetPos again
        // after each resize.
        cc2d = new Texture2D(1, 1);
        // The 0–255 components are scaled to Unity's 0–1 range: a first title line of "255 255 0
        // 128" gives (1, 1, 0, ≈0.5).
        cc2d.SetPixel(0, 0, new Color(cr / 255, cg / 255, cb / 255, ca / 255));
        cc2d.Apply();

        //ファイルに無い座標にも補正を重ねないよう毎回ゼロから
        System.Array.Clear(pos, 0, pos.Length);
        pos[0] = new Vector2(0, 0);

        //デモへ

        pos[22] = new Vector2(10, 10);
        // The notice-screen back and HP buttons default to near the top-left corner; the demoback
        // and demoHP lines in postitle move them.
        pos[23] = new Vector2(10, 10);



        // The 4:3 project has one fixed column whatever titlebuttonset says; gallery entries reuse
        // the main buttons' positions, so the gallery column takes their place after the slide.
        if (prj_size == 2)
        {
            pos[1] = new Vector2(562, 260);
            pos[2] = new Vector2(562, 321);

            pos[3] = new Vector2(562, 383);
            pos[4] = new Vector2(562, 444);
            pos[5] = new Vector2(562, 505);

            pos[6] = new Vector2(562, 260);
            pos[7] = new Vector2(562, 321);
            pos[8] = new Vector2(562, 383);
            pos[9] = new Vector2(562, 444);
            pos[10] = new Vector2(562, 505);
        }
        else if (titlebuttonset == 0)
        {
            // Right column: five buttons 90 px apart, with gallery entries 6–10 on the same five
            // positions.
            pos[1] = new Vector2(936, 149);
            pos[2] = new Vector2(936, 239);

            pos[3] = new Vector2(936, 329);
            pos[4] = new Vector2(936, 419);
            pos[5] = new Vector2(936, 509);

            pos[6] = new Vector2(936, 149);
            pos[7] = new Vector2(936, 239);
            pos[8] = new Vector2(936, 329);
            pos[9] = new Vector2(936, 419);
            pos[10] = new Vector2(936, 509);
        }
        else if (titlebuttonset == 1)
        {
            // Left column: gallery entries are shifted by one slot, with 6 slightly above and 7–10
            // on the first four main-button positions.
            pos[1] = new Vector2(0, 351);
            pos[2] = new Vector2(0, 417);

            pos[3] = new Vector2(0, 483);
            pos[4] = new Vector2(0, 549);
            pos[5] = new Vector2(0, 615);

            pos[6] = new Vector2(0, 347);
            pos[7] = new Vector2(0, 351);
            pos[8] = new Vector2(0, 417);
            pos[9] = new Vector2(0, 483);
            pos[10] = new Vector2(0, 549);
        }
        else if (titlebuttonset == 3)
        {
            // Bottom row at y = 630 with 230 px between buttons; the gallery row puts cg first and
            // the anotherstory entry (6) last.
            pos[1] = new Vector2(60, 630);
            pos[2] = new Vector2(290, 630);

            pos[3] = new Vector2(520, 630);
            pos[4] = new Vector2(750, 630);
            pos[5] = new Vector2(980, 630);

            pos[7] = new Vector2(60, 630);
            pos[8] = new Vector2(290, 630);
            pos[9] = new Vector2(520, 630);
            pos[10] = new Vector2(750, 630);
            pos[6] = new Vector2(980, 630);
        }

        // File coordinates replace the defaults before the offset is added, so postitle values are
        // given in project pixels.
        ReadTitlepos();
        for (int i = 0; i < pos.Length; i++)
        {
            // Example: with winaspy = 40, the right-column start button at (936, 149) lands at
            // (936, 189).
            pos[i].x = pos[i].x + winaspx;
            pos[i].y = pos[i].y + winaspy;
        }
    }

    void Update()
    {
        // Holds the screen black for a set number of frames: with blswcnt = 2 the first frame
        // leaves 1 and keeps blsw true, and the second reaches 0 and clears blsw.
        if (blswcnt > 0)
        {
            blswcnt -= 1;
            blsw = true;
            if (blswcnt == 0)
            {
                blsw = false;
            }
            Debug.Log("blswcnt=" + blswcnt);
        }
        else
        {
            blswcnt = 0;
        }

        //スキップ
        if (titletype > 19)
        {
            // The skip applies to every state above 19, which includes the logo stages and the
            // notice screens. 10 exceeds each stage's wait, so the current logo stage ends in this
            // same frame. Return is read with GetKeyDown but KeypadEnter with GetKey, so holding
            // the keypad key skips each stage in turn.
            if (Input.GetKeyDown(KeyCode.Return) || Input.GetKey(KeyCode.KeypadEnter) || Input.GetMouseButtonUp(0))
            {
                titlecount = 10;
            }
        }


        // First logo stage: titlepage1 stays for 3 s, then a fade with the false flag starts and
        // stage 22 begins with logo_cnt 2.
        if (titletype == 20)
        {
            if (titlecount < 3f)
            {
                titlecount += Time.deltaTime;
            }
            else
            {
                titlecount = 0;
                titletype = 22;
                logo_cnt = 2;
                FadeInOutScript.StartAlphaFade(Color.black, false, 2.0f, 0f);
            }
        }

        // Stage 22 waits 1 s, shows titlepage{logo_cnt} and fades in. Example with logo_num 3: 20
        // → 22 (page 2) → 23 → 22 (page 3) → 1.
        if (titletype == 22)
        {

            if (titlecount < 1f)
            {
                titlecount += Time.deltaTime;
            }
            else
            {
                titlecount = 0;
                // The last page leads to state 1, which opens the menu; any other page goes to
                // stage 23 to be held.
                if (logo_num == logo_cnt)
                {
                    titletype = 1;
                }
                else
                {
                    titletype = 23;
                }

                t2d[0] = LoadTexture2D("titleimage", "titlepage" + logo_cnt);
                if (logo_cnt == 2)
                {
                    t2d[0] = LoadTexture2D("titleimage", "titlepage" + logo_cnt);
                }

                FadeInOutScript.StartAlphaFade(Color.black, true, 2.0f, 1f);
            }
        }

        // Holds a logo page for 5 s, then returns to 22 with the next page while pages remain.
        // When logo_num is not above logo_cnt, the state is left at 23, so the wait and the fade
        // repeat.
        if (titletype == 23)
        {
            if (titlecount < 5f)
            {
                titlecount += Time.deltaTime;
            }
            else
            {
                if (logo_num > logo_cnt)
                {
                    logo_cnt += 1;
                    titletype = 22;
                }

                titlecount = 0;
                FadeInOutScript.StartAlphaFade(Color.black, false, 2.0f, 0f);
            }
        }
        // States 24–28 form a fixed chain: a 1 s change to titlepage3, a 5 s hold, then the same
        // for titlepage4, and finally titlepage5 with state 1.
        if (titletype == 24)
        {
            if (titlecount < 1f)
            {
                titlecount += Time.deltaTime;
            }
            else
            {
                titletype = 25;
                titlecount = 0;
                t2d[0] = LoadTexture2D("titleimage", "titlepage3");

                FadeInOutScript.StartAlphaFade(Color.black, true, 2.0f, 1f);
            }
        }

        if (titletype == 25)
        {
            if (titlecount < 5f)
            {
                titlecount += Time.deltaTime;
            }
            else
            {
                titletype = 26;
                titlecount = 0;
                FadeInOutScript.StartAlphaFade(Color.black, false, 2.0f, 0f);
            }
        }

        if (titletype == 26)
        {
            if (titlecount < 1f)
            {
                titlecount += Time.deltaTime;
            }
            else
            {
                titletype = 27;
                titlecount = 0;
                t2d[0] = LoadTexture2D("titleimage", "titlepage4");

                FadeInOutScript.StartAlphaFade(Color.black, true, 2.0f, 1f);
            }
        }

        if (titletype == 27)
        {
            if (titlecount < 5f)
            {
                titlecount += Time.deltaTime;
            }
            else
            {
                titletype = 28;
                titlecount = 0;
                FadeInOutScript.StartAlphaFade(Color.black, false, 2.0f, 0f);
            }
        }

        if (titletype == 28)
        {
            if (titlecount < 1f)
            {
                titlecount += Time.deltaTime;
            }
            else
            {
                titletype = 1;
                titlecount = 0;
                t2d[0] = LoadTexture2D("titleimage", "titlepage5");

                FadeInOutScript.StartAlphaFade(Color.black, true, 2.0f, 1f);
            }
        }

        // State 1: after 1 s the BGM starts, the clickable map is installed if its "_p" picture
        // exists, and either the title movie (state 2) or the main menu (state 3) follows.
        if (titletype == 1)
        {		//サウンド
            if (titlecount < 1f)
            {
                titlecount += Time.deltaTime;
            }
            else
            {
                CreateSoundScript.instanse.LoadSound(bgmname);

                titlecount = 0;

                if (title_freename1 != string.Empty && title_freename1 != "empty")
                {
                    if (FileLoad.SarchPic("titleimage", title_freename1 + "_p"))
                    {
                        ClickableMapScript.instanse.SetClicMap("titleimage", title_freename1);
                        FreeSW = true;
                    }
                }
                if (MovieChack)
                {
                    titletype = 2;
                    blsw = true;
                    TitleMovie.instanse.PlayOpMovie("title");
                }
                else
                {
                    titletype = 3;
                    blsw = false;
                }
                
                CreateSoundScript.instanse.LoadSound(bgmname);
            }
        }

        // State 4 gives the slide 0.6 s, then shows the gallery and restores the gallery button's
        // normal image, which was swapped to its on image when it was chosen.
        if (titletype == 4)
        {
            if (titlecount < 0.6)
            {
                titlecount += Time.deltaTime;
            }
            else
            {
                titlecount = 0;
                titletype = 5;
                t2d[4] = LoadTexture2D("titleimage", title_gallery);
            }

        }

        // State 6 is the reverse: after 0.6 s the main menu returns, and the back button's normal
        // image is restored.
        if (titletype == 6)
        {
            if (titlecount < 0.6)
            {
                titlecount += Time.deltaTime;
            }
            else
            {
                titlecount = 0;
                titletype = 3;
                t2d[10] = LoadTexture2D("titleimage", title_back);
            }

        }

        //--options--//
        if (titletype == 10 || titletype == 11)
        {
            // Runs AcrossScene once per visit to 10 or 11; the start sound is skipped while
            // InformationScript shows its dialog.
            if (ass == 0)
            {
                AcrossScene();
                ass = 1;

                if (!InformationScript.instanse.showDaialog)
                {
                    CreateSeScript.instanse.LoadSE("sys_start");
                }
            }
            else if (acrossnow)
            {
                // Any input during the hand-off covers the screen with black at once, without
                // waiting for the fade's callback.
                if (Input.GetMouseButtonDown(0) || Input.anyKeyDown)
                {
                    blsw = true;
                }
                acrosstimer -= Time.deltaTime;
                // Loads the chosen scene once acrosstimer runs out; setting it to 1 afterwards
                // spaces any further load request one second apart.
                if (acrosstimer < 0 && lebelname != string.Empty)
                {
                    Application.LoadLevel(lebelname);
                    acrosstimer = 1f;
                }
            }
            // Outside the dialog, a click or key press blacks the screen in both 10 and 11,
            // whether or not a scene is pending.
            if (!InformationScript.instanse.showDaialog)
            {
                if (Input.GetMouseButtonDown(0) || Input.anyKeyDown)
                {
                    blsw = true;
                }
            }
        }

        // Slide animation. Right column: the buttons move right to about +400 px at 2000 px/s,
        // roughly 0.2 s. Left column: they move left to -600. Bottom row: left to -1200 at 4000
        // px/s. In states 3 and 5 tmcount runs back, is clamped to exactly 0, and changeswitch
        // clears.
        if (changeswitch)
        {
            if (titlebuttonset == 0)
            {
                if (titletype == 4 || titletype == 6)
                {
                    // The outward move stops at the first value past the limit, so it can
                    // overshoot by one frame's step, about 33 px at 60 fps.
                    if (tmcount < 400)
                    {
                        tmcount += Time.deltaTime * 2000;
                    }

                }
                if (titletype == 5 || titletype == 3)
                {
                    if (tmcount > 0)
                    {
                        tmcount -= Time.deltaTime * 2000;
                        if (tmcount < 0)
                        {
                            tmcount = 0;
                        }
                    }
                    else
                    {
                        changeswitch = false;
                    }
                }
            }

            if (titlebuttonset == 1)
            {
                if (titletype == 4 || titletype == 6)
                {
                    if (tmcount > -600)
                    {
                        tmcount -= Time.deltaTime * 2000;
                    }
                }
                if (titletype == 5 || titletype == 3)
                {
                    if (tmcount < 0)
                    {
                        tmcount += Time.deltaTime * 2000;
                        if (tmcount > 0)
                        {
                            tmcount = 0;
                        }
                    }
                    else
                    {
                        changeswitch = false;
                    }
                }
            }

            if (titlebuttonset == 3)
            {
                if (titletype == 4 || titletype == 6)
                {
                    if (tmcount > -1200)
                    {
                        tmcount -= Time.deltaTime * 4000;
                    }
                }
                if (titletype == 5 || titletype == 3)
                {
                    if (tmcount < 0)
                    {
                        tmcount += Time.deltaTime * 4000;
                        if (tmcount > 0)
                        {
                            tmcount = 0;
                        }
                    }
                    else
                    {
                        changeswitch = false;
                    }
                }
            }
        }

        // Menu input is handled only in the two resting menus; Escape moves to the exit state of
        // the current menu and opens the end-game dialog.
        if (titletype == 5 || titletype == 3)
        {
            if(Input.GetKey(KeyCode.Escape))
            {
                if(titletype == 3)
                {
                    titletype = 10;
                }
                if(titletype == 5)
                {
                    titletype = 11;
                }
                InformationScript.instanse.LogEndGame();
            }
            // Keyboard handling runs before the mouse check, so an Enter press and a click in the
            // same frame can both change titletype.
            CursorControll();
            if (Input.GetMouseButtonDown(0))
            {
                // RetMapnum gives the clickable-map region under the click. Regions 1–5 mirror the
                // main-menu buttons and regions 1–4 the gallery buttons, where region 4 switches
                // the map image for the gallery or for the way back.
                int numb = ClickableMapScript.instanse.RetMapnum();
                //ここでフラグを渡し当たり判定処理
                //ゲームスタートへ飛ぶか
                //ロードへ
                //コンフィグへ
                //回想モードへ
                //おまけモードへ
                //エグジットへ
                if (titletype == 3)
                {
                    if (numb == 1)
                    {
                        asn = 1;
                        titletype = 10;
                        ClickableMapScript.instanse.StopMap();
                    }
                    else if (numb == 2)
                    {
                        asn = 2;
                        titletype = 10;
                        ClickableMapScript.instanse.StopMap();
                    }
                    else if (numb == 3)
                    {
                        asn = 3;
                        titletype = 10;
                        ClickableMapScript.instanse.StopMap();
                    }
                    else if (numb == 4)
                    {
                        titletype = 4;
                        // The gallery map uses title_freename2; the way back restores
                        // title_freename1.
                        ClickableMapScript.instanse.SetClicMap("titleimage", title_freename2);
                        CreateSeScript.instanse.LoadSE("sys_yes");
                    }
                    else if (numb == 5)
                    {
                        asn = 4;
                        titletype = 10;
                    }
                }
                else if (titletype == 5)
                {
                    if (numb == 1)
                    {
                        asn = 1;
                        titletype = 11;
                        ClickableMapScript.instanse.StopMap();
                    }
                    else if (numb == 2)
                    {
                        asn = 2;
                        titletype = 11;
                        ClickableMapScript.instanse.StopMap();
                    }
                    else if (numb == 3)
                    {
                        asn = 3;
                        titletype = 11;
                        ClickableMapScript.instanse.StopMap();
                    }
                    else if (numb == 4)
                    {
                        titletype = 6;
                        ClickableMapScript.instanse.SetClicMap("titleimage", title_freename1);
                        CreateSeScript.instanse.LoadSE("sys_yes");
                    }
                }
                // Region 10 rereads HomePageAddress on every click and opens its first non-blank
                // line.
                if (numb == 10)
                {
                    FileInfo fi = FileLoad.Filepathinfo("system", "HomePageAddress");
                    try
                    {
                        using (StreamReader sr = new StreamReader(fi.OpenRead(), Encoding.UTF8))
                        {
                            HPA = sr.ReadToEnd().Split(new[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
                        }
                    }
                    catch (System.IO.FileNotFoundException e)
                    {
                        Debug.Log("ファイルが見つかりません。");
                    }

                    Application.OpenURL(HPA[0]);
                }
            }


        }
        //--options end--//

        ChackFullScWin();
        // Windowed mode is pinned to the project size: any other window size is set back on the
        // next frame.
        if(!Screen.fullScreen)
        {
            if(Screen.width != prj_sizex || Screen.height != prj_sizey)
            {
                Screen.SetResolution(prj_sizex, prj_sizey, false);
            }
        }
       
    }

    /// <summary>
    /// Public callback for the end of the title movie. In state 2 it opens the menu and plays one
    /// of sys_ti001–sys_ti003. In any other state it blacks the screen for two frames through
    /// blswcnt and starts a 1 s fade with the true flag.
    /// </summary>
    public void EndOfMovie()
    {
        if (titletype == 2)
        {
            titletype = 3;
            blsw = false;

            //オープニングからのランダムボイス
            System.Random Rnd = new System.Random();
            int iRnd = Rnd.Next(3) + 1;
            CreateVoiceScript.instanse.LoadSound("sys_ti00" + iRnd);

        }
        else
        {
            blsw = true;
            //そのままブルブルで安定してないのでちょっとだけ黒を継続
            blswcnt = 2;
            FadeInOutScript.StartAlphaFade(Color.black, true, 1f, 0f);
        }
    }


    //大画面チェッカー
    private void ChackFullScWin()
    {

        if (feedcnt != 0)
        {
            // feedcnt is counted down here as well, stopping at 0.
            feedcnt = feedcnt - Time.deltaTime;
            if (feedcnt < 0)
            {
                feedcnt = 0;
            }
        }

        // ウインドウ=>大画面=>モーダル明け解像度設定=>座標再指定の手順で進める
        if (cfwcnt == 5)
        {
            // Value 5 only re-reads the fullscreen state and returns to idle, without resizing.
            oldFscreen = Screen.fullScreen;
            cfwcnt = 0;
        }
        else if (cfwcnt == 4)
        {
            // Step 4 gives one idle frame after the final resize before changes are watched again.
            cfwcnt = 0;
        }
        else if (cfwcnt == 3)
        {
            // Step 3 applies the final mode for the state recorded when the change was seen:
            // either fitted fullscreen with new offsets, or the project-size window with zero
            // offsets. SetPos then moves every button to match.
            if (oldFscreen)
            {
                if (prj_size == 1)
                {
                    if (Screen.currentResolution.height * 16 > Screen.currentResolution.width * 9)
                    {
                        //フルスクリーンがプロジェクト比より細長い場合
                        float haba = prj_sizex * Screen.currentResolution.height;
                        float toll = haba / Screen.currentResolution.width;
                        // 起動時(2度張りガード)
                        Screen.SetResolution(prj_sizex, prj_sizey, false);
                        Screen.SetResolution(prj_sizex, (int)toll, true);
                        winaspy = (toll - prj_sizey) / 2;
                    }
                    else
                    {
                        float hoso = prj_sizey * Screen.currentResolution.width;
                        float naga = hoso / Screen.currentResolution.height;
                        // 起動時(2度張りガード)
                        Screen.SetResolution(prj_sizex, prj_sizey, false);
                        Screen.SetResolution((int)naga, prj_sizey, true);
                        winaspx = (naga - prj_sizex) / 2;
                    }
                }
                else if (prj_size == 2)
                {
                    if (Screen.currentResolution.height * 4 > Screen.currentResolution.width * 3)
                    {
                        float haba = prj_sizex * Screen.currentResolution.height;
                        float toll = haba / Screen.currentResolution.width;
                        // 起動時(2度張りガード)
                        Screen.SetResolution(prj_sizex, prj_sizey, false);
                        Screen.SetResolution(prj_sizex, (int)toll, true);
                        winaspy = (toll - prj_sizey) / 2;
                    }
                    else
                    {
                        float hoso = prj_sizey * Screen.currentResolution.width;
                        float naga = hoso / Screen.currentResolution.height;
                        // 起動時(2度張りガード)
                        Screen.SetResolution(prj_sizex, prj_sizey, false);
                        Screen.SetResolution((int)naga, prj_sizey, true); winaspx = (naga - prj_sizex) / 2;
                    }
                }
                // The offsets have changed, so every button position is rebuilt from the defaults
                // and postitle.
                SetPos();
            }
            else
            {
                // 起動時(2度張りガード)
                Screen.SetResolution(prj_sizex, prj_sizey, false); winaspx = 0; winaspy = 0;
                SetPos();
            }
            cfwcnt = 4;
            //モーダルウインドウ明け解像度設定
        }
        else if (cfwcnt == 2)
        {
            //モーダル終了
            Screen.SetResolution(prj_sizex, prj_sizey, false);
            // Step 2 forces the project-size window before step 3 applies the final mode.
            cfwcnt = cfwcnt + 1;
        }
        else if (cfwcnt == 1)
        {
            // Step 1 only waits one frame.
            cfwcnt = cfwcnt + 1;
        }
        else if (oldFscreen != Screen.fullScreen && cfwcnt == 0) //大画面チェッカー
        {
            // Idle step: a mismatch with Screen.fullScreen starts the sequence. Timeline: change
            // seen at frame N, wait at N+1, windowed reset at N+2, final mode at N+3, idle frame
            // at N+4, watching again from N+5.
            oldFscreen = Screen.fullScreen;
            cfwcnt = 1;
            // Entering fullscreen first drops to the project window; leaving it runs the fitting
            // calculation, whose last call requests fullscreen. Step 3 later settles on the mode
            // that matches oldFscreen.
            if (oldFscreen)
            {
                //ウインドウよりフルスクリーン
                Screen.SetResolution(prj_sizex, prj_sizey, false);
            }
            else
            {
                //フルスクリーンからウインドウ
                if (prj_size == 1)
                {
                    if (Screen.currentResolution.height * 16 > Screen.currentResolution.width * 9)
                    {
                        //フルスクリーンがプロジェクト比より細長い場合
                        float haba = prj_sizex * Screen.currentResolution.height;
                        float toll = haba / Screen.currentResolution.width;
                        // 起動時(2度張りガード)
                        Screen.SetResolution(prj_sizex, prj_sizey, false);
                        Screen.SetResolution(prj_sizex, (int)toll, true);
                        winaspy = (toll - prj_sizey) / 2;
                    }
                    else
                    {
                        float hoso = prj_sizey * Screen.currentResolution.width;
                        float naga = hoso / Screen.currentResolution.height;
                        // 起動時(2度張りガード)
                        Screen.SetResolution(prj_sizex, prj_sizey, false);
                        Screen.SetResolution((int)naga, prj_sizey, true);
                        winaspx = (naga - prj_sizex) / 2;
                    }
                }
                else if (prj_size == 2)
                {
                    if (Screen.currentResolution.height * 4 > Screen.currentResolution.width * 3)
                    {
                        float haba = prj_sizex * Screen.currentResolution.height;
                        float toll = haba / Screen.currentResolution.width;
                        // 起動時(2度張りガード)
                        Screen.SetResolution(prj_sizex, prj_sizey, false);
                        Screen.SetResolution(prj_sizex, (int)toll, true);
                        winaspy = (toll - prj_sizey) / 2;
                    }
                    else
                    {
                        float hoso = prj_sizey * Screen.currentResolution.width;
                        float naga = hoso / Screen.currentResolution.height;
                        // 起動時(2度張りガード)
                        Screen.SetResolution(prj_sizex, prj_sizey, false);
                        Screen.SetResolution((int)naga, prj_sizey, true);
                        winaspx = (naga - prj_sizex) / 2;
                    }
                }
            }
        }
    }

    //大画面切替時に解像度と座標を合わせる
    private void ChackFullScreen()
    {
        if (feedcnt != 0)
        {
            feedcnt = feedcnt - Time.deltaTime;
            if (feedcnt < 0)
            {
                feedcnt = 0;
            }
        }

        // Second windowed reset, about a second after leaving fullscreen, because feedcnt is set
        // to 1 below.
        if (windowresetflg && feedcnt == 0)
        {
            Screen.SetResolution(prj_sizex, prj_sizey, false);
            windowresetflg = false;
        }

        // One-step variant of the change handling: the fitting and SetPos happen in the same frame
        // the change is seen.
        if (oldFscreen != Screen.fullScreen)
        {
            oldFscreen = Screen.fullScreen;
            if (Screen.fullScreen)
            {
                if (prj_size == 1)
                {
                    if (Screen.currentResolution.height * 16 > Screen.currentResolution.width * 9)
                    {
                        float haba = prj_sizex * Screen.currentResolution.height;
                        float toll = haba / Screen.currentResolution.width;
                        Screen.SetResolution(prj_sizex, prj_sizey, false);
                        Screen.SetResolution(prj_sizex, (int)toll, true);
                        winaspy = (toll - prj_sizey) / 2;
                    }
                    else
                    {
                        float hoso = prj_sizey * Screen.currentResolution.width;
                        float naga = hoso / Screen.currentResolution.height;
                        Screen.SetResolution(prj_sizex, prj_sizey, false);
                        Screen.SetResolution((int)naga, prj_sizey, true);
                        winaspx = (naga - prj_sizex) / 2;
                    }
                }
                else if (prj_size == 2)
                {
                    if (Screen.currentResolution.height * 4 > Screen.currentResolution.width * 3)
                    {
                        float haba = prj_sizex * Screen.currentResolution.height;
                        float toll = haba / Screen.currentResolution.width;
                        Screen.SetResolution(prj_sizex, prj_sizey, false);
                        Screen.SetResolution(prj_sizex, (int)toll, true);
                        winaspy = (toll - prj_sizey) / 2;
                    }
                    else
                    {
                        float hoso = prj_sizey * Screen.currentResolution.width;
                        float naga = hoso / Screen.currentResolution.height;
                        Screen.SetResolution(prj_sizex, prj_sizey, false);
                        Screen.SetResolution((int)naga, prj_sizey, true);
                        winaspx = (naga - prj_sizex) / 2;
                    }
                }
                SetPos();
            }
            else
            {
                Screen.SetResolution(prj_sizex, prj_sizey, false);
                windowresetflg = true;
                feedcnt = 1;
                winaspx = 0;
                winaspy = 0;
                SetPos();
            }
        }
    }

    //キー操作でカーソルを動かす
    private void CursorControll()
    {
        // Only one of Up, Down, Left/Right and Enter is handled per frame, in that order. Up moves
        // toward button 1; from 1 it goes on to the extra button 11 only when anothersw[0] is
        // "title".
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            if (titletype == 3)
            {
                if (CursorNum == 1 && anothersw[0] == "title")
                {
                    CursorNum = 11;
                }
                else if (CursorNum == 0)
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
                    //ギャラリーが画面外なら飛ばす
                    if (pos[4].x > 3000)
                    {
                        CursorNum = 3;
                    }
                    else
                    {
                        CursorNum = 4;
                    }
                }
            }
            else if (titletype == 5)
            {
                // Gallery cursor values run 2–5 (CG, scene, sound, back); the first arrow press
                // from 0 selects 2 in either direction, and the ends do not wrap.
                if (CursorNum == 0)
                {
                    CursorNum = 2;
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
        }
        else if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            if (titletype == 3)
            {
                // Down from 0 starts at 1, from 11 returns to 1, and from 5 stays put.
                if (CursorNum == 0)
                {
                    CursorNum = 1;
                }
                else if (CursorNum == 1)
                {
                    CursorNum = 2;
                }
                else if (CursorNum == 2)
                {
                    CursorNum = 3;
                }
                else if (CursorNum == 3)
                {
                    //ギャラリーが画面外なら飛ばす
                    if (pos[4].x > 3000)
                    {
                        CursorNum = 5;
                    }
                    else
                    {
                        CursorNum = 4;
                    }
                }
                else if (CursorNum == 4)
                {
                    CursorNum = 5;
                }
                else if (CursorNum == 11)
                {
                    CursorNum = 1;
                }
            }
            else if (titletype == 5)
            {
                if (CursorNum == 0)
                {
                    CursorNum = 2;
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
        }
        else if (Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.LeftArrow))
        {
            //左右キーでは何もしない
        }
        else if (Input.GetKeyDown(KeyCode.Return) || Input.GetKey(KeyCode.KeypadEnter))
        {
            //決定
            if (titletype == 3)
            {
                // Enter performs the same action as the matching image button and swaps in its on
                // image, so the choice stays visible during the fade.
                if (CursorNum == 1)
                {
                    asn = 1;
                    titletype = 10;
                    t2d[1] = LoadTexture2D("titleimage", title_start_on);
                }
                else if (CursorNum == 2)
                {
                    asn = 2;
                    titletype = 10;
                    t2d[2] = LoadTexture2D("titleimage", title_load_on);
                }
                else if (CursorNum == 3)
                {
                    asn = 3;
                    titletype = 10;
                    t2d[3] = LoadTexture2D("titleimage", title_config_on);
                }
                else if (CursorNum == 4)
                {
                    t2d[4] = LoadTexture2D("titleimage", title_gallery_on);
                    titletype = 4;
                    // The cursor is cleared before the slide, so no highlight is drawn on the
                    // gallery column until an arrow key is pressed.
                    CursorNum = 0;
                    changeswitch = true;
                }
                else if (CursorNum == 5)
                {
                    asn = 4;
                    titletype = 10;
                    t2d[5] = LoadTexture2D("titleimage", title_exit_on);
                }
                else if (CursorNum == 11)
                {
                    // The extra button starts the game with scenario type "ana0" instead of the
                    // "main" set in Start.
                    PlayerPrefs.SetString("ScenarioTypeName", "ana0");
                    asn = 1;
                    titletype = 10;
                    t2d[11] = LoadTexture2D("titleimage", "title_first_on");
                }
            }
            else if (titletype == 5)
            {
                if (CursorNum == 2)
                {
                    asn = 1;
                    titletype = 11;
                    t2d[7] = LoadTexture2D("titleimage", title_cg_on);
                }
                else if (CursorNum == 3)
                {
                    asn = 2;
                    titletype = 11;
                    t2d[8] = LoadTexture2D("titleimage", title_scene_on);
                }
                else if (CursorNum == 4)
                {
                    asn = 3;
                    titletype = 11;
                    t2d[9] = LoadTexture2D("titleimage", title_sound_on);
                }
                else if (CursorNum == 5)
                {
                    // Back mirrors the gallery entry: the slide runs to the main menu with the
                    // cursor cleared.
                    titletype = 6;
                    changeswitch = true;
                    CursorNum = 0;
                    t2d[10] = LoadTexture2D("titleimage", title_back_on);
                }
            }
        }
    }

    private void ResetAddressURL()
    {
        // The lines read are kept in a local array only; the method's lasting effect is an empty
        // adressURL.
        FileInfo fi = FileLoad.Filepathinfo("system", "title");
        try
        {
            using (StreamReader sr = new StreamReader(fi.OpenRead(), Encoding.UTF8))
            {
                string[] stArray = sr.ReadToEnd().Split(new[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
            }
        }
        catch (System.IO.FileNotFoundException e)
        {
            Debug.Log("ファイルが見つかりません。");
        }

        adressURL = string.Empty;
    }

    private void ReadTitlepos()
    {
        FileInfo fi = FileLoad.Filepathinfo("system", "postitle");

        try
        {
            using (StreamReader sr = new StreamReader(fi.OpenRead(), Encoding.UTF8))
            {
                string[] stArray = sr.ReadToEnd().Split(new[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < stArray.Length; i++)
                {

                    // Each non-blank line is split on spaces and "=", so "start=936 149" and
                    // "start 936 149" both give ["start", "936", "149"] and set pos[1]. A missing
                    // file leaves the defaults, but values must be integers and every line needs
                    // its tokens, because only FileNotFoundException is caught and the exception
                    // would leave SetPos.
                    string[] whsplit = stArray[i].Split(new[] { ' ', '=' }, System.StringSplitOptions.RemoveEmptyEntries);

                    if (whsplit[0] == "start")
                    {

                        pos[1] = new Vector2(int.Parse(whsplit[1]), int.Parse(whsplit[2]));

                    }
                    else if (whsplit[0] == "load")
                    {

                        pos[2] = new Vector2(int.Parse(whsplit[1]), int.Parse(whsplit[2]));

                    }
                    else if (whsplit[0] == "config")
                    {

                        pos[3] = new Vector2(int.Parse(whsplit[1]), int.Parse(whsplit[2]));

                    }
                    else if (whsplit[0] == "recall")
                    {

                        pos[4] = new Vector2(int.Parse(whsplit[1]), int.Parse(whsplit[2]));

                    }
                    else if (whsplit[0] == "exit")
                    {

                        pos[5] = new Vector2(int.Parse(whsplit[1]), int.Parse(whsplit[2]));

                    }
                    else if (whsplit[0] == "anotherstory")
                    {

                        pos[6] = new Vector2(int.Parse(whsplit[1]), int.Parse(whsplit[2]));

                    }
                    else if (whsplit[0] == "cgmode")
                    {

                        pos[7] = new Vector2(int.Parse(whsplit[1]), int.Parse(whsplit[2]));

                    }
                    else if (whsplit[0] == "scenemode")
                    {

                        pos[8] = new Vector2(int.Parse(whsplit[1]), int.Parse(whsplit[2]));

                    }
                    else if (whsplit[0] == "soundmode")
                    {

                        pos[9] = new Vector2(int.Parse(whsplit[1]), int.Parse(whsplit[2]));

                    }
                    else if (whsplit[0] == "back")
                    {

                        pos[10] = new Vector2(int.Parse(whsplit[1]), int.Parse(whsplit[2]));

                    }
                    else if (whsplit[0] == "another0")
                    {

                        pos[11] = new Vector2(int.Parse(whsplit[1]), int.Parse(whsplit[2]));
                        // Another lines need a fourth token; "another0=100 200 title" makes button
                        // 11 appear. another2, another3 and another4 land on pos[13]–pos[15],
                        // where OnGUI draws the three side buttons.
                        anothersw[0] = whsplit[3];

                    }
                    else if (whsplit[0] == "another1")
                    {

                        pos[12] = new Vector2(int.Parse(whsplit[1]), int.Parse(whsplit[2]));
                        anothersw[1] = whsplit[3];

                    }
                    else if (whsplit[0] == "another2")
                    {

                        pos[13] = new Vector2(int.Parse(whsplit[1]), int.Parse(whsplit[2]));
                        anothersw[2] = whsplit[3];

                    }
                    else if (whsplit[0] == "another3")
                    {

                        pos[14] = new Vector2(int.Parse(whsplit[1]), int.Parse(whsplit[2]));
                        anothersw[3] = whsplit[3];

                    }
                    else if (whsplit[0] == "another4")
                    {

                        pos[15] = new Vector2(int.Parse(whsplit[1]), int.Parse(whsplit[2]));
                        anothersw[4] = whsplit[3];

                    }
                    else if (whsplit[0] == "another5")
                    {

                        pos[16] = new Vector2(int.Parse(whsplit[1]), int.Parse(whsplit[2]));
                        anothersw[5] = whsplit[3];

                    }
                    else if (whsplit[0] == "another6")
                    {

                        pos[17] = new Vector2(int.Parse(whsplit[1]), int.Parse(whsplit[2]));
                        anothersw[6] = whsplit[3];

                    }
                    else if (whsplit[0] == "another7")
                    {

                        pos[18] = new Vector2(int.Parse(whsplit[1]), int.Parse(whsplit[2]));
                        anothersw[7] = whsplit[3];

                    }
                    else if (whsplit[0] == "another8")
                    {

                        pos[19] = new Vector2(int.Parse(whsplit[1]), int.Parse(whsplit[2]));
                        anothersw[8] = whsplit[3];

                    }
                    else if (whsplit[0] == "another9")
                    {

                        pos[20] = new Vector2(int.Parse(whsplit[1]), int.Parse(whsplit[2]));
                        anothersw[9] = whsplit[3];
                    }
                    else if (whsplit[0] == "HP")
                    {

                        pos[21] = new Vector2(int.Parse(whsplit[1]), int.Parse(whsplit[2]));

                    }
                    else if (whsplit[0] == "demoback")
                    {

                        pos[22] = new Vector2(int.Parse(whsplit[1]), int.Parse(whsplit[2]));

                    }
                    else if (whsplit[0] == "demoHP")
                    {

                        pos[23] = new Vector2(int.Parse(whsplit[1]), int.Parse(whsplit[2]));

                    }
                }
            }
        }
        catch (System.IO.FileNotFoundException e)
        {
        }
    }

    private void HoverChack()
    {
        // GUI.tooltip holds the tooltip of the control under the mouse from this OnGUI pass; each
        // button passes its t2d slot number as tooltip, so "3" means config.
        string toltip = GUI.tooltip;
        if (toltip != string.Empty)
        {
            // While anything is hovered, the release delay is reset; the else branch below counts
            // it down.
            timecount = 0.3f;
            // Records whether any image switched to its hover state, so at most one sys_over sound
            // plays per call.
            int buf_se = 0;

            //フラグをみてどれか一箇所だけ反応するようにする

            if (titletype == 3 || titletype == 53 || titletype == 55)
            {
                // Main-menu and notice-screen ids share this block; each id gets nowflg 1 only
                // when it is the hovered one, so at most one is set.
                if (toltip == "1")
                {
                    nowflg[1] = 1;
                }
                else
                {
                    nowflg[1] = 0;
                }

                if (toltip == "2")
                {
                    nowflg[2] = 1;
                }
                else
                {
                    nowflg[2] = 0;
                }

                if (toltip == "3")
                {
                    nowflg[3] = 1;
                }
                else
                {
                    nowflg[3] = 0;
                }

                if (toltip == "4")
                {
                    nowflg[4] = 1;
                }
                else
                {
                    nowflg[4] = 0;
                }

                if (toltip == "5")
                {
                    nowflg[5] = 1;
                }
                else
                {
                    nowflg[5] = 0;
                }

                if (toltip == "11")
                {
                    nowflg[11] = 1;
                }
                else
                {
                    nowflg[11] = 0;
                }

                if (toltip == "22")
                {
                    nowflg[22] = 1;
                }
                else
                {
                    nowflg[22] = 0;
                }


                if (toltip == "23")
                {
                    nowflg[23] = 1;
                }
                else
                {
                    nowflg[23] = 0;
                }

                // Images are reloaded only when a hover state changes. Example: moving from start
                // to load sets nowflg[1] to 0 and nowflg[2] to 1; both differ from didflg, so
                // start returns to its normal image and load gets its on image, with one sound.
                if (nowflg[22] != didflg[22])
                {
                    //nowflgとdidflgが違ったら画像を差し替えて終了
                    didflg[22] = nowflg[22];
                    if (toltip == "22")
                    {
                        buf_se = 1;
                        t2d[22] = LoadTexture2D("titleimage", "kokuchi_back_on");
                    }
                    else
                    {
                        t2d[22] = LoadTexture2D("titleimage", "kokuchi_back");
                    }
                }

                if (nowflg[23] != didflg[23])
                {
                    //nowflgとdidflgが違ったら画像を差し替えて終了
                    didflg[23] = nowflg[23];
                    if (toltip == "23")
                    {
                        buf_se = 1;
                        t2d[23] = LoadTexture2D("titleimage", "kokuchi_hp_on");
                    }
                    else
                    {
                        t2d[23] = LoadTexture2D("titleimage", "kokuchi_hp");
                    }
                }

                if (nowflg[1] != didflg[1])
                {
                    //nowflgとdidflgが違ったら画像を差し替えて終了
                    didflg[1] = nowflg[1];
                    if (toltip == "1")
                    {
                        buf_se = 1;
                        t2d[1] = LoadTexture2D("titleimage", title_start_on);
                    }
                    else
                    {
                        t2d[1] = LoadTexture2D("titleimage", title_start);
                    }
                }

                if (nowflg[2] != didflg[2])
                {
                    //nowflgとdidflgが違ったら画像を差し替えて終了
                    didflg[2] = nowflg[2];
                    if (toltip == "2")
                    {
                        buf_se = 1;
                        t2d[2] = LoadTexture2D("titleimage", title_load_on);
                    }
                    else
                    {
                        t2d[2] = LoadTexture2D("titleimage", title_load);
                    }
                }

                if (nowflg[3] != didflg[3])
                {
                    //nowflgとdidflgが違ったら画像を差し替えて終了
                    didflg[3] = nowflg[3];
                    if (toltip == "3")
                    {
                        buf_se = 1;
                        t2d[3] = LoadTexture2D("titleimage", title_config_on);
                    }
                    else
                    {
                        t2d[3] = LoadTexture2D("titleimage", title_config);
                    }
                }

                if (nowflg[4] != didflg[4])
                {
                    //nowflgとdidflgが違ったら画像を差し替えて終了
                    didflg[4] = nowflg[4];
                    if (toltip == "4")
                    {
                        buf_se = 1;
                        t2d[4] = LoadTexture2D("titleimage", title_gallery_on);
                    }
                    else
                    {
                        t2d[4] = LoadTexture2D("titleimage", title_gallery);
                    }
                }

                if (nowflg[5] != didflg[5])
                {
                    //nowflgとdidflgが違ったら画像を差し替えて終了
                    didflg[5] = nowflg[5];
                    if (toltip == "5")
                    {
                        buf_se = 1;
                        t2d[5] = LoadTexture2D("titleimage", title_exit_on);
                    }
                    else
                    {
                        t2d[5] = LoadTexture2D("titleimage", title_exit);
                    }
                }

                if (nowflg[11] != didflg[11])
                {
                    //nowflgとdidflgが違ったら画像を差し替えて終了
                    didflg[11] = nowflg[11];
                    if (toltip == "11")
                    {
                        buf_se = 1;
                        t2d[11] = LoadTexture2D("titleimage", "title_first_on");
                    }
                    else
                    {
                        t2d[11] = LoadTexture2D("titleimage", "title_first");
                    }
                }
            }

            // Gallery ids 7–10 get the same treatment only in state 5.
            if (titletype == 5)
            {
                if (toltip == "7")
                {
                    nowflg[7] = 1;
                }
                else
                {
                    nowflg[7] = 0;
                }

                if (toltip == "8")
                {
                    nowflg[8] = 1;
                }
                else
                {
                    nowflg[8] = 0;
                }

                if (toltip == "9")
                {
                    nowflg[9] = 1;
                }
                else
                {
                    nowflg[9] = 0;
                }

                if (toltip == "10")
                {
                    nowflg[10] = 1;
                }
                else
                {
                    nowflg[10] = 0;
                }

                if (nowflg[7] != didflg[7])
                {
                    //nowflgとdidflgが違ったら画像を差し替えて終了
                    didflg[7] = nowflg[7];
                    if (toltip == "7")
                    {
                        buf_se = 1;
                        t2d[7] = LoadTexture2D("titleimage", title_cg_on);
                    }
                    else
                    {
                        t2d[7] = LoadTexture2D("titleimage", title_cg);
                    }
                }

                if (nowflg[8] != didflg[8])
                {
                    //nowflgとdidflgが違ったら画像を差し替えて終了
                    didflg[8] = nowflg[8];
                    if (toltip == "8")
                    {
                        buf_se = 1;
                        t2d[8] = LoadTexture2D("titleimage", title_scene_on);
                    }
                    else
                    {
                        t2d[8] = LoadTexture2D("titleimage", title_scene);
                    }
                }

                if (nowflg[9] != didflg[9])
                {
                    //nowflgとdidflgが違ったら画像を差し替えて終了
                    didflg[9] = nowflg[9];
                    if (toltip == "9")
                    {
                        buf_se = 1;
                        t2d[9] = LoadTexture2D("titleimage", title_sound_on);
                    }
                    else
                    {
                        t2d[9] = LoadTexture2D("titleimage", title_sound);
                    }
                }

                if (nowflg[10] != didflg[10])
                {
                    //nowflgとdidflgが違ったら画像を差し替えて終了
                    didflg[10] = nowflg[10];
                    if (toltip == "10")
                    {
                        buf_se = 1;
                        t2d[10] = LoadTexture2D("titleimage", title_back_on);
                    }
                    else
                    {
                        t2d[10] = LoadTexture2D("titleimage", title_back);
                    }
                }
            }

            // Side-button ids 13–15 are checked in every state.
            if (toltip == "13")
            {
                nowflg[13] = 1;
            }
            else
            {
                nowflg[13] = 0;
            }

            if (toltip == "14")
            {
                nowflg[14] = 1;
            }
            else
            {
                nowflg[14] = 0;
            }

            if (toltip == "15")
            {
                nowflg[15] = 1;
            }
            else
            {
                nowflg[15] = 0;
            }

            if (nowflg[13] != didflg[13])
            {
                //nowflgとdidflgが違ったら画像を差し替えて終了
                didflg[13] = nowflg[13];
                if (toltip == "13")
                {
                    buf_se = 1;
                    t2d[13] = LoadTexture2D("titleimage", "title_tw_on");
                }
                else
                {
                    t2d[13] = LoadTexture2D("titleimage", "title_tw");
                }
            }

            if (nowflg[14] != didflg[14])
            {
                //nowflgとdidflgが違ったら画像を差し替えて終了
                didflg[14] = nowflg[14];
                if (toltip == "14")
                {
                    buf_se = 1;
                    t2d[14] = LoadTexture2D("titleimage", "title_hp_on");
                }
                else
                {
                    t2d[14] = LoadTexture2D("titleimage", "title_hp");
                }
            }

            if (nowflg[15] != didflg[15])
            {
                //nowflgとdidflgが違ったら画像を差し替えて終了
                didflg[15] = nowflg[15];
                if (toltip == "15")
                {
                    buf_se = 1;
                    t2d[15] = LoadTexture2D("titleimage", "title_sp_on");
                }
                else
                {
                    t2d[15] = LoadTexture2D("titleimage", "title_sp");
                }
            }

            if (buf_se == 1)
            {
                CreateSeScript.instanse.LoadSE("sys_over");
            }
        }
        else
        {

            // With no tooltip, once the delay runs out, every image still marked hovered in the
            // current state's group and among the side buttons is reset, and the delay restarts at
            // 1 s. The countdown runs once per OnGUI call, which Unity can make several times a
            // frame.
            timecount -= Time.deltaTime;
            if (timecount < 0)
            {
                timecount = 1;

                if (titletype == 3 || titletype == 53 || titletype == 55)
                {
                    if (didflg[1] == 1)
                    {
                        nowflg[1] = 0;
                        didflg[1] = 0;
                        t2d[1] = LoadTexture2D("titleimage", title_start);
                    }

                    if (didflg[2] == 1)
                    {
                        nowflg[2] = 0;
                        didflg[2] = 0;
                        t2d[2] = LoadTexture2D("titleimage", title_load);
                    }

                    if (didflg[3] == 1)
                    {
                        nowflg[3] = 0;
                        didflg[3] = 0;
                        t2d[3] = LoadTexture2D("titleimage", title_config);
                    }

                    if (didflg[4] == 1)
                    {
                        nowflg[4] = 0;
                        didflg[4] = 0;
                        t2d[4] = LoadTexture2D("titleimage", title_gallery);
                    }

                    if (didflg[5] == 1)
                    {
                        nowflg[5] = 0;
                        didflg[5] = 0;
                        t2d[5] = LoadTexture2D("titleimage", title_exit);
                    }

                    if (didflg[11] == 1)
                    {
                        nowflg[11] = 0;
                        didflg[11] = 0;
                        t2d[11] = LoadTexture2D("titleimage", "title_first");
                    }

                    if (didflg[22] == 1)
                    {
                        nowflg[22] = 0;
                        didflg[22] = 0;
                        t2d[22] = LoadTexture2D("titleimage", "kokuchi_back");
                    }

                    if (didflg[23] == 1)
                    {
                        nowflg[23] = 0;
                        didflg[23] = 0;
                        t2d[23] = LoadTexture2D("titleimage", "kokuchi_hp");
                    }
                }
                else if (titletype == 5)
                {
                    if (didflg[7] == 1)
                    {
                        nowflg[7] = 0;
                        didflg[7] = 0;
                        t2d[7] = LoadTexture2D("titleimage", title_cg);
                    }

                    if (didflg[8] == 1)
                    {
                        nowflg[8] = 0;
                        didflg[8] = 0;
                        t2d[8] = LoadTexture2D("titleimage", title_scene);
                    }

                    if (didflg[9] == 1)
                    {
                        nowflg[9] = 0;
                        didflg[9] = 0;
                        t2d[9] = LoadTexture2D("titleimage", title_sound);
                    }

                    if (didflg[10] == 1)
                    {
                        nowflg[10] = 0;
                        didflg[10] = 0;
                        t2d[10] = LoadTexture2D("titleimage", title_back);
                    }
                }

                if (didflg[13] == 1)
                {
                    nowflg[13] = 0;
                    didflg[13] = 0;
                    t2d[13] = LoadTexture2D("titleimage", "title_tw");
                }

                if (didflg[14] == 1)
                {
                    nowflg[14] = 0;
                    didflg[14] = 0;
                    t2d[14] = LoadTexture2D("titleimage", "title_hp");
                }

                if (didflg[15] == 1)
                {
                    nowflg[15] = 0;
                    didflg[15] = 0;
                    t2d[15] = LoadTexture2D("titleimage", "title_sp");
                }
            }
        }
    }


    //--options--//
    //ブラックアウトから各画面に飛ぶ

    void AcrossScene()
    {
        // Records GameTitle as "base" before leaving; Start compares against this value on a
        // return.
        UnityEngine.PlayerPrefs.SetString("base", "GameTitle");
        if (titletype == 10)
        {
            if (asn == 1)//ゲームスタート
            {
                // Game start fades faster (0.2 s) and loads after 0.25 s; the callback passed to
                // the fade sets blsw, covering the screen.
                FadeInOutScript.StartAlphaFade(Color.black, false, 0.2f, 0f, delegate
                {
                    blsw = true;
                });

                lebelname = "GameMain";
                acrosstimer = 0.25f;
                acrossnow = true;

            }
            else if (asn == 2)//ロード
            {
                // Load and config fade over 0.6 s and keep the current acrosstimer, which is 0.65
                // s on first use.
                FadeInOutScript.StartAlphaFade(Color.black, false, 0.6f, 0f, delegate
                {
                    blsw = true;
                });

                lebelname = "LoadScene";
                acrossnow = true;
            }
            else if (asn == 3)//コンフィグ
            {
                FadeInOutScript.StartAlphaFade(Color.black, false, 0.6f, 0f, delegate
                {
                    blsw = true;
                });

                lebelname = "GameConfig";
                acrossnow = true;
            }
            else if (asn == 4)//インフォメーション
            {
                // Exit chooses no scene: lebelname stays empty, so Update never loads one, and
                // InfoReset is the way back to the menu.
                InformationScript.instanse.LogEndGame();
            }
        }
        else if (titletype == 11)
        {
            if (asn == 1)//CG
            {
                FadeInOutScript.StartAlphaFade(Color.black, false, 0.6f, 0f, delegate
                {
                    blsw = true;
                });

                lebelname = "CGMode";
                acrossnow = true;
            }
            else if (asn == 2)//シーン
            {
                FadeInOutScript.StartAlphaFade(Color.black, false, 0.6f, 0f, delegate
                {
                    blsw = true;
                });

                lebelname = "SceneMode";
                acrossnow = true;
            }
            else if (asn == 3)//サウンド
            {
                FadeInOutScript.StartAlphaFade(Color.black, false, 0.6f, 0f, delegate
                {
                    blsw = true;
                });

                lebelname = "SoundMode";
                acrossnow = true;
            }
        }
    }

    //--options end

    void OnGUI()
    {
        // GUI.depth orders this script's GUI against other scripts' OnGUI; lower depths draw on
        // top.
        GUI.depth = 3;

        // In clickable-map mode nothing in this block is drawn; the black overlays and HoverChack
        // below still run.
        if (!FreeSW)
        {
            // The background is drawn at its own pixel size, starting at the offset that centres
            // the project area.
            GUI.DrawTexture(new Rect(winaspx, winaspy, t2d[0].width, t2d[0].height), t2d[0]);

            // The highlight is drawn before the buttons and one pixel larger on every side, so it
            // shows as a frame. Example: a 200×50 start button at (936, 189) gets a highlight rect
            // of (935, 188, 202, 52).
            if ((titletype == 3 || titletype == 4 || titletype == 10) && CursorNum == 11)		//カーソルを先に表示
            {
                GUI.DrawTexture(new Rect(pos[11].x - 1, pos[11].y - 1, (t2d[11].width + 2), (t2d[11].height + 2)), cc2d);
            }
            else if ((titletype == 3 || titletype == 4 || titletype == 10) && CursorNum != 0)
            {
                GUI.DrawTexture(new Rect(pos[CursorNum].x - 1, pos[CursorNum].y - 1, (t2d[CursorNum].width + 2), (t2d[CursorNum].height + 2)), cc2d);
            }
            else if ((titletype == 5 || titletype == 6 || titletype == 11) && CursorNum != 0)
            {
                // In the gallery states cursor values 2–5 map to slots 7–10; for example CursorNum
                // 3 frames the scene button at pos[8].
                GUI.DrawTexture(new Rect(pos[CursorNum + 5].x - 1, pos[CursorNum + 5].y - 1, (t2d[CursorNum + 5].width + 2), (t2d[CursorNum + 5].height + 2)), cc2d);
            }
            else if (0 < CursorNum && CursorNum < 10)
            {
                GUI.DrawTexture(new Rect(pos[CursorNum].x - 1, pos[CursorNum].y - 1, (t2d[CursorNum].width + 2), (t2d[CursorNum].height + 2)), cc2d);
            }


            // Only the resting main menu uses clickable buttons; each GUIContent carries its slot
            // number as tooltip for HoverChack, and tmcount shifts the buttons during the slide.
            if (titletype == 3)
            {
                //デフォルト
                if (GUI.Button(new Rect(pos[1].x + tmcount, pos[1].y, t2d[1].width, t2d[1].height), new GUIContent(t2d[1], "1"), style[1]))
                {
                    asn = 1;
                    titletype = 10;
                    t2d[1] = LoadTexture2D("titleimage", title_start_on);
                }
                if (GUI.Button(new Rect(pos[2].x + tmcount, pos[2].y, t2d[2].width, t2d[2].height), new GUIContent(t2d[2], "2"), style[2]))
                {
                    asn = 2;
                    titletype = 10;
                    t2d[2] = LoadTexture2D("titleimage", title_load_on);
                }
                if (GUI.Button(new Rect(pos[3].x + tmcount, pos[3].y, t2d[3].width, t2d[3].height), new GUIContent(t2d[3], "3"), style[3]))
                {
                    asn = 3;
                    titletype = 10;
                    t2d[3] = LoadTexture2D("titleimage", title_config_on);
                }
                if (GUI.Button(new Rect(pos[4].x + tmcount, pos[4].y, t2d[4].width, t2d[4].height), new GUIContent(t2d[4], "4"), style[4]))
                {
                    t2d[4] = LoadTexture2D("titleimage", title_gallery_on);
                    titletype = 4;
                    changeswitch = true;
                }
                if (GUI.Button(new Rect(pos[5].x + tmcount, pos[5].y, t2d[5].width, t2d[5].height), new GUIContent(t2d[5], "5"), style[5]))
                {
                    asn = 4;
                    titletype = 10;
                    t2d[5] = LoadTexture2D("titleimage", title_exit_on);
                }

                // The && skips the GUI.Button call unless anothersw[0] is "title", so button 11
                // otherwise neither draws nor reacts.
                if (anothersw[0] == "title" && GUI.Button(new Rect(pos[11].x + tmcount, pos[11].y, t2d[11].width, t2d[11].height), new GUIContent(t2d[11], "11"), style[1]))
                {
                    PlayerPrefs.SetString("ScenarioTypeName", "ana0");

                    asn = 1;
                    titletype = 10;
                    t2d[11] = LoadTexture2D("titleimage", "title_first_on");
                }

                // Side button 15 opens the notice screen (53 from the main menu, 55 from the
                // gallery); it does not move with tmcount.
                if (GUI.Button(new Rect(pos[15].x, pos[15].y, t2d[15].width, t2d[15].height), new GUIContent(t2d[15], "15"), style[3]))
                {
                    t2d[15] = LoadTexture2D("titleimage", "title_sp");
                    titletype = 53;
                    FadeInOutScript.StartAlphaFade(Color.black, true, 1.0f, 0f);
                }


            }
            else if (titletype == 1 || titletype == 2 || titletype == 4 || titletype == 10)
            {
                //デフォルト
                GUI.DrawTexture(new Rect(pos[1].x + tmcount, pos[1].y, t2d[1].width, t2d[1].height), t2d[1]);
                // During the wait, movie, slide and hand-off states the main buttons are drawn as
                // plain textures, so clicks on them do nothing.
                GUI.DrawTexture(new Rect(pos[2].x + tmcount, pos[2].y, t2d[2].width, t2d[2].height), t2d[2]);


                GUI.DrawTexture(new Rect(pos[3].x + tmcount, pos[3].y, t2d[3].width, t2d[3].height), t2d[3]);
                GUI.DrawTexture(new Rect(pos[4].x + tmcount, pos[4].y, t2d[4].width, t2d[4].height), t2d[4]);
                GUI.DrawTexture(new Rect(pos[5].x + tmcount, pos[5].y, t2d[5].width, t2d[5].height), t2d[5]);
                if (anothersw[0] == "title")
                {
                    GUI.DrawTexture(new Rect(pos[11].x + tmcount, pos[11].y, t2d[11].width, t2d[11].height), t2d[11]);
                }
            }
            else if (titletype == 5)
            {			
                // Gallery buttons also require the left mouse button to be reported as released by
                // Input in the same pass.
                if (GUI.Button(new Rect(pos[7].x + tmcount, pos[7].y, t2d[7].width, t2d[7].height), new GUIContent(t2d[7], "7"), style[7]) && Input.GetMouseButtonUp(0))
                {
                    asn = 1;
                    titletype = 11;
                    Debug.Log("CGmode");
                    t2d[7] = LoadTexture2D("titleimage", title_cg_on);
                }
                if (GUI.Button(new Rect(pos[8].x + tmcount, pos[8].y, t2d[8].width, t2d[8].height), new GUIContent(t2d[8], "8"), style[8]) && Input.GetMouseButtonUp(0))
                {
                    asn = 2;
                    titletype = 11;
                    Debug.Log("scene");
                    t2d[8] = LoadTexture2D("titleimage", title_scene_on);
                }

                if (GUI.Button(new Rect(pos[9].x + tmcount, pos[9].y, t2d[9].width, t2d[9].height), new GUIContent(t2d[9], "9"), style[9]) && Input.GetMouseButtonUp(0))
                {
                    asn = 3;
                    titletype = 11;
                    Debug.Log("sound");
                    t2d[9] = LoadTexture2D("titleimage", title_sound_on);
                }

                if (GUI.Button(new Rect(pos[10].x + tmcount, pos[10].y, t2d[10].width, t2d[10].height), new GUIContent(t2d[10], "10"), style[10]) && Input.GetMouseButtonUp(0))
                {
                    Debug.Log("TitleBack");
                    t2d[10] = LoadTexture2D("titleimage", title_back_on);
                    titletype = 6;
                    changeswitch = true;
                }

                if (GUI.Button(new Rect(pos[15].x, pos[15].y, t2d[15].width, t2d[15].height), new GUIContent(t2d[15], "15"), style[3]))
                {
                    t2d[15] = LoadTexture2D("titleimage", "title_sp");
                    titletype = 55;
                    FadeInOutScript.StartAlphaFade(Color.black, true, 1.0f, 0f);
                }
            }
            else if (titletype == 6 || titletype == 11)
            {
                GUI.DrawTexture(new Rect(pos[7].x + tmcount, pos[7].y, t2d[7].width, t2d[7].height), t2d[7]);
                GUI.DrawTexture(new Rect(pos[8].x + tmcount, pos[8].y, t2d[8].width, t2d[8].height), t2d[8]);
                GUI.DrawTexture(new Rect(pos[9].x + tmcount, pos[9].y, t2d[9].width, t2d[9].height), t2d[9]);
                GUI.DrawTexture(new Rect(pos[10].x + tmcount, pos[10].y, t2d[10].width, t2d[10].height), t2d[10]);
            }
            else if (titletype == 53 || titletype == 55)
            {
                // Notice screen: t2d[24] is drawn at the screen offset, with a back button that
                // restores the menu it came from and a button that opens HPA[2].
                GUI.DrawTexture(new Rect(winaspx, winaspy, t2d[24].width, t2d[24].height), t2d[24]);
                if (GUI.Button(new Rect(pos[22].x, pos[22].y, t2d[22].width, t2d[22].height), new GUIContent(t2d[22], "22"), style[5]))
                {
                    FadeInOutScript.StartAlphaFade(Color.black, true, 1f, 0f);
                    if (titletype == 55)
                    {
                        titletype = 5;

                    }
                    else
                    {
                        titletype = 3;
                    }
                    // The slide offset is reset so the menu reappears in its resting place, and
                    // the BGM is loaded again.
                    tmcount = 0;
                    CreateSoundScript.instanse.LoadSound(bgmname);
                }
                if (GUI.Button(new Rect(pos[23].x, pos[23].y, t2d[23].width, t2d[23].height), new GUIContent(t2d[23], "23"), style[5]))
                {
                    Application.OpenURL(HPA[2]);
                }
            }

            if (titletype == 3 || titletype == 5)
            {
                // Buttons 13 and 14 open HPA[0] and HPA[1]; together with button 23,
                // HomePageAddress needs at least three non-blank lines.
                if (GUI.Button(new Rect(pos[13].x, pos[13].y, t2d[13].width, t2d[13].height), new GUIContent(t2d[13], "13"), style[3]))
                {
                    Application.OpenURL(HPA[0]);
                    t2d[13] = LoadTexture2D("titleimage", "title_tw");
                }
                if (GUI.Button(new Rect(pos[14].x, pos[14].y, t2d[14].width, t2d[14].height), new GUIContent(t2d[14], "14"), style[3]))
                {
                    Application.OpenURL(HPA[1]);
                    t2d[14] = LoadTexture2D("titleimage", "title_hp");
                }
            }
            else if (titletype == 1 || titletype == 2 || titletype == 4 || titletype == 10 || titletype == 6 || titletype == 11)
            {
                // In the non-resting states the three side buttons are drawn as images only.
                GUI.DrawTexture(new Rect(pos[13].x, pos[13].y, t2d[13].width, t2d[13].height), t2d[13]);
                GUI.DrawTexture(new Rect(pos[14].x, pos[14].y, t2d[14].width, t2d[14].height), t2d[14]);
                GUI.DrawTexture(new Rect(pos[15].x, pos[15].y, t2d[15].width, t2d[15].height), t2d[15]);
            }

        }//フリーモードおわり

        //置換状態になったら黒を描画
        if (blsw)
        {
            // The black cover is drawn after everything else, and every pass with blsw set also
            // stops all clickable maps.
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bgblack);
            ClickableMapScript.instanse.StopAllMap();
        }
        //大画面だった時念のために描画
        if (Screen.fullScreen)
        {
            // In fullscreen the band to the right of the project area, winaspx wide, is covered:
            // on a 1706-pixel mode with winaspx ≈ 213 the rect starts at x ≈ 1493.
            GUI.DrawTexture(new Rect(Screen.width - winaspx, 0, Screen.width, Screen.height), bgblack);
        }

        // Has to run after the buttons, because GUI.tooltip is set by the controls drawn in this
        // pass.
        HoverChack();//マウスオーバー判定

    }


    /// <summary>
    /// Public way back from the exit states: re-arms the AcrossScene latch, returns state 10 to the
    /// main menu and any other state to the gallery, and restores the exit button's normal image.
    /// </summary>
    public void InfoReset()
    {
        ass = 0;
        if (titletype == 10)
        {
            titletype = 3;
        }
        else
        {
            titletype = 5;
        }
        t2d[5] = LoadTexture2D("titleimage", title_exit);

    }

    /// <summary>
    /// Public setter that takes the background from the bgimage folder instead of titleimage.
    /// </summary>
    public void ChangeBG(string file_name)
    {
        //背景(書き方が下と違う)
        t2d[0] = LoadTexture2D("bgimage", file_name);
    }

    //テクスチャを指定したものに変える
    public Texture2D LoadTexture2D(string folder_name, string file_name)
    {
        // "empty" and empty names give a 0×0 texture, so OnGUI's rect for that slot has no size:
        // nothing is drawn and no point falls inside it to click.
        if (file_name == "empty" || file_name == string.Empty)
        {
            return new Texture2D(0, 0);
        }

        return FileLoad.LoadTexture2D(folder_name, file_name);
    }

    //ファイルから画像本体をLoadする 
    private byte[] LoadBytes(string path)
    {
        // Reads the whole file in one call; the length cast to int limits it to files under 2 GB,
        // and closing the reader also closes the stream.
        FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);
        BinaryReader bin = new BinaryReader(fs);
        byte[] bytes = bin.ReadBytes((int)bin.BaseStream.Length);
        bin.Close();
        return bytes;
    }

    private void titlesystemRead()
    {
        FileInfo fi = FileLoad.Filepathinfo("system", "title");
        try
        {
            using (StreamReader sr = new StreamReader(fi.OpenRead(), Encoding.UTF8))
            {
                // Blank lines are dropped before counting, so the first three non-blank lines are
                // positional: colour, layout, background.
                titlesystem = sr.ReadToEnd().Split(new[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
            }
        }
        catch (System.IO.FileNotFoundException e)
        {
            Debug.Log("ファイルが見つかりません。");
        }

        // Requires the title file: titlesystem is only assigned when the file is read.
        for (int i = 0; i < titlesystem.Length; i++)
        {
            string[] whsplit = titlesystem[i].Split(new[] { ' ', '=' }, System.StringSplitOptions.RemoveEmptyEntries);
            if (i == 0)
            {
                // First line: four components, each a number or "*" for 0; for example "255 255 0
                // 128" gives the yellow, half-transparent highlight built in SetPos.
                if (whsplit[0] == "*")
                {
                    buttonbg[0] = 0;
                }
                else
                {
                    buttonbg[0] = float.Parse(whsplit[0]);
                }
                if (whsplit[1] == "*")
                {
                    buttonbg[1] = 0;
                }
                else
                {
                    buttonbg[1] = float.Parse(whsplit[1]);
                }
                if (whsplit[2] == "*")
                {
                    buttonbg[2] = 0;
                }
                else
                {
                    buttonbg[2] = float.Parse(whsplit[2]);
                }
                if (whsplit[3] == "*")
                {
                    buttonbg[3] = 0;
                }
                else
                {
                    buttonbg[3] = float.Parse(whsplit[3]);
                }
            }
            else if (i == 1)
            {
                // Second line: layout number, with "*" meaning 0, the right column.
                if (whsplit[0] == "*")
                {
                    titlebuttonset = 0;
                }
                else
                {
                    titlebuttonset = int.Parse(whsplit[0]);
                }
            }
            else if (i == 2)
            {

                //背景


                if (whsplit.Length == 1)
                {
                    // Third line with one token is the logo count: "3" gives logo_num 3,
                    // background "titlepage3" and map names "titlepage3" and "titlepage3a".
                    logo_num = int.Parse(whsplit[0]);
                    title_bg = "titlepage" + whsplit[0];
                    title_freename1 = title_bg;
                    title_freename2 = title_bg + "a";
                }
                else
                {
                    // With two tokens the background name comes first and the logo count second;
                    // for example "bgtitle 2" gives title_bg "bgtitle" and logo_num 2.
                    logo_num = int.Parse(whsplit[1]);
                    title_bg = whsplit[0];
                    title_freename1 = title_bg;
                    title_freename2 = title_bg + "a";
                }

            }
            else
            {
                //デフォルト

                if (whsplit.Length > 1)
                {
                    // Remaining lines are "key=normal on"; single-token lines and unknown keys are
                    // ignored, and a "*" in a free line keeps the map name derived from the
                    // background.
                    if (whsplit[0] == "free")
                    {
                        if (whsplit[1] != "*")
                        {
                            title_freename1 = whsplit[1];
                        }
                        if (whsplit[2] != "*")
                        {
                            title_freename2 = whsplit[2];
                        }
                    }
                    else if (whsplit[0] == "start")
                    {
                        // Example: "start=btn_start btn_start_on" sets both images of button 1.
                        title_start = whsplit[1];
                        title_start_on = whsplit[2];
                    }
                    else if (whsplit[0] == "load")
                    {
                        title_load = whsplit[1];
                        title_load_on = whsplit[2];
                    }
                    else if (whsplit[0] == "config")
                    {
                        title_config = whsplit[1];
                        title_config_on = whsplit[2];
                    }
                    else if (whsplit[0] == "gallery")
                    {
                        title_gallery = whsplit[1];
                        title_gallery_on = whsplit[2];
                    }
                    else if (whsplit[0] == "exit")
                    {
                        title_exit = whsplit[1];
                        title_exit_on = whsplit[2];

                    }
                    else if (whsplit[0] == "gallery2")
                    {
                        title_gallery2 = whsplit[1];
                        title_gallery2_on = whsplit[2];

                    }
                    else if (whsplit[0] == "cg")
                    {
                        title_cg = whsplit[1];
                        title_cg_on = whsplit[2];

                    }
                    else if (whsplit[0] == "scene")
                    {
                        title_scene = whsplit[1];
                        title_scene_on = whsplit[2];

                    }
                    else if (whsplit[0] == "sound")
                    {
                        title_sound = whsplit[1];
                        title_sound_on = whsplit[2];
                    }
                    else if(whsplit[0] == "back")
                    {
                        title_back = whsplit[1];
                        title_back_on = whsplit[2];
                    }
                }
            }
        }
    }

    private void SoundNameRead()
    {
        FileInfo fi = FileLoad.Filepathinfo("system", "bgm");
        try
        {
            using (StreamReader sr = new StreamReader(fi.OpenRead(), Encoding.UTF8))
            {
                // Only the first non-blank line is used; its second token becomes the BGM name, so
                // "title=bgm01" gives "bgm01".
                soundname = sr.ReadToEnd().Split(new[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
            }
        }
        catch (System.IO.FileNotFoundException e)
        {
            Debug.Log("ファイルが見つかりません。");
            // A missing file returns early and leaves bgmname null.
            return;
        }

        string[] whsplit = soundname[0].Split(new[] { ' ', '=' }, System.StringSplitOptions.RemoveEmptyEntries);

        bgmname = whsplit[1];
    }
    //--options end--//
}
