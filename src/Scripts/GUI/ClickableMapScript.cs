/// <summary>
/// Presents a picture as a clickable map through Unity's immediate-mode GUI and turns clicks on
/// colored regions into scenario jumps or menu calls. A setup method loads a picture set and a
/// position file, and SetColorMap numbers the key colors, so the hit-image color under the mouse
/// yields a region number. Update samples that number every 0.1 s and rebuilds the base image with
/// the hovered or selected regions cleared, so the under-layer shows through. On a click it runs
/// JumpMap, whose label is jumped to after the click animation. Mode flags pick the redraw and
/// overlay rules, and other scripts reach the object through the static instanse.
/// </summary>
public class ClickableMapScript : UnityEngine.MonoBehaviour {
       
    /// <summary>
    /// Selects the step of Update's state machine: 3 is the interactive map, 4→5 and 8→9 run a fade
    /// with a skippable 0.5 s wait, and 6 waits on acrosstimer before loading lebelname; Start sets
    /// it to 3.
    /// </summary>
    private int typenum;//マップポータルの種類
    


    private int jumpnum=0;


    /// <summary>
    /// Region number under the mouse: the index in colorval of the hit-image pixel color, 0 when
    /// the pointer is off the image or on the first key color. JumpMap may overwrite it with 0 when
    /// a click is refused, and that 0 holds until the next 0.1 s sample.
    /// </summary>
    private int ncn=0;//指定の赤色

    /// <summary>
    /// Frame index into ClicMapTex for the click animation; JumpMap resets it to 0, Update advances
    /// it once every four frames up to 9, and the tick after reaching 9 ends the animation and
    /// performs any pending jump.
    /// </summary>
    private int AnimeCount;//Animation Count;
    /// <summary>
    /// Frame divider cycling 1, 2, 3, 0 in Update; AnimeCount moves only when it wraps to 0.
    /// </summary>
    private int AC2;
   
    /// <summary>
    /// Letterbox offsets in pixels. They are added to every GUI rectangle and subtracted from the
    /// mouse position, so map coordinates stay in project pixels when fullscreen adds bars. They
    /// stay 0 in a window or when prj_size is neither 1 nor 2.
    /// </summary>
    private float winaspx=0;
    private float winaspy=0;

    private UnityEngine.Texture2D bgblack;//背景
    private UnityEngine.Texture2D tclear;//空画像
    /// <summary>
    /// Texture slots shared by all modes: 1 is the drawn base image (reloaded on each redraw), 2
    /// the hit image read under the mouse, 3 the under-layer drawn first, 4 the color key that
    /// numbers regions, and 5 and 6 the CG overlay.
    /// </summary>
    public UnityEngine.Texture2D[] t2d;//テクスチャー


    /// <summary>
    /// Length of t2d; slots 1 to 6 are indexed directly, so it has to stay at least 7.
    /// </summary>
    private int size = 10;//テクスチャーの数

    /// <summary>
    /// Save thumbnails drawn by SLTumbTextShow, which reads four entries.
    /// </summary>
    private UnityEngine.Texture2D[] sdthum;  //サムネイル

    /// <summary>
    /// Game-map marker images loaded in SetClickMapRed: 0 to 9 are click animation frames, 10 the
    /// hover marker, 11 and 12 lock overlays.
    /// </summary>
    private UnityEngine.Texture2D[] ClicMapTex;
    /// <summary>
    /// ResetGameTexture highlights regions 6 to 13 only where the entry for that region equals 2.
    /// </summary>
    private int[] ClicMapFlg;


    private string[] texts;//テキスト

    private string[] text; //テキスト
    private string[] adPosText; //アドベンチャーページファイル
    private string[] sdtext;//ステータス部のテキスト
    private string[] savetext;//ステータス部のテキスト

    private int mapnum=0;//地図に表示するJPN数
    

    private string mapnumtxt=""; //地図に表示するJPN数文字列


    private int text_num;//テキストの数


    private bool acrossnow=false;//中間画像用　フラグ




    /// <summary>
    /// Scenario label per region number, set by ClickMapSet and read by JumpMap; an empty string
    /// means the region starts no jump.
    /// </summary>
    private string[] MapTargets = new string[99];


    private int heroine_num; //ヒロイン判定

    private int cfwcnt=0;


    private float feedcnt=0;//fullscreenを切り替えるときのディレイ

    /// <summary>
    /// Stays -1 until GetParsent supplies a value.
    /// </summary>
    private int parnum = -1; //ゲージ割りあて phase1 =1
    
    static int LastNum;

    /*
     * ＊ フラグ　扱い解説(１は押した。０は押してない) ＊
     * Selflg1 たまきフラグ
     * Selflg2 選択項目の絞込用フラグ
     * Selflg3 選択項目フラグ
     * tamaki_count たまきの進捗ポイント・マップ演出用　シナリオ演出用では別物
     * nao_count なおの進捗ポイント・マップ演出用　シナリオ演出用では別物
     * tamakiVchack たまき結ばれているか
     * AnimeCount アニメーション修正用
     */
    private int Selflg1;//たまき/なおフラグ
    /// <summary>
    /// Category chosen by an earlier click (7 to 18). JumpMap accepts sub-item regions 24 to 47
    /// only while their matching category is held here.
    /// </summary>
    private int Selflg2;//選択枝肉絞込
    /// <summary>
    /// Item whose label JumpMap resolves when region 48 is clicked; 0 means nothing is chosen,
    /// which also hides the region 48 marker.
    /// </summary>
    private int Selflg3;//選択枝絞込
    /// <summary>
    /// Progress counters read in SetClickMapRed. Below 3 they lock categories 9 to 15 step by step
    /// and regions 16 to 18; above 3 they select later labels in JumpMap.
    /// </summary>
    private int tamaki_count;//シナリオ演出に使う
    private int nao_count;//シナリオ演出に使う
    private int tamakiVchack;//たまきの固定シーンフラグ

    /// <summary>
    /// Region whose click animation OnGUI draws; Update clears it when the animation ends.
    /// </summary>
    private int ClickNum;//クリックボタン番号
    
    private UnityEngine.GUIStyle fstyle = new UnityEngine.GUIStyle();
    private UnityEngine.GUIStyle Nstyle = new UnityEngine.GUIStyle();



    private int[] map_flag_num = new int[46];//マップポータルのフラグ管理用

    private string JampActiv = "";//ジャンプラベルの格納

    private string lebelname = "";//シーンチェンジラベル

    /// <summary>
    /// Region the base image was last rebuilt for; a rebuild happens only when ncn differs from it.
    /// </summary>
    private int hoverold=0;//ホバー前
    private UnityEngine.Vector2[] pos=new UnityEngine.Vector2[60];//マップポータル表示座標
    private int colornum=1;//カラー番号

    private UnityEngine.Color oldcolor;//昔の色

    private UnityEngine.Color nowcolor;//今の色

    private UnityEngine.Vector2 nowpos;//今の位置

    /// <summary>
    /// Distinct key colors in first-seen order, filled by SetColorMap; the index of a match is the
    /// region number. Entries past the last key color stay clear.
    /// </summary>
    private UnityEngine.Color[] colorval=new UnityEngine.Color[100];//ジャンプカラー配列

    /// <summary>
    /// Countdown in seconds for typenum 6, restarted at 1 after the level load.
    /// </summary>
    private float acrosstimer=1f;//地図のアニメ


    private float timer;
    /// <summary>
    /// Shared countdown: in typenum 3 it spaces hover samples 0.1 s apart, in 5 and 9 it times the
    /// 0.5 s wait.
    /// </summary>
    private float timecnt;

    /// <summary>
    /// Counts hover rebuilds; the 11th calls Resources.UnloadUnusedAssets, because each rebuild
    /// loads another copy of the base image.
    /// </summary>
    private int CountResetMemory = 0;


    /*ステータス部 拡張 ここから*/
    private bool Gfrom = false;
    /// <summary>
    /// Config state per setting, read by ResetConfTexture; index 6 is rewritten by ChackFullScreen.
    /// GetConflg replaces this array with the caller's own, so those writes reach the caller.
    /// </summary>
    private int[] conflg = new int[10];//コンフィグ情報




    /// <summary>
    /// Updates to wait before the one-time recall or config redraw in Update; it stays 0
    /// afterwards.
    /// </summary>
    private int FirstResetSwitchCount = 5;//スイッチ・地図閲覧用画面準備専用
    private int pagenum = 1;//メモリアルページの数
    /// <summary>
    /// Per-slot thumbnail flags from GetThumSet; a positive value marks a filled slot. Read at
    /// (pagenum-1)*20 + slot with slot 1 to 20.
    /// </summary>
    private int[] samnesw = new int[200];//サムネイル情報 nullpo対策




    private bool CGsw = false;

    /*ステータス部 拡張 ここまで*/




    private bool SaveLoadSwitch = false; //セーブピクチャの有無
    private bool RecallSwitch = false;  //回想画像の有無
    private bool ConfigSwitch = false;//コンフィグ画像の有無

    /// <summary>
    /// Game-map mode. SetClickMapRed is the method that sets it, and it takes priority in Update's
    /// redraw choice and in OnGUI.
    /// </summary>
    private bool GameMapSwitch = false;//ゲーム内地図
    /// <summary>
    /// Region rectangles from the position file in bottom-left-origin pixels, as Texture2D uses;
    /// GUI code turns y into prj_sizey - y - height.
    /// </summary>
    private UnityEngine.Rect[] colpos = new UnityEngine.Rect[100];

    /// <summary>
    /// Master switch: Update and OnGUI skip all map work while it is false. The setup methods set
    /// it only after finding all three required images.
    /// </summary>
    private bool ClicMapSwitch;

    /// <summary>
    /// Folder and picture name of the current set; the Reset*Texture methods reload from them, and
    /// ReadPosText builds the position file name from NowPictName.
    /// </summary>
    private string NowFileName = "";
    private string NowPictName = "";

    private UnityEngine.GUIStyle[] style=new UnityEngine.GUIStyle[11];

    /// <summary>
    /// Last seen fullscreen state, compared in ChackFullScreen to detect a toggle.
    /// </summary>
    private bool oldFscreen;

    private string FileName = "GameMaterial";
    /// <summary>
    /// Project resolution and aspect code (1 for 16:9, 2 for 4:3), replaced from PlayerPrefs in
    /// Awake.
    /// </summary>
    private int prj_sizex = 1280;
    private int prj_sizey = 720;
    private int prj_size = 1;

