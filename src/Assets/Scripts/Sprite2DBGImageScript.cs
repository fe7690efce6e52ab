/*
 * Shows a visual novel's full-screen background image and runs its background transitions,
 * cut-ins, letterbox bars and event or opening movies. Scripts reach it through the static
 * instanse and call ChangeBG, ChangeOnylBG, CutInOn, PlayEventMovie, PlayOpMovie or LetBoxOn and
 * LetBoxOff. These calls only set flags, timers and textures; Update and OnGUI then advance the
 * fade state in chenge_bg_prosses, count down movie and screenshot timers, and draw movies at the
 * offsets winaspx and winaspy. Those offsets come from SetScreen and ChackFullScreen, which fit
 * the project resolution from PlayerPrefs to the monitor. Image loading goes through FileLoad, and
 * the message window state lives in CreateMessageWindowGUIScript.instanse, which this class reads
 * and resets throughout.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using UnityEngine.UI;

/// <summary>
/// Meant as a single scene object: Start stores it in instanse, and many fields are static, so a
/// second copy would share and overwrite the same background and movie state.
/// </summary>
public class Sprite2DBGImageScript : MonoBehaviour
{
    /// <summary>
    /// Set in Start, not Awake, so other scripts must not use it before this object's Start has
    /// run.
    /// </summary>
    public static Sprite2DBGImageScript instanse;
    public float testfloat = 0.6f;
    GUIStyle style = new GUIStyle();
    /// <summary>
    /// These initial values are overwritten in Awake from PlayerPrefs, which returns 0 for a
    /// missing key.
    /// </summary>
    int prj_sizex = 1280;
    int prj_sizey = 720;
    /// <summary>
    /// Layout mode: 1 selects the 16:9 layout, 2 the 800x600 4:3 layout; any other value skips both
    /// fitting branches.
    /// </summary>
    int prj_size = 1;
    string FileName = "GameMaterial";
    /// <summary>
    /// Holds the background name whose movie was last loaded; it is only written here, never read.
    /// </summary>
    static string movie_name = string.Empty;//再生中ムービー名
    static string file_name = string.Empty;//再生中背景名
    /// <summary>
    /// Set equal to the new name on every change, so ChangeOnylBG can skip reloading when asked for
    /// the background already shown.
    /// </summary>
    static string old_name = string.Empty;//前回背景名
    static string url = string.Empty;
    /// <summary>
    /// Current background texture; OnGUI also uses its width and height as the size of the drawn
    /// movie rectangle.
    /// </summary>
    public static Texture2D t2d;//メイン背景
    Texture2D oldt2d;//古い背景
    Texture2D bgblack;//ビジビジ
    /// <summary>
    /// Assigned in the inspector; used as the mask after a rule fade and as the 1x1 sprite that
    /// clears the cut-in layer.
    /// </summary>
    public Texture2D clear;//ビジビジ
    [SerializeField]
    private Fade fade;

    private bool blsw;       //全編ビジビジするか？

    private bool oldFscreen = false;

    //アニメーション再生フラグ
    private bool movie_sw = false;       //ムービーを再生か？
    private bool movie_rady_sw = false;  //ムービー読込完了か？
    /// <summary>
    /// Set to 0.9 s when a movie is loaded; MovieJumpInUpdate counts it down before playback
    /// begins.
    /// </summary>
    private float movie_cnt = 0;         //再生遅延カウント

    /// <summary>
    /// While above zero, OnGUI skips drawing the event movie for that short span.
    /// </summary>
    private float flash_cnt = 0;
    /// <summary>
    /// When true, an event movie is a pair: a one-shot first clip followed by a looping second
    /// clip.
    /// </summary>
    private bool whiteflash = false;
    private bool loadwait = false;

    //背景変更アニメーション用
    private bool OnShotMoviesw = false;       //ムービーを再生か？
    /// <summary>
    /// Transition state read by Update: 1 waits for the fade to finish, 2 waits for the second
    /// fade, 0 is idle; the opening-movie path also writes 3, which Update does not handle.
    /// </summary>
    public static int chenge_bg_prosses = 0;  //変更中フラグ
    static string url2 = string.Empty;

    private float feedcnt = 0;
    /// <summary>
    /// Seconds left until a screenshot is taken for save data; 0 means no screenshot is pending.
    /// </summary>
    private float timerset = 0;

    /// <summary>
    /// Counts ChangeOnylBG calls so unused assets are unloaded only on every third call.
    /// </summary>
    int ULcount = 0;
    /// <summary>
    /// Frames in which the opening movie was seen playing; used to tell a movie that has not
    /// started from one that has finished.
    /// </summary>
    int MoviePlayCount = 0;

    /// <summary>
    /// Letterbox animation mode: 0 idle, 1 sliding bars in, 2 sliding bars out.
    /// </summary>
    int LBtype = 0;
    float LBtimer = 0;

    /// <summary>
    /// Pixel offsets added when drawing so the image is centred when the monitor's aspect differs
    /// from the project's; 0 in windowed mode.
    /// </summary>
    float winaspx = 0;
    float winaspy = 0;

    MovieTexture movieTexture;
    MovieTexture movieNext;

    public Image ti2d;
    public Image CutIn2d;

    public RectTransform PanelRock;
    public RectTransform LBtran1;
    public RectTransform LBtran2;
    public CanvasScaler ThisBG;

    WWW www;
    WWW www2;

    void Awake()
    {
        // Read before any path is built, since movie paths in JumpPlEvMovie1 and JumpPlOpMovie1
        // use FileName as a folder.
        FileName = FileLoad.MaterialName;

        prj_sizex = PlayerPrefs.GetInt("prj_sizex");
        prj_sizey = PlayerPrefs.GetInt("prj_sizey");
        prj_size = PlayerPrefs.GetInt("prj_size");
        // Must run after the three PlayerPrefs reads, since the fitting math uses them.
        SetScreen();

        // A 0x0 placeholder, so t2d and the sprite are never null before Start loads the first
        // real background.
        t2d = new Texture2D(0, 0);
        ti2d.sprite = Sprite.Create(t2d, new Rect(0, 0, 0, 0), Vector2.zero);

    }

    void SetScreen()
    {
        // Integer division: 720 gives an orthographic size of 360, so one world unit maps to one
        // project pixel vertically.
        Camera.main.orthographicSize = prj_sizey / 2;

        oldFscreen = Screen.fullScreen;

        if (Screen.fullScreen)
        {
            if (prj_size == 1)
            {

                // Compares aspect ratios without division: height*16 > width*9 means the monitor
                // is taller than 16:9, so the width fits and the extra height becomes a vertical
                // offset.
                if (Screen.currentResolution.height * 16 > Screen.currentResolution.width * 9)
                {
                    // Example 1920x1200: x1 = 1280*1200 = 1536000, y1 = 1536000/1920 = 800,
                    // winaspy = (800-720)/2 = 40 pixels top and bottom.
                    float x1 = prj_sizex * Screen.currentResolution.height;
                    float y1 = x1 / Screen.currentResolution.width;
                    winaspy = (y1 - prj_sizey) / 2;
                }
                else
                {
                    // Example 2560x1080: y1 = 720*2560 = 1843200, x1 = 1843200/1080 ≈ 1706.7,
                    // winaspx ≈ (1706.7-1280)/2 ≈ 213.3 pixels each side.
                    float y1 = prj_sizey * Screen.currentResolution.width;
                    float x1 = y1 / Screen.currentResolution.height;
                    winaspx = (x1 - prj_sizex) / 2;
                }
            }
            else if (prj_size == 2)
            {

                // Same fitting as the 16:9 branch, but tested against a 4:3 ratio for the 800x600
                // layout.
                if (Screen.currentResolution.height * 4 > Screen.currentResolution.width * 3)
                {
                    float x1 = prj_sizex * Screen.currentResolution.height;
                    float y1 = x1 / Screen.currentResolution.width;
                    winaspy = (y1 - prj_sizey) / 2;
                }
                else
                {
                    float y1 = prj_sizey * Screen.currentResolution.width;
                    float x1 = y1 / Screen.currentResolution.height;
                    winaspx = (x1 - prj_sizex) / 2;
                }
            }

        }
        // Moves the canvas, lock panel and letterbox bars to the 800x600 layout whether or not the
        // game is full screen.
        if (prj_size == 2)
        {
            ThisBG.referenceResolution = new Vector2(800,600);
            PanelRock.sizeDelta = new Vector2(800,600);
            PanelRock.transform.localPosition = new Vector3(400, 300,0);

            // Parks both letterbox bars off screen: one above, one below the visible area.
            LBtran1.transform.localPosition = new Vector3(-640,480,0);
            LBtran2.transform.localPosition = new Vector3(-640,-1440,0);

        }

    }

    void Start()
    {
        // The static reference becomes valid from here on; Awake of other objects cannot rely on
        // it.
        instanse = this;
        OnShotMoviesw = false;
        file_name = "black";
        old_name = string.Empty;
        // Shows the "black" background before the fade camera is given the same texture below.
        ChengeBGStart();

        bgblack = new Texture2D(0, 0);
        // 背景を黒一色に
        bgblack = LoadTexture2D("bgimage", "black");

        // Inverting the stored state makes ChackFullScreen see a mode change on the first frame,
        // so the full-screen fit is recomputed 0.1 s after start.
        oldFscreen = !Screen.fullScreen;
        style = new GUIStyle();
        style.fontSize = 22;
        style.normal.textColor = Color.cyan;

        // ローカルから指定したpng画像の読込&適用処理
        t2d = new Texture2D(0, 0);
        t2d = LoadTexture2D("bgimage", file_name);
        // The fade camera needs the current background texture and a reset mask before any rule
        // transition can run.
        FadeCamera.Instance.UpdateTexture(t2d);
        FadeCamera.Instance.ResetMask();

    }

    // Update is called once per frame
    void Update()
    {
        // State 1 is set by a ChangeBG overload or JumpPlOpMovie1; it waits until FadeCamera stops
        // fading, then moves to state 2.
        if (chenge_bg_prosses == 1)
        {
            if (FadeCamera.Instance.fading == true)
            {

            }
            else
            {
                if (FadeCamera.Instance.fading == false)
                {
                    chenge_bg_prosses = 2;
                    // Called when entering state 2; its body is empty.
                    QChengeBGStart();
                    blsw = false;

                    CreateMessageWindowGUIScript.instanse.BKout();//かいしょうしょ
                }
            }
        }
        else if (chenge_bg_prosses == 2)
        {
            // State 2 waits for a second idle fade check before reactivating the message window,
            // so text only returns after the transition.
            if (FadeCamera.Instance.fading == true)
            {

            }
            else
            {
                if (FadeCamera.Instance.fading == false)
                {
                    chenge_bg_prosses = 0;
                    CreateMessageWindowGUIScript.instanse.ChengeActive(true);
                }
            }

        }

        // While skipping, any running fade is ended every frame so transitions do not hold up
        // fast-forward.
        if (CreateMessageWindowGUIScript.instanse.show_skip)
        {
            FadeCamera.Instance.EndFade();
        }

        MovieJumpInUpdate();

        //特殊エフェクト中にセーブ取ろうとスクリーンショットがブラックアウトするのを防止
        if (timerset != 0)
        {
            // Counts seconds down and fires once: when the value crosses below zero it is reset to
            // 0, so Screenshotcap runs a single time per change.
            timerset -= Time.deltaTime;
            if (timerset < 0)
            {
                timerset = 0;
                CreateMessageWindowGUIScript.instanse.Screenshotcap();
            }
        }

        // Runs every frame so a full-screen toggle is noticed within one frame.
        ChackFullScreen();

        // Only does work while a letterbox slide is in progress.
        if (LBtype != 0)
        {
            LettweBoxMove();
        }

    }

    void MovieJumpInUpdate()
    {

        // ムービー再生・一時停止の管理
        if (movie_rady_sw)
        {
            // flash_cnt and movie_cnt run only after JumpPlEvMovie1 has finished loading and set
            // movie_rady_sw.
            if (flash_cnt != 0)
            {
                flash_cnt -= Time.deltaTime;
                if (flash_cnt < 0)
                {
                    flash_cnt = 0;
                }
            }
            //カウントダウン
            if (movie_cnt != 0)
            {
                movie_cnt -= Time.deltaTime;  //フレームタイムを減らす
                // If the movie is not yet ready to play, movie_cnt stays negative and keeps
                // falling, so this branch retries the play every frame until it is ready.
                if (movie_cnt < 0) //0になったら
                {
                    // OnGUI draws nothing for this 0.01 s, and only then starts drawing once
                    // movie_sw is on.
                    flash_cnt = 0.01f;
                    movie_sw = true;    //描画フラグON
                    if (movieTexture.isReadyToPlay)
                    {
                        movie_cnt = 0;
                        movieTexture.Play();
                        if (whiteflash)
                        {
                            // The second clip starts together with the first; OnGUI shows it only
                            // once the first clip is no longer playing.
                            movieNext.Play();
                        }
                    }

                }
            }
            else
            {
                // After playback starts, movie_cnt is 0; when the non-looping first clip ends, the
                // flash state is cleared.
                if (whiteflash && movieTexture.isPlaying == false)
                {
                    if (loadwait)
                    {
                        loadwait = false;
                    }
                    if (movieTexture.isReadyToPlay)
                    {
                        whiteflash = false;
                    }
                }
            }

        }
        else
        {
            // ChangeBG clears movie_rady_sw, so a running event movie is stopped on the next frame
            // after a background change.
            if (movieTexture != null && movieTexture.isPlaying == true)
            {
                movieTexture.Stop();
            }
        }

        if (OnShotMoviesw)
        {
            // movie_cnt is shared with the event-movie block above; when both movie_rady_sw and
            // OnShotMoviesw are set, both blocks count it down in the same frame.
            if (movie_cnt != 0)
            {
                movie_cnt -= Time.deltaTime;
                if (movie_cnt < 0)
                {
                    movie_cnt = 0;

                    chenge_bg_prosses = 3;
                }
            }
            else
            {
                // Each frame the opening movie plays adds to MoviePlayCount, which the else branch
                // below uses to decide whether it started or ended.
                if (movieTexture.isPlaying)
                {
                    MoviePlayCount++;
                    // Click or Enter ends the movie at once with no fade and restores the message
                    // window so the script continues.
                    if (Input.GetKeyDown(KeyCode.Return) || Input.GetMouseButtonDown(0))
                    {
                        Debug.Log("putEnter1");
                        movieTexture.Stop();
                        //ShowTextを停止を解除
                        CreateMessageWindowGUIScript.instanse.show_msg_window = true;
                        CreateMessageWindowGUIScript.instanse.waittime = 0;
                        CreateMessageWindowGUIScript.instanse.TutoWait = false;
                        CreateMessageWindowGUIScript.instanse.CallClick();
                        OnShotMoviesw = false;
                        MoviePlayCount = 0;
                        chenge_bg_prosses = 0;
                        CreateMessageWindowGUIScript.instanse.clickbutton = false;
                    }

                }
                else
                {
                    // A count of 0 means the movie has never been seen playing, so it is started
                    // and the message window is told to wait.
                    if (MoviePlayCount == 0)
                    {
                        movieTexture.Play();
                        CreateMessageWindowGUIScript.instanse.WaitTime("9999999");
                    }

                    // More than 15 playing frames followed by a non-playing frame means the movie
                    // ran to its end; the message window is restored and the screen fades in from
                    // black over 0.8 s.
                    if (MoviePlayCount > 15)
                    {
                        Debug.Log("putEnter2" + MoviePlayCount);
                        movieTexture.Stop();
                        //ShowTextを停止を解除
                        CreateMessageWindowGUIScript.instanse.show_msg_window = true;
                        CreateMessageWindowGUIScript.instanse.waittime = 0;
                        CreateMessageWindowGUIScript.instanse.TutoWait = false;
                        CreateMessageWindowGUIScript.instanse.CallClick();
                        OnShotMoviesw = false;
                        FadeInOutScript.StartAlphaFade(Color.black, true, 0.8f, 0);
                        chenge_bg_prosses = 0;
                        CreateMessageWindowGUIScript.instanse.clickbutton = false;
                    }

                }


                // Skip mode or a held Ctrl key ends the movie the same way as a finished one,
                // including the fade from black.
                if (CreateMessageWindowGUIScript.instanse.show_skip || Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl))
                {
                    movieTexture.Stop();
                    //ShowTextを停止を解除
                    CreateMessageWindowGUIScript.instanse.show_msg_window = true;
                    CreateMessageWindowGUIScript.instanse.waittime = 0;
                    CreateMessageWindowGUIScript.instanse.TutoWait = false;
                    CreateMessageWindowGUIScript.instanse.CallClick();
                    OnShotMoviesw = false;
                    FadeInOutScript.StartAlphaFade(Color.black, true, 0.8f, 0);
                    chenge_bg_prosses = 0;
                    CreateMessageWindowGUIScript.instanse.clickbutton = false;
                }
            }

        }
    }

    void ChackFullScreen()
    {
        // feedcnt delays the refit by 0.1 s after a mode change, giving the new screen mode time
        // to apply before its resolution is read.
        if (feedcnt != 0)
        {
            feedcnt -= Time.deltaTime;
            if (feedcnt < 0)
            {
                feedcnt = 0;

                // Only the offset for the axis that overflows is written; the other keeps whatever
                // value it already held.
                if (Screen.fullScreen)
                {

                    if (prj_size == 1)
                    {
                        if (Screen.currentResolution.height * 16 > Screen.currentResolution.width * 9) // y解像度がアスペクト比16:9より高い
                        {
                            // 横解像度のほうが小さいので、等倍で横をぴったりにし
                            // 縦がはみだすのを描画でカバーさせる
                            float x1 = prj_sizex * Screen.currentResolution.height;
                            float y1 = x1 / Screen.currentResolution.width;
                            winaspy = (y1 - prj_sizey) / 2;
                        }
                        else
                        {
                            // 縦解像度のほうが小さいので、等倍で縦をぴったりにし
                            // 横がはみだすのを描画でカバーさせる
                            float y1 = prj_sizey * Screen.currentResolution.width;
                            float x1 = y1 / Screen.currentResolution.height;
                            winaspx = (x1 - prj_sizex) / 2;
                        }
                    }
                    else if (prj_size == 2)
                    {

                        if (Screen.currentResolution.height * 4 > Screen.currentResolution.width * 3) // y解像度がアスペクト比4:3より高い
                        {
                            // 横解像度のほうが小さいので、等倍で横をぴったりにし
                            // 縦がはみだすのを描画でカバーさせる
                            float x1 = prj_sizex * Screen.currentResolution.height;
                            float y1 = x1 / Screen.currentResolution.width;
                            winaspy = (y1 - prj_sizey) / 2;
                        }
                        else
                        {
                            // 縦解像度のほうが小さいので、等倍で縦をぴったりにし
                            // 横がはみだすのを描画でカバーさせる
                            float y1 = prj_sizey * Screen.currentResolution.width;
                            float x1 = y1 / Screen.currentResolution.height;
                            winaspx = (x1 - prj_sizex) / 2;
                        }

                        // Re-places the lock panel for the 800x600 layout after the refit.
                        PanelRock.sizeDelta = new Vector2(800, 600);
                        PanelRock.transform.localPosition = new Vector3(400, 300, 0);

                    }
                }
                else
                {
                    // Windowed mode always returns to the exact project size, so no centring
                    // offsets are needed.
                    Screen.SetResolution(prj_sizex, prj_sizey, false);
                    winaspx = 0;
                    winaspy = 0;
                    if (prj_size == 2)
                    {
                        PanelRock.sizeDelta = new Vector2(800, 600);
                        PanelRock.transform.localPosition = new Vector3(400, 300, 0);

                        // Re-parks the letterbox bars off screen, matching SetScreen.
                        LBtran1.transform.localPosition = new Vector3(-640, 480, 0);
                        LBtran2.transform.localPosition = new Vector3(-640, -1440, 0);
                    }

                }

            }
        }


        //モードの切り替えを監視
        if (oldFscreen != Screen.fullScreen)
        {
            // Updating the stored state first means the delay is armed once per change, not every
            // frame.
            oldFscreen = Screen.fullScreen;
            feedcnt = 0.1f;
        }
    }

    //背景変更中に読込中の文字を避けるためにムービーを削除する
    public void MovieStop()
    {
        // Assumes a movie texture already exists; it does not check for null.
        movieTexture.Stop();
        //ShowTextを開始
        CreateMessageWindowGUIScript.instanse.show_msg_window = true;
        CreateMessageWindowGUIScript.instanse.waittime = 0;
        CreateMessageWindowGUIScript.instanse.TutoWait = false;
        // Resets the same message window fields as the movie end paths in MovieJumpInUpdate, but
        // without CallClick, so the script does not advance.
        CreateMessageWindowGUIScript.instanse.clickbutton = false;
        OnShotMoviesw = false;
        MoviePlayCount = 0;
    }

    //レターボックスON
    public void LetBoxOn()
    {
        Debug.Log("geton");
        // Restarting LBtimer at 0 lets a new call interrupt a slide already in progress.
        LBtype = 1;
        LBtimer = 0;
    }

    //レターボックスOFF
    public void LetBoxOff()
    {
        Debug.Log("getoff");
        LBtype = 2;
        LBtimer = 0;
    }

    void LettweBoxMove()
    {

        // ON
        if (LBtype == 1)
        {
            // LBtimer grows by 200 per second, so the 100-unit slide takes about 0.5 s.
            if (LBtimer < 100)
            {
                LBtimer += Time.deltaTime * 200;
                // The top bar moves down from the top edge by LBtimer, shifted by the vertical
                // centring offset; Screen.width / 2 is integer division.
                LBtran1.transform.localPosition = new Vector3(-(Screen.width / 2), Screen.height / 2 - LBtimer - winaspy, 0);
                LBtran2.transform.localPosition = new Vector3(-(Screen.width / 2), 0 - Screen.height * 1.5f + LBtimer + winaspy * 3, 0);
            }
            else
            {
                LBtimer = 0;
                LBtype = 0;
                // Snaps both bars to the final 100-unit position so frame timing cannot leave them
                // short or past it.
                LBtran1.transform.localPosition = new Vector3(-(Screen.width / 2), Screen.height / 2 - 100 - winaspy, 0);
                LBtran2.transform.localPosition = new Vector3(-(Screen.width / 2), 0 - Screen.height * 1.5f + 100 + winaspy * 3, 0);
            }
        }
        // OFF
        else if (LBtype == 2)
        {
            if (LBtimer < 100)
            {
                LBtimer += Time.deltaTime * 200;
                // Reverses the ON slide, starting from the 100-unit position and moving the bars
                // back out by LBtimer.
                LBtran1.transform.localPosition = new Vector3(-(Screen.width / 2), Screen.height / 2 - 100 + LBtimer - winaspy, 0);
                LBtran2.transform.localPosition = new Vector3(-(Screen.width / 2), 0 - Screen.height * 1.5f + 100 - LBtimer + winaspy * 3, 0);
            }
            else
            {
                // The OFF slide does not snap the bars to a final position; they stay where the
                // last frame put them.
                LBtimer = 0;
                LBtype = 0;
            }
        }

    }

    //=====================================
    //メイン背景変更 標準(1s)
    public void ChangeBG(string fn)
    {
        // The plain overload swaps the image at once, with no FadeCamera transition.
        CreateMessageWindowGUIScript.instanse.changBGtoResetMassage();
        Debug.Log("fn=" + fn);

        // The screenshot for saves is delayed 2 s so it is not taken mid-transition.
        timerset = 2;
        whiteflash = false;
        movie_rady_sw = false;  //ムービー読込完了か？
        movie_sw = false;       //ムービーを再生か？
        //ムービーが掛から時はメモリ解放
        Resources.UnloadUnusedAssets();
        chenge_bg_prosses = 1;
        file_name = fn;
        CreateMessageWindowGUIScript.instanse.ChengeActive(false);

        oldt2d = t2d;
        // Taken after file_name is set, so old_name holds the new name, not the previous one.
        old_name = file_name;
        // ローカルから指定したpng画像の読込&適用処理
        t2d = new Texture2D(0, 0);
        t2d = LoadTexture2D("bgimage", file_name);

        // The sprite spans the whole loaded texture with its pivot at the bottom-left corner.
        ti2d.sprite = Sprite.Create(t2d, new Rect(0, 0, t2d.width, t2d.height), Vector2.zero);
        // Any cut-in image is replaced by the 1x1 clear sprite.
        CutIn2d.sprite = Sprite.Create(clear, new Rect(0, 0, 1, 1), Vector2.zero);
    }

    //メイン背景変更 所作(1s)
    public void ChangeBG(string fn, string ut)
    {
        CreateMessageWindowGUIScript.instanse.changBGtoResetMassage();
        Debug.Log("fn=" + fn + " ut=" + ut);

        timerset = 2;
        whiteflash = false;
        movie_rady_sw = false;  //ムービー読込完了か？
        movie_sw = false;       //ムービーを再生か？
        //ムービーが掛から時はメモリ解放
        Resources.UnloadUnusedAssets();
        chenge_bg_prosses = 1;
        file_name = fn;
        CreateMessageWindowGUIScript.instanse.ChengeActive(false);

        // Outside skip mode a rule-image transition runs; in skip mode the image and sprite hides
        // apply at once.
        if (!CreateMessageWindowGUIScript.instanse.show_skip)
        {
            // Marks all five foreground slots for hiding; the fade callback hides only those whose
            // flag is still set when it runs.
            Sprite2DTestScript.instanseC.WillHideSW = true;
            Sprite2DTestScript.instanseLL.WillHideSW = true;
            Sprite2DTestScript.instanseRR.WillHideSW = true;
            Sprite2DTestScript.instanseL.WillHideSW = true;
            Sprite2DTestScript.instanseR.WillHideSW = true;
            oldt2d = t2d;
            old_name = file_name;
            //文字背景を見えないようにする
            // ローカルから指定したpng画像の読込&適用処理
            t2d = new Texture2D(0, 0);
            t2d = LoadTexture2D("bgimage", file_name);

            // ut names an image in the "rule" folder used as the transition mask.
            Texture2D ruletex = LoadTexture2D("rule", ut);

            FadeCamera.Instance.UpdateTexture(t2d);
            FadeCamera.Instance.UpdateMaskTexture(ruletex);
            // FadeOut takes 1.01 s, then the callback swaps the mask to clear, fades back in over
            // 0.4 s and only then shows the new sprite on ti2d.
            FadeCamera.Instance.FadeOut(1.01f, () =>
            {
                FadeCamera.Instance.UpdateMaskTexture(clear);
                FadeCamera.Instance.FadeIn(0.4f);
                ti2d.sprite = Sprite.Create(t2d, new Rect(0, 0, t2d.width, t2d.height), Vector2.zero);

                if (Sprite2DTestScript.instanseC.WillHideSW)
                {
                    Sprite2DTestScript.instanseC.HideFGImage();
                }
                if (Sprite2DTestScript.instanseLL.WillHideSW)
                {
                    Sprite2DTestScript.instanseLL.HideFGImage();
                }
                if (Sprite2DTestScript.instanseRR.WillHideSW)
                {
                    Sprite2DTestScript.instanseRR.HideFGImage();
                }
                if (Sprite2DTestScript.instanseL.WillHideSW)
                {
                    Sprite2DTestScript.instanseL.HideFGImage();
                }
                if (Sprite2DTestScript.instanseR.WillHideSW)
                {
                    Sprite2DTestScript.instanseR.HideFGImage();
                }
            });
        }
        else
        {
            // Skip mode does not update oldt2d, unlike the other branch.
            old_name = file_name;
            // ローカルから指定したpng画像の読込&適用処理
            t2d = new Texture2D(0, 0);
            t2d = LoadTexture2D("bgimage", file_name);

            ti2d.sprite = Sprite.Create(t2d, new Rect(0, 0, t2d.width, t2d.height), Vector2.zero);
            Sprite2DTestScript.instanseC.HideFGImage();
            Sprite2DTestScript.instanseLL.HideFGImage();
            Sprite2DTestScript.instanseRR.HideFGImage();
            Sprite2DTestScript.instanseL.HideFGImage();
            Sprite2DTestScript.instanseR.HideFGImage();
        }
    }

    //メイン背景変更 所作基本速度変更(1s~)
    public void ChangeBG(string fn, string ut, string ftime)
    {
        CreateMessageWindowGUIScript.instanse.changBGtoResetMassage();
        Debug.Log("fn=" + fn);

        // ftime is in milliseconds: "1500" gives ft = 1.5 s and timerset = 3.5 s; float.Parse
        // throws FormatException on text that is not a number.
        float ft = float.Parse(ftime) / 1000;
        timerset = 2 + ft;
        whiteflash = false;
        movie_rady_sw = false;  //ムービー読込完了か？
        movie_sw = false;       //ムービーを再生か？
        //ムービーが掛から時はメモリ解放
        Resources.UnloadUnusedAssets();
        chenge_bg_prosses = 1;
        file_name = fn;
        CreateMessageWindowGUIScript.instanse.ChengeActive(false);

        if (!CreateMessageWindowGUIScript.instanse.show_skip)
        {
            Sprite2DTestScript.instanseC.WillHideSW = true;
            Sprite2DTestScript.instanseLL.WillHideSW = true;
            Sprite2DTestScript.instanseRR.WillHideSW = true;
            Sprite2DTestScript.instanseL.WillHideSW = true;
            Sprite2DTestScript.instanseR.WillHideSW = true;
            oldt2d = t2d;
            old_name = file_name;
            //文字背景を見えないようにする
            // ローカルから指定したpng画像の読込&適用処理
            t2d = new Texture2D(0, 0);
            t2d = LoadTexture2D("bgimage", file_name);

            Texture2D ruletex = LoadTexture2D("rule", ut);

            FadeCamera.Instance.UpdateTexture(t2d);
            FadeCamera.Instance.UpdateMaskTexture(ruletex);
            // Same flow as the two-argument overload, but the fade-out lasts ft seconds instead of
            // 1.01 s.
            FadeCamera.Instance.FadeOut(ft, () =>
            {
                FadeCamera.Instance.UpdateMaskTexture(clear);
                FadeCamera.Instance.FadeIn(0.4f);
                ti2d.sprite = Sprite.Create(t2d, new Rect(0, 0, t2d.width, t2d.height), Vector2.zero);

                if (Sprite2DTestScript.instanseC.WillHideSW)
                {
                    Sprite2DTestScript.instanseC.HideFGImage();
                }
                if (Sprite2DTestScript.instanseLL.WillHideSW)
                {
                    Sprite2DTestScript.instanseLL.HideFGImage();
                }
                if (Sprite2DTestScript.instanseRR.WillHideSW)
                {
                    Sprite2DTestScript.instanseRR.HideFGImage();
                }
                if (Sprite2DTestScript.instanseL.WillHideSW)
                {
                    Sprite2DTestScript.instanseL.HideFGImage();
                }
                if (Sprite2DTestScript.instanseR.WillHideSW)
                {
                    Sprite2DTestScript.instanseR.HideFGImage();
                }
            });
        }
        else
        {
            old_name = file_name;
            // ローカルから指定したpng画像の読込&適用処理
            t2d = new Texture2D(0, 0);
            t2d = LoadTexture2D("bgimage", file_name);
            ti2d.sprite = Sprite.Create(t2d, new Rect(0, 0, t2d.width, t2d.height), Vector2.zero);
            Sprite2DTestScript.instanseC.HideFGImage();
            Sprite2DTestScript.instanseLL.HideFGImage();
            Sprite2DTestScript.instanseRR.HideFGImage();
            Sprite2DTestScript.instanseL.HideFGImage();
            Sprite2DTestScript.instanseR.HideFGImage();
        }
    }



    IEnumerator UnloadAsset()
    {
        // With the default testfloat of 0.6, the wait is 2.8 s before unused assets are freed.
        yield return new WaitForSeconds(testfloat + 2.2f);
        Resources.UnloadUnusedAssets();
        
    }

    /// <summary>
    /// Changes only the image, with no transition, no message window changes and no movie reset.
    /// </summary>
    public void ChangeOnylBG(string fn)
    {
        timerset = 2;
        ULcount++;
        // Example: calls one and two only count up; the third resets the count to 0 and unloads
        // unused assets.
        if (ULcount == 3)
        {
            ULcount = 0;
            Resources.UnloadUnusedAssets();
        }

        file_name = fn;
        // A request for the background already shown does nothing beyond the counter and timer
        // updates.
        if (old_name != file_name)
        {
            oldt2d = t2d;
            old_name = file_name;
            // ローカルから指定したpng画像の読込&適用処理
            t2d = LoadTexture2D("bgimage", file_name);

            ti2d.sprite = Sprite.Create(t2d, new Rect(0, 0, t2d.width, t2d.height), Vector2.zero);
        }
    }

    public void CutInOn(string fn)
    {
        Texture2D tf2d = LoadTexture2D("bgimage", fn);
        // The cut-in is a separate Image layer; the background in ti2d is untouched.
        CutIn2d.sprite = Sprite.Create(tf2d, new Rect(0, 0, tf2d.width, tf2d.height), Vector2.zero);
    }

    public void CutInOff()
    {
        CutIn2d.sprite = Sprite.Create(clear, new Rect(0, 0, 1, 1), Vector2.zero);
    }



    //標準
    public void ChangeBG(string fn, bool flash)
    {
        timerset = 2;
        movie_rady_sw = false;  //ムービー読込完了か？
        movie_sw = false;       //ムービーを再生か？
        chenge_bg_prosses = 1;
        file_name = fn;
        // flash decides whether a later PlayEventMovie uses the two-clip flash movie.
        if (flash)
        {
            whiteflash = true;
        }
        else
        {
            whiteflash = false;
        }
        CreateMessageWindowGUIScript.instanse.ChengeActive(false);

        // 文字描写中であれば
        if (!CreateMessageWindowGUIScript.instanse.show_skip)
        {
            Sprite2DTestScript.instanseC.WillHideSW = true;
            Sprite2DTestScript.instanseLL.WillHideSW = true;
            Sprite2DTestScript.instanseRR.WillHideSW = true;
            Sprite2DTestScript.instanseL.WillHideSW = true;
            Sprite2DTestScript.instanseR.WillHideSW = true;
            oldt2d = t2d;
            old_name = file_name;
            //文字背景を見えないようにする
            // ローカルから指定したpng画像の読込&適用処理
            t2d = new Texture2D(0, 0);
            t2d = LoadTexture2D("bgimage", file_name);

            // A 1x1 texture of uniform 0.4 gray replaces the rule image, so FadeOut uses the same
            // mask value over the whole screen.
            Texture2D color = new Texture2D(1, 1);
            color.SetPixel(0, 0, new Color(0.4f, 0.4f, 0.4f, 1f));
            color.Apply();

            FadeCamera.Instance.UpdateTexture(t2d);
            FadeCamera.Instance.UpdateMaskTexture(color);
            FadeCamera.Instance.FadeOut(1.01f, () =>
            {
                FadeCamera.Instance.UpdateMaskTexture(clear);
                FadeCamera.Instance.FadeIn(0.4f);
                ti2d.sprite = Sprite.Create(t2d, new Rect(0, 0, t2d.width, t2d.height), Vector2.zero);

                if (Sprite2DTestScript.instanseC.WillHideSW)
                {
                    Sprite2DTestScript.instanseC.HideFGImage();
                }
                if (Sprite2DTestScript.instanseLL.WillHideSW)
                {
                    Sprite2DTestScript.instanseLL.HideFGImage();
                }
                if (Sprite2DTestScript.instanseRR.WillHideSW)
                {
                    Sprite2DTestScript.instanseRR.HideFGImage();
                }
                if (Sprite2DTestScript.instanseL.WillHideSW)
                {
                    Sprite2DTestScript.instanseL.HideFGImage();
                }
                if (Sprite2DTestScript.instanseR.WillHideSW)
                {
                    Sprite2DTestScript.instanseR.HideFGImage();
                }
            });
        }
        else
        {
            oldt2d = t2d;
            old_name = file_name;
            // ローカルから指定したpng画像の読込&適用処理
            t2d = new Texture2D(0, 0);
            t2d = LoadTexture2D("bgimage", file_name);
            ti2d.sprite = Sprite.Create(t2d, new Rect(0, 0, t2d.width, t2d.height), Vector2.zero);
            Sprite2DTestScript.instanseC.HideFGImage();
            Sprite2DTestScript.instanseLL.HideFGImage();
            Sprite2DTestScript.instanseRR.HideFGImage();
            Sprite2DTestScript.instanseL.HideFGImage();
            Sprite2DTestScript.instanseR.HideFGImage();
        }

        // If the previous texture was a 0x0 placeholder, oldt2d points at the new background
        // instead.
        if (oldt2d.width == 0)
        {
            oldt2d = t2d;
        }
    }


    public void PlayEventMovie(string flash)
    {
        // Runs as a coroutine because loading the movie can take several frames.
        StartCoroutine(JumpPlEvMovie1(flash));
    }

    //ムービー読込・再生
    IEnumerator JumpPlEvMovie1(string flash)
    {
        Resources.UnloadUnusedAssets();
        // Only the text "true" in lower case, title case or all caps selects flash mode; any other
        // text plays a single looping clip.
        if (flash == "true" || flash == "True" || flash == "TRUE")
        {
            whiteflash = true;
            //animation.ogvのファイル名チェック1
            url = Application.dataPath + "/../" + FileName + "/video/" + file_name + "1_ani.ogv";
            url2 = Application.dataPath + "/../" + FileName + "/video/" + file_name + "2_ani.ogv";
            // Only the first clip's path is checked; url2 follows whatever spelling the first clip
            // matched.
            if (File.Exists(url) == false)
            {
                url = Application.dataPath + "/../" + FileName + "/video/" + file_name + "1_Ani.ogv";
                url2 = Application.dataPath + "/../" + FileName + "/video/" + file_name + "2_Ani.ogv";
                if (File.Exists(url) == false)
                {
                    url = Application.dataPath + "/../" + FileName + "/video/" + file_name + "1_ANI.ogv";
                    url2 = Application.dataPath + "/../" + FileName + "/video/" + file_name + "2_ANI.ogv";
                    if (File.Exists(url) == false)
                    {
                        //無ければ空白
                        url = string.Empty;
                    }
                }
            }
        }
        else
        {
            whiteflash = false;
            //animation.ogvのファイル名チェック1
            url = Application.dataPath + "/../" + FileName + "/video/" + file_name + "_ani.ogv";
            if (File.Exists(url) == false)
            {
                url = Application.dataPath + "/../" + FileName + "/video/" + file_name + "_Ani.ogv";
                if (File.Exists(url) == false)
                {
                    url = Application.dataPath + "/../" + FileName + "/video/" + file_name + "_ANI.ogv";
                    if (File.Exists(url) == false)
                    {
                        //無ければ空白
                        url = string.Empty;
                    }
                }
            }
        }

        // With no file found, the coroutine ends with movie_rady_sw still false, so nothing plays
        // or draws.
        if (url != string.Empty)
        {

            url = "file://" + url;

            www = new WWW(url);

            movieTexture = www.GetMovieTexture();

            // ロードが終わるまで待つ
            while (!movieTexture.isReadyToPlay)
            {
                // Yields one frame at a time until the first clip can play.
                yield return null;
            }

            if (whiteflash)
            {

                loadwait = true;
                // The first clip plays once and the second loops after it; the second is started
                // now.
                movieTexture.loop = false;
                url2 = "file://" + url2;
                www2 = new WWW(url2);
                movieNext = www2.GetMovieTexture();
                movieNext.loop = true;
                movieNext.Play();
                flash_cnt = 0.11f;
                Debug.Log("SetSecond");
            }

            if (!whiteflash)
            {
                movieTexture.loop = true;
            }

            // Hands playback to MovieJumpInUpdate, which starts the first clip after movie_cnt
            // runs down from 0.9 s.
            movie_rady_sw = true;
            movie_cnt = 0.9f;
            movie_name = file_name;

        }
    }

    //=====================================
    //イベントムービー描画
    public void PlayOpMovie(string fn)
    {
        // Runs directly, not as a coroutine, so the movie is started without waiting for it to be
        // ready.
        JumpPlOpMovie1(fn);
    }

    void JumpPlOpMovie1(string fn)
    {
        movie_rady_sw = false;  //ムービー読込完了か？
        movie_sw = false;       //ムービーを再生か？
        // Enters transition state 1, so Update reactivates the message window once FadeCamera is
        // idle.
        chenge_bg_prosses = 1;
        file_name = fn;
        CreateMessageWindowGUIScript.instanse.ChengeActive(false);
        Resources.UnloadUnusedAssets();

        // The opening movie must be named exactly fn + ".ogv"; no alternate spellings are tried.
        url = Application.dataPath + "/../" + FileName + "/video/" + file_name + ".ogv";
        if (File.Exists(url) == false)
        {
            url = string.Empty;
        }
        Debug.Log("%url% = " + url);


        if (url != string.Empty)
        {

            url = "file://" + url;
            // Makes MovieJumpInUpdate watch for clicks, skip and the end of playback, and makes
            // OnGUI draw the movie.
            OnShotMoviesw = true;

            www = new WWW(url);

            movieTexture = www.GetMovieTexture();
            movieTexture.loop = false;
            // Reset so MovieJumpInUpdate can tell a fresh movie from one that has already
            // finished.
            MoviePlayCount = 0;
            movieTexture.Play();
            movie_rady_sw = true;
            movie_cnt = 0.9f;
            movie_name = file_name;

        }

    }


    //背景チェンジ開始
    void ChengeBGStart()
    {
        // ローカルから指定したpng画像の読込&適用処理
        t2d = new Texture2D(0, 0);
        // Loads whatever file_name holds at the time, so callers set it first.
        t2d = LoadTexture2D("bgimage", file_name);

        ti2d.sprite = Sprite.Create(t2d, new Rect(0, 0, t2d.width, t2d.height), Vector2.zero);
    }

    //背景変更処理開始
    public void QChengeBGStart()
    {
    }

    //############################################
    // バックグラウンド更新メソッド。
    void OnGUI()
    {
        // GUI.depth sets this OnGUI layer's draw order relative to other OnGUI scripts.
        GUI.depth = 4;

        // ムービー書込
        if (movie_sw)
        {
            // Drawing waits for flash_cnt to reach 0; in flash mode the looping second clip is
            // drawn once the first has stopped.
            if (flash_cnt == 0)
            {
                if (movieTexture.isPlaying)
                {
                    // The movie rectangle uses the current background texture's size at the
                    // centring offset, so its size follows t2d.
                    GUI.DrawTexture(new Rect(winaspx, winaspy, t2d.width, t2d.height), movieTexture);
                }
                else
                {
                    GUI.DrawTexture(new Rect(winaspx, winaspy, t2d.width, t2d.height), movieNext);
                }
            }
        }

        //ショットムービー描画
        if (OnShotMoviesw)
        {
            GUI.DrawTexture(new Rect(winaspx, winaspy, t2d.width, t2d.height), movieTexture);
        }

        // 黒パネル描画
        if (blsw) GUI.DrawTexture(new Rect(winaspx, winaspy, bgblack.width, bgblack.height), bgblack);

    }

    // 指定したパスからバイナリデータを読込む
    static byte[] LoadBytesDec(string path)
    {
        // FileMode.Open throws if the file does not exist.
        FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);
        BinaryReader bin = new BinaryReader(fs);

        // 先頭1byteから100を減算して元に戻す
        byte[] result = bin.ReadBytes((int)bin.BaseStream.Length);
        bin.Close();

        // Only the first byte is changed, by subtracting 100 with byte wrap-around; an empty file
        // makes this index throw.
        result[0] -= 100;

        return result;
    }

    /// <summary>
    /// Reads the whole file unchanged; the length is cast to int, so files over 2 GB are not
    /// supported.
    /// </summary>
    static byte[] LoadBytes(string path)
    {
        FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);
        BinaryReader bin = new BinaryReader(fs);

        // バイナリデータの全範囲を読込
        byte[] result = bin.ReadBytes((int)bin.BaseStream.Length);
        bin.Close();
        return result;
    }

    //指定したフォルダからファイルを取り出しテクスチャデータにして返す関数
    static Texture2D LoadTexture2D(string folder_name, string file_name)
    {

        // ファイルからバイナリデータ(byte型配列)を読む
        return FileLoad.LoadTexture2D(folder_name, file_name);

    }

}
