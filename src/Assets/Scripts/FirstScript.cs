/*
 * Runs once at startup as a state machine in Update, keyed by cfwcnt. It prepares the save-folder
 * files and colour-region map files, then either jumps to GameMain when the edit flag is set or
 * sets the screen resolution and loads GameTitle. Start reads the project size before storing
 * prj_sizex, prj_sizey and prj_size in PlayerPrefs, where TexFadeScript reads them.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text;

public class FirstScript : MonoBehaviour {
	string url=String.Empty;
	String[] texts;
	/// <summary>
	/// Update states: 12 waits 0.1 s, 11 runs the file checks, -1 then -2 lead to GameMain, 100
	/// sets the resolution, and 0 loads GameTitle.
	/// </summary>
	int cfwcnt=12;
	static Texture2D bgblack;
	Texture2D t2d;
	float timer=0.0f;
	bool ChackEditStart;
	
	int prj_sizex=1280;
	int prj_sizey=720;
	int prj_size=1;
	
	GUIStyle style = new GUIStyle();  // GUIStyle
	
	void Start () {
		FileLoad.ResetFileLoad();
		style = new GUIStyle();
		style.fontSize = 22;
		style.normal.textColor = Color.white;
		
        bgblack = new Texture2D(1, 1);
		bgblack.SetPixel (0, 0, new Color (0f, 0f, 0f, 1f));	
		bgblack.Apply();
		// Size 1 is stored first; ChackProjectSize overwrites it only for an 800x600 project.
		PlayerPrefs.SetInt("prj_size",1);
		FileName=FileLoad.MaterialName;
		ChackProjectSize();
		// The previous scene's "from" value is captured before it is overwritten with "First"
		// below.
		if(PlayerPrefs.HasKey("from")){
			GameFrom=PlayerPrefs.GetString("from");
		}
		ChackEditStart=false;
		PlayerPrefs.SetString("from","First");
		PlayerPrefs.SetString("base","First");
		PlayerPrefs.SetInt("SLPageN",1);
		// These must follow ChackProjectSize so the stored size matches the project's system file.
		PlayerPrefs.SetInt("prj_sizex",prj_sizex);
		PlayerPrefs.SetInt("prj_sizey",prj_sizey);
	}
	void Update () {
		if(cfwcnt==-2){
			Application.LoadLevel("GameMain");
		}else if(cfwcnt==-1){
			// State -1 lasts one frame: it writes the prefs for the game scene, and GameMain loads
			// on the next Update.
			cfwcnt=-2;
			PlayerPrefs.SetString("from","GameTitle");
			PlayerPrefs.SetString("base","GameTitle");
			PlayerPrefs.SetString("jumptarget",String.Empty);
		}else if(cfwcnt==11){

			// SarchMaps, called inside ChackSaveData, needs the map folder that ChackSaveData
			// creates; ChackEdit runs last because its flag picks the next state.
			ChackSaveData();
			ChackSystemDatas();
			ChackCg();
			ChackScene();
			CreateBackLog();
			ChackEdit();
			if(ChackEditStart){
				cfwcnt=-1;
			}else{
				cfwcnt=100;
			}
		}else if(cfwcnt==12){
			timer+=Time.deltaTime;
			if(timer>0.1f){
				cfwcnt=11;
			}


		}else if(cfwcnt==100){
			if(Screen.fullScreen){
				if(prj_size==1){
					// Compares aspect ratios without division: height*16 > width*9 means taller
					// than 16:9, so the width is fixed and the height is scaled. Example:
					// 1920x1200 gives 1280*1200/1920 = 800, so 1280x800; 2560x1080 takes the else
					// branch, 720*2560/1080 = 1706.
					if((Screen.currentResolution.height*16)>(Screen.currentResolution.width*9)){
						float i=(prj_sizex)*Screen.currentResolution.height;
						float j=i/Screen.currentResolution.width;
						Screen.SetResolution (prj_sizex, (int)j, true);
					}else{
						float i=(prj_sizey)*Screen.currentResolution.width;
						float j=i/Screen.currentResolution.height;
						Screen.SetResolution ((int)j, prj_sizey, true);
					}
					

				}else if(prj_size==2){
					// Same fit for the 800x600 project against 4:3.
					if((Screen.currentResolution.height*4)>(Screen.currentResolution.width*3)){
						float i=(prj_sizex)*Screen.currentResolution.height;
						float j=i/Screen.currentResolution.width;
						Screen.SetResolution (prj_sizex, (int)j, true);
					}else{
						float i=(prj_sizey)*Screen.currentResolution.width;
						float j=i/Screen.currentResolution.height;
						Screen.SetResolution ((int)j, prj_sizey, true);
					}
					
				}
			}else{
				Screen.SetResolution (prj_sizex,prj_sizey,false);
			}
			cfwcnt=0;
		}else if(cfwcnt==0){
			Application.LoadLevel("GameTitle");
		}else if(cfwcnt==1){
			cfwcnt=2;

		}else if(cfwcnt==2){
			cfwcnt=0;
		}
	}
	
	void OnGUI () {

		// Drawn on every GUI pass, so the screen stays black while this scene runs.
		GUI.DrawTexture (new Rect(0,0,Screen.width,Screen.height),bgblack);

		if(GameFrom==String.Empty){
		}
	}
	private string FileName="GameMaterial";
	Color[] colorval=new Color[100];

	string GameFrom=String.Empty;
	/// <summary>
	/// If the first line of system/ed is True or true, sets ChackEditStart and rewrites the file to
	/// false, so each set flag causes one edit start.
	/// </summary>
	void ChackEdit(){
		
		FileInfo fi;
		fi=FileLoad.Filepathinfo("system","ed");
		try{
			using(StreamReader sr = new StreamReader(fi.OpenRead(), Encoding.UTF8)){
				char[] separetor={'\r','\n'};
				texts=sr.ReadToEnd().Split(separetor,StringSplitOptions.RemoveEmptyEntries);
			}
			if(texts!=null){
				if(texts[0]=="True"||texts[0]=="true"){
					ChackEditStart=true;
					StreamWriter sw = new StreamWriter(fi.FullName, false, Encoding.UTF8);
					sw.WriteLine("false");
					sw.Flush();
					sw.Close();
				}
			}
		}catch(FileNotFoundException){
			Debug.Log ("ファイルが見つかりません。");
		}
	}
	void ChackSaveData(){
		url=FileLoad.SavePath();
		if(!Directory.Exists(url)){
			DirectoryInfo di = new DirectoryInfo(url);
			di.Create ();
		}

		url=FileLoad.SavePath()+"/map";
		if(!File.Exists(url)){
			DirectoryInfo di = new DirectoryInfo(url);
			di.Create ();
		}
		SarchMaps();
	}
	
	/// <summary>
	/// Builds a palette in colorval from system/basecolor in scan order. A pixel is added only when
	/// it differs from every stored colour and from the next empty slot, which holds Color.clear,
	/// so each distinct colour takes one slot and clear pixels are never stored.
	/// </summary>
	void ResetColor(){
		t2d=FileLoad.LoadTexture2D("system","basecolor");
		int cnt=0;
		int colornum=1;
		Color col;
		for(int l=0;l<colorval.Length;l++){
			colorval[l]=Color.clear;
		}
		
		for(int y=0; y<t2d.height; y++){
			for(int x=0; x<t2d.width; x++) {
				col=t2d.GetPixel(x, y);
				for(int j=0;j<colornum;j++){						
					if(col!=colorval[j]){
						cnt++;
					}					
				}	
				// cnt equals colornum only when no compared slot matched. Example: with red
				// stored, colornum is 2; a blue pixel differs from red and clear, so cnt reaches 2
				// and blue goes into slot 1.
				if(colornum==cnt){
					colorval[colornum-1]=col;
					colornum++;
				}
				cnt=0;
			}
		}				
	}
	
	
	/// <summary>
	/// For each game-folder file with _p.png or _p.psm, finds the bounding box of every palette
	/// colour and writes them to &lt;name&gt;_m in the save map folder. This is skipped when a file
	/// containing &lt;name&gt;_m exists in either folder.
	/// </summary>
	void SarchMaps(){
		ResetColor();
		Rect[] rtx=new Rect[100];
		for(int j=0;j<rtx.Length;j++){
			rtx[j]=new Rect(0,0,0,0);
		}
		
		
		string url=FileLoad.SavePath()+"/map";
		string[] lstFiles1 = Directory.GetFiles(url, "*", SearchOption.TopDirectoryOnly);
		
		url=FileLoad.GamePath();
		string[] lstFiles = Directory.GetFiles(url, "*",SearchOption.TopDirectoryOnly);
		if(lstFiles!=null){
			for(int l=0;l<lstFiles.Length;l++){
				if(lstFiles[l].IndexOf("_p")!=-1){
					Texture2D t2d=new Texture2D(0,0);
					
					bool ck=false;
					if(lstFiles[l].IndexOf("_p.png")!=-1){
						t2d.LoadImage(LoadBytes(lstFiles[l]));
						ck=true;
					}else if(lstFiles[l].IndexOf("_p.psm")!=-1){
						t2d.LoadImage(LoadBytesDec(lstFiles[l]));
						ck=true;
					}
					string tmpstr=String.Empty;
					if(ck){
						tmpstr=lstFiles[l].Replace("_p.png",String.Empty);
						tmpstr=tmpstr.Replace("_p.psm",String.Empty);
						tmpstr=Path.GetFileNameWithoutExtension(tmpstr);
						ck=false;
						for(int i=0;i<lstFiles.Length;i++){
							if(lstFiles[i].IndexOf(tmpstr+"_m")!=-1){
								ck=true;
								i=lstFiles.Length;
							}	
						}
						for(int i=0;i<lstFiles1.Length;i++){
							if(lstFiles1[i].IndexOf(tmpstr+"_m")!=-1){
								ck=true;
								i=lstFiles1.Length;
							}	
						}
						if(!ck){
							t2d.wrapMode=TextureWrapMode.Clamp;
							t2d.filterMode=FilterMode.Point;	
							// Each box starts at (texture width, texture height, 0, 0), so the
							// first match pulls x and y down; colours that are absent keep this
							// value.
							for(int j=0;j<rtx.Length;j++){
								rtx[j]=new Rect(t2d.width,t2d.height,0,0);
							}
							
							// y runs over columns and x over rows: GetPixel(y,x) reads column y,
							// row x, and the rect's x and width track columns.
							for(int y=0; y<t2d.width; y++){
								for(int x=0; x<t2d.height; x++) {
									for(int j=0;j<colorval.Length;j++){						
										if(colorval[j]==t2d.GetPixel(y,x)){											
											
											if(rtx[j].x>y){
												rtx[j].x=y;
											}
											// Width becomes max minus min. Example: a colour at
											// columns 3 and 7 gives x=3 and width=4. Unused slots
											// hold Color.clear, so their boxes cover transparent
											// black pixels.
											if((rtx[j].width+rtx[j].x)<y){
												rtx[j].width=(y-rtx[j].x);
											}
											if(rtx[j].y>x){
												rtx[j].y=x;
											}
											if((rtx[j].height+rtx[j].y)<x){
												rtx[j].height=(x-rtx[j].y);
											}								
										}	
									}
									
								}
							}				
							TextOutColor(rtx,tmpstr+"_m");
							
							
							
						}
					
					}
				}
			}
		}
	}
	/// <summary>
	/// Overwrites the file with one "x y width height" line per palette slot, 100 lines.
	/// </summary>
	void TextOutColor(Rect[] acr,string filename){
		string url=String.Empty;		
		url=FileLoad.SavePath()+"/map/"+filename;
		StreamWriter sw = new StreamWriter(url, false, Encoding.UTF8);
		for(int j=0;j<acr.Length;j++){	
			sw.WriteLine(""+acr[j].x+" "+acr[j].y+" "+acr[j].width+" "+acr[j].height);
		}
		sw.Flush();
		sw.Close();
	}
	
	
	private static byte[] LoadBytes(string path)
	{
		FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);
		BinaryReader bin = new BinaryReader(fs);
		byte[] result = bin.ReadBytes((int)bin.BaseStream.Length);
		bin.Close();
		
		return (result);
	}
	/// <summary>
	/// Same as LoadBytes, but subtracts 100 from the first byte (wrapping within the byte range)
	/// before the bytes reach LoadImage.
	/// </summary>
	private static byte[] LoadBytesDec(string path)
	{
		FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);
		BinaryReader bin = new BinaryReader(fs);
		byte[] result = bin.ReadBytes((int)bin.BaseStream.Length);
		bin.Close();
		result[0]-=100;
		return (result);
	}
	
	/// <summary>
	/// Only checks that SystemData opens; if it is missing, writes a 13-line default file.
	/// </summary>
	void ChackSystemDatas(){
		FileInfo fi=new FileInfo(FileLoad.SavePath()+"/SystemData");
		
		try{
			using(StreamReader sr = new StreamReader(fi.OpenRead(), Encoding.UTF8)){
				char[] separetor={'\r','\n'};
				texts=sr.ReadToEnd().Split(separetor,StringSplitOptions.RemoveEmptyEntries);
			}
			
		}catch(FileNotFoundException){
			Debug.Log ("シナリオファイルが見つかりません。");
			StreamWriter sw = new StreamWriter(FileLoad.SavePath()+"/SystemData", false, Encoding.UTF8);
			sw.WriteLine("True");
			sw.WriteLine("True");
			sw.WriteLine("2");
			sw.WriteLine("2");
			sw.WriteLine("True");
			sw.WriteLine("False");
			sw.WriteLine("True");
			sw.WriteLine("0.7");
			sw.WriteLine("1");
			sw.WriteLine("1");
			sw.WriteLine("False");
			sw.WriteLine("False");
			sw.WriteLine("False");
			sw.Flush();
			sw.Close();
		}
	}
	/// <summary>
	/// Creates DidCG with one empty line, and DidScene below with 20 lines of 0, only when they are
	/// missing.
	/// </summary>
	void ChackCg(){
	url=FileLoad.SavePath()+"/DidCG";
		if(!File.Exists(url)){
			StreamWriter sw;
			sw = new StreamWriter(FileLoad.SavePath()+"/DidCG", false, Encoding.UTF8);
			sw.WriteLine(String.Empty);
			sw.Flush();
			sw.Close();
		}
	}
	void ChackScene(){
		url=FileLoad.SavePath()+"/DidScene";
		if(!File.Exists(url)){
			StreamWriter sw;
			sw = new StreamWriter(FileLoad.SavePath()+"/DidScene", false, Encoding.UTF8);
			for(int i=0;i<20;i++){
				sw.WriteLine("0");
			}
			sw.Flush();
			sw.Close();
		}
	}
	/// <summary>
	/// Unlike the other checks, this rewrites BackLog on every start: 100 entries of "0 empty
	/// empty", then a line with 1.
	/// </summary>
	void CreateBackLog(){
		StreamWriter sw;
		sw = new StreamWriter(FileLoad.SavePath()+"/BackLog", false, Encoding.UTF8);
		for(int i=0;i<100;i++){
			sw.WriteLine("0 empty empty");
		}
		sw.WriteLine("1");
		sw.Flush();
		sw.Close();
	}
	/// <summary>
	/// A first line of 1 keeps 1280x720, and 2 selects 800x600 with size 2. Any other value, or a
	/// missing file, keeps the defaults.
	/// </summary>
	void ChackProjectSize(){
		FileInfo fi=FileLoad.Filepathinfo("system","system");
		
		try{
			using(StreamReader sr = new StreamReader(fi.OpenRead(), Encoding.UTF8)){
				char[] separetor={'\r','\n'};
				texts=sr.ReadToEnd().Split(separetor,StringSplitOptions.RemoveEmptyEntries);
			}
			if(texts[0]=="1"){
				prj_sizex=1280;
				prj_sizey=720;
			}else if(texts[0]=="2"){
				prj_sizex=800;
				prj_sizey=600;
				prj_size=2;
				PlayerPrefs.SetInt("prj_size",2);
			}
		}catch(FileNotFoundException){
		}
	}

}