    /// <summary>
    /// Resolves the material folder, publishes instanse, reads the project size, computes letterbox
    /// offsets and fills placeholder textures, all before Start shifts pos by those offsets.
    /// </summary>
    private void Awake(){

        FileName=FileLoad.MaterialName;
		// An env file beside the data folder can replace the folder name taken from FileLoad on
		// the line above.
		ChackENV();

 

        instanse = this;
        prj_sizex = UnityEngine.PlayerPrefs.GetInt("prj_sizex");
        prj_sizey = UnityEngine.PlayerPrefs.GetInt("prj_sizey");
        prj_size = UnityEngine.PlayerPrefs.GetInt("prj_size");
        oldFscreen = UnityEngine.Screen.fullScreen;

        // Example for a 1280×720 project on a 1280×1024 screen: 1024*16 > 1280*9, so the screen is
        // taller than 16:9, fullsize = 1280*1024/1280 = 1024 and winaspy = (1024-720)/2 = 152.
        if (UnityEngine.Screen.fullScreen) {
            if (prj_size == 1) { //16:9
                
                if (UnityEngine.Screen.currentResolution.height * 16 > UnityEngine.Screen.currentResolution.width * 9) {
                
                float scaled = prj_sizex * UnityEngine.Screen.currentResolution.height; 
               float fullsize=    scaled/ UnityEngine.Screen.currentResolution.width;

                winaspy = ((fullsize) - prj_sizey) / 2;

                } else {

               // Wider screen, e.g. 2560×1080: fullsize = 720*2560/1080 ≈ 1706.7, so winaspx ≈
               // (1706.7-1280)/2 ≈ 213.3.
               float scaled = prj_sizey * UnityEngine.Screen.currentResolution.width; 
               float fullsize=    scaled/ UnityEngine.Screen.currentResolution.height;

                    //プロジェクトより解像度が小さい場合 - 分子をスクリーンの比率に置き換える
                    winaspx = ((fullsize) - prj_sizex) / 2;

                }
            } else if (prj_size == 2) {//4:3

                // Same split for 4:3 projects, comparing the screen against a 4:3 ratio.
                if (UnityEngine.Screen.currentResolution.height * 4 > UnityEngine.Screen.currentResolution.width * 3) {
                
                float scaled = prj_sizex * UnityEngine.Screen.currentResolution.height; 
               float fullsize=    scaled/ UnityEngine.Screen.currentResolution.width;

                winaspy = ((fullsize) - prj_sizey) / 2;

                } else {

                float scaled = prj_sizey * UnityEngine.Screen.currentResolution.width; 
               float fullsize=    scaled/ UnityEngine.Screen.currentResolution.height;

                    //プロジェクトより解像度が小さい場合 - 分子をスクリーンの比率に置き換える
                    winaspx = ((fullsize) - prj_sizex) / 2;

                }
            }
        }

         ClicMapSwitch=false;

         // Has to run before the first Update or OnGUI, which read widths and heights from these
         // slots; the placeholders keep those reads off null entries.
         ResetData();
        



    }


