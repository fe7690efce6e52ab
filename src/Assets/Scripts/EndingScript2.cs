/*
 * Plays a fixed two-image ending. Fifteen named images are loaded into a 21-slot array, and OnGUI
 * shows the first while typenum is below 5 and the second from then on. Update walks typenum
 * through a one-second wait, a click-triggered fade to black, a short black hold and a fade back
 * in. A second click starts the exit, which fades out, steps the background music down and loads
 * the title scene. ChackFullScWin, called every frame, hides fullscreen changes behind a fade and
 * the black cover.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class EndingScript2 : MonoBehaviour
{
    private Texture2D bgblack;

    /// <summary>
    /// When true, OnGUI draws the black cover over the image.
    /// </summary>
    private bool blsw;
    private bool endskip;
    private string bgmname;
    private string[] soundname;
    /// <summary>
    /// Not used as an image index here; 14 starts the exit and 15 keeps it running.
    /// </summary>
    private int titlenum;
    /// <summary>
    /// Phase: 1 is the one-second wait, 3 waits for a click, 4 is the black hold, 5 shows the
    /// second image and 6 is the exit.
    /// </summary>
    private int typenum = 1;
    /// <summary>
    /// Length of t2d; slots beyond those loaded keep empty placeholder textures.
    /// </summary>
    private int size = 21;
    private GUIStyle gstyle = new GUIStyle();
    private string lebelname = string.Empty;
    /// <summary>
    /// Shared phase timer, reset at each phase change.
    /// </summary>
    private float countnum;
    private float acrosstimer = 1f;
    /// <summary>
    /// BGM volume at start. It is the base for the exit fade and the value restored before leaving.
    /// </summary>
    private float vol;

    //文章
    private Texture2D[] t2d;

    /// <summary>
    /// Project size and aspect mode, replaced in Awake from PlayerPrefs. The windowed check in
    /// Update and ChackFullScreen use fixed 1280x720 instead.
    /// </summary>
    private int prj_sizex = 1280;
    private int prj_sizey = 720;
    private int prj_size = 1;

    private void Awake()
    {
        prj_sizex = PlayerPrefs.GetInt("prj_sizex");
        prj_sizey = PlayerPrefs.GetInt("prj_sizey");
        prj_size = PlayerPrefs.GetInt("prj_size");
        // Fullscreen centring margins are half the surplus along the monitor's relatively longer
        // axis. For example, 1280x720 on a 1280x1024 monitor gives winaspy = (1024 - 720) / 2 =
        // 152.
        if (Screen.fullScreen)
        {
            if (prj_size == 1)
            {
                if (Screen.currentResolution.height * 16 > Screen.currentResolution.width * 9)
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
            } else if(prj_size == 2)
            {
                // Same margin calculation measured against 4:3.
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
        FadeInOutScript.StartAlphaFade(Color.black, true, 1f, 0.1f);

        vol = CreateSoundScript.instanse.CallVol();

        // Every slot first gets an empty texture, so any slot not loaded below still holds one.
        t2d = new Texture2D[size];

        for (int x = 0; x < size; x++)
        {
            t2d[x] = new Texture2D(0, 0);
        }

        bgblack = this.LoadTexture2D("bgimage", "black");

        // OnGUI draws only slots 0 and 1.
        t2d[0] = this.LoadTexture2D("endingdata", "ED00");
        t2d[1] = this.LoadTexture2D("endingdata", "ED00_a");
        t2d[2] = this.LoadTexture2D("endingdata", "ED01");
        t2d[3] = this.LoadTexture2D("endingdata", "ED01_a");
        t2d[4] = this.LoadTexture2D("endingdata", "ED02");
        t2d[5] = this.LoadTexture2D("endingdata", "ED02_a");
        t2d[6] = this.LoadTexture2D("endingdata", "ED03");
        t2d[7] = this.LoadTexture2D("endingdata", "ED03_a");
        t2d[8] = this.LoadTexture2D("endingdata", "ED04");
        t2d[9] = this.LoadTexture2D("endingdata", "ED04_a");
        t2d[10] = this.LoadTexture2D("endingdata", "ED05");
        t2d[11] = this.LoadTexture2D("endingdata", "ED05_a");
        t2d[12] = this.LoadTexture2D("endingdata", "ED06");
        t2d[13] = this.LoadTexture2D("endingdata", "ED06_a");
        t2d[14] = this.LoadTexture2D("endingdata", "ED06_a");
        

        // Sets bgmname for LoadSound on the next line.
        SoundNameRead();
        CreateSoundScript.instanse.LoadSound(bgmname);

        PlayerPrefs.SetString("from", "First");       //#FirstからMenuへの遷移フラグ作成
        PlayerPrefs.SetString("base", "First");       //#FirstからMenuへの遷移フラグ作成
    }
    /// <summary>
    /// Current step of ChackFullScWin's multi-frame mode change; 0 means idle.
    /// </summary>
    private int cfwcnt = 0;

    private float feedcnt;

    // Update is called once per frame
    private void Update()
    {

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

        // Phase 3: a click or Enter starts a two-second fade to black and moves to phase 4.
        if (typenum == 3)
        {

            if (Input.GetKeyDown(KeyCode.Return) || Input.GetMouseButtonUp(0))
            {
                typenum = 4;
                countnum = 0f;

                FadeInOutScript.StartAlphaFade(Color.black, false, 2f, 0.1f);
            }
        }
        else if (typenum == 4)
        {
            // Phase 4 holds for one second. Any key pushes countnum past the limit and raises the
            // cover, so the next frame goes straight to the fade-in.
            if (countnum < 1f)
            {
                countnum += Time.deltaTime;
                if (Input.GetKeyDown(KeyCode.Return) || Input.anyKeyDown)
                {
                    countnum = 10f;
                    blsw = true;
                }
            }
            else
            {
                // Fades back in; with typenum now 5, OnGUI switches to the second image.
                FadeInOutScript.StartAlphaFade(Color.black, true, 1f, 0.1f);

                countnum = 0f;
                typenum = 5;

                blsw = false;
            }
        }
        else if (typenum == 5)
        {
            // Phase 5: a click or Enter sets titlenum to 14, and the block below handles it on
            // this same frame.
            if (Input.GetKeyDown(KeyCode.Return) || Input.GetMouseButtonUp(0))
            {
                titlenum = 14;
                countnum = 0f;
            }
        }


        // Starts a five-second fade to black whose callback raises the cover.
        if (titlenum == 14)
        {
            titlenum = 15;
            countnum = 0f;
            typenum = 6;
            FadeInOutScript.StartAlphaFade(Color.black, false, 5f, 0.1f, delegate
            {
                blsw = true;
            });
        }
        // This runs on the same frame titlenum becomes 15, so the click that started the exit also
        // sets endskip. Timing: countnum counts to 9 s, or about 3 s with endskip. BGM falls a
        // tenth of vol per 0.4 s, so countnum 1.0 gives vol*0.8, and it is silent after 4 s.
        if (titlenum == 15)
        {
            if (Input.GetKeyDown(KeyCode.Return) || Input.GetMouseButtonUp(0))
            {
                endskip = true;
            }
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
                // Stops the music and resets the volume to its starting value before the title
                // scene loads.
                countnum = 0f;
                CreateSoundScript.instanse.StopSound();
                CreateSoundScript.instanse.ChackBGMVol(vol);
                Application.LoadLevel("GameTitle");
            }
        }

        ChackFullScWin();

        // The windowed size is forced to 1280x720 whatever prj_sizex and prj_sizey hold.
        if (!Screen.fullScreen)
        {
            if (Screen.width != 1280 || Screen.height != 720)
            {
                Screen.SetResolution(1280, 720, false);
            }
        }
    }

    /// <summary>
    /// Same step sequence as in the slideshow ending, but step 0 also starts a 1.5 s fade to black
    /// and step 4 fades back in over 1 s. The resolution switch therefore happens out of view.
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

            FadeInOutScript.StartAlphaFade(Color.black, true, 1f, 0.1f);
        }
        else if (cfwcnt == 3)
        {

            // Fullscreen with prj_size 1 is letterboxed; with prj_size 2 it uses the project size
            // directly, with zero offsets.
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
                    winaspx = 0;
                    winaspy = 0;
                    Screen.SetResolution(prj_sizex, prj_sizey, true);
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
            oldFscreen = Screen.fullScreen;
            cfwcnt = 1;

            // Fades out while the change proceeds over the following frames.
            FadeInOutScript.StartAlphaFade(Color.black, false, 1.5f, 0.1f);

            if (oldFscreen)
            {
                Screen.SetResolution(prj_sizex, prj_sizey, false);
            }

            else if (prj_size == 1)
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
                winaspx = 0;
                winaspy = 0;
                Screen.SetResolution(prj_sizex, prj_sizey, true);
            }

        }
    }
    /// <summary>
    /// Last seen Screen.fullScreen; a mismatch with the live value starts a mode change.
    /// </summary>
    private bool oldFscreen;

    /// <summary>
    /// Single-frame mode switch using fixed 1280x720, with the new size derived from the current
    /// window size. For example, a 1280x720 window on a 1280x1024 monitor gives rec = 1024 and
    /// winaspy = 152.
    /// </summary>
    private void ChackFullScreen()
    {
        if (oldFscreen != Screen.fullScreen)
        {
            oldFscreen = Screen.fullScreen;
            if (Screen.fullScreen)
            {
                if (Screen.currentResolution.height * 16 > Screen.currentResolution.width * 9)
                {
                    float nendotemp = Screen.width * Screen.currentResolution.height;
                    float rec = nendotemp / Screen.currentResolution.width;
                    Screen.SetResolution(1280, 720, false);
                    Screen.SetResolution(1280, (int)rec, true);
                    winaspy = (rec - 720) / 2;
                }
                else
                {
                    float nendotemp = Screen.height * Screen.currentResolution.width;
                    float rec = nendotemp / Screen.currentResolution.height;
                    Screen.SetResolution(1280, 720, false);
                    Screen.SetResolution((int)rec, 720, true);
                    winaspx = (rec - 1280) / 2;
                }
            }
            else
            {
                Screen.SetResolution(1280, 720, false);
                winaspx = 0;
                winaspy = 0;
            }
        }
    }

    //追加変数
    private float winaspx;

    private float winaspy;

    /// <summary>
    /// The image is chosen by phase: t2d[0] before phase 5 and t2d[1] from then on. The cover is
    /// drawn last so it lies on top.
    /// </summary>
    private void OnGUI()
    {
        if (typenum < 5)
        {
            GUI.Label(new Rect(0 + winaspx, 0 + winaspy, t2d[0].width, t2d[0].height), t2d[0], gstyle);
        }
        else
        {
            GUI.Label(new Rect(0 + winaspx, 0 + winaspy, t2d[1].width, t2d[1].height), t2d[1], gstyle);
        }


        if (blsw)
        {
            GUI.DrawTexture(new Rect(winaspx, winaspy, bgblack.width, bgblack.height), bgblack);
        }

    }


    /// <summary>
    /// Reads a whole file into memory; the length cast to int limits it to files under 2 GB.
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

    /// <summary>
    /// Builds the path beside the application data folder under FileLoad.MaterialName, then reads
    /// system/bgm from it. A missing file returns early and leaves bgmname null.
    /// </summary>
    private void SoundNameRead()
    {
        //素材テスト用にファイル名付きパスの作成
        string materialName = FileLoad.MaterialName;

        //ファイルの読み込み
        System.IO.FileInfo fi = new System.IO.FileInfo(Application.dataPath + "/../" + materialName + "/system/bgm");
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

        // The third non-empty line must exist and hold a second token, which becomes the BGM name.
        names = soundname[2].Split(new char[] { ' ', '=' }, StringSplitOptions.RemoveEmptyEntries);
        bgmname = names[1];
    }
}
