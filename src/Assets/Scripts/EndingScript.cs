/*
 * Plays an ending slideshow. A config file read at start names the page images and how many
 * seconds each stays up. Update turns the pages on a timer or on input, and OnGUI draws the
 * current page with an optional black cover on top. After the last page the screen fades to black
 * while the background music volume is stepped down, then the title scene loads. Awake works out
 * the letterbox offsets, and ChackFullScWin, called from Update every frame, spreads a
 * fullscreen/windowed change over several frames behind the black cover.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class EndingScript : MonoBehaviour
{
    /// <summary>
    /// Black image drawn over the whole page while blsw is set.
    /// </summary>
    private Texture2D bgblack;

    /// <summary>
    /// When true, OnGUI covers the page with bgblack. It is set by the end fade callback, by
    /// skipping the ending, and during a screen mode change.
    /// </summary>
    private bool blsw;
    /// <summary>
    /// Once set during the ending, the exit timer runs at three times normal speed.
    /// </summary>
    private bool endskip;
    private string bgmname;
    private string[] soundname;
    /// <summary>
    /// Index into t2d of the page OnGUI draws. Update advances it, and it is held at bgnum - 1 once
    /// the ending starts so it stays a valid index.
    /// </summary>
    private int titlenum;
    /// <summary>
    /// Phase: 1 is the one-second opening wait, 3 is timed paging and 6 marks the ending.
    /// </summary>
    private int typenum = 1;
    private int size = 21;
    /// <summary>
    /// Default style passed to GUI.Label when the page is drawn.
    /// </summary>
    private GUIStyle gstyle = new GUIStyle();
    private string lebelname = string.Empty;
    /// <summary>
    /// Seconds elapsed in the current phase. It is reset at each phase change and page turn, so
    /// this one counter serves every timer in Update.
    /// </summary>
    private float countnum;
    private float acrosstimer = 1f;
    /// <summary>
    /// BGM volume captured at start. It is the base for the fade steps and is restored before the
    /// scene changes.
    /// </summary>
    private float vol;

    //文章
    private Texture2D[] t2d;
    /// <summary>
    /// Seconds each page stays up before it turns by itself; the first value in the ending config
    /// replaces it.
    /// </summary>
    private float Intervaltime = 4f;
    //変数追加
    private bool endsw;

    /// <summary>
    /// Page image names from the config, filled in file order; it holds at most 100 names.
    /// </summary>
    private string[] edname = new string[100];

    /// <summary>
    /// Non-empty lines of the ending config.
    /// </summary>
    private string[] system;
    /// <summary>
    /// Number of pages to show. It counts the name lines and may then be overridden by the count
    /// given in the config.
    /// </summary>
    private int bgnum;

    /// <summary>
    /// Project resolution and aspect mode, replaced in Awake by the PlayerPrefs values (0 for a key
    /// never stored). prj_size 1 measures the monitor against 16:9, 2 against 4:3.
    /// </summary>
    private int prj_sizex = 1280;
    private int prj_sizey = 720;
    private int prj_size = 1;

    /// <summary>
    /// Loads the project size and, when already fullscreen, sets the centring offsets so the first
    /// OnGUI draw is placed correctly.
    /// </summary>
    private void Awake()
    {
        prj_sizex = PlayerPrefs.GetInt("prj_sizex");
        prj_sizey = PlayerPrefs.GetInt("prj_sizey");
        prj_size = PlayerPrefs.GetInt("prj_size");

        // Remembered so ChackFullScWin can spot a mode change on a later frame.
        oldFscreen = Screen.fullScreen;

        // In fullscreen the project image is centred: the axis on which the monitor is relatively
        // longer gets a margin of half the surplus, measured in project pixels.
        if (Screen.fullScreen)
        {
            if (prj_size == 1)
            {
                // height*16 > width*9 means the monitor is taller than 16:9. With a 1280x720
                // project on a 1280x1024 monitor, rec = 1280*1024/1280 = 1024, so winaspy = (1024
                // - 720) / 2 = 152.
                if (Screen.currentResolution.height * 16 > Screen.currentResolution.width * 9)
                {
                    float nendotemp = prj_sizex * Screen.currentResolution.height;
                    float rec = nendotemp / Screen.currentResolution.width;
                    winaspy = (rec - prj_sizey) / 2;
                } else
                {
                    // Wider-monitor case: on 2560x1080, rec = 720*2560/1080 ≈ 1706.7, so winaspx =
                    // (1706.7 - 1280) / 2 ≈ 213.3.
                    float nendotemp = prj_sizey * Screen.currentResolution.width;
                    float rec = nendotemp / Screen.currentResolution.height;
                    winaspx = (rec - prj_sizex) / 2;
                }
            } else if(prj_size == 2)
            {
                // Same margin calculation measured against 4:3; height*4 > width*3 means the
                // monitor is taller than 4:3.
                if (Screen.currentResolution.height * 4 > Screen.currentResolution.width * 3)
                {
                    float nendotemp = prj_sizex * Screen.currentResolution.height;
                    float rec = nendotemp / Screen.currentResolution.width;
                    winaspy = (rec - prj_sizey) / 2;
                }
                else
                {
                    float nendotemp = prj_sizey * Screen.currentResolution.width;
                    float rec = nendotemp / Screen.currentResolution.height;
                    winaspx = (rec - prj_sizex) / 2;
                }
            }
            
        }
    }

    // Use this for initialization
    private void Start()
    {

        // Fades the scene in from black.
        FadeInOutScript.StartAlphaFade(Color.black, true, 1f, 0.1f);

        // Silences the BGM, voice, looping SE and SE channels so that only the ending BGM loaded
        // below is heard.
        CreateSoundScript.instanse.StopSound();
        CreateVoiceScript.instanse.StopVoice();
        CreateLoopSeScript.instanse.StopSE();
        CreateSeScript.instanse.StopSE();

        vol = CreateSoundScript.instanse.CallVol();

        endsw = false;

        // Must run before the first Update and OnGUI, because it sets bgnum, Intervaltime and t2d,
        // which they index.
        systemRead();

        bgblack = this.LoadTexture2D("bgimage", "black");

        // Sets bgmname, which LoadSound uses on the next line.
        SoundNameRead();
        CreateSoundScript.instanse.LoadSound(bgmname);

        PlayerPrefs.SetString("from", "First");       //#FirstからMenuへの遷移フラグ作成
        PlayerPrefs.SetString("base", "First");       //#FirstからMenuへの遷移フラグ作成
    }

    /// <summary>
    /// Current step of the multi-frame mode change in ChackFullScWin; 0 means idle.
    /// </summary>
    private int cfwcnt = 0;

    /// <summary>
    /// Countdown in seconds that both screen checks reduce toward zero; ChackFullScreen sets it to
    /// 1 on leaving fullscreen.
    /// </summary>
    private float feedcnt;

    // Update is called once per frame
    private void Update()
    {

        // Opening wait. One second passes before timed paging starts, but the input checks below
        // can already turn pages.
        if (typenum == 1)
        {
            if (countnum < 1f)
            {
                countnum += Time.deltaTime;
            }
            else
            {
                countnum = 0f;
                typenum = 3;
            }
        }

        if (!endsw)
        {
            if (typenum == 3)
            {
                // Auto-advance: after Intervaltime seconds the current page is handed to
                // TexFadeScript and titlenum moves on to the page OnGUI draws next.
                if (countnum < Intervaltime)
                {
                    countnum += Time.deltaTime;
                }
                else
                {
                    if (titlenum < bgnum)
                    {
                        TexFadeScript.instanse.StartAlphaFade(0, 0, t2d[titlenum], true, 0.25f);
                        titlenum++;
                        countnum = 0f;
                        typenum = 3;
                    }
                }
            }
            if (titlenum < bgnum)
            {
                // Enter or a left click turns one page. A held Ctrl turns a page every frame,
                // racing through the rest.
                if (Input.GetKeyDown(KeyCode.Return) || Input.GetMouseButtonUp(0) || Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl))
                {
                    TexFadeScript.instanse.StartAlphaFade(0, 0, t2d[titlenum], true, 0.25f);
                    titlenum++;
                    countnum = 0f;
                }
                // Right click jumps straight to the end; the block below then starts the ending on
                // this same frame.
                if (Input.GetMouseButtonUp(1))
                {
                    TexFadeScript.instanse.StartAlphaFade(0, 0, t2d[titlenum], true, 0.25f);
                    titlenum = bgnum;
                    countnum = 0f;
                }
            }
            // The last page has been passed. titlenum is pulled back to the last valid index so
            // OnGUI keeps drawing that page, endsw switches Update to the exit, and a five-second
            // fade to black starts whose callback raises the cover.
            if (titlenum == bgnum)
            {
                titlenum = bgnum - 1;
                endsw = true;
                countnum = 0f;
                typenum = 6;
                FadeInOutScript.StartAlphaFade(Color.black, false, 5f, 0.1f, delegate
                {
                    blsw = true;
                });
            }
        }
        // This runs on the same frame that endsw is set. An Enter or left click that turned the
        // last page is therefore still down here, so it also sets endskip and shows the cover at
        // once.
        if (endsw)
        {
            if (Input.GetKeyDown(KeyCode.Return) || Input.GetMouseButtonUp(0))
            {
                endskip = true;
                blsw = true;
            }
            // Exit timer: countnum counts to 9 seconds, or about 3 with endskip because
            // 2*deltaTime is added on top. Volume drops by a tenth of vol every 0.4 s; for example
            // countnum 2.5 gives vol*0.4. It is zero after 4 s.
            if (countnum < 9f)
            {
                countnum += Time.deltaTime;
                if (endskip)
                {
                    countnum += Time.deltaTime * 2;
                }
                if (countnum > 4)
                {
                    CreateSoundScript.instanse.ChackBGMVol(0);
                }
                else if (countnum > 3.6f)
                {
                    CreateSoundScript.instanse.ChackBGMVol(vol * 0.1f);
                }
                else if (countnum > 3.2f)
                {
                    CreateSoundScript.instanse.ChackBGMVol(vol * 0.2f);
                }
                else if (countnum > 2.8f)
                {
                    CreateSoundScript.instanse.ChackBGMVol(vol * 0.3f);
                }
                else if (countnum > 2.4f)
                {
                    CreateSoundScript.instanse.ChackBGMVol(vol * 0.4f);
                }
                else if (countnum > 2f)
                {
                    CreateSoundScript.instanse.ChackBGMVol(vol * 0.5f);
                }
                else if (countnum > 1.6f)
                {
                    CreateSoundScript.instanse.ChackBGMVol(vol * 0.6f);
                }
                else if (countnum > 1.2f)
                {
                    CreateSoundScript.instanse.ChackBGMVol(vol * 0.7f);
                }
                else if (countnum > 0.8f)
                {
                    CreateSoundScript.instanse.ChackBGMVol(vol * 0.8f);
                }
                else if (countnum > 0.4f)
                {
                    CreateSoundScript.instanse.ChackBGMVol(vol * 0.9f);
                }
            }
            else
            {
                // Stops the music, then puts the BGM volume back to its starting value before the
                // title scene loads.
                countnum = 10f;
                CreateSoundScript.instanse.StopSound();
                CreateSoundScript.instanse.ChackBGMVol(vol);

                Application.LoadLevel("GameTitle");
            }
        }

        // Handles any fullscreen toggle before the windowed size check below.
        ChackFullScWin();

        // In a window, any size other than the project resolution is forced back to it.
        if (!Screen.fullScreen)
        {
        if (Screen.width != prj_sizex || Screen.height != prj_sizey)
            {
                Screen.SetResolution(prj_sizex, prj_sizey, false);
            }
        }
    }

    /// <summary>
    /// Spreads a mode change over several frames. Step 0 detects it and requests an interim size, 1
    /// raises the black cover, 2 requests the project size windowed, 3 applies the final mode and
    /// offsets, and 4 drops the cover. Screen.fullScreen is compared again only once cfwcnt is back
    /// at 0.
    /// </summary>
    private void ChackFullScWin()
    {
        //解像度切り替え

        if (feedcnt != 0)
        {
            feedcnt -= Time.deltaTime;
            if (feedcnt < 0)
            {
                feedcnt = 0;
            }
        }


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

            // oldFscreen already holds the new mode. Fullscreen gets the letterboxed size computed
            // as in Awake; a window gets the project size with no offsets.
            if (oldFscreen)
            {
                if (prj_size == 1)
                {
                    if (Screen.currentResolution.height * 16 > Screen.currentResolution.width * 9)
                    {
                        float nendotemp = prj_sizex * Screen.currentResolution.height;
                        float rec = nendotemp / Screen.currentResolution.width;
                        Screen.SetResolution(prj_sizex, (int)rec, true);
                        winaspy = (rec - prj_sizey) / 2;
                    }
                    else
                    {
                        float nendotemp = prj_sizey * Screen.currentResolution.width;
                        float rec = nendotemp / Screen.currentResolution.height;
                        Screen.SetResolution((int)rec, prj_sizey, true);
                        winaspx = (rec - prj_sizex) / 2;
                    }
                } else if(prj_size == 2)
                {
                    if (Screen.currentResolution.height * 4 > Screen.currentResolution.width * 3)
                    {
                        float nendotemp = prj_sizex * Screen.currentResolution.height;
                        float rec = nendotemp / Screen.currentResolution.width;
                        Screen.SetResolution(prj_sizex, (int)rec, true);
                        winaspy = (rec - prj_sizey) / 2;
                    }
                    else
                    {
                        float nendotemp = prj_sizey * Screen.currentResolution.width;
                        float rec = nendotemp / Screen.currentResolution.height;
                        Screen.SetResolution((int)rec, prj_sizey, true);
                        winaspx = (rec - prj_sizex) / 2;
                    }
                }
                // When the screen already matches the project size on an axis, no centring margin
                // is applied on that axis.
                if (prj_sizex == Screen.width)
                {
                    winaspx = 0;
                }
                if (prj_sizey == Screen.height)
                {
                    winaspy = 0;
                }
            }
            else
            {
                Screen.SetResolution(prj_sizex, prj_sizey, false);
                winaspx = 0;
                winaspy = 0;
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
            // Each step runs on its own frame, so the cover is raised on the frame after this one.
            oldFscreen = Screen.fullScreen;
            cfwcnt = 1;

            // Entering fullscreen first requests the project size in a window, and leaving it
            // requests the letterboxed fullscreen size; step 3 applies the final mode later.
            if (oldFscreen)
            {
                Screen.SetResolution(prj_sizex, prj_sizey, false);
            }
            else
            {
                if (prj_size == 1)
                {
                    if (Screen.currentResolution.height * 16 > Screen.currentResolution.width * 9)
                    {
                        float nendotemp = prj_sizex * Screen.currentResolution.height;
                        float rec = nendotemp / Screen.currentResolution.width;
                        Screen.SetResolution(prj_sizex, (int)rec, true);
                        winaspy = (rec - prj_sizey) / 2;
                    }
                    else
                    {
                        float nendotemp = prj_sizey * Screen.currentResolution.width;
                        float rec = nendotemp / Screen.currentResolution.height;
                        Screen.SetResolution((int)rec, prj_sizey, true);
                        winaspx = (rec - prj_sizex) / 2;
                    }
                } else if(prj_size == 2)
                {
                    if (Screen.currentResolution.height * 4 > Screen.currentResolution.width * 3)
                    {
                        float nendotemp = prj_sizex * Screen.currentResolution.height;
                        float rec = nendotemp / Screen.currentResolution.width;
                        Screen.SetResolution(prj_sizex, (int)rec, true);
                        winaspy = (rec - prj_sizey) / 2;
                    }
                    else
                    {
                        float nendotemp = prj_sizey * Screen.currentResolution.width;
                        float rec = nendotemp / Screen.currentResolution.height;
                        Screen.SetResolution((int)rec, prj_sizey, true);
                        winaspx = (rec - prj_sizex) / 2;
                    }
                }
                if (prj_sizex == Screen.width)
                {
                    winaspx = 0;
                }
                if (prj_sizey == Screen.height)
                {
                    winaspy = 0;
                }
            }

        }
    }
    /// <summary>
    /// Last seen Screen.fullScreen; a mismatch with the live value starts a mode change.
    /// </summary>
    private bool oldFscreen;

    /// <summary>
    /// Single-frame version of the mode switch without the cover. Entering fullscreen requests the
    /// windowed project size and then the letterboxed size. Leaving it restores the window, clears
    /// the offsets and starts a one-second feedcnt.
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

        if (oldFscreen != Screen.fullScreen)
        {
            oldFscreen = Screen.fullScreen;
            if (Screen.fullScreen)
            {
                if (prj_size == 1)
                {
                    if (Screen.currentResolution.height * 16 > Screen.currentResolution.width * 9)
                    {
                        float nendotemp = prj_sizex * Screen.currentResolution.height;
                        float rec = nendotemp / Screen.currentResolution.width;
                        Screen.SetResolution(prj_sizex, prj_sizey, false);
                        Screen.SetResolution(prj_sizex, (int)rec, true);
                        winaspy = (rec - prj_sizey) / 2;
                    }
                    else
                    {
                        float nendotemp = prj_sizey * Screen.currentResolution.width;
                        float rec = nendotemp / Screen.currentResolution.height;
                        Screen.SetResolution(prj_sizex, prj_sizey, false);
                        Screen.SetResolution((int)rec, prj_sizey, true);
                        winaspx = (rec - prj_sizex) / 2;
                    }
                }
                else if (prj_size == 2)
                {
                    if (Screen.currentResolution.height * 4 > Screen.currentResolution.width * 3)
                    {
                        float nendotemp = prj_sizex * Screen.currentResolution.height;
                        float rec = nendotemp / Screen.currentResolution.width;
                        Screen.SetResolution(prj_sizex, prj_sizey, false);
                        Screen.SetResolution(prj_sizex, (int)rec, true);
                        winaspy = (rec - prj_sizey) / 2;
                    }
                    else
                    {
                        float nendotemp = prj_sizey * Screen.currentResolution.width;
                        float rec = nendotemp / Screen.currentResolution.height;
                        Screen.SetResolution(prj_sizex, prj_sizey, false);
                        Screen.SetResolution((int)rec, prj_sizey, true);
                        winaspx = (rec - prj_sizex) / 2;
                    }
                }
            }
            else
            {
                Screen.SetResolution(prj_sizex, prj_sizey, false);
                feedcnt = 1f;
                winaspx = 0;
                winaspy = 0;
            }
        }
    }

    //追加変数
    private float winaspx;

    /// <summary>
    /// Vertical margin; winaspx is the horizontal one. Both are added to every draw position to
    /// centre the project image in fullscreen.
    /// </summary>
    private float winaspy;

    /// <summary>
    /// Every page is drawn at t2d[0]'s size, so at least one page must be loaded. The cover is
    /// drawn after the page so it lies on top.
    /// </summary>
    private void OnGUI()
    {
        GUI.Label(new Rect(0 + winaspx, 0 + winaspy, t2d[0].width, t2d[0].height), t2d[titlenum], gstyle);



        if (blsw)
        {
            GUI.DrawTexture(new Rect(winaspx, winaspy, bgblack.width, bgblack.height), bgblack);
        }

    }

    /// <summary>
    /// Reads system/ending. The first line is "interval [count]", and each later line starts with a
    /// page image name. Example: lines "3 2", "ED00", "ED01", "ED02" give Intervaltime 3 and three
    /// names, then bgnum 2, so only ED00 and ED01 load.
    /// </summary>
    private void systemRead()
    {
        FileInfo fi = FileLoad.Filepathinfo("system", "ending");
        try
        {
            using (var sr = new StreamReader(fi.OpenRead(), Encoding.UTF8))
            {
                // Splitting on both CR and LF with empty entries removed accepts either line
                // ending and skips blank lines.
                system = sr.ReadToEnd().Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            }
        }
        catch (FileNotFoundException e)
        {
            // Only a missing file is caught here; other IO errors propagate.
            Debug.Log("ファイルが見つかりません。");
        }

        string[] names;
        int count = 0;
        
        for (int x = 0; x < system.Length; x++)
        {
            // Tokens split on spaces and '=', so "ED00 = x" and "ED00" both give ED00 as the first
            // token.
            names = system[x].Split(new char[] { ' ', '=' }, StringSplitOptions.RemoveEmptyEntries);
            Debug.Log("name = " + names[0]);

            if (x == 0)
            {
                // Invariant culture, so a decimal point parses the same under any system locale.
                Intervaltime = float.Parse(names[0], System.Globalization.CultureInfo.InvariantCulture);
                if (names.Length > 1)
                {
                    count = int.Parse(names[1]);
                }
            }
            else
            {
                // Name lines fill edname in order, and bgnum counts them.
                edname[bgnum] = names[0];
                bgnum++;
            }

        }

        // A non-zero count in the config overrides the number of listed names.
        if (count != 0)
        {
            bgnum = count;
        }

        t2d = new Texture2D[bgnum];

        

        for (int x = 0; x < bgnum; x++)
        {
            // One texture per page, loaded by name from the endingdata folder.
            t2d[x] = this.LoadTexture2D("endingdata", edname[x]);
        }
    }

    /// <summary>
    /// Reads a whole file into memory. The length cast to int limits it to files under 2 GB, and
    /// closing the reader also closes the stream.
    /// </summary>
    private byte[] LoadBytes(string path)
    {
        FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);
        BinaryReader bin = new BinaryReader(fs);
        var buffer = bin.ReadBytes((int)bin.BaseStream.Length);
        bin.Close();
        return buffer;
    }

    public Texture2D LoadTexture2D(string folder_name, string file_name)
    {
        return FileLoad.LoadTexture2D(folder_name, file_name);
    }

    private void SoundNameRead()
    {
        //ファイルの読み込み
        FileInfo fi = FileLoad.Filepathinfo("system", "bgm");
        try
        {
            using (var sr = new StreamReader(fi.OpenRead(), Encoding.UTF8))
            {
                soundname = sr.ReadToEnd().Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            }
        }
        catch (FileNotFoundException e)
        {
            Debug.Log("ファイルが見つかりません。");
            return;
        }

        string[] names;

        // The BGM name is the second token on the third non-empty line of system/bgm; "x = ending"
        // yields "ending". A missing file returns early and leaves bgmname null.
        names = soundname[2].Split(new char[] { ' ', '=' }, StringSplitOptions.RemoveEmptyEntries);
        bgmname = names[1];
    }
}