    /// <summary>
    /// Picks the material folder override. env.txt takes precedence and its first non-empty line is
    /// used; otherwise env.cof, whose whole content is Base64 ciphertext, is decrypted with
    /// DecryptString. Both sit one level above Application.dataPath. With neither file FileName
    /// keeps its value.
    /// </summary>
    private void ChackENV() {
        string fn = "";
        string ename = "";

        ename = "env.txt";
        fn = UnityEngine.Application.dataPath + "/../" + ename;
        if (System.IO.File.Exists(fn)) { //Debug config exists.

            string[] txts;
            System.IO.FileInfo fi = new System.IO.FileInfo(fn);

            try {

                using (System.IO.StreamReader sr = new System.IO.StreamReader(fi.OpenRead(), System.Text.Encoding.UTF8)) {

                    // Splitting on CR and LF with empty entries removed accepts any line ending; a
                    // file with no non-empty line makes txts[0] throw IndexOutOfRangeException,
                    // which the catch below does not handle.
                    txts = sr.ReadToEnd().Split(new char[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
 
                    FileName = txts[0];
                }
            } catch (System.IO.FileNotFoundException) {
            }


        } else {
            ename = "env.cof";
            fn = UnityEngine.Application.dataPath + "/../" + ename;
            if (System.IO.File.Exists(fn)) {//Debug config exists.

                System.IO.StreamReader sr = new System.IO.StreamReader(fn);
                string res = sr.ReadToEnd();
                sr.Close();
                // Malformed Base64 or a mismatched key throws from DecryptString here, outside any
                // try.
                string str = DecryptString(res, "pass");
                FileName = str;
            }
        }



    }

    /// <summary>
    /// Puts every slot into a usable empty state: 0×0 textures, zeroed flags, zero-size rectangles,
    /// empty targets, the two text styles, and a default color map.
    /// </summary>
    private void ResetData(){
        t2d = new UnityEngine.Texture2D[size];
        for (int i = 0; i < size; i++) {
            t2d[i] = new UnityEngine.Texture2D(0, 0);
        }

        sdthum = new UnityEngine.Texture2D[4];
        for (int i = 0; i < 4; i++) {
            sdthum[i] = new UnityEngine.Texture2D(0, 0);
        }

        ClicMapTex = new UnityEngine.Texture2D[20];
        for (int i = 0; i < 20; i++) {
            ClicMapTex[i] = new UnityEngine.Texture2D(0, 0);
        }
        ClicMapFlg = new int[99];
        for (int i = 0; i < ClicMapFlg.Length; i++) {
            ClicMapFlg[i] = 0;
        }


        for (int i = 0; i < colpos.Length; i++) {
            colpos[i] = new UnityEngine.Rect(0, 0, 0, 0);
        }
        for (int i = 0; i < MapTargets.Length; i++) {
            MapTargets[i] = "";
        }

        

        fstyle.fontSize = 16;
        fstyle.richText = true;//リッチテキスト
        fstyle.wordWrap = true;
        //自動的に場所移りを設定
        fstyle.alignment = UnityEngine.TextAnchor.UpperLeft;

        fstyle.normal.textColor = UnityEngine.Color.white;
        Nstyle.fontSize = 32;
        Nstyle.richText = true;//リッチテキスト
        Nstyle.wordWrap = true;
        //自動的に場所移りを設定
        Nstyle.alignment = UnityEngine.TextAnchor.UpperLeft;
        Nstyle.normal.textColor = UnityEngine.Color.black;




        tclear = new UnityEngine.Texture2D(1, 1);
        tclear.SetPixel(0, 0, new UnityEngine.Color(0, 0, 0, 0));
        tclear.Apply();

        bgblack = new UnityEngine.Texture2D(1, 1);
        bgblack.SetPixel(0, 0, new UnityEngine.Color(0f, 0f, 0f, 1));
        bgblack.Apply();

        // NowPictName is still empty at this point, so the ReadPosText call inside looks for a
        // file named just _m.
        ResetColorval();

    }

   


    /// <summary>
    /// Runs after Awake, so winaspx and winaspy are already known when the first three pos entries
    /// are shifted.
    /// </summary>
    private void Start(){

        for (int i = 0; i < 3; i++) {
            pos[i].x = pos[i].x + winaspx;
            pos[i].y = pos[i].y + winaspy;
        }


        // Value 3 enables click handling and hover sampling in Update.
        typenum = 3;//マップの都道府県選択

        // All eleven styles get 22-point text; style[1] is rebuilt below as the 32-point centered
        // label OnGUI uses for parnum.
        for(int i=0;i<11;i++){
            
            style[i]=new UnityEngine.GUIStyle();
           
            style[i].fontSize = 22;  
           

        }

        savetext=new string[10];
        for (int i = 0; i < 10; i++) {
            savetext[i] = "";
        }

        sdtext=new string[10];
        for (int i = 0; i < 10; i++) {
            sdtext[i] = "";
        }

            style[0].normal.textColor = UnityEngine.Color.white;
          
            style[1]=new UnityEngine.GUIStyle();
            style[1].fontSize = 32;  
            style[1].richText = true;//リッチテキスト
            style[1].wordWrap = false;

            style[1].alignment = UnityEngine.TextAnchor.MiddleCenter;
            
            style[1].normal.textColor = UnityEngine.Color.white;
          


        



        UnityEngine.PlayerPrefs.SetString("map","1");
        mapnumtxt="";
        mapnum=0;




    }

    public void StopMap() {
        acrossnow = false;
    }

    public void StopAllMap() {
        ClicMapSwitch = false;
        acrossnow = false;
    }

    /// <summary>
    /// Lets other scripts read the hovered region while the map is up and acrossnow is false;
    /// otherwise 0, the same value as no region.
    /// </summary>
    public int RetMapnum() {
        if (ClicMapSwitch && acrossnow==false) return ncn;
        else return 0;
    }


    /// <summary>
    /// Opens the in-game map: turns on GameMapSwitch, empties MapTargets, loads marker images,
    /// reads progress variables from the scenario, then loads the picture set like the other setup
    /// methods. ClickMapSet calls have to follow this, since it clears their targets. FileName is
    /// reset to FileLoad.MaterialName, so later ReadPosText calls ignore any env override.
    /// </summary>
    public void SetClickMapRed(string filename,string picname){

        FileName = FileLoad.MaterialName;


        bool fflg=false;
        ClicMapSwitch=false;
        SaveLoadSwitch = false;//スイッチ切れ
        RecallSwitch = false;
        ConfigSwitch = false;
        GameMapSwitch = true;
        for (int i = 0; i < MapTargets.Length; i++) {
            MapTargets[i] = "";
        }
        ClicMapTex[0] = LoadTexture2D("bgimage", "Warld_c0");
        ClicMapTex[1] = LoadTexture2D("bgimage", "Warld_c1");
        ClicMapTex[2] = LoadTexture2D("bgimage", "Warld_c2");
        ClicMapTex[3] = LoadTexture2D("bgimage", "Warld_c3");
        ClicMapTex[4] = LoadTexture2D("bgimage", "Warld_c4");
        ClicMapTex[5] = LoadTexture2D("bgimage", "Warld_c5");
        ClicMapTex[6] = LoadTexture2D("bgimage", "Warld_c6");
        ClicMapTex[7] = LoadTexture2D("bgimage", "Warld_c7");
        ClicMapTex[8] = LoadTexture2D("bgimage", "Warld_c8");
        ClicMapTex[9] = LoadTexture2D("bgimage", "Warld_c9");
        ClicMapTex[10] = LoadTexture2D("bgimage", "Warld_c10");
        ClicMapTex[11] = LoadTexture2D("bgimage", "Cbar1");
        ClicMapTex[12] = LoadTexture2D("bgimage", "Cbar2");

        

        tamaki_count = LoadScenarioScript.ReturnVariableInt("tamaki_count");
        nao_count = LoadScenarioScript.ReturnVariableInt("nao_count");
      
        // Shown day number is day_count+1, so day_count 0 shows 1.
        mapnum = LoadScenarioScript.ReturnVariableInt("day_count")+1;
       
        tamakiVchack = LoadScenarioScript.ReturnVariableInt("tamaki_virgin");//たまきが結ばれているか

        // Each opening starts with no route, category or item chosen.
        Selflg1 = 0;
        Selflg2 = 0;
        Selflg3 = 0;

        JampActiv="";
        // Base, _p hit image and _t under-layer all have to exist; if any is missing the map stays
        // off and the previous textures and names remain.
        if( FileLoad.SarchPic(filename,picname)==true && FileLoad.SarchPic(filename,picname+"_p")==true && FileLoad.SarchPic(filename,picname+"_t")==true){



            // Names are stored before SetColorMap runs, because ReadPosText inside it builds the
            // position file path from NowPictName.
            NowFileName=filename;
            NowPictName=picname;

            t2d[1]=  LoadTexture2D(filename,picname);
            t2d[2]=  LoadTexture2D(filename,picname+"_p");
            t2d[3]=  LoadTexture2D(filename,picname+"_t");
            fflg=true;

            // An optional _c key fixes the color order and thus the region numbers; without it the
            // shared system basecolor key is used.
            if( FileLoad.SarchPic(filename,picname+"_c")==true ){
                t2d[4]=  LoadTexture2D(filename,picname+"_c");
                SetColorMap();
            } else {
                ResetColorval();
            }


        }


        if( fflg==true) { ClicMapSwitch=true; SetColorMultMap();}

         

    }

    
    /// <summary>
    /// num has to lie within 0 to 98, the MapTargets length; regions above 50 take JumpMap's menu
    /// branch instead of reading their target.
    /// </summary>
    public void ClickMapSet(int num,string target){
        MapTargets[num] = target;
    } 

    /// <summary>
    /// Plain variant: same image checks and loading, clearing the recall, save/load and config
    /// modes but leaving GameMapSwitch as it is.
    /// </summary>
    public void SetClicMap(string filename,string picname){

        bool fflg=false;
        ClicMapSwitch=false;
        
        RecallSwitch = false;
        SaveLoadSwitch = false;//スイッチ切れ
        ConfigSwitch = false;

        if( FileLoad.SarchPic(filename,picname)==true && FileLoad.SarchPic(filename,picname+"_p")==true && FileLoad.SarchPic(filename,picname+"_t")==true){


            NowFileName=filename;
            NowPictName=picname;

            t2d[1]=  LoadTexture2D(filename,picname);
            t2d[2]=  LoadTexture2D(filename,picname+"_p");
            t2d[3]=  LoadTexture2D(filename,picname+"_t");
            fflg=true;

            if( FileLoad.SarchPic(filename,picname+"_c")==true ){
                t2d[4]=  LoadTexture2D(filename,picname+"_c");
                SetColorMap();
            } else {
                ResetColorval();
            }

        }


        if( fflg==true) ClicMapSwitch=true;

    }

    /// <summary>
    /// Recall variant: RecallSwitch routes hover rebuilds through ResetRecallTexture, whose dimmed
    /// slots depend on pagenum and samnesw from GetThumSet.
    /// </summary>
    public void SetRecallClicMap(string filename,string picname){
        bool fflg=false;
        ClicMapSwitch=false;
        SaveLoadSwitch = false;//スイッチ切れ
        RecallSwitch = true;
        ConfigSwitch = false;

        if( FileLoad.SarchPic(filename,picname)==true && FileLoad.SarchPic(filename,picname+"_p")==true && FileLoad.SarchPic(filename,picname+"_t")==true){



            NowFileName=filename;
            NowPictName=picname;

            t2d[1]=  LoadTexture2D(filename,picname);
            t2d[2]=  LoadTexture2D(filename,picname+"_p");
            t2d[3]=  LoadTexture2D(filename,picname+"_t");
            fflg=true;

            if( FileLoad.SarchPic(filename,picname+"_c")==true ){
                t2d[4]=  LoadTexture2D(filename,picname+"_c");
                SetColorMap();
            } else {
                ResetColorval();
            }

        }


        if( fflg==true) {ClicMapSwitch=true; SetColorMultMap();}

    }
    /// <summary>
    /// Call before SetSaveLoadClicMap; the flag decides which base image it loads and how
    /// ResetTexture highlights.
    /// </summary>
    public void SetLoad(bool from) {
        Gfrom = from;
    }
    /// <summary>
    /// Save/load variant: SaveLoadSwitch makes OnGUI draw four thumbnails with texts. With Gfrom
    /// true the base is the _l image, while the existence check uses the plain picture name.
    /// </summary>
    public void SetSaveLoadClicMap(string filename,string picname){
        bool fflg=false;
        ClicMapSwitch=false;

        RecallSwitch = false;
         SaveLoadSwitch = true;
         ConfigSwitch = false;

        if( FileLoad.SarchPic(filename,picname)==true && FileLoad.SarchPic(filename,picname+"_p")==true && FileLoad.SarchPic(filename,picname+"_t")==true){



            NowFileName=filename;
            NowPictName=picname;

            if (Gfrom) {
                t2d[1] = LoadTexture2D(filename, picname + "_l");
            } else {
                t2d[1] = LoadTexture2D(filename, picname);
            }
            
            t2d[2]=  LoadTexture2D(filename,picname+"_p");
            t2d[3]=  LoadTexture2D(filename,picname+"_t");
            fflg=true;

            if( FileLoad.SarchPic(filename,picname+"_c")==true ){
                t2d[4]=  LoadTexture2D(filename,picname+"_c");
                SetColorMap();
            } else {
                ResetColorval();
            }

        }


        if( fflg==true) {ClicMapSwitch=true;   SetColorMultMap();  }

    }

    /// <summary>
    /// Config variant: ConfigSwitch makes rebuilds mark the current settings from conflg through
    /// ResetConfTexture.
    /// </summary>
    public void SetconfClicMap(string filename,string picname){
        bool fflg=false;
        ClicMapSwitch=false;

        RecallSwitch = false;
         SaveLoadSwitch = false;//スイッチ切れ
         ConfigSwitch = true;

        if( FileLoad.SarchPic(filename,picname)==true && FileLoad.SarchPic(filename,picname+"_p")==true && FileLoad.SarchPic(filename,picname+"_t")==true){



            NowFileName=filename;
            NowPictName=picname;

            t2d[1]=  LoadTexture2D(filename,picname);
            t2d[2]=  LoadTexture2D(filename,picname+"_p");
            t2d[3]=  LoadTexture2D(filename,picname+"_t");
            fflg=true; 

           
             

            if( FileLoad.SarchPic(filename,picname+"_c")==true ){
                t2d[4]=  LoadTexture2D(filename,picname+"_c");
                SetColorMap();
            } else {
                ResetColorval();
            }

        }


        if( fflg==true){

            ClicMapSwitch=true; SetColorMultMap(); }

    }

    private void SetColorMultMap() {
    }

    /// <summary>
    /// Both textures are drawn full-size over the map in OnGUI, t2d[5] beneath t2d[6], while CGsw
    /// is true.
    /// </summary>
    public void GetCGSet(UnityEngine.Texture2D cgtex,UnityEngine.Texture2D cgtex2){
         CGsw=true;
         t2d[5]=cgtex;
         t2d[6]=cgtex2;
         UnityEngine.Debug.Log("GetCGSet");
    }
    /// <summary>
    /// Puts empty textures into both CG slots rather than null, so width reads on them still work.
    /// </summary>
    public void CGend(){
        CGsw=false;
        t2d[5]=new UnityEngine.Texture2D(0,0);
        t2d[6]=new UnityEngine.Texture2D(0,0);
        UnityEngine.Debug.Log("CGend");
    }

    /// <summary>
    /// Keeps the caller's array itself and rebuilds at once; it needs at least seven entries
    /// because ResetConfTexture reads indexes 0 to 6.
    /// </summary>
    public void GetConflg(int[] flags) {
        conflg = flags;
        ResetConfTexture();
    }

    /// <summary>
    /// Shown as a number at region 35 when the map is not the game map.
    /// </summary>
    public void GetParsent(int percent) {
        parnum = percent;
    }

    /// <summary>
    /// pagenum counts from 1: page 2 makes ResetRecallTexture read samnesw[21] to samnesw[40], so
    /// ret needs at least pagenum*20+1 entries.
    /// </summary>
    public void GetThumSet(int[] ret,int getpagenum) {
        pagenum = getpagenum;
        samnesw = ret;
    }
    /// <summary>
    /// Keeps both arrays by reference and shortens the first six texts: longer than 59 characters
    /// becomes the first 58 plus an ellipsis, so 70 characters become 59; exactly 59 stays. ret
    /// needs at least six entries.
    /// </summary>
    public void GetSavedataSet(string[] ret,UnityEngine.Texture2D[] thum) {
        savetext = ret;
        sdthum = thum;
        for (int i = 0; i < 6; i++){
            if (savetext[i].Length > 59)savetext[i] = savetext[i].Substring(0, 58) + "…";
        }
    }

    /// <summary>
    /// Turns position-file rectangles into top-left GUI coordinates for other scripts. Sliders 1 to
    /// 3 give the top-left of regions 24, 27 and 30, each subtracting region 24's height; 4 gives a
    /// size (width of 24, height of 30); anything else gives (0,0). Example: colpos[24] = (100,
    /// 200, 300, 40), prj_sizey 720 gives (100, 480).
    /// </summary>
    public UnityEngine.Vector2 Getsliderpos(int slider) {
        UnityEngine.Vector2 sliderpos = new UnityEngine.Vector2(0,0);
         if (slider == 1) {
            sliderpos = new UnityEngine.Vector2(colpos[24].x, prj_sizey - colpos[24].y - colpos[24].height); //セーブ
         }
         if (slider == 2) {
            sliderpos = new UnityEngine.Vector2(colpos[27].x, prj_sizey - colpos[27].y - colpos[24].height);  //ロード
         }
         if (slider == 3) {
            sliderpos = new UnityEngine.Vector2(colpos[30].x, prj_sizey - colpos[30].y - colpos[24].height);
         }
         if (slider == 4) {
            sliderpos = new UnityEngine.Vector2(colpos[24].width, colpos[30].height);  
         }
        return sliderpos;
    }

    /** カラーマップを作る */
    private void SetColorMap(){

        // Scans the key t2d[4] row by row from the bottom, left to right, appending each new
        // color. A pixel counts as new when it differs from all colornum slots checked, including
        // the still-clear next slot, so fully transparent pixels are never added. Example: red,
        // red, blue give colorval[0]=red, colorval[1]=blue, colornum 3. The first color found
        // becomes region 0, treated elsewhere as no region. At most 100 distinct colors fit.
        int num=0;
        colornum=1;

        for(int i=0;i<colorval.Length;i++){
            colorval[i]=UnityEngine.Color.clear;
        }

        for (int j = 0; j < t2d[4].height; j++) {
            for (int i = 0; i < t2d[4].width; i++) {
                nowcolor = t2d[4].GetPixel(i, j);
                for (int n = 0; n < colornum; n++) {
                    if (nowcolor != colorval[n]) { num++; }
                }
                if (colornum == num) {
                    colorval[colornum - 1] = nowcolor;
                    colornum++;
                }
                num = 0;

            }

        }

        // Every rectangle first gets a zero-size default at the hit image's far corner; regions
        // missing from the position file keep it, and the zero size makes the highlight code skip
        // them.
        for(int i=0;i<colorval.Length;i++){
            colpos[i]=new UnityEngine.Rect(t2d[2].width,t2d[2].height,0,0);
        }
        // Loads this picture's rectangles over the defaults just set.
        ReadPosText();

    }


    /// <summary>
    /// Default rebuild for plain and save/load maps: reloads a clean base and clears the hovered
    /// region's rectangle to transparent, so the under-layer t2d[3], drawn first in OnGUI, shows
    /// there as the highlight.
    /// </summary>
    private void ResetTexture(){//アドベンチャーの時の処理

        if (Gfrom) {
            t2d[1] = LoadTexture2D(NowFileName, NowPictName + "_l");
        } else {
            t2d[1] = LoadTexture2D(NowFileName, NowPictName);
        }

        // With Gfrom set, regions 2 and 3 get no highlight.
        if (Gfrom && (ncn == 2 || ncn == 3)) {
        } else
        if (ncn != 0) {
            // A new texture of the rectangle's size supplies width×height colors, all then set to
            // clear; SetPixels replaces pixels instead of blending them.
            UnityEngine.Color[] yellowColors = new UnityEngine.Texture2D((int)colpos[ncn].width, (int)colpos[ncn].height).GetPixels(0, 0, (int)(colpos[ncn].width), (int)(colpos[ncn].height));
            for (int i = 0; i < yellowColors.Length; i++)
            {
                yellowColors[i] = UnityEngine.Color.clear;
            }
            // A zero-size rectangle yields an empty array and is skipped.
            if (yellowColors.Length != 0)
            {
                t2d[1].SetPixels((int)colpos[ncn].x, (int)(colpos[ncn].y), (int)colpos[ncn].width, (int)colpos[ncn].height, yellowColors);
                t2d[1].Apply();
            }

        }

    }

    /// <summary>
    /// Game-map rebuild: the hovered region is cleared, except that regions 6 to 13 are cleared
    /// only when their ClicMapFlg entry is 2. The loop covers regions 5 to 22 and the block after
    /// it applies the same test to any hovered number.
    /// </summary>
    private void ResetGameTexture() {//けーむないの場合の処理
        t2d[1] = LoadTexture2D(NowFileName, NowPictName);
        for (int i = 5; i < 23; i++) {

            bool fflg = false;
            if (ncn == i) {


                if (5 < i && i < 14) {
                    if (ClicMapFlg[i]==2){  fflg = true; }
                } else { 
                    fflg = true; }
            }
            if (fflg == true) {
                UnityEngine.Color[] yellowColors = new UnityEngine.Texture2D((int)colpos[i].width, (int)colpos[i].height).GetPixels(0, 0, (int)(colpos[i].width), (int)(colpos[i].height));
                for (int j = 0; j < yellowColors.Length; j++) {
                    yellowColors[j] = UnityEngine.Color.clear;
                }
                if (yellowColors.Length != 0) {
                    t2d[1].SetPixels((int)colpos[i].x, (int)(colpos[i].y), (int)colpos[i].width, (int)colpos[i].height, yellowColors);
                    t2d[1].Apply();
                }

            }
        }
        if (ncn != 0) {
            bool fflg = false;
            if (5 < ncn && ncn < 14) {
                if (ClicMapFlg[ncn]==2) {fflg=true;}
            }else
            {
                fflg=true;
            }
            if (fflg==true){
                UnityEngine.Debug.Log("colpos.L=" + colpos.Length + " ncn=" + ncn);
                UnityEngine.Color[] yellowColors = new UnityEngine.Texture2D((int)colpos[ncn].width, (int)colpos[ncn].height).GetPixels(0, 0, (int)(colpos[ncn].width), (int)(colpos[ncn].height));
                for (int i = 0; i < yellowColors.Length; i++) {
                    yellowColors[i] = UnityEngine.Color.clear;
                }
                if (yellowColors.Length != 0) {
                    t2d[1].SetPixels((int)colpos[ncn].x, (int)(colpos[ncn].y), (int)colpos[ncn].width, (int)colpos[ncn].height, yellowColors);
                    t2d[1].Apply();
                }
            }
           
        }
    }
    /// <summary>
    /// Config rebuild: clears the rectangle of each region matching a current setting, then the
    /// hovered one. Pairs 5/6, 7/8, 17/18, 19/20 and 21/22 show conflg[0], [1], [4], [5] and [6] as
    /// 1 or 0; 9 to 12 show conflg[2] values 1 to 4, and 13 to 16 conflg[3] values 1 to 4. Example:
    /// conflg[2] = 3 clears region 11.
    /// </summary>
    private void ResetConfTexture() {
        t2d[1] = LoadTexture2D(NowFileName, NowPictName);
        for (int i = 5; i < 23; i++) {
            bool fflg = false;
             if (i == 5) {
                if (conflg[0] == 1) { fflg = true; }
            }
            if (i == 6) {
                if (conflg[0] == 0) { fflg = true; }
            }
            if (i == 7) {
                if (conflg[1] == 1) { fflg = true; }
            }
            if (i == 8) {
                if (conflg[1] == 0) { fflg = true; }
            }
            if (i == 9) {
                if (conflg[2] == 1) { fflg = true; }
            }
            if (i == 10) {
                if (conflg[2] == 2) { fflg = true; }
            }
            if (i == 11) {
                if (conflg[2] == 3) { fflg = true; }
            }
            if (i == 12) {
                if (conflg[2] == 4) { fflg = true; }
            }
            if (i == 13) {
                if (conflg[3] == 1) { fflg = true; }
            }
            if (i == 14) {
                if (conflg[3] == 2) { fflg = true; }
            }
            if (i == 15) {
                if (conflg[3] == 3) { fflg = true; }
            }
            if (i == 16) {
                if (conflg[3] == 4) { fflg = true; }
            }
            if (i == 17) {
                if (conflg[4] == 1) { fflg = true; }
            }
            if (i == 18) {
                if (conflg[4] == 0) { fflg = true; }
            }
            if (i == 19) {
                if (conflg[5] == 1) { fflg = true; }
            }
            if (i == 20) {
                if (conflg[5] == 0) { fflg = true; }
            }
            if (i == 21) {//ウインドウモード
                if (conflg[6] == 1) { fflg = true; }
            }
            if (i == 22) {
                if (conflg[6] == 0) { fflg = true; }
            }



            if (fflg == true) {
                UnityEngine.Color[] yellowColors = new UnityEngine.Texture2D((int)colpos[i].width, (int)colpos[i].height).GetPixels(0, 0, (int)(colpos[i].width), (int)(colpos[i].height));
                for (int j = 0; j < yellowColors.Length; j++) {
                    yellowColors[j] = UnityEngine.Color.clear;
                }
                if (yellowColors.Length != 0) {
                    t2d[1].SetPixels((int)colpos[i].x, (int)(colpos[i].y), (int)colpos[i].width, (int)colpos[i].height, yellowColors);
               

                    t2d[1].Apply();



                }

            }
        }
        // The hovered region is cleared on top of the setting marks, whatever its number.
        if (ncn != 0) {
            UnityEngine.Debug.Log("colpos.L=" + colpos.Length + " ncn=" + ncn);
            UnityEngine.Color[] yellowColors = new UnityEngine.Texture2D((int)colpos[ncn].width, (int)colpos[ncn].height).GetPixels(0, 0, (int)(colpos[ncn].width), (int)(colpos[ncn].height));
            for (int i = 0; i < yellowColors.Length; i++) {
                yellowColors[i] = UnityEngine.Color.clear;
            }
            if (yellowColors.Length != 0) {
                t2d[1].SetPixels((int)colpos[ncn].x, (int)(colpos[ncn].y), (int)colpos[ncn].width, (int)colpos[ncn].height, yellowColors);
                t2d[1].Apply();
            }

        }
    }

    /// <summary>
    /// Recall rebuild: on the current page, regions 15 to 34 whose slot is filled get 40% black
    /// pixels, darkening the under-layer seen through them. The hovered region is then cleared,
    /// though within 15 to 34 only if its slot is filled.
    /// </summary>
    private void ResetRecallTexture() {
        t2d[1] = LoadTexture2D(NowFileName, NowPictName);
        UnityEngine.Color clea = new UnityEngine.Color(0, 0, 0, 0.4f);


        for (int i = 1; i < 21; i++)
        {
            // Slot i of a page is samnesw[(pagenum-1)*20+i], so page 1 slot 1 reads index 1 and
            // index 0 is skipped.
            if (samnesw[(pagenum-1)*20+i] > 0)
            {
                UnityEngine.Color[] yellowColors = new UnityEngine.Texture2D((int)colpos[i+14].width, (int)colpos[i+14].height).GetPixels(0, 0, (int)(colpos[i+14].width), (int)(colpos[i+14].height));
                for (int j = 0; j < yellowColors.Length; j++)
                {
                    yellowColors[j] = clea;
                }
                if (yellowColors.Length != 0)
                {
                    t2d[1].SetPixels((int)colpos[i+14].x, (int)(colpos[i+14].y), (int)colpos[i+14].width, (int)colpos[i+14].height, yellowColors);
                    t2d[1].Apply();
                }
            }
        }

        if (ncn != 0){
            if (15 <= ncn && ncn < 35) {
                // ncn 17 on page 2 checks samnesw[20+3], that is samnesw[23].
                if ( samnesw[(pagenum-1)*20 + ncn - 14] > 0){
               
                    UnityEngine.Color[] yellowColors = new UnityEngine.Texture2D((int)colpos[ncn].width, (int)colpos[ncn].height).GetPixels(0, 0, (int)(colpos[ncn].width), (int)(colpos[ncn].height));
                    for (int i = 0; i < yellowColors.Length; i++)
                    {
                        yellowColors[i] = UnityEngine.Color.clear;
                    }
                    if (yellowColors.Length != 0)
                    {
                        t2d[1].SetPixels((int)colpos[ncn].x, (int)(colpos[ncn].y), (int)colpos[ncn].width, (int)colpos[ncn].height, yellowColors);
                        t2d[1].Apply();
                    }
                }
            } else {
                UnityEngine.Color[] yellowColors = new UnityEngine.Texture2D((int)colpos[ncn].width, (int)colpos[ncn].height).GetPixels(0, 0, (int)(colpos[ncn].width), (int)(colpos[ncn].height));
                for (int i = 0; i < yellowColors.Length; i++) {
                    yellowColors[i] = UnityEngine.Color.clear;
                }
                if (yellowColors.Length != 0) {
                    t2d[1].SetPixels((int)colpos[ncn].x, (int)(colpos[ncn].y), (int)colpos[ncn].width, (int)colpos[ncn].height, yellowColors);
                    t2d[1].Apply();
                }
            }
        }
    }


   


    /** オーバリータイマー */
    
    private void Update() {
        // Nothing in this block runs until a setup method has switched the map on; the
        // FirstResetSwitchCount step at the end runs either way.
        if (ClicMapSwitch == true) {
            AC2++;
            if (AC2 == 4) { AC2 = 0; }
            // Every fourth frame: advance the animation, or once at 9 finish the click. After a
            // click, nine advances plus one more tick, about 40 frames, pass before the jump, so
            // the animation plays first. The map hides and the message window resumes only when a
            // label was pending.
            if (AC2 == 0) {
                if (AnimeCount != 9) { AnimeCount++; } else {
                    ClickNum = 0;
                    if (JampActiv != "") {
                        LoadScenarioScript.SenarioJump(JampActiv);
                        JampActiv = "";
                        CreateMessageWindowGUIScript.instanse.ResetStop();
                        CreateMessageWindowGUIScript.instanse.CallClick();

                        CreateMessageWindowGUIScript.instanse.show_msg_window = true;
                        ClicMapSwitch = false;
                    }
                }
            }

            // Mouse coordinates have a bottom-left origin, matching GetPixel and colpos; removing
            // the offsets gives project pixels.
            nowpos = UnityEngine.Input.mousePosition;
            nowpos.x -=winaspx;
            nowpos.y -=winaspy;


            if (typenum == 3) {
                // Clicks are ignored while the scroll view or an information dialog is open.
                // JumpMap uses ncn from the last 0.1 s sample, not the click position itself.
                if (UnityEngine.Input.GetMouseButtonDown(0) && CreateScrollViewGUIScript.show_flag==false && InformationScript.instanse.showDaialog==false) {
                               JumpMap();
                }

                // The hover region is sampled at most every 0.1 s, and the base is rebuilt only
                // when it changed.
                if (timecnt > 0) {
                    timecnt -= UnityEngine.Time.deltaTime;
                } else {
                    timecnt = 0.1f;
                   nowcolorreturn1();
                    if (ncn!=hoverold){
                       
                       // GameMapSwitch is tested first, then recall, then config; save/load and
                       // plain maps fall through to ResetTexture.
                       if (GameMapSwitch) {
                            ResetGameTexture();
                        } else if (RecallSwitch) {
                            ResetRecallTexture();
                        } else if (ConfigSwitch) {
                            ResetConfTexture();
                        } else {
                            ResetTexture();
                        }

                        hoverold=ncn;
                        UnityEngine.Debug.Log("ncn = " + ncn);

                       // Each rebuild loads another base texture, so unused assets are released
                       // after every 11 changes.
                       CountResetMemory++;
                       if (CountResetMemory > 10) {
                            CountResetMemory = 0;
                            UnityEngine.Resources.UnloadUnusedAssets();
                       }

                        
                    }
                }
            }

            // Steps 4/5 and 8/9 follow one pattern: call StartAlphaFade with false for 1.5 s, wait
            // 0.5 s or until a click or key, then call it with true for 1 s; 5 moves on to 7 and 9
            // returns to 3.
            if (typenum == 4) {
                typenum = 5;
                FadeInOutScript.StartAlphaFade(UnityEngine.Color.black, false, 1.5f, 0);
                timecnt = 0.5f;
            }
            else if (typenum == 5) {
                if (timecnt > 0) {
                    timecnt -= UnityEngine.Time.deltaTime;
                    if (UnityEngine.Input.GetMouseButtonDown(0) || UnityEngine.Input.anyKeyDown) {
                        typenum = 7;
                        FadeInOutScript.StartAlphaFade(UnityEngine.Color.black, true, 1f, 0);
                    }
                } else {
                    typenum = 7;
                    FadeInOutScript.StartAlphaFade(UnityEngine.Color.black, true, 1f, 0);
                }
            }
            else if (typenum == 6) {
                // Once acrosstimer drops below zero, the level named lebelname is loaded if one is
                // set, and the timer restarts at 1 s.
                acrosstimer -= UnityEngine.Time.deltaTime;
                if (acrosstimer < 0) {
                    if (lebelname != "") {
                        UnityEngine.Application.LoadLevel(lebelname);
                        acrosstimer = 1;
                    }
                }
            }
            else if (typenum == 8) {
                typenum = 9;
                FadeInOutScript.StartAlphaFade(UnityEngine.Color.black, false, 1.5f, 0);
                timecnt = 0.5f;
            }
            else if (typenum == 9) {
                if (timecnt > 0) {
                    timecnt -= UnityEngine.Time.deltaTime;
                    if (UnityEngine.Input.GetMouseButtonDown(0) || UnityEngine.Input.anyKeyDown) {
                        typenum = 3;
                        FadeInOutScript.StartAlphaFade(UnityEngine.Color.black, true, 1f, 0);
                    }
                } else {
                    typenum = 3;
                    FadeInOutScript.StartAlphaFade(UnityEngine.Color.black, true, 1f, 0);
                }
            }
            // Fullscreen toggles are followed only while the map is shown.
            ChackFullScreen();
        }
       

        // On the fifth Update, recall and config maps get one rebuild, so dimmed slots or setting
        // marks appear before any hover.
        if (FirstResetSwitchCount != 0) {
            FirstResetSwitchCount--;
            if (FirstResetSwitchCount < 1) {
                FirstResetSwitchCount = 0;
                if (RecallSwitch) {
                    
                    ResetRecallTexture();
                } else if (ConfigSwitch) {
                    
                    ResetConfTexture();
                }
            }
        }
    }
    /// <summary>
    /// Reacts to a fullscreen toggle after 0.8 s: a change seen at the end of one call sets
    /// feedcnt, later calls count it down, and at zero the offsets are recomputed as in Awake, or
    /// zeroed in a window. In config mode conflg[6] then follows the state, 0 for fullscreen and 1
    /// for windowed, and the marks are rebuilt.
    /// </summary>
    private void ChackFullScreen() {
        if (feedcnt != 0) {
            feedcnt = feedcnt - UnityEngine.Time.deltaTime;
            if (feedcnt < 0) {
                feedcnt = 0;
                if (UnityEngine.Screen.fullScreen) {
                    if (prj_size == 1) { //16:9
                        if (UnityEngine.Screen.currentResolution.height * 16 > UnityEngine.Screen.currentResolution.width * 9) {
                                                   float scaled = prj_sizex * UnityEngine.Screen.currentResolution.height; 
               float fullsize=    scaled/ UnityEngine.Screen.currentResolution.width;

                            winaspy = ((fullsize) - prj_sizey) / 2;

                        } else {
                                                   float scaled = prj_sizey * UnityEngine.Screen.currentResolution.width; 
                                                             float fullsize=    scaled/ UnityEngine.Screen.currentResolution.height;
                            //プロジェクトより解像度が小さい場合 - 分子をスクリーンの比率に置き換える
                            winaspx = ((fullsize) - prj_sizex) / 2;
                        }
                    } else if (prj_size == 2) {//4:3
                       
                        if (UnityEngine.Screen.currentResolution.height * 4 > UnityEngine.Screen.currentResolution.width * 3) {
                            float scaled = prj_sizex * UnityEngine.Screen.currentResolution.height;
                            float fullsize = scaled / UnityEngine.Screen.currentResolution.width;

                            winaspy = ((fullsize) - prj_sizey) / 2;

                        } else {

                            float scaled = prj_sizey * UnityEngine.Screen.currentResolution.width;
                            float fullsize = scaled / UnityEngine.Screen.currentResolution.height;

                            //プロジェクトより解像度が小さい場合 - 分子をスクリーンの比率に置き換える
                            winaspx=((fullsize) - prj_sizex)/2 ;
                            
                        }
                    }
                } else {
                    winaspx = 0;
                    winaspy = 0;

                }
                if (ConfigSwitch) {
                    if (UnityEngine.Screen.fullScreen) {
                        conflg[6] = 0;
                    } else {
                        conflg[6] = 1;
                    }
                    ResetConfTexture();
                }


            }

        }
        if (oldFscreen != UnityEngine.Screen.fullScreen) {
            oldFscreen = UnityEngine.Screen.fullScreen;
            feedcnt = 0.8f;
        }
    }

    /** 吐きなおした指定色 */
    private void nowcolorreturn1(){
        // Reads the hit image under the mouse and keeps the last matching colorval index. Off the
        // image ncn stays 0; a transparent pixel matches the trailing clear entries and ends at
        // index 99 unless the key fills colorval.
        ncn=0;


        if(t2d[2].width>nowpos.x && t2d[2].height>nowpos.y){
            nowcolor = t2d[2].GetPixel((int)nowpos.x, (int)nowpos.y);
            for(int i=0;i<colorval.Length;i++){
                if (colorval[i] == nowcolor) { ncn = i; }
            }

        }
    }
    private void nowcolorreturn2() {
        nowcolor = t2d[5].GetPixel((int)nowpos.x, (int)nowpos.y);
        for (int i = 0; i < colorval.Length; i++) {
            if (colorval[i] == nowcolor) { ncn = i; }
        }
    }



    private void GetPixelColor1(){
         if(t2d[2].width>nowpos.x && t2d[2].height>nowpos.y){

             nowcolor = t2d[2].GetPixel((int)nowpos.x, (int)nowpos.y);
             for(int i=0;i<colorval.Length;i++){
         		if (colorval[i] == nowcolor) {	


                    if (i!=0) {
                        jumpnum=i;

                        UnityEngine.Debug.Log("Getjump num="+i);

                        JumpMap();
                    }
              }
         }
     }
    }
    private void GetPixelColor2() {
        nowcolor = t2d[5].GetPixel((int)nowpos.x, (int)nowpos.y);
        for (int i = 0; i < colorval.Length; i++) {
            if (colorval[i] == nowcolor) {


                if (i != 0) {
                    jumpnum = i;

                    UnityEngine.Debug.Log("Getjump num=" + i);

                    JumpMap();
                }
            }
        }
    }

   
       
    /// <summary>
    /// Turns the clicked region into state and an action. On the game map it filters ncn through
    /// route, progress and category rules, zeroing it when refused, and a zero click skips the
    /// animation. Region 48 with an item chosen picks a scenario label, regions 51 to 55 call
    /// message-window actions, and others use MapTargets. Update performs the jump stored in
    /// JampActiv after the animation.
    /// </summary>
    private void JumpMap() {
        AnimeCount = 0;
        if (GameMapSwitch) {//ゲーム内地図の規則

        // Regions 5 and 6 choose route 1 or 2 in Selflg1 and drop any category and item.
        if (ncn == 5) {//---シーン切り替え
            Selflg1 = 1;
            Selflg2 = 0;
            Selflg3 = 0;
        } else if (ncn == 6) {//シーン切り替え
            Selflg1 = 2;
            Selflg2 = 0;
            Selflg3 = 0;
        } else if (16 <= ncn && ncn <= 18 && tamaki_count > 2 && nao_count > 2) {
            Selflg2 = ncn;
            Selflg1 = 0;
            Selflg3 = 0;
            if (ncn == 16 || ncn == 17) { 
                Selflg3= ncn;
            }
        }
        // Region 18 also needs tamakiVchack non-zero; otherwise everything is deselected and the
        // animation skipped.
        if (ncn == 18) {
            if (tamaki_count < 3 || nao_count < 3 || tamakiVchack == 0) {
                Selflg1 = 0;
                Selflg2 = 0;
                Selflg3 = 0;
                AnimeCount = 9;
            }
        }
        // Items 46 and 47 select category 18 and themselves when both counters exceed 2; with
        // tamakiVchack 0 both are cleared instead, and with lower counters the earlier selection
        // stays.
        if (ncn == 46 || ncn == 47) {
            if (tamaki_count >  2 && nao_count >  2){
                Selflg2 = 18;
                Selflg3 = ncn;
                if (tamakiVchack == 0) {
                    Selflg2 = 0;
                    Selflg3 = 0;
                }

            }
        }
        

        // Route progress locks categories: counter 0 refuses 9 to 15, 1 refuses 11 to 15, 2
        // refuses 13 to 15, 3 or more refuses none. Example: tamaki_count 1 and a click on 12 give
        // ncn 0.
        if (Selflg1 == 1) {
            if (tamaki_count == 0 && 9 <= ncn && ncn <= 15) {
                Selflg2 = 0;
                Selflg3 = 0;
                ncn = 0;
            } else if (tamaki_count == 1 && 11 <= ncn && ncn <= 15) {
                Selflg2 = 0;
                Selflg3 = 0;
                ncn = 0;
            } else if (tamaki_count == 2 && 13 <= ncn && ncn <= 15) {
                Selflg2 = 0;
                Selflg3 = 0;
                ncn = 0;

            }
        }

        if (Selflg1 == 2) {
            if (nao_count == 0 && 9 <= ncn && ncn <= 15) {
                Selflg2 = 0;
                Selflg3 = 0;
                ncn = 0;
            } else if (nao_count == 1 && 11 <= ncn && ncn <= 15) {
                Selflg2 = 0;
                Selflg3 = 0;
                ncn = 0;
            } else if (nao_count == 2 && 13 <= ncn && ncn <= 15) {
                Selflg2 = 0;
                Selflg3 = 0;
                ncn = 0;

            }
        }

        // Sub-items count only under their category from an earlier click: 24–27 under 9, 28–29
        // under 10, 30–32 under 11, 33–35 under 12, 36–37 under 13, 39–42 under 14, 46–47 under
        // 18, 43–45 under 15.
        if (Selflg2 != 9) {//たまき
            if (ncn == 24 || ncn == 25 || ncn == 26 || ncn == 27) {
                ncn = 0;
            }
        }
        if (Selflg2 != 10) {//だいす
            if (ncn == 28 || ncn == 29) {
                ncn = 0;
            }
        }
        if (Selflg2 != 11) {//こう子
            if (ncn == 30 || ncn == 31 || ncn == 32) {
                ncn = 0;
            }
        }
        if (Selflg2 != 12) {//なお
            if (ncn == 33 || ncn == 34 || ncn == 35) {
                ncn = 0;
            }
        }
        if (Selflg2 != 13) {//望
            if (ncn == 36 || ncn == 37) {
                ncn = 0;
            }
        }
        if (Selflg2 != 14) {//うた
            if (ncn == 39 || ncn == 40 || ncn == 41 || ncn == 42) {
                ncn = 0;
            }
        }
        if (Selflg2 != 18) {
            if (ncn == 46 || ncn == 47) {
                ncn = 0;
            }
        }
        if (Selflg2 != 15) {//そうり
            if (ncn == 43 || ncn == 44 || ncn == 45) {
                ncn = 0;
            }
        }



        if (ncn == 16 || ncn == 17) {
            if (nao_count < 3 || tamaki_count < 3) {
                ncn = 0;
            }
        }


        // With a route chosen, categories 7 to 15 become Selflg2 (7 and 8 are also items), shared
        // items set Selflg3 for either route, and route-specific items set it only on their own
        // route.
        if (Selflg1 != 0) {//-----それ以外
            if (7 <= ncn && ncn <= 15) {
                Selflg2 = ncn;
                Selflg3 = 0;
                if (ncn == 7 || ncn == 8) {
                    Selflg3 = ncn;
                }
            } else if (ncn == 24 || ncn == 28 || ncn == 29 || ncn == 30 || ncn == 33 || ncn == 36 || ncn == 37 || ncn == 39 || ncn == 43) {
                Selflg3 = ncn;

            } else {

                if (Selflg1 == 1) {
                    if (ncn == 25 || ncn == 26 || ncn == 31 || ncn == 34 || ncn == 40 || ncn == 41 || ncn == 44) {
                        Selflg3 = ncn;
                    } 
                }
                if (Selflg1 == 2) {
                    if (ncn == 27 || ncn == 32 || ncn == 35 || ncn == 42 || ncn == 45) {
                        Selflg3 = ncn;
                    }
                }
            }
        }
        // Items of the other route are refused after the selection step, so Selflg3 keeps its
        // earlier value for them.
        if (Selflg1 == 2) {
            if (ncn == 25 || ncn == 26 || ncn == 31 || ncn == 34 || ncn == 40 || ncn == 41 || ncn == 44) {
                ncn = 0;
            }
        } else
            if (Selflg1 == 1) {
                if (ncn == 27 || ncn == 32 || ncn == 35 || ncn == 42 || ncn == 45) {
                ncn = 0;
            }
        }

        }
        // ClickNum starts OnGUI's animation at this region; ncn 0 skips it by jumping straight to
        // frame 9.
        ClickNum = ncn;
        if (ncn == 0) { AnimeCount = 9; }
        UnityEngine.Debug.Log("ncn=" + ncn + " F1=" + Selflg1 + " F2=" + Selflg2 + " F3=" + Selflg3 + " TAMAvar=" + tamakiVchack + " TC=" + tamaki_count + " NC=" + nao_count);
        //scenario jamp

        if (GameMapSwitch && Selflg3!=0 && ncn == 48) {
            // Region 48 confirms the chosen item. Route 1 and the else branch, which also covers
            // no route, map items to labels, with counters above 3 or tamakiVchack 1 picking
            // alternatives. Example: route 1, item 24, tamaki_count 4 gives *a05; tamaki_count 3
            // gives *a04. Items 16, 17, 46 and 47 get the same label on any route. An item with no
            // label leaves JampActiv empty and Update does not jump.
            string ActiveLabel = "";

            if (Selflg1 == 1) {
                if (Selflg3 == 7) { ActiveLabel = "*tam_mimi"; }
                if(Selflg3==8){ActiveLabel="*a03";}//だいす
                if(tamaki_count>3){
                    if(Selflg3==24){ActiveLabel="*a05";}
                    if(Selflg3==25){ActiveLabel="*a07";}
                    if(Selflg3==26){ActiveLabel="*a09";}
                }else{
                    if(Selflg3==24){ActiveLabel="*a04";}
                    if(Selflg3==25){ActiveLabel="*a06";}
                    if(Selflg3==26){ActiveLabel="*a08";}
                }

                if(Selflg3==28){ActiveLabel="*a10";}
                if(Selflg3==29){ActiveLabel="*a11";}
                if(Selflg3==30){ActiveLabel="*a12";}
                if(Selflg3==31){ActiveLabel="*a13";}
                if(Selflg3==33){ActiveLabel="*a14";}
                if(Selflg3==34){ActiveLabel="*a15";}
                if(Selflg3==36){ActiveLabel="*a17";}
                if(Selflg3==37){ActiveLabel="*a16";}
                if(tamakiVchack==1){
                        if(Selflg3==39){ActiveLabel="*a19";}
                        if(Selflg3==40){ActiveLabel="*a21";}
                        if(Selflg3==41){ActiveLabel="*a23";}
                }else{
                        if(Selflg3==39){ActiveLabel="*a18";}
                        if(Selflg3==40){ActiveLabel="*a20";}
                        if(Selflg3==41){ActiveLabel="*a22";}
                }
                if(Selflg3==43){ActiveLabel="*a24";}
                if(Selflg3==44){ActiveLabel="*a25";}
            } else {

                if (Selflg3 == 7) { ActiveLabel = "*nao_mimi"; }
                if (Selflg3 == 8) { ActiveLabel = "*a02"; }//だいす

                if(nao_count>3){
                    if (Selflg3 == 24) { ActiveLabel = "*a28"; }
                    if(Selflg3==27){ActiveLabel="*a30";}
                }else{
                    if (Selflg3 == 24) { ActiveLabel = "*a27"; }
                    if(Selflg3==27){ActiveLabel="*a29";}
                }





                if(Selflg3==28){ActiveLabel="*a31";}
                if(Selflg3==29){ActiveLabel="*a32";}
                if(Selflg3==30){ActiveLabel="*a33";}
                if(Selflg3==32){ActiveLabel="*a34";}
                if(Selflg3==33){ActiveLabel="*a35";}
                if(Selflg3==35){ActiveLabel="*a36";}
                if(Selflg3==36){ActiveLabel="*a38";}
                if(Selflg3==37){ActiveLabel="*a37";}
                if(Selflg3==39){ActiveLabel="*a39";}
                if(Selflg3==42){ActiveLabel="*a40";}
                if(Selflg3==43){ActiveLabel="*a41";}
                if(Selflg3==45){ActiveLabel="*a42";}
            }
            if(Selflg3==16){ActiveLabel="*a43";}
            if(Selflg3==17){ActiveLabel="*a44";}
            if(Selflg3==46){ActiveLabel="*a45";}
            if(Selflg3==47){ActiveLabel="*a46";}


            JampActiv=ActiveLabel;

             // The sound plays on every confirm, whether or not a label was found.
             CreateSeScript.instanse.LoadSE("se020");
        } else
        if (50 < ncn) {
            // Regions 51 to 55 call CallJumpConfig, CallJumpQsave, CallJumpQload, CallJumpSave and
            // CallJumpLoad at once, without waiting for the animation.
            if (ncn == 51) {
                CreateMessageWindowGUIScript.instanse.CallJumpConfig();
            } else if (ncn == 52) {
                CreateMessageWindowGUIScript.instanse.CallJumpQsave();
            } else if (ncn == 53) {
                CreateMessageWindowGUIScript.instanse.CallJumpQload();
            } else if (ncn == 54) {
                CreateMessageWindowGUIScript.instanse.CallJumpSave();
            } else if (ncn == 55) {
                CreateMessageWindowGUIScript.instanse.CallJumpLoad();
            }
        } else if (MapTargets[ncn] != "") {//MapSet で差し込んだラベルへ
            // The jump to this target waits for the animation in Update.
            JampActiv = MapTargets[ncn];
            CreateSeScript.instanse.LoadSE("se020");
        }
       
    }

    private void ChackPixel() {
        nowcolor=t2d[2].GetPixel((int)nowpos.x, (int)nowpos.y);
        UnityEngine.Debug.Log("nowcolor= "+nowcolor);
    }
    /// <summary>
    /// Color of the save-slot texts drawn by SLTumbTextShow.
    /// </summary>
    public void SetFontColor(UnityEngine.Color ftcoler) {
        fstyle.normal.textColor = ftcoler;

    }

    private void Screenshotcap() {
        UnityEngine.Debug.Log("Screenshotcap");
        UnityEngine.Application.CaptureScreenshot(FileLoad.SavePath() + "/thumbnail99.png");

    }

    


	/// <summary>
	/// Draws t2d[3] and then t2d[1] over it, so pixels cleared in t2d[1] reveal the under-layer;
	/// both start at the letterbox offset. GUI rectangles use a top-left origin, so region
	/// positions become prj_sizey - colpos.y - height.
	/// </summary>
	private void OnGUI() {
        UnityEngine.GUI.depth = 4;
		if (ClicMapSwitch == true) {
            //透過ではない場合
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(winaspx,winaspy, t2d[3].width, t2d[3].height), t2d[3]);
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(winaspx, winaspy, t2d[1].width, t2d[1].height), t2d[1]);

            if (GameMapSwitch==false) {
                UnityEngine.GUI.Label(new UnityEngine.Rect(colpos[35].x + winaspx, prj_sizey - colpos[35].y - 50 + winaspy, 130, 50), ("" + parnum), style[1]);
            } else {
                // For each region 5 to 48, fl_zitumap marks a standing selection (route, category
                // or item) with frame 9, and sw_zitumap says whether the hovered region ncn, not
                // i, passes JumpMap's rules; 2 marks region 48 once an item is chosen.
                for (int i = 5; i < 49; i++) {
                    int fl_zitumap = 0;//実装化　非実装化
                    int sw_zitumap = 1;
                    if (i == 5 && Selflg1 == 1) {
                        fl_zitumap = 1;
                    } else if (i == 6 && Selflg1 == 2) {
                        fl_zitumap = 1;
                    } else if (7 <= i && i <= 18 && Selflg2 == i) {
                        fl_zitumap = 1;
                    }
                    if (Selflg1 == 1) {
                        if (tamaki_count == 0 && 9 <= ncn && ncn <= 15) { sw_zitumap = 0; } else if (tamaki_count == 1 && 11 <= ncn && ncn <= 15) { sw_zitumap = 0; } else if (tamaki_count == 2 && 13 <= ncn && ncn <= 15) { sw_zitumap = 0; }
                        if (ncn == 27 || ncn == 32 || ncn == 35 || ncn == 42 || ncn == 45) { sw_zitumap = 0; }
                    }
                    if (Selflg1 == 2) {
                        if (nao_count == 0 && 9 <= ncn && ncn <= 15) { sw_zitumap = 0; } else if (nao_count == 1 && 11 <= ncn && ncn <= 15) { sw_zitumap = 0; }else if (nao_count == 2 && 13 <= ncn && ncn <= 15) { sw_zitumap = 0; }
                        if (ncn == 25 || ncn == 26 || ncn == 31 || ncn == 34 || ncn == 40 || ncn == 41 || ncn == 44) { sw_zitumap = 0; }
                    }

                    if (ncn == 24 || ncn == 25 || ncn == 26 || ncn == 27) {
                        if (Selflg2 != 9) { sw_zitumap = 0; }
                    }
                    if (ncn == 28 || ncn == 29) {
                        if (Selflg2 != 10) { sw_zitumap = 0; }
                    }
                    if (ncn == 30 || ncn == 31 || ncn == 32) {
                        if (Selflg2 != 11) { sw_zitumap = 0; }
                    }
                    if (ncn == 33 || ncn == 34 || ncn == 35) {
                        if (Selflg2 != 12) { sw_zitumap = 0; }
                    }
                    if (ncn == 36 || ncn == 37) {
                        if (Selflg2 != 13) { sw_zitumap = 0; }
                    }
                    if (ncn == 39 || ncn == 40 || ncn == 41 || ncn == 42) {
                        if (Selflg2 != 14) { sw_zitumap = 0; }
                    }
                    if (ncn == 43 || ncn == 44 || ncn == 45) {
                        if (Selflg2 != 15) { sw_zitumap = 0; }
                    }

                    if (Selflg3 == i) {
                        fl_zitumap = 1;
                    }

                    if (ncn == 16 || ncn == 17) {
                        if (nao_count < 3 || tamaki_count < 3) {
                            sw_zitumap = 0;
                        }

                    } else if (ncn == 18 || ncn == 46 || ncn == 47) {
                        if (tamaki_count < 3 || nao_count < 3 || tamakiVchack == 0) {
                            sw_zitumap = 0;
                        }
                    } else if (ncn != 5 && ncn != 6) {
                        if (Selflg1 == 0) { sw_zitumap = 0; }
                    }
                    // Region 48 shows its marker only with an item chosen, and a click on it
                    // without one is dropped.
                    if (i == 48 && Selflg3 != 0) {
                        sw_zitumap = 2;
                    } else if (i == 48) {
                        sw_zitumap = 0;
                        if (ClickNum == 48 && Selflg3 == 0) { ClickNum = 0; }
                    }
                    // A category click with no route chosen is dropped, so it does not animate.
                    if (ClickNum == i && Selflg1 == 0 && 7 <= ClickNum && ClickNum <= 15) { ClickNum = 0; }
                    // Markers sit with their bottom 10 px above the region's lower edge: y =
                    // prj_sizey - colpos.y - texture height - 10, plus the offset.
                    if (ClickNum == i && (sw_zitumap == 1 || i == 48)) {
                        UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(colpos[i].x + winaspx, prj_sizey - colpos[i].y - ClicMapTex[AnimeCount].height + winaspy - 10, ClicMapTex[AnimeCount].width, ClicMapTex[AnimeCount].height), ClicMapTex[AnimeCount]);
                    } else if (fl_zitumap == 1) {
                        UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(colpos[i].x + winaspx, prj_sizey - colpos[i].y - ClicMapTex[9].height + winaspy - 10, ClicMapTex[9].width, ClicMapTex[9].height), ClicMapTex[9]);
                    }
                    // Reads as (ncn == i && sw_zitumap == 1) || sw_zitumap == 2.
                    if (ncn == i && sw_zitumap == 1 || sw_zitumap == 2) {
                        UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(colpos[i].x + winaspx, prj_sizey - colpos[i].y - ClicMapTex[10].height + winaspy - 10, ClicMapTex[10].width, ClicMapTex[10].height), ClicMapTex[10]);
                    }
                }


