/*
 * Shows a modal yes/no confirmation dialog over the current scene and carries out the chosen
 * action. A Log* method picks the dialog image and sets DaialogType, and for some types it also
 * plays a voice line. Update handles arrow keys, Return, Escape and right-click, while OnGUI draws
 * the dialog and handles mouse clicks and hover. A choice sets typenum and countnum; once countnum
 * reaches 1, Update calls selectDo, which dispatches on DaialogType to the matching screen script
 * and hides the dialog. Button positions come from a DaialogPos file plus letterbox offsets that
 * are recomputed when the window switches between full screen and windowed.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;
using MyClasses;

public class InformationScript : MonoBehaviour
{
    public static InformationScript instanse;

    public bool showDaialog;
    public string DaialogType = string.Empty;
    int cfwcnt;
    /// <summary>
    /// These defaults are overwritten in Awake from PlayerPrefs, where a missing key reads as 0.
    /// prj_size 1 selects the 16:9 offset calculation and 2 the 4:3 one; any other value computes
    /// no offset.
    /// </summary>
    int prj_sizex = 1280;
    int prj_sizey = 720;
    int prj_size = 1;
    /// <summary>
    /// Countdown started at 1.1 s on a full-screen switch; when it runs out, SetPos reruns against
    /// the new resolution.
    /// </summary>
    float feedcnt;
    /// <summary>
    /// Last seen full-screen state, compared each frame to detect a switch.
    /// </summary>
    bool oldFscreen;

    /// <summary>
    /// Last seen showDaialog, so the dialog sound plays only on the change from hidden to shown.
    /// </summary>
    private bool old_flg;
    private int size = 4;
    /// <summary>
    /// Index 0 is the dialog background, 1 the yes button and 2 the no button.
    /// </summary>
    private Vector2[] pos;
    private Texture2D[] t2d;
    /// <summary>
    /// Hover grace timer: refilled to 0.3 s while a tooltip is present; once it runs out with no
    /// tooltip, lit buttons revert.
    /// </summary>
    private float timecount = 0.0f;
    /// <summary>
    /// Letterbox offsets in pixels, added to the button positions in full screen and zero when
    /// windowed.
    /// </summary>
    private float winaspx;
    private float winaspy;
    /// <summary>
    /// 0 means no choice yet, 1 yes and 2 no; any nonzero value also swaps the clickable buttons
    /// for plain images in OnGUI.
    /// </summary>
    private int typenum;
    /// <summary>
    /// Delay counter. A choice starts it at 1.0, which runs selectDo on the next Update, or at 0.7,
    /// which adds about 0.3 s first.
    /// </summary>
    private float countnum;

    /// <summary>
    /// Once set, Update counts acrosstimer down from 1 s and then loads lebelname, so the level
    /// loads about a second after selectDo starts the fade.
    /// </summary>
    bool acrossnow;
    /// <summary>
    /// Keyboard highlight: 0 none, 1 yes, 2 no. Return does nothing while it is 0, and mouse hover
    /// resets it to 0.
    /// </summary>
    int arrownum;

    float acrosstimer = 1.0f;
    string lebelname = string.Empty;
    string from = string.Empty;
    string GameFrom;

    /// <summary>
    /// Indexed like pos: hover state in this frame and at the last texture swap, compared so images
    /// and the hover sound change only when the state flips.
    /// </summary>
    int[] nowflg = new int[5];
    int[] didflg = new int[5];
    /// <summary>
    /// Holds yes x, yes y, no x and no y, taken in line order from the DaialogPos file.
    /// </summary>
    int[] addpos = new int[4];
    GUIStyle Buttonstyle = new GUIStyle();
    string[] adposexy;

    void Awake()
    {
        // Read in Awake so that SetScreen below can compute offsets before Start positions
        // anything.
        prj_sizex = PlayerPrefs.GetInt("prj_sizex");
        prj_sizey = PlayerPrefs.GetInt("prj_sizey");
        prj_size = PlayerPrefs.GetInt("prj_size");
        SetScreen();
    }
    void SetScreen()
    {
        oldFscreen = Screen.fullScreen;
        // Windowed mode leaves both offsets as they are. In full screen only one axis is
        // recomputed and the other keeps its previous value.
        if (Screen.fullScreen)
        {
            if (prj_size == 1)
            {
                // A screen taller than 16:9 scales the design width to the screen and splits the
                // extra height top and bottom. For example, a 1280x720 design on 1920x1200 gives
                // 1280*1200/1920 = 800, so winaspy = (800-720)/2 = 40.
                if (Screen.currentResolution.height * 16 > Screen.currentResolution.width * 9)
                {
                    float scaledx = prj_sizex * Screen.currentResolution.height;
                    float fullheight = scaledx / Screen.currentResolution.width;
                    winaspy = (fullheight - prj_sizey) / 2.0f;
                }
                else
                {
                    // A screen as wide as 16:9 or wider gets side bars instead. For example,
                    // 1280x720 on 2560x1080 gives 720*2560/1080 ≈ 1706.7, so winaspx ≈
                    // (1706.7-1280)/2 ≈ 213.3.
                    float scaledy = prj_sizey * Screen.currentResolution.width;
                    float fullwidth = scaledy / Screen.currentResolution.height;
                    winaspx = (fullwidth - prj_sizex) / 2.0f;
                }
            }
            if (prj_size == 2)
            {
                // Same calculation against 4:3. For example, a 1024x768 design on 1920x1080 takes
                // the width branch: 768*1920/1080 ≈ 1365.3, so winaspx ≈ 170.7.
                if (Screen.currentResolution.height * 4 > Screen.currentResolution.width * 3)
                {
                    float scaledx = prj_sizex * Screen.currentResolution.height;
                    float fullheight = scaledx / Screen.currentResolution.width;
                    winaspy = (fullheight - prj_sizey) / 2.0f;
                }
                else
                {
                    float scaledy = prj_sizey * Screen.currentResolution.width;
                    float fullwidth = scaledy / Screen.currentResolution.height;
                    winaspx = (fullwidth - prj_sizex) / 2.0f;
                }
            }
        }
    }
    // Use this for initialization
    void Start()
    {
        instanse = this;
        acrossnow = false;
        t2d = new Texture2D[size];
        pos = new Vector2[size];
        for (int i = 0; i < size; i++)
        {
            // Placeholders, so every slot holds a texture before the images are loaded.
            t2d[i] = new Texture2D(0, 0);
        }
        t2d[0] = FileLoad.LoadTexture2D("sysimage", "dialog0");
        t2d[1] = FileLoad.LoadTexture2D("sysimage", "dia_yes");
        t2d[2] = FileLoad.LoadTexture2D("sysimage", "dia_no");
        SetPos();
    }

    void SetPos()
    {
        // Refreshes the letterbox offsets first, so the positions below use the current screen
        // mode.
        SetScreen();

        // Centres the dialog background on the screen using integer division; this position gets
        // no letterbox offset.
        pos[0] = new Vector2(Screen.width / 2 - t2d[0].width / 2, Screen.height / 2 - t2d[0].height / 2);

        // Zeroed first, so a missing or short DaialogPos file leaves those coordinates at 0.
        addpos[0] = 0;
        addpos[1] = 0;
        addpos[2] = 0;
        addpos[3] = 0;
        ReadAddPos();

        // Yes is centred at a quarter of the dialog width and no at three quarters, both at half
        // its height; the file values below then replace these.
        pos[1] = new Vector2(pos[0].x + (t2d[0].width / 4 - t2d[1].width / 2), pos[0].y + t2d[0].height / 2);
        pos[2] = new Vector2(pos[0].x + (t2d[0].width / 4 * 3 - t2d[2].width / 2), pos[0].y + t2d[0].height / 2);

        // The DaialogPos values become the button positions outright, and only the letterbox
        // offset is added to them.
        pos[1].x = addpos[0];
        pos[1].y = addpos[1];
        pos[2].x = addpos[2];
        pos[2].y = addpos[3];
        for (int i = 1; i < 3; i++)
        {
            pos[i].x = pos[i].x + winaspx;
            pos[i].y = pos[i].y + winaspy;
        }
    }
    void ReadAddPos()
    {
        FileInfo fi = FileLoad.Filepathinfo("system", "DaialogPos");
        try
        {
            // Each non-empty line is split on spaces and '=', and the second token is parsed as an
            // integer, so a line such as "name = 300" gives 300; lines fill addpos in order.
            using (StreamReader sr = new StreamReader(fi.OpenRead(), Encoding.UTF8))
            {
                char[] spk1 = { '\r', '\n' };
                adposexy = sr.ReadToEnd().Split(spk1, System.StringSplitOptions.RemoveEmptyEntries);
                char[] spk = { ' ', '=' };
                string[] whsplit;
                for (int i = 0; i < adposexy.Length; i++)
                {
                    whsplit = adposexy[i].Split(spk, System.StringSplitOptions.RemoveEmptyEntries);
                    addpos[i] = int.Parse(whsplit[1]);
                }
            }
        }
        catch (FileNotFoundException)
        {
        }
    }
    void OnApplicationQuit()
    {
    }
    public void LogBaclTitleMain()
    {
		// Each Log* method loads its own dialog image. It resets the keyboard highlight only when
		// the dialog was closed, so a repeat call keeps the current selection.
		t2d[0] = FileLoad.LoadTexture2D("sysimage", "dialog1");
		if (showDaialog == false)
		{
			arrownum = 0;
		}
		showDaialog = true;
		DaialogType = "BaclTitleMain";
		System.Random rd = new System.Random();
		// Next(2) returns 0 or 1, so the voice file is sys_ba001 or sys_ba002.
		int ran = rd.Next(2) + 1;
		CreateVoiceScript.instanse.LoadSound("sys_ba00" + ran);
    }
	public void LogEndGame()
	{
		t2d[0] = FileLoad.LoadTexture2D("sysimage", "dialog0");
		if (showDaialog == false)
		{
			arrownum = 0;
		}
		showDaialog = true;
		DaialogType = "EndGame";
		System.Random rd = new System.Random();
		// Gives sys_en001 or sys_en002.
		int ran = rd.Next(2) + 1;
		CreateVoiceScript.instanse.LoadSound("sys_en00" + ran);
	}
    public void LogBaclTitle(string afrom)
    {
        // Records which screen asked, so a No in selectDo resets config, save or load to match.
        from = afrom;
		Debug.Log("callback");
        t2d[0] = FileLoad.LoadTexture2D("sysimage", "dialog1");
        if (showDaialog == false)
        {
            arrownum = 0;
        }
        showDaialog = true;
        DaialogType = "BaclTitle";
        System.Random rd = new System.Random();
        int ran = rd.Next(2)+1;
        CreateVoiceScript.instanse.LoadSound("sys_ba00" + ran);
    }
    public void LogDoSave()
    {
        // The save, load and back-scene dialogs play no voice line.
        t2d[0] = FileLoad.LoadTexture2D("sysimage", "dialog2");
        if (showDaialog == false)
        {
            arrownum = 0;
        }
        showDaialog = true;
        DaialogType = "DoSave";
    }
    public void LogDoLoad()
    {
        t2d[0] = FileLoad.LoadTexture2D("sysimage", "dialog3");
        if (showDaialog == false)
        {
            arrownum = 0;
        }
        showDaialog = true;
        DaialogType = "DoLoad";
    }
    public void LogBackScene()
    {
        t2d[0] = FileLoad.LoadTexture2D("sysimage", "dialog4");
        if (showDaialog == false)
        {
            arrownum = 0;
        }
        showDaialog = true;
        DaialogType = "BackScene";
	}
    public bool IsShowDialog()
    {
        return showDaialog;
    }
    void Update()
    {
        // Plays the open sound once per opening, from Update rather than from each Log* method.
        if (old_flg != showDaialog)
        {
            old_flg = showDaialog;
            if (showDaialog)
            {
                CreateSeScript.instanse.LoadSE("sys_dialog");
            }
        }
        if (showDaialog)
        {
            // Right highlights No and Left highlights Yes, swapping in the lit image for the
            // chosen button.
            if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                arrownum = 2;
                t2d[1] = FileLoad.LoadTexture2D("sysimage", "dia_yes");
                t2d[2] = FileLoad.LoadTexture2D("sysimage", "dia_no_on");
            }
            if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                arrownum = 1;
                t2d[1] = FileLoad.LoadTexture2D("sysimage", "dia_yes_on");
                t2d[2] = FileLoad.LoadTexture2D("sysimage", "dia_no");
            }
			// Return acts only when a button is highlighted. Yes runs on the next Update (1.0),
			// and No after about 0.3 s (0.7).
			if (arrownum != 0 && Input.GetKeyDown(KeyCode.Return))
			{
				if (arrownum == 1)
				{
					typenum = 1;
					countnum = 1.0f;
					if (DaialogType == "DoSave" || DaialogType == "DoLoad")
					{
						CreateSeScript.instanse.LoadSE("sys_start");
					}
					else
					{
						CreateSeScript.instanse.LoadSE("sys_yes");
					}
					Debug.Log("Yes=1");
				}
				if (arrownum == 2)
				{
					typenum = 2;
					countnum = 0.7f;
					CreateSeScript.instanse.LoadSE("sys_no");
					Debug.Log("No=2");
				}
			}
        }
        //右クリックを押した時デフォルトに戻す
		if (Input.GetMouseButtonDown(1))
		{
			// With no dialog open, right-click forwards to the screen named by the "from"
			// PlayerPrefs key; CGMode gets PushRigth rather than PushEsc.
			GameFrom = PlayerPrefs.GetString("from");
			if (showDaialog == false)
			{
				if (GameFrom == "SaveScene")
				{
					SaveScript.instanse.PushEsc();
				}
				if (GameFrom == "LoadScene")
				{
					LoadScript.instanse.PushEsc();
				}
				if (GameFrom == "CGMode")
				{
					CGModeScript.instanse.PushRigth();
				}
				if (GameFrom == "SceneMode")
				{
					SceneModeScript.instanse.PushEsc();
				}
				if (GameFrom == "SoundMode")
				{
					SoundModeScript.instanse.PushEsc();
				}
			}
		}
        //EscKeyを押した時デフォルトに戻す
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            GameFrom = PlayerPrefs.GetString("from");
            if (showDaialog == false)
            {
                // Unlike right-click, this also forwards when the last dialog type was DoSave or
                // DoLoad, because DaialogType keeps its value after the dialog closes.
                if (GameFrom == "SaveScene" || DaialogType == "DoSave")
                {
                    SaveScript.instanse.PushEsc();
                }
                if (GameFrom == "LoadScene" || DaialogType == "DoLoad")
                {
                    LoadScript.instanse.PushEsc();
                }
                if (GameFrom == "CGMode")
                {
                    CGModeScript.instanse.PushEsc();
                }
                if (GameFrom == "SceneMode")
                {
                    SceneModeScript.instanse.PushEsc();
                }
                if (GameFrom == "SoundMode")
                {
                    SoundModeScript.instanse.PushEsc();
                }
            }
            else
            {
                // With a dialog open, BaclTitleMain closes at once without running selectDo; any
                // other type is treated as No with the 0.3 s delay.
                if (DaialogType == "BaclTitleMain")
                {
                    showDaialog = false;
                    CreateMessageWindowGUIScript.instanse.DiaReset();
                }
                else
                {
                    typenum = 2;
                    countnum = 0.7f;
                }
            }
        }
        // When countnum reaches 1, selectDo runs and the dialog closes in the same frame; clearing
        // typenum makes the buttons clickable again.
        if (typenum != 0)
        {
            if (countnum < 1.0f)
            {
                countnum = countnum + Time.deltaTime;
            }
            else
            {
                countnum = 0.0f;
                selectDo();
                showDaialog = false;
                typenum = 0;
            }
        }
        if (acrossnow)
        {
            acrosstimer = acrosstimer - Time.deltaTime;
            // Once the timer passes zero, the level named in selectDo is loaded and the timer is
            // refilled to 1 s.
            if (acrosstimer < 0.0f)
            {
                if (lebelname != string.Empty)
                {
                    Application.LoadLevel(lebelname);
                    acrosstimer = 1.0f;
                }
            }
        }
        // Runs every frame, whether or not the dialog is shown.
        ChackFullScreen();
    }
    void ChackFullScWin()
    {
        if (feedcnt != 0.0f)
        {
            feedcnt = feedcnt - Time.deltaTime;
            if (feedcnt < 0.0f)
            {
                feedcnt = 0.0f;
            }
        }
        if (cfwcnt == 5)
        {
            oldFscreen = Screen.fullScreen;
            cfwcnt = 0;
        }
        else
        {
            if (cfwcnt == 4)
            {
                cfwcnt = 0;
                SetPos();
            }
            else
            {
                if (cfwcnt == 3)
                {
                    if (oldFscreen)
                    {
                        if (prj_size == 1)
                        {
                            if (Screen.currentResolution.height * 16 > Screen.currentResolution.width * 9)
                            {
                                float scaledx = prj_sizex * Screen.currentResolution.height;
                                float fullheight = scaledx / Screen.currentResolution.width;
                                winaspy = (fullheight - prj_sizey) / 2.0f;
                            }
                            else
                            {
                                float scaledy = prj_sizey * Screen.currentResolution.width;
                                float fullwidth = scaledy / Screen.currentResolution.height;
                                winaspx = (fullwidth - prj_sizex) / 2.0f;
                            }
                        }
                        if (prj_size == 2)
                        {
                            if (Screen.currentResolution.height * 4 > Screen.currentResolution.width * 3)
                            {
                                float scaledx = prj_sizex * Screen.currentResolution.height;
                                float fullheight = scaledx / Screen.currentResolution.width;
                                winaspy = (fullheight - prj_sizey) / 2.0f;
                            }
                            else
                            {
                                float scaledy = prj_sizey * Screen.currentResolution.width;
                                float fullwidth = scaledy / Screen.currentResolution.height;
                                winaspx = (fullwidth - prj_sizex) / 2.0f;
                            }
                        }
                    }
                    else
                    {
                        winaspx = 0.0f;
                        winaspy = 0.0f;
                    }
                    cfwcnt = 4;
                }
                else
                {
                    if (cfwcnt == 2)
                    {
                        cfwcnt = 3;
                    }
                    else
                    {
                        if (cfwcnt == 1)
                        {
                            cfwcnt = 2;
                        }
                        else
                        {
                            if (oldFscreen != Screen.fullScreen && cfwcnt == 0)
                            {
                                oldFscreen = Screen.fullScreen;
                                cfwcnt = 1;
                                if (oldFscreen == false)
                                {
                                    if (prj_size == 1)
                                    {
                                        if (Screen.currentResolution.height * 16 > Screen.currentResolution.width * 9)
                                        {
                                            float scaledx = prj_sizex * Screen.currentResolution.height;
                                            float fullheight = scaledx / Screen.currentResolution.width;
                                            winaspy = (fullheight - prj_sizey) / 2.0f;
                                        }
                                        else
                                        {
                                            float scaledy = prj_sizey * Screen.currentResolution.width;
                                            float fullwidth = scaledy / Screen.currentResolution.height;
                                            winaspx = (fullwidth - prj_sizex) / 2.0f;
                                        }
                                    }
                                    if (prj_size == 2)
                                    {
                                        if (Screen.currentResolution.height * 4 > Screen.currentResolution.width * 3)
                                        {
                                            float scaledx = prj_sizex * Screen.currentResolution.height;
                                            float fullheight = scaledx / Screen.currentResolution.width;
                                            winaspy = (fullheight - prj_sizey) / 2.0f;
                                        }
                                        else
                                        {
                                            float scaledy = prj_sizey * Screen.currentResolution.width;
                                            float fullwidth = scaledy / Screen.currentResolution.height;
                                            winaspx = (fullwidth - prj_sizex) / 2.0f;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    void ChackFullScreen()
    {
        // After a mode switch, feedcnt counts 1.1 s down and SetPos then reruns, recomputing
        // offsets from the resolution at that moment.
        if (feedcnt != 0.0f)
        {
            feedcnt = feedcnt - Time.deltaTime;
            if (feedcnt < 0.0f)
            {
                feedcnt = 0.0f;
                SetPos();
            }
        }
        // Acts only when the mode differs from the last seen one. Entering full screen recomputes
        // the offsets as SetScreen does, and leaving it sets both to zero.
        if (oldFscreen != Screen.fullScreen)
        {
            oldFscreen = Screen.fullScreen;
            if (Screen.fullScreen)
            {
                if (prj_size == 1)
                {
                    if (Screen.currentResolution.height * 16 > Screen.currentResolution.width * 9)
                    {
                        float scaledx = prj_sizex * Screen.currentResolution.height;
                        float fullheight = scaledx / Screen.currentResolution.width;
                        winaspy = (fullheight - prj_sizey) / 2.0f;
                    }
                    else
                    {
                        float scaledy = prj_sizey * Screen.currentResolution.width;
                        float fullwidth = scaledy / Screen.currentResolution.height;
                        winaspx = (fullwidth - prj_sizex) / 2.0f;
                    }
                }
                if (prj_size == 2)
                {
                    if (Screen.currentResolution.height * 4 > Screen.currentResolution.width * 3)
                    {
                        float scaledx = prj_sizex * Screen.currentResolution.height;
                        float fullheight = scaledx / Screen.currentResolution.width;
                        winaspy = (fullheight - prj_sizey) / 2.0f;
                    }
                    else
                    {
                        float scaledy = prj_sizey * Screen.currentResolution.width;
                        float fullwidth = scaledy / Screen.currentResolution.height;
                        winaspx = (fullwidth - prj_sizex) / 2.0f;
                    }
                }
                feedcnt = 1.1f;
            }
            else
            {
                feedcnt = 1.1f;
                winaspx = 0.0f;
                winaspy = 0.0f;
            }
        }
    }

    /// <summary>
    /// Dispatches on typenum and DaialogType. A type that matches no branch does nothing here, but
    /// the button images are still reset.
    /// </summary>
    void selectDo()
    {
        Debug.Log("Call selectDo");
        //yes
        if (typenum == 1)
        {
            // A yes on EndGame quits. Back-to-title and back-scene start a 2 s fade to black and
            // queue a level for Update to load, and save and load call back into their screens.
            if (DaialogType == "EndGame")
            {
                Application.Quit();
            }
            else if (DaialogType == "BaclTitle" || DaialogType == "BaclTitleMain")
            {
                FadeInOutScript.StartAlphaFade(Color.black, false, 2.0f, 0.0f);
                lebelname = "GameTitle";
                acrossnow = true;
			}
			else if (DaialogType == "DoSave")
            {
                SaveScript.instanse.InfoDoSave();
            }
            else if (DaialogType == "DoLoad")
            {
                LoadScript.instanse.InfoDoLoad();
            }
            else if (DaialogType == "BackScene")
            {
                FadeInOutScript.StartAlphaFade(Color.black, false, 2.0f, 0.0f);
                lebelname = "SceneMode";
                acrossnow = true;
           }
        }
        else
        if (typenum == 2)
        {
            // A no hands control back to the screen that opened the dialog; for BaclTitle, the
            // from field chooses that screen.
            if (DaialogType == "EndGame")
            {
                TitleScript.instanse.InfoReset();
            }
            else if (DaialogType == "BaclTitleMain")
            {
                CreateMessageWindowGUIScript.instanse.DiaReset();
            }
            else if (DaialogType == "BaclTitle")
            {
                if (from == "config")
                {
                    ConfigScript.instanse.InfoReset();
                }
                if (from == "save")
                {
                    SaveScript.instanse.InfoReset();
                }
                if (from == "load")
                {
                    LoadScript.instanse.InfoReset();
                }
            }
            else if (DaialogType == "DoSave")
            {
                SaveScript.instanse.InfoReset();
            }
            else if (DaialogType == "DoLoad")
            {
                LoadScript.instanse.InfoReset();
            }
            else if (DaialogType == "BackScene")
            {
                ConfigScript.instanse.InfoReset();
            }
        }

        // Restores the unlit button images, so the next dialog opens with neither one highlighted.
        t2d[1] = FileLoad.LoadTexture2D("sysimage", "dia_yes");
        t2d[2] = FileLoad.LoadTexture2D("sysimage", "dia_no");
    }
    void OnGUI()
    {
        // GUI with a lower depth is drawn on top, so 0 keeps the dialog above GUI that has a
        // higher depth.
        GUI.depth = 0;
		if (showDaialog)
        {
            //background Image
            GUI.DrawTexture(new Rect(pos[0].x, pos[0].y, t2d[0].width, t2d[0].height), t2d[0]);
            // While a choice is pending, only images are drawn, so clicks cannot change the
            // choice.
            if (typenum == 0)
            {
                // The tooltip text "1" or "2" is how HoverChack learns which button is under the
                // mouse.
                if (GUI.Button(new Rect(pos[1].x, pos[1].y, t2d[1].width, t2d[1].height), new GUIContent(t2d[1], "1"), Buttonstyle))
                {
                    if (Input.GetMouseButtonUp(0))
                    {
                        // A mouse yes plays sys_yes and, by type, a second sound. EndGame uses 0.7
                        // for about 0.3 s of delay, and other types act on the next Update.
                        typenum = 1;
                        countnum = 1.0f;
                        CreateSeScript.instanse.LoadSE("sys_yes");
                        if (DaialogType == "EndGame")
                        {
                            CreateSeScript.instanse.LoadSE("sys_yes");
                            countnum = 0.7f;
                        }
                        else if (DaialogType == "BaclTitle" || DaialogType == "BaclTitleMain")
                        {
                            CreateSeScript.instanse.LoadSE("sys_yes");
                        }
                        else if (DaialogType == "DoSave")
                        {
                            CreateSeScript.instanse.LoadSE("sys_start");
                        }
                        else if (DaialogType == "DoLoad")
                        {
                            CreateSeScript.instanse.LoadSE("sys_start");
                        }
                        else if (DaialogType == "BackScene")
                        {
                            CreateSeScript.instanse.LoadSE("sys_yes");
                        }
                    }
                }
                if (GUI.Button(new Rect(pos[2].x, pos[2].y, t2d[2].width, t2d[2].height), new GUIContent(t2d[2], "2"), Buttonstyle))
                {
                    if (Input.GetMouseButtonUp(0))
                    {
                        // A mouse no acts on the next Update (1.0), unlike a keyboard no, and
                        // lights the no image.
                        typenum = 2;
                        countnum = 1.0f;
                        CreateSeScript.instanse.LoadSE("sys_no");
                        t2d[2] = FileLoad.LoadTexture2D("sysimage", "dia_no_on");
                    }
                }
            }
            else
            {
                GUI.DrawTexture(new Rect(pos[1].x, pos[1].y, t2d[1].width, t2d[1].height), t2d[1]);
                GUI.DrawTexture(new Rect(pos[2].x, pos[2].y, t2d[2].width, t2d[2].height), t2d[2]);
            }
        }
        // Called on every OnGUI pass, even while the dialog is hidden.
        HoverChack();
    }
    void HoverChack()
    {
        // GUI.tooltip holds the tooltip of the control under the mouse ("1" or "2") or is empty.
        string hover_image = GUI.tooltip;
        if (hover_image != string.Empty)
        {
            // Mouse hover takes over from the keyboard highlight and refills the grace timer.
            timecount = 0.3f;
            arrownum = 0;
            if (hover_image == "1")
            {
                nowflg[1] = 1;
            }
            else
            {
                nowflg[1] = 0;
            }
            if (hover_image == "2")
            {
                nowflg[2] = 1;
            }
            else
            {
                nowflg[2] = 0;
            }

            // chack makes a single hover sound play when either button changes state, even if both
            // change in the same call.
            int chack = 0;
            if (nowflg[1] != didflg[1])
            {
                chack = 1;
                didflg[1] = nowflg[1];
                if (hover_image == "1")
                {
                    t2d[1] = FileLoad.LoadTexture2D("sysimage", "dia_yes_on");
                }
                else
                {
                    t2d[1] = FileLoad.LoadTexture2D("sysimage", "dia_yes");
                }
            }
            if (nowflg[2] != didflg[2])
            {
                chack = 1;
                didflg[2] = nowflg[2];
                if (hover_image == "2")
                {
                    t2d[2] = FileLoad.LoadTexture2D("sysimage", "dia_no_on");
                }
                else
                {
                    t2d[2] = FileLoad.LoadTexture2D("sysimage", "dia_no");
                }
            }
            if (chack == 1)
            {
                CreateSeScript.instanse.LoadSE("sys_over");
            }
        }
        else
        {
            // With no tooltip, highlights clear only after the timer runs out, and a button whose
            // choice is pending keeps its lit image.
            timecount = timecount - Time.deltaTime;
            if (timecount < 0.0f)
            {
                // Refilled to 1 s, so while nothing is hovered the clearing check runs about once
                // a second.
                timecount = 1.0f;
                if (didflg[1] == 1 && typenum != 1)
                {
                    nowflg[1] = 0;
                    didflg[1] = 0;
                    t2d[1] = FileLoad.LoadTexture2D("sysimage", "dia_yes");
                }
                if (didflg[2] == 1 && typenum != 2)
                {
                    nowflg[2] = 0;
                    didflg[2] = 0;
                    t2d[2] = FileLoad.LoadTexture2D("sysimage", "dia_no");
                }
            }
        }
    }
}
