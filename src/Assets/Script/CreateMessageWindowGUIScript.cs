/*
 * Runs the in-game message window of a scenario player: it pulls each text page from
 * LoadScenarioScript, reveals it one character at a time on a millisecond clock, and draws the
 * window, name plate, page-break cursor, system buttons and choice buttons with immediate-mode
 * GUI. Update turns keyboard, mouse and wheel input into advance, auto, skip, timed-wait and
 * choice states, kept in public flags that other scripts also set. Start has to run systemRead
 * before StartSystem, because texture names and font sizes come from it. Save, load and config
 * jumps black out the screen, then load another scene by name after a short timer.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;
using Screen = UnityEngine.Screen;

public class CreateMessageWindowGUIScript : MonoBehaviour
{
    /// <summary>
    /// Font for the message text styles style[0] and style[3]; the name style style[1] gets no font
    /// and keeps the default.
    /// </summary>
    public Font mplusfont;

    /// <summary>
    /// Static handle that other scripts use to reach this component; Start and StartSystem both
    /// assign it, so the component that started last is the one reached.
    /// </summary>
    public static CreateMessageWindowGUIScript instanse;
    /// <summary>
    /// Choice data handed over by Callselectdialog: index 0 holds a count as text ("5", "7", "9" or
    /// "11" show two to five choices), and choice k keeps its jump target at index 2k-1 and its
    /// label at index 2k. For example "7" shows three choices, read from indices 1 to 6.
    /// </summary>
    private static string[] jumpstg = new string[20];

    /// <summary>
    /// Lines of the gamewindow settings file, split on line breaks by systemRead with blank lines
    /// dropped.
    /// </summary>
    private string[] system;

    /// <summary>
    /// Window textures: [0] message window, [1] name plate, [2] choice window; StartSystem loads
    /// them over the transparent fill that Start puts in every slot first.
    /// </summary>
    private Texture2D[] t2d;
    private Texture2D[] c2d;

    /// <summary>
    /// A 1x1 fully transparent texture made in Awake, used to fill texture arrays so no slot is
    /// null before its real image is loaded.
    /// </summary>
    private Texture2D clear;
    /// <summary>
    /// Forty frames of the page-break cursor, indexed by line_num: 0-9 load Pagebreak9 down to
    /// Pagebreak0, 10-20 repeat the image at 9, 21-29 play 8 back down to 0, and 30-39 are
    /// transparent.
    /// </summary>
    private Texture2D[] t_line = new Texture2D[40];
    private Texture2D[] t3d;

    /// <summary>
    /// Character names read by CharaNameSet; NameColor holds the matching colour at the same index
    /// and ShowName looks both up.
    /// </summary>
    private string[] CharaName;
    private Color[] NameColor;

    /// <summary>
    /// A 1x1 opaque black texture, stretched for the fullscreen bars and for the full-screen
    /// blackout while blsw is set.
    /// </summary>
    private Texture2D bgblack;
    /// <summary>
    /// Top-left GUI positions in screen pixels: [0] message window, [1] name plate, [2] choice
    /// window; the letterbox offsets winaspx and winaspy are already included.
    /// </summary>
    private Vector2[] pos = new Vector2[3];

    /// <summary>
    /// Name label insets: [0] left, [1] top, and [2] taken off both width and height. Nothing here
    /// assigns them, so each is zero and the label fills the whole plate.
    /// </summary>
    private int[] naw_margin = new int[4];
    /// <summary>
    /// Choice layouts for two to five choices: [0] is the left inset, [1] is taken off the window
    /// width, and from [3] on each entry is the y offset of one choice row in the choice window.
    /// For two choices the rows sit 90 and 140 pixels below the window top.
    /// </summary>
    private int[] sel_margin2 = new int[] { 10, 20, 30, 90, 140 };
    private int[] sel_margin3 = new int[] { 10, 20, 30, 60, 110, 160 };
    private int[] sel_margin4 = new int[] { 10, 20, 30, 60, 100, 140, 180 };
    private int[] sel_margin5 = new int[] { 10, 20, 30, 55, 90, 125, 160, 195 };

    /// <summary>
    /// Message text insets: 25 from the left, 20 from the top, 80 taken off the width and 50 off
    /// the height of the message window texture.
    /// </summary>
    private int[] msw_margin = new int[] { 25, 20, 80, 50 };

    /// <summary>
    /// While true, OnGUI covers the whole screen in black; fade callbacks, a key press during a
    /// pending scene jump and callbk set it, and BKout clears it unless oneshot1 is set.
    /// </summary>
    public bool blsw = false;

    /// <summary>
    /// Seconds left before Update loads lebelname once acrossnow is on; it is only counted while
    /// acrossnow is true and is set to 1 after a load call.
    /// </summary>
    private float acrosstimer = 0.8f;
    private bool acrossnow = false;
    /// <summary>
    /// Letterbox offsets in pixels: half the extra width (winaspx) or height (winaspy) the screen
    /// has over the project size once scaled, added to every window and button position and used to
    /// place the black bars.
    /// </summary>
    private float winaspx;
    private float winaspy;
    /// <summary>
    /// Fullscreen state seen on the last check; ChackFullScWin compares it with Screen.fullScreen
    /// to notice a toggle.
    /// </summary>
    private bool oldFscreen;
    /// <summary>
    /// The text OnGUI actually draws; while a page is typing it holds a prefix of text, and it
    /// holds the whole page once typing ends.
    /// </summary>
    private string show_message = "empty";
    public string show_name = string.Empty;

    /// <summary>
    /// Text styles: [0] message text (white, its colour changed by ShowName), [1] name plate text,
    /// [2] only given a font size, [3] black copy of [0] drawn two pixels lower right as a shadow.
    /// </summary>
    private GUIStyle[] style = new GUIStyle[4];
    private GUIStyle Buttonstyle = new GUIStyle();
    private GUIStyle[] selectstyle = new GUIStyle[10];

    private int size = 4;

    private string lebelname = string.Empty;
    /// <summary>
    /// Choice picked with the arrow keys: 0 means none, 1 to 5 name the choice; mouse hover on a
    /// choice sets it back to 0.
    /// </summary>
    private int CursorNum = 0;
    /// <summary>
    /// Countdown in seconds, decremented once per OnGUI call without a tooltip; when it drops below
    /// zero HoverChack resets every hover highlight. Hovering a button sets it to 0.3.
    /// </summary>
    private float timecount = 0;
    private float feedcnt = 0;
    /// <summary>
    /// Button textures in this order: auto, skip, config, quick save, quick load, save, load,
    /// window off, help image shown while the window-off button is hovered.
    /// </summary>
    private Texture2D[] btn;
    /// <summary>
    /// hover holds the GUI tooltip of the current OnGUI pass; hosw counts OnGUI passes in a row
    /// with no tooltip and is set to 0 while any button is hovered.
    /// </summary>
    private string hover;
    private int hosw;
    /// <summary>
    /// Hover flags per tooltip number: nowflg is what the current pass sees, didflg what was last
    /// acted on, so textures and sounds change only when the two differ.
    /// </summary>
    private int[] nowflg = new int[20];
    private int[] didflg = new int[20];
    /// <summary>
    /// Set to 1 by GoOnReading and SkipGoOnReading and back to 0 at the start of each Update, so
    /// only the first advance in one frame fetches a page, even when several input paths and OnGUI
    /// try to advance in the same frame.
    /// </summary>
    private int SkipOnoneturn = 0;
    private int buttonMargin = 22;
    /// <summary>
    /// Current page-break frame index into t_line, 0 to 39; Update holds it at 39, a transparent
    /// frame, while a page is still typing.
    /// </summary>
    private int line_num = 0;
    /// <summary>
    /// Mouse wheel value for this frame, with its sign flipped so that rolling the wheel down gives
    /// a positive value that counts as an advance.
    /// </summary>
    private float scroll;
    /// <summary>
    /// Step of the fullscreen change sequence in ChackFullScWin; 0 means idle, and each later step
    /// runs on a separate Update call.
    /// </summary>
    private int cfwcnt = 0;
    /// <summary>
    /// m_textPos is the number of characters of text now shown; m_curTim is the millisecond
    /// timestamp of the last typing step or cursor frame, shared by both timers.
    /// </summary>
    private int m_textPos;
    private int m_curTim = 0;
    /// <summary>
    /// Milliseconds between typing steps or cursor frames; static, reset to 80 at the end of each
    /// typing pass, so a WordaSpeed outside 1 to 4 types at 80 ms per character.
    /// </summary>
    private static int speed = 100;
    /// <summary>
    /// Read together with System_show_skip: while it is 0 and both skip flags are on, Update
    /// cancels skipping once and sets it to 1; other scripts can set it.
    /// </summary>
    public int nextdidread = 0;
    /// <summary>
    /// Text and auto-advance speed settings copied from QSaveQLoadScript in StartSystem. WordaSpeed
    /// 1 to 4 picks the typing delay; AutoSpeed sets the auto pause to 4/AutoSpeed seconds.
    /// </summary>
    private int WordaSpeed;
    private int AutoSpeed;
    /// <summary>
    /// Seconds left in a scripted pause set by WaitTime; at zero the normal typing branch runs,
    /// while above zero the message is blanked and the next page is fetched once the pause ends.
    /// </summary>
    public float waittime = 0f;

    /// <summary>
    /// Seconds since the current page finished while auto mode is on; reset to zero each time auto
    /// mode advances.
    /// </summary>
    public float autotime = 0f;

    /// <summary>
    /// Debounce timer in seconds: while above zero the system buttons are drawn as plain images
    /// that cannot be clicked, and keyboard shortcuts are ignored; Update counts it down to zero.
    /// </summary>
    public float clickbuttontimer = 0f;

    /// <summary>
    /// Button overrides read from the SystemButton file: entry 2k replaces bpos[k].x and entry 2k+1
    /// replaces bpos[k].y for k 0 to 8, and zero means keep the computed position.
    /// </summary>
    private int[] addpos = new int[20];
    private string[] adposexy;
    private int buttonsize = 9;
    /// <summary>
    /// Button positions: 0-6 auto, skip, config, quick save, quick load, save, load; 7 window off;
    /// 9 page-break cursor; 8 is only set by the SystemButton overrides.
    /// </summary>
    private Vector2[] bpos = new Vector2[10];

    private bool FirstSystem = true;

    /// <summary>
    /// Frames between pages while Ctrl is held: skipcnt counts down each frame, and at zero one
    /// page is skipped and the counter reloads from this value, so 4 gives one page every four
    /// frames.
    /// </summary>
    public int skipcnta = 4;
    /// <summary>
    /// Project resolution and aspect mode read from PlayerPrefs in Awake: prj_size 1 fits the
    /// screen using a 16:9 test, 2 using a 4:3 test, and any other value, including the 0 that
    /// GetInt returns when the key is missing, adds no letterbox offset.
    /// </summary>
    private int prj_sizex = 1280;
    private int prj_sizey = 720;
    private int prj_size = 1;

    /// <summary>
    /// Text colour saved just before an advance resets style[0] to white; Callselectdialog puts it
    /// back so the question text keeps the speaker colour while choices are shown.
    /// </summary>
    private Color didcolor;

    /// <summary>
    /// The page shown before the current one; GoOnReading copies text here before fetching, and
    /// while a choice is open Update shows it each frame.
    /// </summary>
    private string backupmes = string.Empty;

    /// <summary>
    /// Full text of the current page from LoadScenarioScript; show_message reveals it a prefix at a
    /// time.
    /// </summary>
    private string text = string.Empty;

    /// <summary>
    /// Scene name read from the "from" PlayerPrefs key in StartSystem, which picks how the scenario
    /// state is restored on entry.
    /// </summary>
    private string GameFrom;

    /// <summary>
    /// Makes the first Update set both "base" and "from" to "GameMain" and reset the fade panel,
    /// once per scene load.
    /// </summary>
    private bool StartUpFirst = true;

    /// <summary>
    /// Whether the quick-load button and the F12 shortcut work; off when no quick save file exists
    /// at start, on again after a quick save.
    /// </summary>
    private bool Qloadsw = true;

    /// <summary>
    /// True while the Escape dialog is open; Update then skips input handling and the buttons are
    /// drawn without click handling, until DiaReset clears it.
    /// </summary>
    public bool DialogSwitch = false;

    private string FileName = "GameMaterial";

    private int Tfontsize = 28;
    private int Nfontsize = 24;

    /// <summary>
    /// Makes the first page that finishes typing reset the fade camera panel, once only.
    /// </summary>
    private bool PanelResetflg = true;

    /// <summary>
    /// Set when the scene was entered from anywhere other than GameMain, so the first log reset
    /// through CallFirstlog happens once after oneshot1 ends.
    /// </summary>
    private bool LogFirstResetSwitch = false;

    /// <summary>
    /// Shared state flags: stop_scenario freezes input handling, wait_select means choices are
    /// open, clickbutton marks input already taken by a button, show_next_text means the page is
    /// fully shown, show_skip is skip mode, and TutoWait hides the windows until a click.
    /// </summary>
    public bool stop_scenario = false;
    public bool TypeScene = false;
    public bool wait_select = false;
    public bool clickbutton = false;
    public bool show_msg_window = false;
    public bool show_name_window = false;
    public bool show_next_text = false;
    public bool show_skip = false;
    public bool System_show_skip = false;
    public bool TutoWait = false;

    public bool AutoModeSwitch = false;

    /// <summary>
    /// Texture names read by systemRead from the gamewindow file: the plain name, the "_on" name
    /// used while hovered or active, and the "N" name used for the save and load buttons while
    /// TypeScene is set.
    /// </summary>
    private string mes_window;
    private string name_window;
    private string Sys_auto;
    private string Sys_auto_on;
    private string Sys_autoN;
    private string Sys_skip;
    private string Sys_skip_on;
    private string Sys_skipN;
    private string Sys_config;
    private string Sys_config_on;
    private string Sys_configN;
    private string Sys_qsave;
    private string Sys_qsave_on;
    private string Sys_qsaveN;
    private string Sys_qload;
    private string Sys_qload_on;
    private string Sys_qloadN;
    private string Sys_save;
    private string Sys_save_on;
    private string Sys_saveN;
    private string Sys_load;
    private string Sys_load_on;
    private string Sys_loadN;
    /// <summary>
    /// oneshot1 turns on a timed sequence driven by oneshotpoint and oneshottime in Update: it
    /// hides the window, fades, restores game data and rolls the log back.
    /// </summary>
    public bool oneshot1 = false;
    private float oneshottime;
    private int oneshotpoint;
    /// <summary>
    /// skipcnt counts frames down to the next held-Ctrl skip; text_num is the length
    /// LoadScenarioScript reports for the current page and caps the typing.
    /// </summary>
    private int skipcnt;
    private int text_num;

    /// <summary>
    /// Sprite renderers for the message window, name plate and choice window; StartSystem gives
    /// them sprites and positions, then turns their renderers off.
    /// </summary>
    public SpriteRenderer[] sr;

    private void Awake()
    {
        // Runs before Start, so the project size is known before any layout is worked out.
        FileName = FileLoad.MaterialName;

        prj_sizex = PlayerPrefs.GetInt("prj_sizex");
        prj_sizey = PlayerPrefs.GetInt("prj_sizey");
        prj_size = PlayerPrefs.GetInt("prj_size");

        SetScreen();
        clear = new Texture2D(1, 1);
        clear.SetPixel(0, 0, new Color(0f, 0f, 0f, 0f));
        clear.Apply();
    }

    private void SetScreen()
    {
        // Orthographic size is half the visible height in world units, so with a 720-pixel project
        // height (integer 720/2 = 360) one world unit matches one project pixel.
        Camera.main.orthographicSize = prj_sizey / 2;
        oldFscreen = UnityEngine.Screen.fullScreen;
        // Letterbox offsets are only worked out when the game starts in fullscreen; in a window
        // both stay at their default of zero.
        if (UnityEngine.Screen.fullScreen)
        {
            if (prj_size == 1)
            {
                // The screen is taller than 16:9, so the project width fills the screen and bars
                // go above and below. For a 1280x1024 screen and a 1280x720 project:
                // 1280*1024/1280 = 1024 project pixels of height, so winaspy = (1024-720)/2 = 152.
                if (UnityEngine.Screen.currentResolution.height * 16 > UnityEngine.Screen.currentResolution.width * 9)
                {
                    float wid = prj_sizex * UnityEngine.Screen.currentResolution.height;
                    float chgheight = wid / UnityEngine.Screen.currentResolution.width;
                    winaspy = (chgheight - prj_sizey) / 2;
                }
                else
                {
                    // The screen is 16:9 or wider, so the project height fills it and bars go left
                    // and right. For 2560x1080 and 720 high: 720*2560/1080 is about 1706.7, so
                    // winaspx = (1706.7-1280)/2, about 213.3.
                    float hei = prj_sizey * UnityEngine.Screen.currentResolution.width;
                    float chgwegth = hei / UnityEngine.Screen.currentResolution.height;
                    winaspx = (chgwegth - prj_sizex) / 2;
                }
            }
            else if (prj_size == 2)
            {
                // Same fit as the 16:9 case but tested against 4:3, for projects with prj_size 2.
                if (UnityEngine.Screen.currentResolution.height * 4 > UnityEngine.Screen.currentResolution.width * 3)
                {
                    float wid = prj_sizex * UnityEngine.Screen.currentResolution.height;
                    float chgheight = wid / UnityEngine.Screen.currentResolution.width;
                    winaspy = (chgheight - prj_sizey) / 2;
                }
                else
                {
                    float hei = prj_sizey * UnityEngine.Screen.currentResolution.width;
                    float chgwegth = hei / UnityEngine.Screen.currentResolution.height;
                    winaspx = (chgwegth - prj_sizex) / 2;
                }
            }
        }
    }

    private void Start()
    {
        // Fills every texture slot with the transparent texture, clears the hover flags and
        // empties the static choice strings, so nothing is null or left over from an earlier
        // scene.
        instanse = this;
        t2d = new Texture2D[size];
        t3d = new Texture2D[size];
        for (int i = 0; size > i; i++)
        {
            t3d[i] = clear;
            t2d[i] = clear;
        }
        for (int i = 0; 20 > i; i++)
        {
            nowflg[i] = 0;
            didflg[i] = 0;
            jumpstg[i] = string.Empty;
        }

        c2d = new Texture2D[5];
        for (int i = 0; 5 > i; i++)
        {
            c2d[i] = clear;
        }

        bgblack = new Texture2D(1, 1);
        bgblack.SetPixel(0, 0, new Color(0f, 0f, 0f, 1f));
        bgblack.Apply();

        // Frames 30-39 are built as separate transparent textures, so the cursor is invisible for
        // ten of its forty steps.
        for (int i = 30; i < 40; i++)
        {
            t_line[i] = new Texture2D(1, 1);
            t_line[i].SetPixel(0, 0, new Color(0f, 0f, 0f, 0f));
            t_line[i].Apply();
        }
        // The loaded frames are stored in reverse name order, so indices 0 to 9 show Pagebreak9
        // down to Pagebreak0.
        t_line[0] = FileLoad.LoadTexture2D("sysimage", "Pagebreak9");
        t_line[1] = FileLoad.LoadTexture2D("sysimage", "Pagebreak8");
        t_line[2] = FileLoad.LoadTexture2D("sysimage", "Pagebreak7");
        t_line[3] = FileLoad.LoadTexture2D("sysimage", "Pagebreak6");
        t_line[4] = FileLoad.LoadTexture2D("sysimage", "Pagebreak5");
        t_line[5] = FileLoad.LoadTexture2D("sysimage", "Pagebreak4");
        t_line[6] = FileLoad.LoadTexture2D("sysimage", "Pagebreak3");
        t_line[7] = FileLoad.LoadTexture2D("sysimage", "Pagebreak2");
        t_line[8] = FileLoad.LoadTexture2D("sysimage", "Pagebreak1");
        t_line[9] = FileLoad.LoadTexture2D("sysimage", "Pagebreak0");
        // Indices 10 to 20 repeat frame 9 to hold the last image; 21 to 29 replay frames 8 down to
        // 0 to run the animation backwards.
        t_line[10] = t_line[9];
        t_line[11] = t_line[9];
        t_line[12] = t_line[9];
        t_line[13] = t_line[9];
        t_line[14] = t_line[9];
        t_line[15] = t_line[9];
        t_line[16] = t_line[9];
        t_line[17] = t_line[9];
        t_line[18] = t_line[9];
        t_line[19] = t_line[9];
        t_line[20] = t_line[9];
        t_line[21] = t_line[8];
        t_line[22] = t_line[7];
        t_line[23] = t_line[6];
        t_line[24] = t_line[5];
        t_line[25] = t_line[4];
        t_line[26] = t_line[3];
        t_line[27] = t_line[2];
        t_line[28] = t_line[1];
        t_line[29] = t_line[0];

        // Has to come before the styles below, which use Tfontsize and Nfontsize from the settings
        // file, and before StartSystem, which loads textures by the names it reads.
        systemRead();

        Buttonstyle = new GUIStyle();

        style[0] = new GUIStyle();
        style[0].fontSize = Tfontsize;
        style[0].richText = true;
        style[0].font = mplusfont;
        style[0].wordWrap = true;
        style[0].alignment = TextAnchor.UpperLeft;
        style[0].normal.textColor = Color.white;

        // Same as style[0] but black; OnGUI draws it first, shifted two pixels, as the text
        // shadow.
        style[3] = new GUIStyle();
        style[3].fontSize = Tfontsize;
        style[3].richText = true;
        style[3].font = mplusfont;
        style[3].wordWrap = true;
        style[3].alignment = TextAnchor.UpperLeft;
        style[3].normal.textColor = Color.black;

        style[1] = new GUIStyle();
        style[1].fontSize = Nfontsize;
        style[1].richText = true;
        style[1].wordWrap = false;
        style[1].alignment = TextAnchor.MiddleCenter;
        style[1].normal.textColor = Color.white;

        style[2] = new GUIStyle();
        style[2].fontSize = 22;

        // Runs last because it uses t2d, the button names and the styles prepared above.
        StartSystem();
    }

    private void StartSystem()
    {
        GameObject mcamera = GameObject.Find("Main Camera");
        GameFrom = PlayerPrefs.GetString("from");

        // Any jump target in PlayerPrefs marks this run as a TypeScene run, which loads the greyed
        // save/load images and turns those four buttons into plain images.
        if (PlayerPrefs.GetString("jumptarget") != string.Empty)
        {
            TypeScene = true;
        }

        instanse = this;
        FirstSystem = true;

        System_show_skip = QSaveQLoadScript.instanse.NonReadSkip;

        // SetPos needs these textures loaded first because it lays out from their widths and
        // heights.
        t2d[0] = FileLoad.LoadTexture2D("sysimage", mes_window);
        t2d[1] = FileLoad.LoadTexture2D("sysimage", name_window);
        t2d[2] = FileLoad.LoadTexture2D("sysimage", "choice_window");


        SetPos();

        // Pivot (0,1) is the sprite's top-left corner. GUI y grows downward and world y upward, so
        // y is half the height minus the GUI y; with a 1280x720 project, pos (40,520) becomes
        // world (-600,-160).
        sr[0].sprite = Sprite.Create(t2d[0], new Rect(0, 0, t2d[0].width, t2d[0].height), new Vector2(0f, 1f), 1.0f);
        sr[0].transform.localPosition = new Vector3(-(prj_sizex / 2) + pos[0].x, (prj_sizey / 2) - pos[0].y, 0f);

        sr[1].sprite = Sprite.Create(t2d[1], new Rect(0, 0, t2d[1].width, t2d[1].height), new Vector2(0f, 1f), 1.0f);
        sr[1].transform.localPosition = new Vector3(-(prj_sizex / 2) + pos[1].x, (prj_sizey / 2) - pos[1].y, 0f);

        sr[2].sprite = Sprite.Create(t2d[2], new Rect(0, 0, t2d[2].width, t2d[2].height), new Vector2(0f, 1f), 1.0f);
        sr[2].transform.localPosition = new Vector3(-(prj_sizex / 2) + pos[2].x, (prj_sizey / 2) - pos[2].y, 0f);

        // The sprites are placed but hidden; the visible window is the texture OnGUI draws.
        sr[0].GetComponent<Renderer>().enabled = false;
        sr[1].GetComponent<Renderer>().enabled = false;
        sr[2].GetComponent<Renderer>().enabled = false;

        btn = new Texture2D[buttonsize];

        // Slots get the transparent texture first so the array holds no null even if a load below
        // leaves one unset.
        for (int i = 0; i < buttonsize; i++)
        {
            btn[i] = clear;
        }

        btn[0] = FileLoad.LoadTexture2D("sysimage", Sys_auto);
        btn[1] = FileLoad.LoadTexture2D("sysimage", Sys_skip);
        btn[2] = FileLoad.LoadTexture2D("sysimage", Sys_config);
        btn[3] = FileLoad.LoadTexture2D("sysimage", Sys_qsave);
        btn[4] = FileLoad.LoadTexture2D("sysimage", Sys_qload);
        btn[5] = FileLoad.LoadTexture2D("sysimage", Sys_save);
        btn[6] = FileLoad.LoadTexture2D("sysimage", Sys_load);
        btn[7] = FileLoad.LoadTexture2D("sysimage", "winoff_");
        btn[8] = FileLoad.LoadTexture2D("sysimage", "mes_help");

        // TypeScene swaps in the "N" images for quick save, quick load, save and load; OnGUI then
        // draws them without click handling.
        if (TypeScene)
        {
            btn[3] = FileLoad.LoadTexture2D("sysimage", Sys_qsaveN);
            btn[4] = FileLoad.LoadTexture2D("sysimage", Sys_qloadN);
            btn[5] = FileLoad.LoadTexture2D("sysimage", Sys_saveN);
            btn[6] = FileLoad.LoadTexture2D("sysimage", Sys_loadN);
        }

        // Quick load starts disabled when the quick save slot file does not exist; CallJumpQsave
        // and the quick-save button turn it back on.
        string path = FileLoad.SavePath() + "/savedata00d";
        if (!File.Exists(path))
        {
            Qloadsw = false;
        }

        for (int i = 0; i < 10; i++)
        {
            selectstyle[i] = new GUIStyle();
            selectstyle[i].fontSize = 22;
            selectstyle[i].richText = true;
            selectstyle[i].wordWrap = true;
            selectstyle[i].alignment = TextAnchor.UpperCenter;
            selectstyle[i].normal.textColor = Color.white;
        }

        CharaNameSet();

        // Coming from the title screen: stop the music, fetch the first page at once and fade in
        // from black.
        if (GameFrom == "GameTitle")//前がゲームタイトルなら
        {
            CreateSoundScript.instanse.StopSound();
            GoOnReading();
            FadeInOutScript.StartAlphaFade(Color.black, true, 0.01f, 0.01f);
        }

        if (GameFrom == "SceneMode")
        {
            CreateSoundScript.instanse.StopSound();
            FadeInOutScript.StartAlphaFade(Color.black, true, 0.01f, 0.01f);
        }

        // Returning from the save, load or config scenes restores the back log and game data,
        // unless a game was just loaded, in which case the log is cleared and rebuilt from the
        // first entry below.
        if (GameFrom == "SaveScene" || GameFrom == "LoadScene" || GameFrom == "GameConfig")//前がロードセーブシーンなら
        {
            if (PlayerPrefs.GetString("base") != "LoadGame")
            {
                QSaveQLoadScript.instanse.LoadBackLog();
            }
            else
            {
                LoadScenarioScript.resetlog();
            }

            QSaveQLoadScript.instanse.AgainGameData1();
            QSaveQLoadScript.instanse.AgainGameData2();
            CreateVoiceScript.instanse.StopVoice();
            if (PlayerPrefs.GetString("base") == "LoadGame")
            {
                QSaveQLoadScript.instanse.CallFirstlog();
            }

            // Shows the window with the page already complete, so the restored text stays on
            // screen until the next advance.
            show_msg_window = true;
            show_next_text = true;
            clickbutton = false;
            wait_select = false;
            show_skip = false;
            clickbutton = false;
        }

        // Returning from the map restores the saved state and appends the saved page as a new log
        // entry, storing the voice name and a voice flag of 1 only when a voice name exists.
        if (GameFrom == "GameMap")
        {
            QSaveQLoadScript.instanse.LoadBackLog();
            QSaveQLoadScript.instanse.AgainGameData1();
            QSaveQLoadScript.instanse.AgainGameData2();
            CreateVoiceScript.instanse.StopVoice();
            clickbutton = false;

            string v = QSaveQLoadScript.instanse.ReturnVoicename();
            string te = QSaveQLoadScript.instanse.ReturnText();
            Debug.Log(v);
            if (v != string.Empty && v != "empty")
            {
                LoadScenarioScript.log_voice[LoadScenarioScript.log_num] = v;
                LoadScenarioScript.logs_vs[LoadScenarioScript.log_num] = 1;
            }
            else
            {
                LoadScenarioScript.log_voice[LoadScenarioScript.log_num] = "empty";
                LoadScenarioScript.logs_vs[LoadScenarioScript.log_num] = 0;
            }
            LoadScenarioScript.logs[LoadScenarioScript.log_num] = te;

            LoadScenarioScript.log_num++;
        }

        // Any entry other than GameMain lets the first-log reset run once when oneshot1 finishes.
        if (PlayerPrefs.GetString("base") != "GameMain")
        {
            LogFirstResetSwitch = true;
        }

        // After a load the log restarts with a single entry at index 0 built from the saved voice,
        // name and text; the name "empty" means the line has no speaker and only the text is
        // stored.
        if (PlayerPrefs.GetString("base") == "LoadGame")
        {
            string v = QSaveQLoadScript.instanse.ReturnVoicename();
            string te = QSaveQLoadScript.instanse.ReturnText();
            string na = QSaveQLoadScript.instanse.ReturnName();
            Debug.Log(v);
            if (v != string.Empty && v != "empty")
            {
                LoadScenarioScript.log_voice[0] = v;
                LoadScenarioScript.logs_vs[0] = 1;
            }
            else
            {
                LoadScenarioScript.log_voice[0] = "empty";
                LoadScenarioScript.logs_vs[0] = 0;
            }
            LoadScenarioScript.log_num = 1;
            if (na == "empty")
            {
                LoadScenarioScript.logs[0] = te;
            }
            else
            {
                LoadScenarioScript.logs[0] = na + string.Empty + te;
            }
        }

        // Speed settings are copied once here; a later change elsewhere does not reach this scene
        // until it reloads.
        WordaSpeed = QSaveQLoadScript.instanse.WordSpeed;
        AutoSpeed = QSaveQLoadScript.instanse.AutoSpeed;

        // Read-state data is loaded last, after all log and game-data restores above.
        QSaveQLoadScript.instanse.LoadDidRead();
    }

    private void SetPos()
    {
        // Message window centred horizontally and resting on the bottom edge. With a 1280x720
        // project and a 1200x200 window: x = 640-600 = 40, y = 720-200 = 520.
        pos[0] = new Vector2(prj_sizex / 2 - t2d[0].width / 2, (prj_sizey) - t2d[0].height);
        // The name plate sits right above the message window, left-aligned with it.
        pos[1] = new Vector2(pos[0].x, pos[0].y - t2d[1].height);
        // The choice window is centred horizontally with its bottom edge at the vertical centre of
        // the project area.
        pos[2] = new Vector2(prj_sizex / 2 - t2d[2].width / 2, prj_sizey / 2 - t2d[2].height);

        for (int i = 0; 3 > i; i++)
        {
            pos[i].x += winaspx;
            pos[i].y += winaspy;
        }

        // Default button column: 100 pixels left of the message window's right edge, starting 5
        // pixels below its top and 24 pixels apart; the window-off button sits 20 pixels above the
        // window, 22 pixels from its right edge.
        buttonMargin = 24;
        bpos[0] = new Vector2(pos[0].x + t2d[0].width - 100, pos[0].y + 5);
        bpos[1] = new Vector2(pos[0].x + t2d[0].width - 100, pos[0].y + 5 + buttonMargin);
        bpos[2] = new Vector2(pos[0].x + t2d[0].width - 100, pos[0].y + 5 + buttonMargin * 2);
        bpos[3] = new Vector2(pos[0].x + t2d[0].width - 100, pos[0].y + 5 + buttonMargin * 3);
        bpos[4] = new Vector2(pos[0].x + t2d[0].width - 100, pos[0].y + 5 + buttonMargin * 4);
        bpos[5] = new Vector2(pos[0].x + t2d[0].width - 100, pos[0].y + 5 + buttonMargin * 5);
        bpos[6] = new Vector2(pos[0].x + t2d[0].width - 100, pos[0].y + 5 + buttonMargin * 6);
        bpos[7] = new Vector2(pos[0].x + t2d[0].width - 22, pos[0].y - 20);
        // The page-break cursor has a fixed default position, moved only by the letterbox offsets.
        bpos[9] = new Vector2(1046 + winaspx, 680 + winaspy);

        // Cleared before each read so an override from an earlier layout pass does not survive
        // when SetPos runs again after a fullscreen change.
        for (int i = 0; addpos.Length > i; i++)
        {
            addpos[i] = 0;
        }

        // Runs after the defaults above, so file positions win; the button defaults were already
        // computed from the earlier pos[0], so a MesWin entry moves the window but not the
        // buttons.
        Windowpos();

        // The SystemButton overrides are applied last and have the final say over both the
        // defaults and poswindow.
        ReadAddPos();
        if (addpos[0] != 0)
        {
            bpos[0].x = addpos[0] + winaspx;
        }
        if (addpos[1] != 0)
        {
            bpos[0].y = addpos[1] + winaspy;
        }
        if (addpos[2] != 0)
        {
            bpos[1].x = addpos[2] + winaspx;
        }
        if (addpos[3] != 0)
        {
            bpos[1].y = addpos[3] + winaspy;
        }
        if (addpos[4] != 0)
        {
            bpos[2].x = addpos[4] + winaspx;
        }
        if (addpos[5] != 0)
        {
            bpos[2].y = addpos[5] + winaspy;
        }
        if (addpos[6] != 0)
        {
            bpos[3].x = addpos[6] + winaspx;
        }
        if (addpos[7] != 0)
        {
            bpos[3].y = addpos[7] + winaspy;
        }
        if (addpos[8] != 0)
        {
            bpos[4].x = addpos[8] + winaspx;
        }
        if (addpos[9] != 0)
        {
            bpos[4].y = addpos[9] + winaspy;
        }
        if (addpos[10] != 0)
        {
            bpos[5].x = addpos[10] + winaspx;
        }
        if (addpos[11] != 0)
        {
            bpos[5].y = addpos[11] + winaspy;
        }
        if (addpos[12] != 0)
        {
            bpos[6].x = addpos[12] + winaspx;
        }
        if (addpos[13] != 0)
        {
            bpos[6].y = addpos[13] + winaspy;
        }
        if (addpos[14] != 0)
        {
            bpos[7].x = addpos[14] + winaspx;
        }
        if (addpos[15] != 0)
        {
            bpos[7].y = addpos[15] + winaspy;
        }
        if (addpos[16] != 0)
        {
            bpos[8].x = addpos[16] + winaspx;
        }
        if (addpos[17] != 0)
        {
            bpos[8].y = addpos[17] + winaspy;
        }
    }

    private void ReadAddPos()
    {
        string[] sp;
        // Each line of the SystemButton file is split on spaces and '=' and its second token goes
        // into addpos by line order; lines with fewer than two tokens leave zero, which keeps that
        // coordinate as it is.
        FileInfo txtf = FileLoad.Filepathinfo("system", "SystemButton");
        try
        {
            using (StreamReader sr = new StreamReader(txtf.OpenRead(), Encoding.UTF8))
            {
                adposexy = sr.ReadToEnd().Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

                // Stops at the shorter of the line count and the 20 addpos slots; extra lines are
                // ignored.
                for (int i = 0; adposexy.Length > i && addpos.Length > i; i++)
                {
                    sp = adposexy[i].Split(new[] { ' ', '=' }, StringSplitOptions.RemoveEmptyEntries);
                    // Only a missing file is caught, so a non-numeric value lets int.Parse throw
                    // out of this method.
                    if (sp.Length > 1) addpos[i] = int.Parse(sp[1]);
                }
            }
        }
        catch (FileNotFoundException)
        {
        }
    }

    private void Windowpos()
    {
        string[] sp;
        // Each line of the poswindow file is "Key x y" with spaces or '=' as separators; a known
        // key replaces that element's position, and unknown keys are ignored.
        FileInfo txtp = FileLoad.Filepathinfo("system", "poswindow");
        try
        {
            using (StreamReader sr = new StreamReader(txtp.OpenRead(), Encoding.UTF8))
            {
                adposexy = sr.ReadToEnd().Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                int genum;
                for (int i = 0; adposexy.Length > i; i++)
                {
                    // 999 means the line named no button, so the letterbox offset is not added a
                    // second time for window entries, which already added it themselves.
                    genum = 999;  
                    sp = adposexy[i].Split(new[] { ' ', '=' }, StringSplitOptions.RemoveEmptyEntries);

                    switch (sp[0])
                    {
                        case "Auto":
                            bpos[0] = new Vector2(int.Parse(sp[1]), int.Parse(sp[2]));
                            genum = 0;
                            break;
                        case "Skip":
                            bpos[1] = new Vector2(int.Parse(sp[1]), int.Parse(sp[2]));
                            genum = 1;
                            break;
                        case "Config":
                            bpos[2] = new Vector2(int.Parse(sp[1]), int.Parse(sp[2]));
                            genum = 2;
                            break;
                        case "Qsave":
                            bpos[3] = new Vector2(int.Parse(sp[1]), int.Parse(sp[2]));
                            genum = 3;
                            break;
                        case "Qload":
                            bpos[4] = new Vector2(int.Parse(sp[1]), int.Parse(sp[2]));
                            genum = 4;
                            break;
                        case "Save":
                            bpos[5] = new Vector2(int.Parse(sp[1]), int.Parse(sp[2]));
                            genum = 5;
                            break;
                        case "Load":
                            bpos[6] = new Vector2(int.Parse(sp[1]), int.Parse(sp[2]));
                            genum = 6;
                            break;
                        case "Winoff":
                            bpos[7] = new Vector2(int.Parse(sp[1]), int.Parse(sp[2]));
                            genum = 7;
                            break;
                        case "PageBreak":
                            bpos[9] = new Vector2(int.Parse(sp[1]), int.Parse(sp[2]));
                            genum = 9;
                            break;
                        case "MesWin":
                            pos[0] = new Vector2(int.Parse(sp[1]), int.Parse(sp[2]));
                            pos[0].x += winaspx;
                            pos[0].y += winaspy;
                            break;
                        case "NameWin":
                            pos[1] = new Vector2(int.Parse(sp[1]), int.Parse(sp[2]));
                            pos[1].x += winaspx;
                            pos[1].y += winaspy;
                            break;
                        case "SelWin":
                            pos[2] = new Vector2(int.Parse(sp[1]), int.Parse(sp[2]));
                            pos[2].x += winaspx;
                            pos[2].y += winaspy;
                            break;
                    }
                    // File values are given in project pixels; the letterbox offset is added here
                    // so they line up with the scaled screen.
                    if (genum != 999)
                    {
                        bpos[genum].x = bpos[genum].x + winaspx;
                        bpos[genum].y = bpos[genum].y + winaspy;
                    }
                }
            }
        }
        catch (FileNotFoundException)
        {
            Debug.Log("ファイルが見つかりません。");
        }
    }

    private void CharaNameSet()
    {
        string[] mychrs;
        string[] mychrs2;
        float r = 0;
        float g = 0;
        float b = 0;
        // Each entry is "Name R G B" with 0 to 255 components. For "X=255 128 0", X gets the
        // colour (1, 0.502, 0), fully opaque.
        mychrs = QSaveQLoadScript.instanse.LoadCharaName();
        CharaName = new string[mychrs.Length];
        NameColor = new Color[mychrs.Length];
        for (int i = 0; mychrs.Length > i; i++)
        {
            mychrs2 = mychrs[i].Split(new[] { ' ', '=' }, StringSplitOptions.RemoveEmptyEntries);
            CharaName[i] = mychrs2[0];    //名前
            r = float.Parse(mychrs2[1]);
            g = float.Parse(mychrs2[2]);
            b = float.Parse(mychrs2[3]);
            NameColor[i] = new Color(r / 255f, g / 255f, b / 255f, 1f);
        }
    }

    private void Update()
    {
        // Clears the one-advance-per-frame guard so this frame can fetch one new page.
        SkipOnoneturn = 0;
        if (UnityEngine.Input.GetMouseButtonDown(0))
        {
        }

        // Runs once per scene load: it records GameMain as both base and source scene, so a later
        // scene sees this as where it came from.
        if (StartUpFirst)
        {
            StartUpFirst = false;

            PlayerPrefs.SetString("base", "GameMain");
            PlayerPrefs.SetString("from", "GameMain");

            SingletonMonoBehaviour<FadeCamera>.Instance.ResetPanel();
        }

        // Negated so that rolling the wheel toward the user, a negative axis value, counts as an
        // advance.
        scroll = UnityEngine.Input.GetAxis("Mouse ScrollWheel");
        scroll = scroll * -1;
        // Input and text updates run only while no background change is in progress and the Escape
        // dialog is closed.
        if (Sprite2DBGImageScript.chenge_bg_prosses == 0 && !DialogSwitch)
        {
            // Hides the window, starts a fade to black on the pass where oneshottime is exactly 1,
            // and counts it down; at zero the saved game data comes back and the log moves back
            // two entries.
            if (QSaveQLoadScript.instanse.didbgano && (oneshotpoint == 4 && oneshot1))
            {
                show_msg_window = false;
                if (oneshottime == 1)
                {
                    FadeInOutScript.StartAlphaFade(Color.black, false, 2f, 0.1f);
                    Debug.Log("last?3");
                }
                if (oneshottime != 0)
                {
                    oneshottime -= Time.deltaTime;
                    if (oneshottime < 0)
                    {
                        oneshottime = 0;
                    }
                }
                else
                {
                    QSaveQLoadScript.instanse.AgainGameData2();
                    // Log rollback: with log_num 5 the voice flag of entry 3 is cleared and
                    // log_num becomes 3; with fewer than two entries the log is emptied.
                    if (LoadScenarioScript.log_num < 2)
                    {
                        LoadScenarioScript.log_num = 0;
                        LoadScenarioScript.logs_vs[0] = 0;
                    }
                    else
                    {
                        LoadScenarioScript.logs_vs[LoadScenarioScript.log_num - 2] = 0;
                        LoadScenarioScript.log_num = LoadScenarioScript.log_num - 2;
                    }
                    oneshotpoint = 0;
                    oneshot1 = false;
                    show_msg_window = true;
                    FadeInOutScript.StartAlphaFade(Color.black, true, 2f, 0.1f);
                    Debug.Log("last?2");
                }
            }

            // Stays out of input while the scroll view is open or the scenario is stopped, so keys
            // meant for those do not advance the text.
            if (!CreateScrollViewGUIScript.show_flag && !stop_scenario)
            {
                // Windowをアクティブにする/しない
                if (UnityEngine.Input.GetKeyDown(KeyCode.Space) || UnityEngine.Input.GetMouseButtonDown(1))
                {
                    // Space or right click toggles the window; the next branches are skipped that
                    // frame, so the same press does not also advance.
                    show_msg_window = !show_msg_window;
                    ChengeActive(show_msg_window);
                }

                else
                if ((UnityEngine.Input.GetKeyDown(KeyCode.Return) || UnityEngine.Input.GetKey(KeyCode.KeypadEnter) || scroll > 0.0f || (UnityEngine.Input.GetMouseButtonDown(0) && !clickbutton)) && (show_msg_window && show_next_text && !wait_select && !show_skip && hosw > 4 && !UnityEngine.Input.GetKey(KeyCode.LeftControl) && !UnityEngine.Input.GetKey(KeyCode.RightControl))
                    || (show_message == "" && text == "" && waittime == 0 && !wait_select && !show_skip))
                {
                    // Reached on an advance key, wheel or unclaimed click when the page is
                    // complete, no choice or skip is active, Ctrl is up and the pointer has been
                    // off every button for more than four OnGUI passes, or when the page and its
                    // text are both empty and no wait is set, which fetches the next page with no
                    // input.
                    if (!QSaveQLoadScript.instanse.VoiceOffChangePage)
                    {
                        CreateVoiceScript.instanse.StopVoice();
                    }

                    // Saves the speaker colour before the reset to white, so a choice shown next
                    // can restore it.
                    didcolor = style[0].normal.textColor;
                    style[0].normal.textColor = Color.white;

                    GoOnReading();
                }
                else //すぐメッセージ出力
                if (UnityEngine.Input.GetKeyDown(KeyCode.Return) || UnityEngine.Input.GetKey(KeyCode.KeypadEnter) || scroll > 0.0f || (UnityEngine.Input.GetMouseButtonDown(0) && !clickbutton))
                {
                    // The same inputs while the page is still typing finish it at once instead of
                    // fetching a new page.
                    if (show_msg_window && !show_next_text && !wait_select && !show_skip)
                    {
                        m_textPos = text.Length;
                        show_message = text;
                    }
                }

                // While hidden, Enter or a click brings the window back; the Space toggle is
                // handled above.
                if (!show_msg_window)
                {
                    if (UnityEngine.Input.GetKeyDown(KeyCode.Return) || UnityEngine.Input.GetKey(KeyCode.KeypadEnter) || (UnityEngine.Input.GetMouseButtonDown(0) && !clickbutton))
                    {
                        show_msg_window = true;
                        ChengeActive(show_msg_window);
                    }
                }

                if (oneshot1)
                {
                    // oneshotpoint 5 moves to the hide-and-fade step handled at the top of Update
                    // on later frames.
                    if (oneshotpoint == 5)
                    {
                        oneshotpoint = 4;
                        show_msg_window = false;
                    }

                    // oneshotpoint 0 while oneshot1 is set ends the sequence: game data is
                    // restored, the normal flags come back, and the scene fades in from black.
                    if (oneshotpoint == 0)
                    {
                        QSaveQLoadScript.instanse.AgainGameData2();
                        oneshot1 = false;
                        blsw = false;
                        clickbutton = false;
                        show_msg_window = true;
                        show_next_text = true;
                        show_skip = false;
                        if (LogFirstResetSwitch)
                        {
                            QSaveQLoadScript.instanse.CallFirstlog();
                            LogFirstResetSwitch = false;
                        }
                        FadeInOutScript.StartAlphaFade(Color.black, true, 1f, 0.1f);
                        Debug.Log("last?1");
                    }
                }


                //テキストが整う前の処理
                if (waittime == 0 && !TutoWait)
                {
                    if (show_msg_window && !show_next_text)
                    {
                        // Whole milliseconds since startup; the typing and cursor timers both
                        // compare against m_curTim.
                        int nowtim = (int)(Time.realtimeSinceStartup * 1000);
                        // Typing delays: 1 is 30 ms, 2 is 10 ms, 3 is 1 ms per character; 4 also
                        // adds one character every frame on top of the timed step, so it shows at
                        // least two characters per frame.
                        if (WordaSpeed == 1)
                        {
                            speed = 30;
                        }
                        else
                        if (WordaSpeed == 2)
                        {
                            speed = 10;
                        }
                        else
                        if (WordaSpeed == 3)
                        {
                            speed = 1;
                        }
                        else
                        if (WordaSpeed == 4)
                        {
                            speed = 1;
                            m_textPos++;
                        }

                        // One character is added each time the delay has passed. With speed 30 a
                        // 20-character page needs about 21 steps, roughly 630 ms.
                        if (nowtim - m_curTim >= speed)
                        {
                            m_curTim = nowtim;
                            // Substring takes the first m_textPos characters: for "abc" steps 0 to
                            // 3 show "", "a", "ab", "abc", and the next step finishes the page.
                            // The text_num check ends typing early when the reported length is
                            // shorter than the string.
                            if (m_textPos <= text_num && m_textPos <= text.Length)//m_textPos番目の文字まで表示
                            {
                                if (text != null)
                                {
                                    show_message = text.Substring(0, m_textPos);
                                }
                                ++m_textPos;
                            }
                            else
                            {
                                // End of typing: the whole text is shown and show_next_text allows
                                // the next advance; the fade panel reset runs only for the first
                                // page that finishes.
                                show_message = text;
                                show_next_text = true;
                                if (PanelResetflg == true)
                                {
                                    PanelResetflg = false;
                                    SingletonMonoBehaviour<FadeCamera>.Instance.ResetPanel();
                                }
                            }
                        }
                        // Holds the cursor on its transparent last frame while typing, so it
                        // starts its loop only after the page is complete.
                        line_num = 39;
                    }

                    // The page-break cursor moves one frame every 80 ms and wraps from 39 to 0, so
                    // a full loop takes 3.2 seconds. It shares m_curTim with typing, so it does
                    // not move while typing resets the clock.
                    int nowtim2 = (int)(Time.realtimeSinceStartup * 1000);
                    speed = 80;
                    if (nowtim2 - m_curTim >= speed)
                    {
                        m_curTim = nowtim2;
                        line_num++;
                        if (line_num > 39)
                        {
                            line_num = 0;
                        }
                    }
                }//待ち時間中の処理
                else
                if (!TutoWait)
                {
                    // A click or advance key sets the pause to zero; the subtraction below then
                    // makes it negative, so the pause ends in this same frame.
                    if (UnityEngine.Input.GetKeyDown(KeyCode.Return) || UnityEngine.Input.GetKeyDown(KeyCode.KeypadEnter) || scroll > 0.0f || (UnityEngine.Input.GetMouseButtonDown(0) && !clickbutton))
                    {
                        waittime = 0f;
                    }
                    // The message stays blank for the whole pause.
                    show_message = string.Empty;

                    waittime -= Time.deltaTime;
                    // When the pause runs out it is set back to zero, so the typing branch runs
                    // again from the next frame, and the next page is fetched now.
                    if (waittime < 0)
                    {
                        waittime = 0;
                        didcolor = style[0].normal.textColor;
                        style[0].normal.textColor = Color.white;

                        GoOnReading();//待ち時間終了次のテキストへ
                    }
                }

                // Any advance input, including the A key, turns auto mode off and restores the
                // plain auto image; the 0.1-second debounce keeps the A press from turning it
                // straight back on through KeyBoardControll.
                if (UnityEngine.Input.GetKeyDown(KeyCode.Return) || UnityEngine.Input.GetKey(KeyCode.KeypadEnter) || scroll > 0.0f || UnityEngine.Input.GetMouseButtonDown(0) || UnityEngine.Input.GetKeyDown(KeyCode.A))
                {
                    if (AutoModeSwitch && !clickbutton)
                    {
                        clickbuttontimer = 0.1f;
                        AutoModeSwitch = false;
                        btn[0] = FileLoad.LoadTexture2D("sysimage", Sys_auto);
                    }
                }

                //自動送りモード
                if (AutoModeSwitch && show_next_text && !wait_select)
                {
                    autotime += Time.deltaTime;

                    // Auto waits 4/AutoSpeed seconds after a page finishes and also until any
                    // voice stops: AutoSpeed 2 gives 2 seconds, and AutoSpeed 0 gives an infinite
                    // wait, so it never advances.
                    if (autotime > (4f / AutoSpeed) && !CreateVoiceScript.instanse.VoicePlayNow())
                    {
                        autotime = 0;
                        didcolor = style[0].normal.textColor;
                        style[0].normal.textColor = Color.white;

                        GoOnReading();
                    }
                }

                //ボタン類
                if (UnityEngine.Input.GetMouseButtonDown(0) || UnityEngine.Input.GetKeyDown(KeyCode.K) || UnityEngine.Input.GetKeyDown(KeyCode.A) || UnityEngine.Input.GetKeyDown(KeyCode.S) || UnityEngine.Input.GetKeyDown(KeyCode.L) || UnityEngine.Input.GetKeyDown(KeyCode.C) || UnityEngine.Input.GetKeyDown(KeyCode.F11) || UnityEngine.Input.GetKeyDown(KeyCode.F12))
                {
                    // With Ctrl held these keys are left to held-Ctrl skipping.
                    if (!UnityEngine.Input.GetKey(KeyCode.LeftControl) && !UnityEngine.Input.GetKey(KeyCode.RightControl))
                    {
                        // Pressing a key or clicking during skip mode fetches one more page, then,
                        // if no choice opened, leaves skip mode and shows that page complete.
                        if (show_skip && !wait_select)
                        {
                            clickbuttontimer = 0.1f;
                            didcolor = style[0].normal.textColor;
                            style[0].normal.textColor = Color.white;

                            show_name_window = false;
                            GoOnReading();

                            if (!wait_select)
                            {
                                show_skip = false;
                                m_textPos = text.Length;
                                show_message = text;
                            }
                        }

                        // The skip button goes back to its plain image even when skip mode stays
                        // on, for example when a choice opened.
                        btn[1] = FileLoad.LoadTexture2D("sysimage", Sys_skip);

                        if (clickbuttontimer == 0)
                        {
                            show_skip = false;
                            clickbutton = false;
                        }
                    }
                }
                // Button input is only claimed for the frame the mouse goes up or while the
                // debounce has run out.
                if (UnityEngine.Input.GetMouseButtonUp(0) || clickbuttontimer == 0)
                {
                    clickbutton = false;
                }

                //text skip mode on
                if (UnityEngine.Input.GetKeyDown(KeyCode.LeftControl) || UnityEngine.Input.GetKeyDown(KeyCode.RightControl))
                {
                    // Pressing Ctrl skips one page at once; later pages while it stays held come
                    // from the counter lower in Update.
                    if (!wait_select && show_msg_window)
                    {
                        show_skip = true;

                        clickbuttontimer = 0.1f;
                        didcolor = style[0].normal.textColor;
                        style[0].normal.textColor = Color.white;

                        SkipGoOnReading();
                    }
                }

                //text skip mode off
                if (UnityEngine.Input.GetKeyUp(KeyCode.LeftControl) || UnityEngine.Input.GetKeyUp(KeyCode.RightControl))
                {
                    // Releasing Ctrl leaves skip mode and makes sure the window is shown again.
                    show_skip = false;
                    show_msg_window = true;
                }

                // While skip mode is on, a new page is fetched every frame with its text shown
                // complete, and a pending background change is forced to finish at once.
                if (show_skip && !wait_select)
                {
                    if (clickbuttontimer < 0.5)
                    {
                        style[0].normal.textColor = Color.white;
                    }

                    show_msg_window = true;
                    ChengeActive(show_msg_window);
                    SkipGoOnReading();
                    Sprite2DBGImageScript.chenge_bg_prosses = 0;
                    Sprite2DBGImageScript.instanse.QChengeBGStart();
                }

                // With the NonReadSkip setting copied into System_show_skip, skip mode is
                // cancelled here while nextdidread is 0, and nextdidread is then set to 1.
                if (nextdidread == 0 && System_show_skip && show_skip)
                {
                    show_skip = false;
                    if (clickbuttontimer == 0)
                    {
                    }
                    btn[1] = FileLoad.LoadTexture2D("sysimage", Sys_skip);
                    nextdidread = 1;
                }
                // Unless the setting to keep music volume is on, music is ducked while a voice
                // plays and restored when it stops.
                if (!QSaveQLoadScript.instanse.VoiceBGMDown)
                {
                    if (CreateVoiceScript.instanse.VoicePlayNow())
                    {
                        CreateSoundScript.instanse.low_switch = true;
                    }
                    else
                    {
                        CreateSoundScript.instanse.low_switch = false;
                    }
                }
                // Shortcut keys work only while the window is visible, no choice or skip is
                // active, and no button input or debounce is pending.
                if (show_msg_window && !wait_select && !show_skip && !clickbutton && clickbuttontimer == 0)
                {
                    KeyBoardControll();
                }
            }

            // The debounce counts down even while other input is held back, but only while no
            // background change runs and the dialog is closed.
            if (clickbuttontimer != 0)
            {
                clickbuttontimer -= Time.deltaTime;
                if (clickbuttontimer < 0)
                {
                    clickbuttontimer = 0;
                }
            }
        }
        else if (Sprite2DBGImageScript.chenge_bg_prosses == 1 && !DialogSwitch && (!UnityEngine.Input.GetMouseButtonDown(0) && Input.anyKeyDown))
        {
        }

        if (!QSaveQLoadScript.instanse.VoiceBGMDown)
        {
            if (CreateVoiceScript.instanse.VoicePlayNow())
            {
                CreateSoundScript.instanse.low_switch = true;
            }
            else
            {
                CreateSoundScript.instanse.low_switch = false;
            }
        }

        // Held-Ctrl skipping is checked apart from the input block above, so it also runs during a
        // background change, which it forces to finish.
        if (!DialogSwitch && !CreateScrollViewGUIScript.show_flag && !stop_scenario)
        {
            if (UnityEngine.Input.GetKey(KeyCode.LeftControl) || UnityEngine.Input.GetKey(KeyCode.RightControl))
            {
                if (!TutoWait)
                {
                    if (!wait_select)
                    {                        
                        // Counts frames while Ctrl is held and skips one page each time the
                        // counter reaches zero, also clearing any scripted pause.
                        skipcnt--;
                        if (skipcnt <= 0)
                        {
                            skipcnt = skipcnta;
                            show_skip = true;                            
                            if (clickbuttontimer < 0.5)
                            {
                                style[0].normal.textColor = Color.white;
                            }
                            SkipGoOnReading();
                            waittime = 0;
                            Sprite2DBGImageScript.chenge_bg_prosses = 0;
                            Sprite2DBGImageScript.instanse.QChengeBGStart();
                        }
                    }
                }
            }
            else if (!wait_select)
            {
                // Reached only in the frame Ctrl is released: skip stops, the window returns, and
                // the next page is fetched.
                if (UnityEngine.Input.GetKeyUp(KeyCode.LeftControl) || UnityEngine.Input.GetKeyUp(KeyCode.RightControl))
                {
                    show_msg_window = true;
                    Sprite2DBGImageScript.chenge_bg_prosses = 0;
                    show_skip = false;
                    if (waittime != 0)
                    {
                        // A pending pause is set negative so the wait branch ends it and moves on
                        // at its next pass.
                        waittime = -1;
                    }
                    GoOnReading();
                }
            }
        }
        // Tutorial wait: a click or keypad Enter moves the scenario index on by one and marks the
        // page done, while both windows stay hidden.
        if (TutoWait)
        {
            if (UnityEngine.Input.GetMouseButtonDown(0) || UnityEngine.Input.GetKey(KeyCode.KeypadEnter))
            {
                LoadScenarioScript.ShowTextNumPlus();
                LoadScenarioScript.GetShowText();
                show_next_text = true;
                clickbutton = false;
            }
            show_msg_window = false;
            show_name_window = false;
        }
        // While choices are open, arrow keys and Enter pick one, and the page shown before the
        // choice command stays on screen.
        if (wait_select)
        {
            CursorControll();
            show_message = backupmes;
        }

        if(oneshot1)
        {
            CreateVoiceScript.instanse.StopVoice();            
        }

        // Volumes are applied on the first frame, after the other audio components have started.
        if (FirstSystem)
        {
            CreateSoundScript.instanse.ChackBGMVol(QSaveQLoadScript.instanse.BGMvol);
            CreateSeScript.instanse.ChackSEVol(QSaveQLoadScript.instanse.SEvol);
            CreateVoiceScript.instanse.ChackVoiceVol(QSaveQLoadScript.instanse.CVMvol);
            FirstSystem = false;
        }

        // A scene jump is pending: any click or key except S and L turns the screen black at once,
        // and the named scene loads when the timer runs out.
        if (acrossnow)
        {
            if (UnityEngine.Input.GetMouseButtonDown(0) || (UnityEngine.Input.anyKeyDown && !UnityEngine.Input.GetKey(KeyCode.S) && !UnityEngine.Input.GetKey(KeyCode.L)))
            {
                blsw = true;
                Debug.Log("GetBL1");
            }
            acrosstimer -= Time.deltaTime;
            if (acrosstimer < 0 && lebelname != string.Empty)
            {
                UnityEngine.Application.LoadLevel(lebelname);
                acrosstimer = 1f;
            }
        }

        // Any held key while no name plate is shown puts the text colour back to white.
        if (UnityEngine.Input.anyKey || UnityEngine.Input.GetKeyUp(KeyCode.LeftControl) || UnityEngine.Input.GetKeyUp(KeyCode.RightControl))
        {
            if (!show_name_window)
            {
                style[0].normal.textColor = Color.white;
            }
        }

        // Escape opens the dialog only when no background change runs and the debounce has run
        // out; DiaReset closes it.
        if (UnityEngine.Input.GetKeyDown(KeyCode.Escape) && !DialogSwitch && Sprite2DBGImageScript.chenge_bg_prosses == 0 && clickbuttontimer == 0)
        {
            //ディアログを出す
            DialogSwitch = true;
            InformationScript.instanse.LogBaclTitleMain();
        }

        // Handles fullscreen toggles; in a window, the window is forced back to the project size
        // every frame.
        ChackFullScWin();

        if (!UnityEngine.Screen.fullScreen)
        {
            if (Screen.width != prj_sizex || Screen.height != prj_sizey)
            {
                Screen.SetResolution(prj_sizex, prj_sizey, false);
            }
        }
    }

    private void ChackFullScWin()
    {
        // feedcnt counts down to zero here; nothing in this method sets it.
        if (feedcnt != 0)
        {
            feedcnt -= Time.deltaTime;
            if (feedcnt < 0)
            {
                feedcnt = 0;
            }
        }

        // Step 5 records the current fullscreen state and returns to idle; step 4 returns to idle
        // one frame after the new layout was applied.
        if (cfwcnt == 5)
        {
            oldFscreen = UnityEngine.Screen.fullScreen;
            cfwcnt = 0;
        }
        else if (cfwcnt == 4)
        {
            cfwcnt = 0;
        }
        else if (cfwcnt == 3)
        {
            // Step 3: in fullscreen the display is set to the fitted resolution and the letterbox
            // offset is worked out the same way as in SetScreen; otherwise the window goes back to
            // the project size with no offsets. The layout is then rebuilt either way.
            if (oldFscreen)
            {
                if (prj_size == 1)
                {
                    if (UnityEngine.Screen.currentResolution.height * 16 > UnityEngine.Screen.currentResolution.width * 9)
                    {
                        float wid = prj_sizex * UnityEngine.Screen.currentResolution.height;
                        float chgheight = wid / UnityEngine.Screen.currentResolution.width;
                        // Windowed project size first, then the fitted fullscreen size: for a
                        // 1280x1024 display this asks for 1280x1024, which gives winaspy 152.
                        Screen.SetResolution(prj_sizex, prj_sizey, false);
                        Screen.SetResolution(prj_sizex, (int)chgheight, true);
                        winaspy = (chgheight - prj_sizey) / 2;
                    }
                    else
                    {
                        float hei = prj_sizey * UnityEngine.Screen.currentResolution.width;
                        float chgwegth = hei / UnityEngine.Screen.currentResolution.height;
                        Screen.SetResolution(prj_sizex, prj_sizey, false);
                        Screen.SetResolution((int)chgwegth, prj_sizey, true);
                        winaspx = (chgwegth - prj_sizex) / 2;
                    }
                }
                else if (prj_size == 2)
                {
                    if (UnityEngine.Screen.currentResolution.height * 4 > UnityEngine.Screen.currentResolution.width * 3)
                    {
                        float wid = prj_sizex * UnityEngine.Screen.currentResolution.height;
                        float chgheight = wid / UnityEngine.Screen.currentResolution.width;
                        Screen.SetResolution(prj_sizex, prj_sizey, false);
                        Screen.SetResolution(prj_sizex, (int)chgheight, true);
                        winaspy = (chgheight - prj_sizey) / 2;
                    }
                    else
                    {
                        float hei = prj_sizey * UnityEngine.Screen.currentResolution.width;
                        float chgwegth = hei / UnityEngine.Screen.currentResolution.height;
                        Screen.SetResolution(prj_sizex, prj_sizey, false);
                        Screen.SetResolution((int)chgwegth, prj_sizey, true);
                        winaspx = (chgwegth - prj_sizex) / 2;
                    }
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
            // Step 2 sets the windowed project size once more, a frame before the final size is
            // chosen.
            Screen.SetResolution(prj_sizex, prj_sizey, false);
            cfwcnt = 3;
        }
        else if (cfwcnt == 1)
        {
            // Step 1 only waits one frame.
            cfwcnt = 2;
        }
        else if (oldFscreen != UnityEngine.Screen.fullScreen && cfwcnt == 0)
        {
            // Idle step: a change in fullscreen state starts the sequence. Entering fullscreen
            // first asks for the windowed project size; leaving it asks for the fitted size at
            // once.
            oldFscreen = UnityEngine.Screen.fullScreen;
            cfwcnt = 1;

            if (oldFscreen)
            {
                Screen.SetResolution(prj_sizex, prj_sizey, false);
            }
            else
            {
                if (prj_size == 1)
                {
                    if (UnityEngine.Screen.currentResolution.height * 16 > UnityEngine.Screen.currentResolution.width * 9)
                    {
                        float wid = prj_sizex * UnityEngine.Screen.currentResolution.height;
                        float chgheight = wid / UnityEngine.Screen.currentResolution.width;
                        Screen.SetResolution(prj_sizex, prj_sizey, false);
                        Screen.SetResolution(prj_sizex, (int)chgheight, true);
                        winaspy = (chgheight - prj_sizey) / 2;
                    }
                    else
                    {
                        float hei = prj_sizey * UnityEngine.Screen.currentResolution.width;
                        float chgwegth = hei / UnityEngine.Screen.currentResolution.height;
                        Screen.SetResolution(prj_sizex, prj_sizey, false);
                        Screen.SetResolution((int)chgwegth, prj_sizey, true);
                        winaspx = (chgwegth - prj_sizex) / 2;
                    }
                }
                else if (prj_size == 2)
                {
                    if (UnityEngine.Screen.currentResolution.height * 4 > UnityEngine.Screen.currentResolution.width * 3)
                    {
                        float wid = prj_sizex * UnityEngine.Screen.currentResolution.height;
                        float chgheight = wid / UnityEngine.Screen.currentResolution.width;
                        Screen.SetResolution(prj_sizex, prj_sizey, false);
                        Screen.SetResolution(prj_sizex, (int)chgheight, true);
                        winaspy = (chgheight - prj_sizey) / 2;
                    }
                    else
                    {
                        float hei = prj_sizey * UnityEngine.Screen.currentResolution.width;
                        float chgwegth = hei / UnityEngine.Screen.currentResolution.height;
                        Screen.SetResolution(prj_sizex, prj_sizey, false);
                        Screen.SetResolution((int)chgwegth, prj_sizey, true);
                        winaspx = (chgwegth - prj_sizex) / 2;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Handles a fullscreen toggle within one call: entering fullscreen sets the fitted resolution
    /// and offsets, and leaving it restores the project size, clears the offsets and sets feedcnt
    /// to one second; the layout is rebuilt either way.
    /// </summary>
    private void ChackFullScreen()
    {
        if (feedcnt != 0)
        {
            feedcnt -= Time.deltaTime;
            if (feedcnt < 0)
            {
                feedcnt = 0;
            }
        }

        if (oldFscreen != UnityEngine.Screen.fullScreen)
        {
            oldFscreen = UnityEngine.Screen.fullScreen;

            if (UnityEngine.Screen.fullScreen)
            {
                if (prj_size == 1)
                {
                    if (UnityEngine.Screen.currentResolution.height * 16 > UnityEngine.Screen.currentResolution.width * 9)
                    {
                        float wid = prj_sizex * UnityEngine.Screen.currentResolution.height;
                        float chgheight = wid / UnityEngine.Screen.currentResolution.width;
                        Screen.SetResolution(prj_sizex, prj_sizey, false);
                        Screen.SetResolution(prj_sizex, (int)chgheight, true);
                        winaspy = (chgheight - prj_sizey) / 2;
                    }
                    else
                    {
                        float hei = prj_sizey * UnityEngine.Screen.currentResolution.width;
                        float chgwegth = hei / UnityEngine.Screen.currentResolution.height;
                        Screen.SetResolution(prj_sizex, prj_sizey, false);
                        Screen.SetResolution((int)chgwegth, prj_sizey, true);
                        winaspx = (chgwegth - prj_sizex) / 2;
                    }
                }
                else if (prj_size == 2)
                {
                    if (UnityEngine.Screen.currentResolution.height * 4 > UnityEngine.Screen.currentResolution.width * 3)
                    {
                        float wid = prj_sizex * UnityEngine.Screen.currentResolution.height;
                        float chgheight = wid / UnityEngine.Screen.currentResolution.width;
                        Screen.SetResolution(prj_sizex, prj_sizey, false);
                        Screen.SetResolution(prj_sizex, (int)chgheight, true);
                        winaspy = (chgheight - prj_sizey) / 2;
                    }
                    else
                    {
                        float hei = prj_sizey * UnityEngine.Screen.currentResolution.width;
                        float chgwegth = hei / UnityEngine.Screen.currentResolution.height;
                        Screen.SetResolution(prj_sizex, prj_sizey, false);
                        Screen.SetResolution((int)chgwegth, prj_sizey, true);
                        winaspx = (chgwegth - prj_sizex) / 2;
                    }
                }
                SetPos();
            }
            else
            {
                Screen.SetResolution(prj_sizex, prj_sizey, false);
                feedcnt = 1f;
                winaspx = 0;
                winaspy = 0;
                SetPos();
            }
        }
    }

    private void KeyBoardControll()
    {
        // Save and load shortcuts (F11 quick save, F12 quick load, S save screen, L load screen)
        // are off during TypeScene runs; A, K and C work in both cases.
        if (!TypeScene)
        {
            if (UnityEngine.Input.GetKeyDown(KeyCode.F11))
            {
                CallJumpQsave();
            }
            if (UnityEngine.Input.GetKeyDown(KeyCode.F12))
            {
                if (Qloadsw)
                {
                    CallJumpQload();
                }
            }
            if (UnityEngine.Input.GetKeyDown(KeyCode.S))
            {
                // The screenshot is taken before the jump starts, while the window is still on
                // screen.
                Screenshotcap();
                CallJumpSave();
            }
            if (UnityEngine.Input.GetKeyDown(KeyCode.L))
            {
                Screenshotcap();
                CallJumpLoad();
            }
        }
        if (UnityEngine.Input.GetKeyDown(KeyCode.A))
        {
            if (!AutoModeSwitch)
            {
                CreateSeScript.instanse.LoadSE("sys_yes");
                Debug.Log("Auto");
                AutoModeSwitch = true;
                // 0.4 seconds of debounce keeps the same press from being read again as an advance
                // or button click.
                clickbuttontimer = 0.4f;
                btn[0] = FileLoad.LoadTexture2D("sysimage", Sys_auto_on);
            }
            else
            {
                AutoModeSwitch = false;
            }
        }

        if (UnityEngine.Input.GetKeyDown(KeyCode.K))
        {
            // K shows the next page complete at once and turns skip mode on; the line index is
            // moved on after the text is read, which matches the fetch-then-advance order of
            // LoadScenarioScript calls in this method.
            if (!show_skip)
            {
                show_next_text = false;
                waittime = 0;
                m_textPos = 0;

                backupmes = text;

                show_name_window = false;

                // text_num and m_textPos are both set to the full length, so no typing happens for
                // this page.
                text = LoadScenarioScript.GetShowText();
                text_num = LoadScenarioScript.GetShowTextLength();
                m_textPos = LoadScenarioScript.GetShowTextLength();

                LoadScenarioScript.ShowTextNumPlus();
                CreateSeScript.instanse.LoadSE("sys_yes");

                Debug.Log("Skip");
                show_skip = true;
                clickbuttontimer = 0.4f;
                btn[1] = FileLoad.LoadTexture2D("sysimage", Sys_skip_on);
                btn[0] = FileLoad.LoadTexture2D("sysimage", Sys_auto);
            }
            else
            {
                show_skip = false;
            }
        }
        if (UnityEngine.Input.GetKeyDown(KeyCode.C))
        {
            CallJumpConfig();
        }
    }

    /// <summary>
    /// Saves the log, the game state in slot 99 and a thumbnail, stops input, fades to black and
    /// names the config scene; Update loads it when the jump timer runs out.
    /// </summary>
    public void CallJumpConfig()
    {
        CreateSeScript.instanse.LoadSE("sys_yes");
        clickbuttontimer = 0.4f;
        btn[2] = FileLoad.LoadTexture2D("sysimage", Sys_config_on);

        QSaveQLoadScript.instanse.SaveBackLog();
        QSaveQLoadScript.instanse.SaveGameData(99);
        Screenshotcap();
        acrossnow = true;
        stopscenario();
        FadeInOutScript.StartAlphaFade(Color.black, false, 0.5f, 0.1f, () =>
        {
            blsw = true;
        });
        // Set after the fade starts; Update reads it only after the timer, so the order within
        // this method does not matter.
        lebelname = "GameConfig";
    }

    /// <summary>
    /// Writes quick save slot 0 and enables quick load, which StartSystem turns off when that save
    /// file is missing.
    /// </summary>
    public void CallJumpQsave()
    {
        CreateSeScript.instanse.LoadSE("sys_yes");
        clickbuttontimer = 0.4f;
        QSaveQLoadScript.instanse.SaveGameData(0);
        Qloadsw = true;
    }

    /// <summary>
    /// Loads quick slot 0 and reloads the main scene with "from" and "base" set, so StartSystem
    /// takes the load branch and rebuilds the log.
    /// </summary>
    public void CallJumpQload()
    {
        CreateSeScript.instanse.LoadSE("sys_yes");
        clickbuttontimer = 0.4f;
        wait_select = false;
        AutoModeSwitch = false;
        QSaveQLoadScript.instanse.LoadPageLoad(0);
        PlayerPrefs.SetString("from", "LoadScene");
        PlayerPrefs.SetString("base", "LoadGame");
        acrossnow = true;
        stopscenario();
        FadeInOutScript.StartAlphaFade(Color.black, false, 0.3f, 0.3f, () =>
        {
            blsw = true;
        });
        lebelname = "GameMain";
    }

    /// <summary>
    /// Stores the current state in slot 99 and the back log before moving to the save screen;
    /// unused assets are unloaded after the jump is set up.
    /// </summary>
    public void CallJumpSave()
    {
        CreateSeScript.instanse.LoadSE("sys_yes");
        clickbuttontimer = 0.4f;
        QSaveQLoadScript.instanse.SaveGameData(99);
        QSaveQLoadScript.instanse.SaveBackLog();
        acrossnow = true;
        stopscenario();
        FadeInOutScript.StartAlphaFade(Color.black, false, 0.3f, 0.3f, () =>
        {
            blsw = true;
            Debug.Log("GetBL2");
        });
        lebelname = "SaveScene";
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Same as CallJumpSave but names the load screen.
    /// </summary>
    public void CallJumpLoad()
    {
        CreateSeScript.instanse.LoadSE("sys_yes");
        clickbuttontimer = 0.4f;
        QSaveQLoadScript.instanse.SaveGameData(99);
        QSaveQLoadScript.instanse.SaveBackLog();
        acrossnow = true;
        stopscenario();
        FadeInOutScript.StartAlphaFade(Color.black, false, 0.3f, 0.3f, () =>
        {
            blsw = true;
            Debug.Log("GetBL3");
        });
        lebelname = "LoadScene";
        Resources.UnloadUnusedAssets();
    }

    private void CursorControll()
    {
        // Up from no selection picks the first choice; at choice 1 it stays put.
        if (UnityEngine.Input.GetKeyDown(KeyCode.UpArrow))
        {
            if (CursorNum == 0)
            {
                CursorNum = 1;
            }
            else
            if (CursorNum == 2)
            {
                CursorNum = 1;
            }
            else
            if (CursorNum == 3)
            {
                CursorNum = 2;
            }
            else
            if (CursorNum == 4)
            {
                CursorNum = 3;
            }
            else
            if (CursorNum == 5)
            {
                CursorNum = 4;
            }
        }
        else
        if (UnityEngine.Input.GetKeyDown(KeyCode.DownArrow))
        {
            // Down moves at most to the last choice allowed by jumpstg[0]: 2 for "5", 3 for "7", 4
            // for "9", 5 for "11". With no selection it picks the first choice.
            if (CursorNum == 0)
            {
                CursorNum = 1;
            }
            else
            if (CursorNum == 1)
            {
                CursorNum = 2;
            }
            else
            if (CursorNum == 2 && (jumpstg[0] == "7" || jumpstg[0] == "9" || jumpstg[0] == "11"))
            {
                CursorNum = 3;
            }
            else
            if (CursorNum == 3 && (jumpstg[0] == "9" || jumpstg[0] == "11"))
            {
                CursorNum = 4;
            }
            else
            if (CursorNum == 4 && jumpstg[0] == "11")
            {
                CursorNum = 5;
            }
        }
        else
        if (UnityEngine.Input.GetKeyDown(KeyCode.Return) || UnityEngine.Input.GetKey(KeyCode.KeypadEnter))
        {
            // Enter jumps to the target of the selected choice (index 2k-1 for choice k), clears
            // the choice state and fetches the next page; with no selection nothing happens.
            string jn = string.Empty;
            if (CursorNum == 1)
            {
                clickbutton = true;
                wait_select = false;
                stop_scenario = false;
                jn = jumpstg[1];
                LoadScenarioScript.SenarioJump(string.Empty + jn);
                CallClick();
            }
            else
            if (CursorNum == 2)
            {
                clickbutton = true;
                wait_select = false;
                stop_scenario = false;
                jn = jumpstg[3];
                LoadScenarioScript.SenarioJump(string.Empty + jn);
                CallClick();
            }
            else
            if (CursorNum == 3)
            {
                clickbutton = true;
                wait_select = false;
                stop_scenario = false;
                jn = jumpstg[5];
                LoadScenarioScript.SenarioJump(string.Empty + jn);
                CallClick();
            }
            else
            if (CursorNum == 4)
            {
                clickbutton = true;
                wait_select = false;
                stop_scenario = false;
                jn = jumpstg[7];
                LoadScenarioScript.SenarioJump(string.Empty + jn);
                CallClick();
            }
            else
            if (CursorNum == 5)
            {
                clickbutton = true;
                wait_select = false;
                stop_scenario = false;
                jn = jumpstg[9];
                LoadScenarioScript.SenarioJump(string.Empty + jn);
                CallClick();
            }
        }
    }

    /// <summary>
    /// Clears the done flag, saves the current page for backupmes, moves the scenario index on and
    /// reads the new page, which Update then types from position 0; a second call in the same frame
    /// does nothing.
    /// </summary>
    public void GoOnReading()
    {
        if (SkipOnoneturn == 0)
        {
            show_next_text = false;
            m_textPos = 0;

            backupmes = text;

            LoadScenarioScript.ShowTextNumPlus();

            text = LoadScenarioScript.GetShowText();
            text_num = LoadScenarioScript.GetShowTextLength();
        }

        SkipOnoneturn = 1;
    }

    /// <summary>
    /// Like GoOnReading, but it also hides the name plate, clears any pause and shows the whole
    /// page at once instead of typing it.
    /// </summary>
    private void SkipGoOnReading()
    {
        if (SkipOnoneturn == 0)
        {
            show_name_window = false;
            waittime = 0;
            show_next_text = false;
            m_textPos = 0;

            backupmes = text;

            LoadScenarioScript.ShowTextNumPlus();

            text = LoadScenarioScript.GetShowText();
            text_num = LoadScenarioScript.GetShowTextLength();
            m_textPos = LoadScenarioScript.GetShowTextLength();//同時表示にするので末尾まで文字数にしておく
            show_message = text;
        }

        SkipOnoneturn = 1;
    }

    /// <summary>
    /// Closes the Escape dialog and keeps buttons locked for 0.1 seconds so the closing click is
    /// not read as a button press.
    /// </summary>
    public void DiaReset()
    {
        DialogSwitch = false;
        clickbuttontimer = 0.1f;
    }

    public void Screenshotcap()
    {
        UnityEngine.Debug.Log("Screenshotcap");
        // The file name is fixed, so each capture replaces the last thumbnail; save and config
        // jumps call this first.
        Application.CaptureScreenshot(FileLoad.SavePath() + "/thumbnail99.png");
    }

    private void HoverChack()
    {
        // The tooltip holds the number string given to the button under the pointer in this OnGUI
        // pass, or an empty string when there is none.
        hover = GUI.tooltip;

        if (hover != string.Empty)
        {
            // Any hover resets the off-button counter, so a click right after leaving a button
            // does not advance the text.
            hosw = 0;
            timecount = 0.3f;
            // Hover flags change only while the window is visible and no background change runs.
            if (show_msg_window && Sprite2DBGImageScript.chenge_bg_prosses == 0)
            {
                // nowflg
                if (hover == "1")
                {
                    nowflg[1] = 1;
                }
                else
                {
                    nowflg[1] = 0;
                }

                if (hover == "2")
                {
                    nowflg[2] = 1;
                }
                else
                {
                    nowflg[2] = 0;
                }

                if (hover == "3")
                {
                    nowflg[3] = 1;
                }
                else
                {
                    nowflg[3] = 0;
                }

                if (hover == "4")
                {
                    nowflg[4] = 1;
                }
                else
                {
                    nowflg[4] = 0;
                }

                if (hover == "5")
                {
                    nowflg[5] = 1;
                }
                else
                {
                    nowflg[5] = 0;
                }

                if (hover == "6")
                {
                    nowflg[6] = 1;
                }
                else
                {
                    nowflg[6] = 0;
                }

                if (hover == "7")
                {
                    nowflg[7] = 1;
                }
                else
                {
                    nowflg[7] = 0;
                }

                if (hover == "8")
                {
                    nowflg[8] = 1;
                }
                else
                {
                    nowflg[8] = 0;
                }

                if (hover == "9")
                {
                    nowflg[9] = 1;
                }
                else
                {
                    nowflg[9] = 0;
                }

                if (hover == "11")
                {
                    nowflg[11] = 1;
                }
                else
                {
                    nowflg[11] = 0;
                }

                if (hover == "12")
                {
                    nowflg[12] = 1;
                }
                else
                {
                    nowflg[12] = 0;
                }

                if (hover == "13")
                {
                    nowflg[13] = 1;
                }
                else
                {
                    nowflg[13] = 0;
                }

                if (hover == "14")
                {
                    nowflg[14] = 1;
                }
                else
                {
                    nowflg[14] = 0;
                }

                if (hover == "15")
                {
                    nowflg[15] = 1;
                }
                else
                {
                    nowflg[15] = 0;
                }

                // Auto keeps its active image while auto mode is on; the flag is not updated, so
                // the change is looked at again on the next pass.
                if (nowflg[1] != didflg[1])
                {
                    if (!AutoModeSwitch)
                    {
                        didflg[1] = nowflg[1];
                        if (hover == "1")
                        {
                            btn[0] = FileLoad.LoadTexture2D("sysimage", Sys_auto_on);
                            CreateSeScript.instanse.LoadSE("sys_over");
                        }
                        else
                        {
                            btn[0] = FileLoad.LoadTexture2D("sysimage", Sys_auto);
                        }
                    }
                }
                if (nowflg[2] != didflg[2])
                {
                    // Likewise skip keeps its active image during skip mode.
                    if (!show_skip)
                    {
                        didflg[2] = nowflg[2];
                        if (hover == "2")
                        {
                            btn[1] = FileLoad.LoadTexture2D("sysimage", Sys_skip_on);
                            CreateSeScript.instanse.LoadSE("sys_over");
                        }
                        else
                        {
                            btn[1] = FileLoad.LoadTexture2D("sysimage", Sys_skip);
                        }
                    }
                }
                if (nowflg[3] != didflg[3])
                {
                    didflg[3] = nowflg[3];
                    if (hover == "3")
                    {
                        btn[2] = FileLoad.LoadTexture2D("sysimage", Sys_config_on);
                        CreateSeScript.instanse.LoadSE("sys_over");
                    }
                    else
                    {
                        btn[2] = FileLoad.LoadTexture2D("sysimage", Sys_config);
                    }
                }
                if (nowflg[4] != didflg[4])
                {
                    didflg[4] = nowflg[4];
                    if (hover == "4")
                    {
                        btn[3] = FileLoad.LoadTexture2D("sysimage", Sys_qsave_on);
                        CreateSeScript.instanse.LoadSE("sys_over");
                    }
                    else
                    {
                        btn[3] = FileLoad.LoadTexture2D("sysimage", Sys_qsave);
                    }
                }
                if (nowflg[5] != didflg[5])
                {
                    didflg[5] = nowflg[5];
                    if (hover == "5")
                    {
                        btn[4] = FileLoad.LoadTexture2D("sysimage", Sys_qload_on);
                        CreateSeScript.instanse.LoadSE("sys_over");
                    }
                    else
                    {
                        btn[4] = FileLoad.LoadTexture2D("sysimage", Sys_qload);
                    }
                }
                if (nowflg[6] != didflg[6])
                {
                    didflg[6] = nowflg[6];
                    if (hover == "6")
                    {
                        btn[5] = FileLoad.LoadTexture2D("sysimage", Sys_save_on);
                        CreateSeScript.instanse.LoadSE("sys_over");
                    }
                    else
                    {
                        btn[5] = FileLoad.LoadTexture2D("sysimage", Sys_save);
                    }
                }
                if (nowflg[7] != didflg[7])
                {
                    didflg[7] = nowflg[7];
                    if (hover == "7")
                    {
                        btn[6] = FileLoad.LoadTexture2D("sysimage", Sys_load_on);
                        CreateSeScript.instanse.LoadSE("sys_over");
                    }
                    else
                    {
                        btn[6] = FileLoad.LoadTexture2D("sysimage", Sys_load);
                    }
                }
                if (nowflg[8] != didflg[8])
                {
                    didflg[8] = nowflg[8];
                    if (hover == "8")
                    {
                        btn[7] = FileLoad.LoadTexture2D("sysimage", "winoff_on");
                        CreateSeScript.instanse.LoadSE("sys_over");
                    }
                    else
                    {
                        btn[7] = FileLoad.LoadTexture2D("sysimage", "winoff_");
                    }
                }
                // The page-break tooltip number has no image to swap; only the flag is kept in
                // step.
                if (nowflg[9] != didflg[9])
                {
                    didflg[9] = nowflg[9];
                }

                if (nowflg[11] != didflg[11])
                {
                    didflg[11] = nowflg[11];
                    if (hover == "11")
                    {
                        // Hovering a choice clears the keyboard cursor and turns that choice red;
                        // moving off it turns it white.
                        ResetSelectCursor();
                        selectstyle[0].normal.textColor = Color.red;
                    }
                    else
                    {
                        selectstyle[0].normal.textColor = Color.white;
                    }
                }

                if (nowflg[12] != didflg[12])
                {
                    didflg[12] = nowflg[12];
                    if (hover == "12")
                    {
                        ResetSelectCursor();
                        selectstyle[1].normal.textColor = Color.red;
                    }
                    else
                    {
                        selectstyle[1].normal.textColor = Color.white;
                    }
                }

                if (nowflg[13] != didflg[13])
                {
                    didflg[13] = nowflg[13];
                    if (hover == "13")
                    {
                        ResetSelectCursor();
                        selectstyle[2].normal.textColor = Color.red;
                    }
                    else
                    {
                        selectstyle[2].normal.textColor = Color.white;
                    }
                }

                if (nowflg[14] != didflg[14])
                {
                    didflg[14] = nowflg[14];
                    if (hover == "14")
                    {
                        ResetSelectCursor();
                        selectstyle[3].normal.textColor = Color.red;
                    }
                    else
                    {
                        selectstyle[3].normal.textColor = Color.white;
                    }
                }

                if (nowflg[15] != didflg[15])
                {
                    didflg[15] = nowflg[15];
                    if (hover == "15")
                    {
                        ResetSelectCursor();
                        selectstyle[4].normal.textColor = Color.red;
                    }
                    else
                    {
                        selectstyle[4].normal.textColor = Color.white;
                    }
                }
            }
        }
        else
        {
            // Off every button: the counter grows and the hover timer runs down; below zero every
            // highlight is cleared, except auto or skip while that mode is on.
            hosw += 1;
            timecount -= Time.deltaTime;
            if (timecount < 0)
            {
                timecount = 1f;
                if (didflg[1] == 1)
                {
                    if (!AutoModeSwitch)
                    {
                        nowflg[1] = 0;
                        didflg[1] = 0;
                        btn[0] = FileLoad.LoadTexture2D("sysimage", Sys_auto);
                    }
                }
                if (didflg[2] == 1)
                {
                    if (!show_skip)
                    {
                        nowflg[2] = 0;
                        didflg[2] = 0;
                        btn[1] = FileLoad.LoadTexture2D("sysimage", Sys_skip);
                    }
                }
                if (didflg[3] == 1)
                {
                    nowflg[3] = 0;
                    didflg[3] = 0;
                    btn[2] = FileLoad.LoadTexture2D("sysimage", Sys_config);
                }
                if (didflg[4] == 1)
                {
                    nowflg[4] = 0;
                    didflg[4] = 0;
                    btn[3] = FileLoad.LoadTexture2D("sysimage", Sys_qsave);
                }
                if (didflg[5] == 1)
                {
                    nowflg[5] = 0;
                    didflg[5] = 0;
                    btn[4] = FileLoad.LoadTexture2D("sysimage", Sys_qload);
                }
                if (didflg[6] == 1)
                {
                    nowflg[6] = 0;
                    didflg[6] = 0;
                    btn[5] = FileLoad.LoadTexture2D("sysimage", Sys_save);
                }
                if (didflg[7] == 1)
                {
                    nowflg[7] = 0;
                    didflg[7] = 0;
                    btn[6] = FileLoad.LoadTexture2D("sysimage", Sys_load);
                }
                if (didflg[8] == 1)
                {
                    nowflg[8] = 0;
                    didflg[8] = 0;
                    btn[7] = FileLoad.LoadTexture2D("sysimage", "winoff_");
                }
                if (didflg[11] == 1)
                {
                    nowflg[11] = 0;
                    didflg[11] = 0;
                    selectstyle[0].normal.textColor = Color.white;
                }
                if (didflg[12] == 1)
                {
                    nowflg[12] = 0;
                    didflg[12] = 0;
                    selectstyle[1].normal.textColor = Color.white;
                }
                if (didflg[13] == 1)
                {
                    nowflg[13] = 0;
                    didflg[13] = 0;
                    selectstyle[2].normal.textColor = Color.white;
                }
                if (didflg[14] == 1)
                {
                    nowflg[14] = 0;
                    didflg[14] = 0;
                    selectstyle[3].normal.textColor = Color.white;
                }
                if (didflg[15] == 1)
                {
                    nowflg[15] = 0;
                    didflg[15] = 0;
                    selectstyle[4].normal.textColor = Color.white;
                }
            }
            // The keyboard cursor sets the choice colours each pass while no tooltip is active, so
            // the red mark follows the arrow keys.
            if (CursorNum != 0)
            {
                if (CursorNum == 1)
                {
                    selectstyle[0].normal.textColor = Color.red;
                }
                else
                {
                    selectstyle[0].normal.textColor = Color.white;
                }
                if (CursorNum == 2)
                {
                    selectstyle[1].normal.textColor = Color.red;
                }
                else
                {
                    selectstyle[1].normal.textColor = Color.white;
                }
                if (CursorNum == 3)
                {
                    selectstyle[2].normal.textColor = Color.red;
                }
                else
                {
                    selectstyle[2].normal.textColor = Color.white;
                }
                if (CursorNum == 4)
                {
                    selectstyle[3].normal.textColor = Color.red;
                }
                else
                {
                    selectstyle[3].normal.textColor = Color.white;
                }
                if (CursorNum == 5)
                {
                    selectstyle[4].normal.textColor = Color.red;
                }
                else
                {
                    selectstyle[4].normal.textColor = Color.white;
                }
            }
        }
    }

    /// <summary>
    /// Plays the hover sound, clears the keyboard cursor and turns all five choice labels white.
    /// </summary>
    private void ResetSelectCursor()
    {
        CreateSeScript.instanse.LoadSE("sys_over");
        CursorNum = 0;
        selectstyle[0].normal.textColor = Color.white;
        selectstyle[1].normal.textColor = Color.white;
        selectstyle[2].normal.textColor = Color.white;
        selectstyle[3].normal.textColor = Color.white;
        selectstyle[4].normal.textColor = Color.white;
    }

    private void OnGUI()
    {
        // GUI depth 2 decides where this GUI draws relative to other OnGUI scripts, which draw in
        // front of it when given lower depth values.
        GUI.depth = 2;
        // Nothing of the window is drawn while hidden or during a background change; the letterbox
        // bars and blackout below are still drawn.
        if (show_msg_window && Sprite2DBGImageScript.chenge_bg_prosses == 0)
        {
            GUI.DrawTexture(new Rect
                (pos[0].x,
                pos[0].y,
                t2d[0].width,
                t2d[0].height),
                t2d[0]);
            // The black shadow copy is drawn two pixels right and down before the coloured text so
            // it shows behind it.
            GUI.Label(new Rect
                (pos[0].x + msw_margin[0] + 2,
                pos[0].y + msw_margin[1] + 2,
                t2d[0].width - msw_margin[2],
                t2d[0].height - msw_margin[3]),
                show_message, style[3]);
            GUI.Label(new Rect
                (pos[0].x + msw_margin[0],
                pos[0].y + msw_margin[1],
                t2d[0].width - msw_margin[2],
                t2d[0].height - msw_margin[3]),
                show_message, style[0]);

            if (show_name_window)
            {
                GUI.DrawTexture(new Rect
                    (pos[1].x,
                    pos[1].y,
                    t2d[1].width,
                    t2d[1].height),
                    t2d[1]);
                // The same inset is taken off both the width and the height of the name label.
                GUI.Label(new Rect
                    (pos[1].x + naw_margin[0],
                    pos[1].y + naw_margin[1],
                    t2d[1].width - naw_margin[2],
                    t2d[1].height - naw_margin[2]),
                    show_name, style[1]);
            }

            // The window-off button works even while the debounce runs, so the window can always
            // be hidden.
            if (GUI.Button(new Rect(bpos[7].x, bpos[7].y, btn[7].width, btn[7].height), new GUIContent(btn[7], "8"), Buttonstyle))
            {
                show_msg_window = !show_msg_window;
                ChengeActive(show_msg_window);
            }
            // Every line_num value is below 40, so a cursor frame is always drawn; its size comes
            // from frame 0.
            if (line_num < 40)
            {
                GUI.DrawTexture(new Rect
                       (bpos[9].x,
                       bpos[9].y,
                       t_line[0].width,
                       t_line[0].height),
                       t_line[line_num]);
            }

            // Buttons can be clicked only once the debounce has run out and no dialog is open;
            // otherwise the images are drawn plain below.
            if (clickbuttontimer == 0 && !DialogSwitch)
            {
                // Each button's tooltip number is what HoverChack reads: "1" auto, "2" skip, "3"
                // config, "4" quick save, "5" quick load, "6" save, "7" load, "8" window off.
                if (GUI.Button(new Rect(bpos[0].x, bpos[0].y, btn[0].width, btn[0].height), new GUIContent(btn[0], "1"), Buttonstyle))
                {
                    clickbutton = true;
                    // The action runs only when the mouse button is released this frame;
                    // clickbutton is set either way so Update does not also treat the click as an
                    // advance.
                    if (UnityEngine.Input.GetMouseButtonUp(0) && !AutoModeSwitch)
                    {
                        CreateSeScript.instanse.LoadSE("sys_yes");
                        Debug.Log("Auto");
                        AutoModeSwitch = true;
                        clickbutton = true;
                        clickbuttontimer = 1f;
                        btn[0] = FileLoad.LoadTexture2D("sysimage", Sys_auto_on);
                    }
                }
                if (GUI.Button(new Rect(bpos[1].x, bpos[1].y, btn[1].width, btn[1].height), new GUIContent(btn[1], "2"), Buttonstyle))
                {
                    clickbutton = true;
                    if (UnityEngine.Input.GetMouseButtonUp(0))
                    {
                        CreateSeScript.instanse.LoadSE("sys_yes");
                        Debug.Log("Skip");
                        show_skip = true;
                        clickbutton = true;
                        clickbuttontimer = 1f;
                        btn[1] = FileLoad.LoadTexture2D("sysimage", Sys_skip_on);
                        btn[0] = FileLoad.LoadTexture2D("sysimage", Sys_auto);
                    }
                }
                if (GUI.Button(new Rect(bpos[2].x, bpos[2].y, btn[2].width, btn[2].height), new GUIContent(btn[2], "3"), Buttonstyle))
                {
                    clickbutton = true;
                    if (UnityEngine.Input.GetMouseButtonUp(0))
                    {
                        CreateSeScript.instanse.LoadSE("sys_yes");
                        clickbutton = true;
                        clickbuttontimer = 1f;
                        btn[2] = FileLoad.LoadTexture2D("sysimage", Sys_config_on);

                        QSaveQLoadScript.instanse.SaveBackLog();
                        QSaveQLoadScript.instanse.SaveGameData(99);
                        Screenshotcap();
                        acrossnow = true;
                        stopscenario();
                        FadeInOutScript.StartAlphaFade(Color.black, false, 0.3f, 0.3f, () =>
                        {
                            blsw = true;
                        });
                        lebelname = "GameConfig";
                    }
                }
                // During TypeScene runs the four save and load controls are shown as images with
                // no click handling.
                if (TypeScene)
                {
                    GUI.DrawTexture(new Rect(bpos[3].x, bpos[3].y, btn[3].width, btn[3].height), btn[3]);
                    GUI.DrawTexture(new Rect(bpos[4].x, bpos[4].y, btn[4].width, btn[4].height), btn[4]);
                    GUI.DrawTexture(new Rect(bpos[5].x, bpos[5].y, btn[5].width, btn[5].height), btn[5]);
                    GUI.DrawTexture(new Rect(bpos[6].x, bpos[6].y, btn[6].width, btn[6].height), btn[6]);
                }
                else
                {
                    if (GUI.Button(new Rect(bpos[3].x, bpos[3].y, btn[3].width, btn[3].height), new GUIContent(btn[3], "4"), Buttonstyle))
                    {
                        clickbutton = true;
                        if (UnityEngine.Input.GetMouseButtonUp(0))
                        {
                            CreateSeScript.instanse.LoadSE("sys_yes");
                            clickbutton = true;
                            clickbuttontimer = 1f;
                            QSaveQLoadScript.instanse.SaveGameData(0);
                            Qloadsw = true;
                        }
                    }
                    if (GUI.Button(new Rect(bpos[4].x, bpos[4].y, btn[4].width, btn[4].height), new GUIContent(btn[4], "5"), Buttonstyle))
                    {
                        clickbutton = true;
                        // Quick load works only once a quick save exists, which Qloadsw records.
                        if (Qloadsw)
                        {
                            if (UnityEngine.Input.GetMouseButtonUp(0))
                            {
                                CreateSeScript.instanse.LoadSE("sys_yes");
                                clickbutton = true;
                                clickbuttontimer = 1f;
                                wait_select = false;
                                AutoModeSwitch = false;
                                QSaveQLoadScript.instanse.LoadPageLoad(0);
                                PlayerPrefs.SetString("from", "LoadScene");
                                PlayerPrefs.SetString("base", "LoadGame");
                                acrossnow = true;
                                stopscenario();
                                FadeInOutScript.StartAlphaFade(Color.black, false, 0.3f, 0.3f, () =>
                                {
                                    blsw = true;
                                });
                                lebelname = "GameMain";
                            }
                        }
                    }
                    if (GUI.Button(new Rect(bpos[5].x, bpos[5].y, btn[5].width, btn[5].height), new GUIContent(btn[5], "6"), Buttonstyle))
                    {
                        clickbutton = true;
                        if (UnityEngine.Input.GetMouseButtonUp(0))
                        {
                            CreateSeScript.instanse.LoadSE("sys_yes");
                            clickbutton = true;
                            clickbuttontimer = 1f;
                            QSaveQLoadScript.instanse.SaveGameData(99);
                            QSaveQLoadScript.instanse.SaveBackLog();
                            Screenshotcap();
                            acrossnow = true;
                            stopscenario();
                            FadeInOutScript.StartAlphaFade(Color.black, false, 0.3f, 0.3f, () =>
                            {
                                blsw = true;
                            });
                            lebelname = "SaveScene";
                            Resources.UnloadUnusedAssets();
                        }
                    }
                    if (GUI.Button(new Rect(bpos[6].x, bpos[6].y, btn[6].width, btn[6].height), new GUIContent(btn[6], "7"), Buttonstyle))
                    {
                        clickbutton = true;
                        if (UnityEngine.Input.GetMouseButtonUp(0))
                        {
                            CreateSeScript.instanse.LoadSE("sys_yes");
                            clickbutton = true;
                            clickbuttontimer = 1f;
                            QSaveQLoadScript.instanse.SaveGameData(99);
                            QSaveQLoadScript.instanse.SaveBackLog();
                            Screenshotcap();
                            acrossnow = true;
                            stopscenario();
                            FadeInOutScript.StartAlphaFade(Color.black, false, 0.3f, 0.3f, () =>
                            {
                                blsw = true;
                            });
                            lebelname = "LoadScene";
                            Resources.UnloadUnusedAssets();
                        }
                    }
                }
                // While the window-off button is hovered, the help image is drawn above and to the
                // left of it.
                if (GUI.tooltip == "8")
                {
                    GUI.DrawTexture(new Rect(bpos[7].x - btn[8].width + 30, bpos[7].y - btn[8].height, btn[8].width, btn[8].height), btn[8]);
                }
            }
            else
            {
                // Locked state: the same button images are drawn as plain textures, so they stay
                // visible but cannot be clicked.
                GUI.DrawTexture(new Rect(bpos[0].x, bpos[0].y, btn[0].width, btn[0].height), btn[0]);
                GUI.DrawTexture(new Rect(bpos[1].x, bpos[1].y, btn[1].width, btn[1].height), btn[1]);
                GUI.DrawTexture(new Rect(bpos[2].x, bpos[2].y, btn[2].width, btn[2].height), btn[2]);
                GUI.DrawTexture(new Rect(bpos[3].x, bpos[3].y, btn[3].width, btn[3].height), btn[3]);
                GUI.DrawTexture(new Rect(bpos[4].x, bpos[4].y, btn[4].width, btn[4].height), btn[4]);
                GUI.DrawTexture(new Rect(bpos[5].x, bpos[5].y, btn[5].width, btn[5].height), btn[5]);
                GUI.DrawTexture(new Rect(bpos[6].x, bpos[6].y, btn[6].width, btn[6].height), btn[6]);
            }
            if (wait_select)
            {
                string jn = string.Empty;
                // The choice window is drawn above the message window, and each choice row uses
                // the layout array that matches the choice count.
                GUI.DrawTexture(new Rect(pos[2].x, pos[2].y, t2d[2].width, t2d[2].height), t2d[2]);
                if (jumpstg[0] == "5")
                {
                    // A choice fires on mouse release: it jumps to its target index and fetches
                    // the next page. For two choices the rows start at the window top plus 90 and
                    // 140 and are 30 pixels high.
                    if (GUI.Button(new Rect(pos[2].x + sel_margin2[0], pos[2].y + sel_margin2[3], t2d[2].width - sel_margin2[1], 30), new GUIContent(jumpstg[2], "11"), selectstyle[0]) && UnityEngine.Input.GetMouseButtonUp(0))
                    {
                        clickbutton = true;
                        Debug.Log("Clicked the button with text");
                        wait_select = false;
                        stop_scenario = false;
                        jn = jumpstg[1];
                        LoadScenarioScript.SenarioJump(string.Empty + jn);
                        CallClick();
                    }
                    if (GUI.Button(new Rect(pos[2].x + sel_margin2[0], pos[2].y + sel_margin2[4], t2d[2].width - sel_margin2[1], 30), new GUIContent(jumpstg[4], "12"), selectstyle[1]) && UnityEngine.Input.GetMouseButtonUp(0))
                    {
                        clickbutton = true;
                        Debug.Log("Clicked the button with text");
                        wait_select = false;
                        stop_scenario = false;
                        jn = jumpstg[3];
                        LoadScenarioScript.SenarioJump(string.Empty + jn);
                        CallClick();
                    }
                }                
                if (jumpstg[0] == "7")
                {
                    if (GUI.Button(new Rect(pos[2].x + sel_margin3[0], pos[2].y + sel_margin3[3], t2d[2].width - sel_margin3[1], 30), new GUIContent(jumpstg[2], "11"), selectstyle[0]) && UnityEngine.Input.GetMouseButtonUp(0))
                    {
                        clickbutton = true;
                        Debug.Log("Clicked the button with text");
                        wait_select = false;
                        stop_scenario = false;
                        jn = jumpstg[1];
                        LoadScenarioScript.SenarioJump(string.Empty + jn);
                        CallClick();
                    }
                    if (GUI.Button(new Rect(pos[2].x + sel_margin3[0], pos[2].y + sel_margin3[4], t2d[2].width - sel_margin3[1], 30), new GUIContent(jumpstg[4], "12"), selectstyle[1]) && UnityEngine.Input.GetMouseButtonUp(0))
                    {
                        clickbutton = true;
                        Debug.Log("Clicked the button with text");
                        wait_select = false;
                        stop_scenario = false;
                        jn = jumpstg[3];
                        LoadScenarioScript.SenarioJump(string.Empty + jn);
                        CallClick();
                    }
                    if (GUI.Button(new Rect(pos[2].x + sel_margin3[0], pos[2].y + sel_margin3[5], t2d[2].width - sel_margin3[1], 30), new GUIContent(jumpstg[6], "13"), selectstyle[2]) && UnityEngine.Input.GetMouseButtonUp(0))
                    {
                        clickbutton = true;
                        Debug.Log("Clicked the button with text");
                        wait_select = false;
                        stop_scenario = false;
                        jn = jumpstg[5];
                        LoadScenarioScript.SenarioJump(string.Empty + jn);
                        CallClick();
                    }
                }
                if (jumpstg[0] == "9")
                {
                    if (GUI.Button(new Rect(pos[2].x + sel_margin4[0], pos[2].y + sel_margin4[3], t2d[2].width - sel_margin4[1], 30), new GUIContent(jumpstg[2], "11"), selectstyle[0]) && UnityEngine.Input.GetMouseButtonUp(0))
                    {
                        clickbutton = true;
                        Debug.Log("Clicked the button with text");
                        wait_select = false;
                        stop_scenario = false;
                        jn = jumpstg[1];
                        LoadScenarioScript.SenarioJump(string.Empty + jn);
                        CallClick();
                    }
                    if (GUI.Button(new Rect(pos[2].x + sel_margin4[0], pos[2].y + sel_margin4[4], t2d[2].width - sel_margin4[1], 30), new GUIContent(jumpstg[4], "12"), selectstyle[1]) && UnityEngine.Input.GetMouseButtonUp(0))
                    {
                        clickbutton = true;
                        Debug.Log("Clicked the button with text");
                        wait_select = false;
                        stop_scenario = false;
                        jn = jumpstg[3];
                        LoadScenarioScript.SenarioJump(string.Empty + jn);
                        CallClick();
                    }
                    if (GUI.Button(new Rect(pos[2].x + sel_margin4[0], pos[2].y + sel_margin4[5], t2d[2].width - sel_margin4[1], 30), new GUIContent(jumpstg[6], "13"), selectstyle[2]) && UnityEngine.Input.GetMouseButtonUp(0))
                    {
                        clickbutton = true;
                        Debug.Log("Clicked the button with text");
                        wait_select = false;
                        stop_scenario = false;
                        jn = jumpstg[5];
                        LoadScenarioScript.SenarioJump(string.Empty + jn);
                        CallClick();
                    }
                    if (GUI.Button(new Rect(pos[2].x + sel_margin4[0], pos[2].y + sel_margin4[6], t2d[2].width - sel_margin4[1], 30), new GUIContent(jumpstg[8], "14"), selectstyle[3]) && UnityEngine.Input.GetMouseButtonUp(0))
                    {
                        clickbutton = true;
                        Debug.Log("Clicked the button with text");
                        wait_select = false;
                        stop_scenario = false;
                        jn = jumpstg[7];
                        LoadScenarioScript.SenarioJump(string.Empty + jn);
                        CallClick();
                    }
                }
                if (jumpstg[0] == "11")
                {
                    if (GUI.Button(new Rect(pos[2].x + sel_margin5[0], pos[2].y + sel_margin5[3], t2d[2].width - sel_margin5[1], 30), new GUIContent(jumpstg[2], "11"), selectstyle[0]) && UnityEngine.Input.GetMouseButtonUp(0))
                    {
                        clickbutton = true;
                        Debug.Log("Clicked the button with text");
                        wait_select = false;
                        stop_scenario = false;
                        jn = jumpstg[1];
                        LoadScenarioScript.SenarioJump(string.Empty + jn);
                        CallClick();
                    }
                    if (GUI.Button(new Rect(pos[2].x + sel_margin5[0], pos[2].y + sel_margin5[4], t2d[2].width - sel_margin5[1], 30), new GUIContent(jumpstg[4], "12"), selectstyle[1]) && UnityEngine.Input.GetMouseButtonUp(0))
                    {
                        clickbutton = true;
                        Debug.Log("Clicked the button with text");
                        wait_select = false;
                        stop_scenario = false;
                        jn = jumpstg[3];
                        LoadScenarioScript.SenarioJump(string.Empty + jn);
                        CallClick();
                    }
                    if (GUI.Button(new Rect(pos[2].x + sel_margin5[0], pos[2].y + sel_margin5[5], t2d[2].width - sel_margin5[1], 30), new GUIContent(jumpstg[6], "13"), selectstyle[2]) && UnityEngine.Input.GetMouseButtonUp(0))
                    {
                        clickbutton = true;
                        Debug.Log("Clicked the button with text");
                        wait_select = false;
                        stop_scenario = false;
                        jn = jumpstg[5];
                        LoadScenarioScript.SenarioJump(string.Empty + jn);
                        CallClick();
                    }
                    if (GUI.Button(new Rect(pos[2].x + sel_margin5[0], pos[2].y + sel_margin5[6], t2d[2].width - sel_margin5[1], 30), new GUIContent(jumpstg[8], "14"), selectstyle[3]) && UnityEngine.Input.GetMouseButtonUp(0))
                    {
                        clickbutton = true;
                        Debug.Log("Clicked the button with text");
                        wait_select = false;
                        stop_scenario = false;
                        jn = jumpstg[7];
                        LoadScenarioScript.SenarioJump(string.Empty + jn);
                        CallClick();
                    }
                    if (GUI.Button(new Rect(pos[2].x + sel_margin5[0], pos[2].y + sel_margin5[7], t2d[2].width - sel_margin5[1], 30), new GUIContent(jumpstg[10], "15"), selectstyle[4]) && UnityEngine.Input.GetMouseButtonUp(0))
                    {
                        clickbutton = true;
                        Debug.Log("Clicked the button with text");
                        wait_select = false;
                        stop_scenario = false;
                        jn = jumpstg[9];
                        LoadScenarioScript.SenarioJump(string.Empty + jn);
                        CallClick();
                    }
                }
            }
        }

        // In fullscreen four black rectangles cover the bars outside the project area. The top one
        // spans from winaspy minus the screen height down to winaspy, so with winaspy 152 it
        // covers rows 0 to 152.
        if (UnityEngine.Screen.fullScreen)
        {
            GUI.DrawTexture(new Rect(0, winaspy - UnityEngine.Screen.height, UnityEngine.Screen.width, UnityEngine.Screen.height), bgblack);
            GUI.DrawTexture(new Rect(0, UnityEngine.Screen.height - winaspy, UnityEngine.Screen.width, UnityEngine.Screen.height), bgblack);
            GUI.DrawTexture(new Rect(UnityEngine.Screen.width - winaspx, 0, UnityEngine.Screen.width, UnityEngine.Screen.height), bgblack);
            GUI.DrawTexture(new Rect(winaspx - UnityEngine.Screen.width, 0, UnityEngine.Screen.width, UnityEngine.Screen.height), bgblack);
        }
        // The full-screen blackout is drawn after the bars, on top of everything else this GUI
        // draws.
        if (blsw)
        {
            GUI.DrawTexture(new Rect(0, 0, UnityEngine.Screen.width, UnityEngine.Screen.height), bgblack);
        }

        // Hover handling runs after all buttons are drawn, once GUI.tooltip holds this pass's
        // value.
        HoverChack();
    }

    /// <summary>
    /// Starts a fade to black unless oneshot1 is set: 3 seconds while Enter is held, 2 seconds
    /// normally, and 0.1 seconds in skip mode.
    /// </summary>
    public void BKon()
    {
        if (!oneshot1)
        {
            if (!show_skip)
            {
                if (UnityEngine.Input.GetKey(KeyCode.Return) || UnityEngine.Input.GetKey(KeyCode.KeypadEnter))
                {
                    FadeInOutScript.StartAlphaFade(Color.black, false, 3f, 0.1f);
                }
                else
                {
                    FadeInOutScript.StartAlphaFade(Color.black, false, 2f, 0.1f);
                }
            }
            else
            {
                FadeInOutScript.StartAlphaFade(Color.black, false, 0.1f, 0.1f);
            }
        }
    }

    /// <summary>
    /// Removes the full-screen blackout, except during the oneshot1 sequence.
    /// </summary>
    public void BKout()
    {
        if (!oneshot1)
        {
            blsw = false;
        }
    }

    /// <summary>
    /// Blanks the shown text so an old page is not drawn during a background change.
    /// </summary>
    public void changBGtoResetMassage()
    {
        show_message = string.Empty;
    }

    /// <summary>
    /// Resets the first choice style to 26 pt, rich text, word wrap, left alignment and white text.
    /// </summary>
    public void SelectWindow(int num, string select1, string jump1, string select2, string jump2)
    {
        selectstyle[0].fontSize = 26;
        selectstyle[0].richText = true;
        selectstyle[0].wordWrap = true;
        selectstyle[0].alignment = TextAnchor.UpperLeft;
        selectstyle[0].normal.textColor = Color.white;
    }

    /// <summary>
    /// Shows the name plate with the given name and, when name colouring is on, gives both the text
    /// and the name the colour of the matching character. If several entries match, the last one
    /// wins.
    /// </summary>
    public void ShowName(string name)
    {
        show_name_window = true;
        show_name = name;
        bool hituflg = false;
        if (QSaveQLoadScript.instanse.MessegeColor)
        {
            style[1].normal.textColor = Color.white;
            for (int i = 0; i < CharaName.Length; i++)
            {
                if (name == CharaName[i])
                {
                    style[0].normal.textColor = NameColor[i];
                    style[1].normal.textColor = NameColor[i];
                    hituflg = true;
                }
            }
            // A name with no entry falls back to the colour of the entry named "その他", if present;
            // otherwise the colours stay as they were.
            if (!hituflg)
            {
                for (int i = 0; i < CharaName.Length; i++)
                {
                    if ("その他" == CharaName[i])
                    {
                        style[0].normal.textColor = NameColor[i];
                        style[1].normal.textColor = NameColor[i];
                        hituflg = true;
                    }
                }
            }
        }
    }

    public void ChengeActive(bool sw)
    {
    }

    /// <summary>
    /// Shows a whole page at once, with each "[r]" turned into a line break, and clears waits,
    /// choices, stop and skip.
    /// </summary>
    public void LoadScenario(string wind)
    {
        if (0 <= wind.IndexOf("[r]"))
        {
            wind = wind.Replace("[r]", "\n");
        }
        show_message = wind;
        waittime = 0f;
        show_msg_window = true;
        show_next_text = true;
        wait_select = false;
        stop_scenario = false;
        show_skip = false;
    }

    public void TutoWaitsw()
    {
        TutoWait = true;
    }

    /// <summary>
    /// Freezes the scenario for a scene jump: the page counts as done, clicks count as claimed, the
    /// window hides and skip stops; the stop flag is left alone during the oneshot1 sequence.
    /// </summary>
    public void stopscenario()
    {
        show_next_text = true;
        clickbutton = true;
        if (!oneshot1)
        {
            stop_scenario = true;
        }
        show_msg_window = false;
        show_skip = false;
    }

    /// <summary>
    /// Undoes stopscenario, but also marks the page as not done, so Update goes back to typing the
    /// current text.
    /// </summary>
    public void ResetStop()
    {
        show_next_text = false;
        clickbutton = false;
        if (!oneshot1)
        {
            stop_scenario = false;
        }
    }

    public void callbk()
    {
        blsw = true;
        Debug.Log("GetBL4");
    }

    /// <summary>
    /// Opens the choices: the page counts as done, the speaker colour saved before the last reset
    /// comes back, the static array is set to the caller's array, and all ten choice styles are
    /// rebuilt white so no red highlight carries over.
    /// </summary>
    public void Callselectdialog(string[] arrey)
    {
        show_next_text = true;
        clickbutton = true;
        wait_select = true;
        style[0].normal.textColor = didcolor;
        jumpstg = arrey;
        for (int i = 0; i < 10; i++)
        {
            selectstyle[i] = new GUIStyle();
            selectstyle[i].fontSize = 22;
            selectstyle[i].richText = true;
            selectstyle[i].wordWrap = true;
            selectstyle[i].alignment = TextAnchor.UpperCenter;
            selectstyle[i].normal.textColor = Color.white;
        }
    }

    /// <summary>
    /// Stops any voice unless the setting to keep voices across pages is on, saves the text colour
    /// and fetches the next page.
    /// </summary>
    public void CallClick()
    {
        if (!QSaveQLoadScript.instanse.VoiceOffChangePage)
        {
            CreateVoiceScript.instanse.StopVoice();
        }
        didcolor = style[0].normal.textColor;
        style[0].normal.textColor = Color.white;

        GoOnReading();
    }

    public void WaitTime(string t)
    {
        // The value is in milliseconds: "1500" gives a 1.5-second pause. The click flag is set so
        // the click that follows is not read as an advance.
        waittime = float.Parse(t)/1000;
        clickbutton = true;
    }

    private void systemRead()
    {
        // Reads the gamewindow file as "key value" lines split on spaces or '='; a missing file is
        // only logged.
        FileInfo txt = FileLoad.Filepathinfo("system", "gamewindow");
        try
        {
            using (StreamReader sr = new StreamReader(txt.OpenRead(), Encoding.UTF8))
            {
                system = sr.ReadToEnd().Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            }

        }
        catch (FileNotFoundException)
        {
            Debug.Log("ファイルが見つかりません。");
        }

        string[] sp;
        // Each known key sets texture names or font sizes; keys not listed are ignored. The button
        // keys need two values, and the four save and load keys need a third for the TypeScene
        // image.
        for (int i = 0; i < system.Length; i++)
        {
            sp = system[i].Split(new[] { ' ', '=' }, StringSplitOptions.RemoveEmptyEntries);
            if (sp[0] == "mes_win")
            {
                mes_window = sp[1];
            }

            else if (sp[0] == "name_win")
            {
                name_window = sp[1];
            }

            else if (sp[0] == "auto")
            {
                Sys_auto = sp[1];
                Sys_auto_on = sp[2];
            }

            else if (sp[0] == "skip")
            {
                Sys_skip = sp[1];
                Sys_skip_on = sp[2];
            }

            else if (sp[0] == "config")
            {
                Sys_config = sp[1];
                Sys_config_on = sp[2];
            }

            else if (sp[0] == "q_save")
            {
                Sys_qsave = sp[1];
                Sys_qsave_on = sp[2];
                Sys_qsaveN = sp[3];
            }

            else if (sp[0] == "q_load")
            {
                Sys_qload = sp[1];
                Sys_qload_on = sp[2];
                Sys_qloadN = sp[3];
            }

            else if (sp[0] == "save")
            {
                Sys_save = sp[1];
                Sys_save_on = sp[2];
                Sys_saveN = sp[3];
            }

            else if (sp[0] == "load")
            {
                Sys_load = sp[1];
                Sys_load_on = sp[2];
                Sys_loadN = sp[3];
            }

            else if (sp[0] == "fontsize")
            {
                // The font sizes are read here, before Start builds the styles that use them.
                Tfontsize = int.Parse (sp[1]);
            }

            else if (sp[0] == "namesize")
            {
                Nfontsize = int.Parse(sp[1]);
            }
        }
    }
}