                // Lock overlays: ClicMapTex[11] on categories the current route's counter has not
                // unlocked, using JumpMap's thresholds, and ClicMapTex[12] on 16 and 18 while
                // their conditions fail. Example: route 2 with nao_count 1 covers 11 to 15.
                for (int i = 9; i < 19; i++) {
                    bool sca = false;
                    if (Selflg1 == 1) {
                        if (tamaki_count == 0) {
                            if (i == 9 || i == 10) { sca = true; }
                        }
                        if (tamaki_count < 2) {
                            if (i == 11 || i == 12) { sca = true; }
                        }
                        if (tamaki_count < 3) {
                            if (i == 13 || i == 14 || i == 15) { sca = true; }
                        }
                    }
                    if (Selflg1 == 2) {
                        if (nao_count == 0) {
                            if (i == 9 || i == 10) { sca = true; }
                        }
                        if (nao_count < 2) {
                            if (i == 11 || i == 12) { sca = true; }
                        }
                        if (nao_count < 3) {
                            if (i == 13 || i == 14 || i == 15) { sca = true; }
                        }
                    }
                    if (i == 16) {
                        if (nao_count <  3 || tamaki_count < 3) {
                            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(colpos[i].x + winaspx, prj_sizey - colpos[i].y - ClicMapTex[12].height + winaspy - 16, ClicMapTex[12].width, ClicMapTex[12].height), ClicMapTex[12]);
                        }
                    }
                    if (i == 18) {
                        if (tamaki_count < 3 || nao_count < 3 || tamakiVchack ==0) {
                            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(colpos[i].x + winaspx, prj_sizey - colpos[i].y - ClicMapTex[12].height + winaspy - 16, ClicMapTex[12].width, ClicMapTex[12].height), ClicMapTex[12]);
                        }
                    }

                    if (sca) {
                        UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(colpos[i].x + winaspx, prj_sizey - colpos[i].y - ClicMapTex[11].height + winaspy - 13, ClicMapTex[11].width, ClicMapTex[11].height), ClicMapTex[11]);
                    }
                }



                // Day number drawn at a fixed spot.
                UnityEngine.GUI.Label(new UnityEngine.Rect(520 + winaspx, 90 + winaspy, 300, 300), ("" + mapnum), Nstyle);
            }

            if (CGsw == true) {
                UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(winaspx, winaspy, t2d[5].width, t2d[5].height), t2d[5]);
                UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(winaspx, winaspy, t2d[6].width, t2d[6].height), t2d[6]);
                //☆ギャラリー再生
            }

            if (SaveLoadSwitch == true) {
                SLTumbTextShow();
            }
        }

        }

    /** セーブデータのサムネイルを表示すと有るは文字を */
    private void SLTumbTextShow(){
        // Four save slots at regions 15 to 18; thumbnail size and text offsets depend on prj_size,
        // 167×94 for 16:9 and 120×90 for 4:3, and any other prj_size draws nothing.
        for(int i=0;i<4;i++){//4は沼ファイルの数
            if (prj_size == 1) {
                UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(colpos[15 + i].x + 190 + winaspx, prj_sizey - colpos[15 + i].y - colpos[15 + i].height + 25 + winaspy, 167, 94), sdthum[i]);
                UnityEngine.GUI.Label(new UnityEngine.Rect(colpos[15 + i].x + 30 + winaspx, prj_sizey - colpos[15 + i].y - colpos[15 + i].height + 140 + winaspy, colpos[15 + i].width - 50, 90), savetext[i], fstyle);
            }
            if (prj_size == 2) {
                UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(colpos[15 + i].x + 100 + winaspx, prj_sizey - colpos[15 + i].y - colpos[15 + i].height + 15 + winaspy, 120, 90), sdthum[i]);
                UnityEngine.GUI.Label(new UnityEngine.Rect(colpos[15 + i].x +5 + winaspx, prj_sizey - colpos[15 + i].y - colpos[15 + i].height + 115 + winaspy, colpos[15 + i].width-10, 80), savetext[i], fstyle);
            }


        }
    }


    /** 指定色を再構築する */
    private void ResetColorval(){
        // Fallback key for pictures without a _c image; SetColorMap also reloads the position
        // rectangles.
        t2d[4]=LoadTexture2D("system","basecolor");
        SetColorMap();
    }

 
    /** ジャンプ番号を表示する */
    private void getjump() {

        int start = 0;
        string labeltxt = "";



        UnityEngine.Debug.Log("max=" + texts.Length);
        while (true) {//ラベルをチェック
            if (texts[start].Equals(labeltxt)) {
                text_num = start;
                break;
            }
            start++;
        }
        UnityEngine.Debug.Log("jump sarch end");
    }

    private void SaveSystem() {
        getjump();

        System.IO.StreamWriter sw = new System.IO.StreamWriter(FileLoad.SavePath() + "/savedata99d", false, System.Text.Encoding.UTF8);

        for (int i = 0; i < text.Length; i++) {
            if (i == 1) {
                sw.WriteLine("text_num " + text_num);
            } else if (i == 11) {
                sw.WriteLine("name empty");
            } else if (i == 12) {
                sw.WriteLine("nowtext 今日のデートは・・・。");
            } else if (i != 33) {
                sw.WriteLine(text[i]);
            }
        }

        sw.Flush();
        sw.Close();
    }


    /** 座標テキストを読み込む */
    private void ReadPosText(){
  
        // Reads region rectangles from NowPictName_m under FileName/SaveData/map beside the data
        // folder, else from the map folder under FileLoad.SavePath(). The i-th non-empty line sets
        // colpos[i] when it splits on spaces or '=' into at least four tokens, read as x, y,
        // width, height; shorter lines keep the default yet use up an index. Example: '120 340 80
        // 40' gives Rect(120, 340, 80, 40). At most 100 lines fit.
        string filename="";
        filename=UnityEngine.Application.dataPath + "/../"+FileName+"/SaveData/map/"+NowPictName+"_m";

        if( System.IO.File.Exists(filename)==false) filename=FileLoad.SavePath()+"/map/"+NowPictName+"_m";
        if (System.IO.File.Exists(filename)) {
            System.IO.FileInfo fi= new System.IO.FileInfo(filename);
            try
            {
                using (System.IO.StreamReader sr = new System.IO.StreamReader(fi.OpenRead(), System.Text.Encoding.UTF8))
                {

                    adPosText=sr.ReadToEnd().Split(new char[]{'\r','\n'}, System.StringSplitOptions.RemoveEmptyEntries);

                    string[] adPosText2;
                    for(int i=0;i<adPosText.Length;i++){
                        adPosText2=adPosText[i].Split(new char[]{' ','='}, System.StringSplitOptions.RemoveEmptyEntries);
                        if(adPosText2.Length>3){
                            colpos[i]=new UnityEngine.Rect(float.Parse(adPosText2[0]),float.Parse(adPosText2[1]),float.Parse(adPosText2[2]),float.Parse(adPosText2[3]));
                        }
                    }
                }

            }
            catch (System.IO.FileNotFoundException)
            {
                UnityEngine.Debug.Log("シナリオファイルが見つかりません。");
            }
        }

   

    }
    private void testouttext(){

                    System.IO.StreamWriter sw= new System.IO.StreamWriter(UnityEngine.Application.dataPath + "/../" + FileName + "/testout.txt", false, System.Text.Encoding.UTF8);	

                    for(int i=0;i<colpos.Length;i++){
                         sw.WriteLine(colpos[i].x+" "+colpos[i].y+" "+colpos[i].width+" "+colpos[i].height);

                    }

				    sw.Flush();
    					sw.Close();


    }


     /** シナリオデータのロード */
    private void LoadScenario(){

        string filename="";


        
        filename=UnityEngine.Application.dataPath + "/../"+FileName+"/data.txt";

        if (System.IO.File.Exists(filename)) {

            System.IO.FileInfo fi= new System.IO.FileInfo(filename);

            try
            {
                using (System.IO.StreamReader sr = new System.IO.StreamReader(fi.OpenRead(), System.Text.Encoding.UTF8))
                {
                    texts=sr.ReadToEnd().Split(new char[]{'\r','\n'}, System.StringSplitOptions.RemoveEmptyEntries);
                    UnityEngine.Debug.Log("texts = " + texts.Length);
                }
            }
            catch (System.IO.FileNotFoundException)
            {
                UnityEngine.Debug.Log("シナリオファイルが見つかりません。");
            }


        } else {//dataデス
            filename = UnityEngine.Application.dataPath + "/../" + FileName + "/data.dsm";
            System.IO.StreamReader sr = new System.IO.StreamReader(filename);
            string res = sr.ReadToEnd();
            sr.Close();
            string str = DecryptString(res, "pass");
            texts = str.Split(new char[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);

        }





    }

    /// <summary>
    /// Reverses Base64-encoded Rijndael encryption: key and IV come from GenerateKeyFromPassword,
    /// sized by the RijndaelManaged defaults (256-bit key, 128-bit block, CBC with PKCS7 padding),
    /// and the plaintext is read as UTF-8. Malformed Base64 throws FormatException; a wrong key or
    /// damaged data typically throws CryptographicException from the padding check.
    /// </summary>
    public static string DecryptString(string sourceString, string password) {

        System.Security.Cryptography.RijndaelManaged rijndael = new System.Security.Cryptography.RijndaelManaged();


        byte[] key, iv;
        GenerateKeyFromPassword(password, rijndael.KeySize, out key, rijndael.BlockSize, out iv);


        rijndael.Key = key;
        rijndael.IV = iv;

        byte[] src = System.Convert.FromBase64String(sourceString);

        using (System.Security.Cryptography.ICryptoTransform decryptor = rijndael.CreateDecryptor()) {
            byte[] decrypted = decryptor.TransformFinalBlock(src, 0, src.Length);
            return System.Text.Encoding.UTF8.GetString(decrypted);
        }
    }

    /// <summary>
    /// Derives key and IV from one PBKDF2 stream (Rfc2898DeriveBytes, 1000 iterations, fixed salt):
    /// the key takes the first keySize/8 bytes and the IV the next blockSize/8, so swapping the two
    /// calls changes both. Equal inputs give equal bytes, which DecryptString relies on.
    /// </summary>
    private static void GenerateKeyFromPassword(string password, int keySize, out byte[] key, int blockSize, out byte[] iv) {
        byte[] salt = System.Text.Encoding.UTF8.GetBytes("saltは必ず8バイト以上");

        System.Security.Cryptography.Rfc2898DeriveBytes deriveBytes = new System.Security.Cryptography.Rfc2898DeriveBytes(password, salt);
        deriveBytes.IterationCount = 1000;


        key = deriveBytes.GetBytes(keySize / 8);
        iv = deriveBytes.GetBytes(blockSize / 8);
    }
    
    /** 画像読み込み */
    public UnityEngine.Texture2D LoadTexture2D(string folder_name,string file_name){
        // Every texture in this class is loaded through here into FileLoad; it is public so other
        // scripts can use the same path.
        return FileLoad.LoadTexture2D(folder_name, file_name);
    }

    /// <summary>
    /// Set in Awake; with several instances, the last one awakened is kept.
    /// </summary>
    public static ClickableMapScript instanse = null;
}
