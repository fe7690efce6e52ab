/*
 * Keeps a running record of the scene while a scenario plays, and reads and writes that record as
 * numbered save files under FileLoad.SavePath(). AutoSave updates the state from each parsed
 * script command: background, cut-in, five standing-figure slots with faces, BGM, SE, voice,
 * speaker name and current text. SaveGameData normalises that state and writes one line per item,
 * and loaddata reads those lines back by their fixed positions, so the write order and the read
 * indexes must stay in step. Nearly all of this state is held in static fields shared by every
 * caller. The same file also keeps separate lists on disk: seen CGs, seen scenes, reached endings,
 * read history, the backlog and system settings.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using System.IO;

/// <summary>
/// Other scripts reach this class through instanse, which Start sets, so it is null until this
/// component's Start has run.
/// </summary>
public class QSaveQLoadScript : MonoBehaviour
{
	public static QSaveQLoadScript instanse;
	public string SecnarioTextName = "First";
	public bool MessegeColor = true;//true=white false=grey
	public int WordSpeed = 2;//1..3
	public int AutoSpeed = 2;//1..2..3
	public bool VoiceBGMDown = true;//true=on false=off
	public bool VoiceOffChangePage = true;//true=on false=off
	public bool ScreenWindow = true;//true=on false=off
	/// <summary>
	/// LoadSystem overwrites these three volumes from SystemData and sets a volume to 0 when its
	/// mute line is "True"; InitSoundSet then applies them.
	/// </summary>
	public float BGMvol = 0.8f;
	public float SEvol = 1.0f;
	public float CVMvol = 1.0f;
	private string FileName = "GameMaterial";
	/// <summary>
	/// Set by BG/Event and cleared by the first cpg or cpg1 after it.
	/// </summary>
	private static bool ChangeBgFlag = true;
	/// <summary>
	/// loaddata sets this back to false before it restores the background.
	/// </summary>
	public bool didbgano = false;
	/// <summary>
	/// Scene state written by SaveGameData. While playing, an empty string means nothing is shown;
	/// ChackSaveInit turns blanks into "black" or "empty" before a save.
	/// </summary>
	private static string bgpastname = "";
	private static string backgroundname = "";
	private static string cutinname = "";
	private static string standCname = "";
	private static string standCface = "";
	private static string standLLname = "";
	private static string standLLface = "";
	private static string standRRname = "";
	private static string standRRface = "";
	private static string standLname = "";
	private static string standLface = "";
	private static string standRname = "";
	private static string standRface = "";
	private static string charaname = "";
	private static string bgmname = "";
	private static string sename = "";
	private static string voicename = "";
	private static string nowtext = "";
	/// <summary>
	/// Game variables by index 0..199, so a save line "flag007 name 3" belongs to index 7. Start
	/// fills the arrays with 0 and "empty", and ChackGameFlg and loaddata replace or refill them.
	/// </summary>
	private static int[] VariableNum = new int[200];
	private static string[] VariableName = new string[200];
	private static string[] WinName;
	private static string[] did_read;
	private static string[] clflgname;
	private static string[] readed;
	private static string[] backlogtext;
	private static int text_num;
	/// <summary>
	/// Shared line buffer used by ReadloadFile, loaddata, SavePageSave, LoadPageLoad and
	/// LoadSystem; any of these that runs between ReadloadFile and loaddata replaces the lines
	/// loaddata will parse.
	/// </summary>
	private static string[] texts;
	private static string[] cgtext;
	private static string[] scenetext;
	private static int[] scenenum;
	private static int backlog_num;
	/// <summary>
	/// Backlog of 100 entries: a voice marker, the text and the voice name, kept in parallel by
	/// index.
	/// </summary>
	private static int[] backlog_vs = new int[100];
	private static string[] backlog_logs = new string[100];
	private static string[] backlog_voice = new string[100];
	public bool NonReadSkip = false;
	
	void Awake()
	{        
	}

	void Start()
	{
		// instanse must be set before LoadSystem, and FileName is taken from FileLoad before
		// anything else runs.
		instanse = this;
		FileName = FileLoad.MaterialName;
		LoadSystem();

		for( int i=0; i<200; i++ ){
			VariableNum [i]=0;
			VariableName[i]="empty";
		}
	}

	/// <summary>
	/// Line breaks become "[r]" so the text fits on one save-file line; save files are split on
	/// '\n' and '\r', so a raw newline would move every later line index in loaddata.
	/// </summary>
	public void SendLastText ( string now ){
		nowtext = now;
		nowtext = nowtext.Replace("\n", "[r]");
	}
	public string ReturnVoicename(){
		return voicename;	
	}
	/// <summary>
	/// Removes the "[r]" markers instead of turning them back into newlines, and stores the result,
	/// so a later save writes the text without markers.
	/// </summary>
	public string ReturnText(){
		nowtext = nowtext.Replace("[r]", string.Empty);
		return nowtext;
	}
	public string ReturnName(){
		return charaname;	
	}
	/// <summary>
	/// macro_arrey[0] is the command name, and its arguments are read from indexes 2, 4 and 6. Only
	/// the commands listed here change state; any other command is ignored.
	/// </summary>
	public void AutoSave( string[] macro_arrey )
	{
		if( macro_arrey[ 0 ].Equals( "BG") || macro_arrey[ 0 ].Equals( "Event") ){

			// The outgoing background moves to bgpastname. A new background also clears the cut-in
			// and all five figure slots.
			bgpastname = backgroundname;
			backgroundname = macro_arrey[ 2 ];

			cutinname = string.Empty;
			standCname = string.Empty;
			standCface = string.Empty;
			standLLname = string.Empty;
			standLLface = string.Empty;
			standRRname = string.Empty;
			standRRface = string.Empty;
			standLname = string.Empty;
			standLface = string.Empty;
			standRname = string.Empty;
			standRface = string.Empty;
			ChangeBgFlag = true;
		}

		else if( macro_arrey[ 0 ].Equals( "CutBG") ){
			cutinname = macro_arrey[ 2 ];
		}
		else if( macro_arrey[ 0 ].Equals( "CutOff") ){
			cutinname = string.Empty;
		}
		else if( macro_arrey[ 0 ].Equals( "FG") ){

			// Each slot is matched by string.Compare with ignoreCase true, so a position of "ll"
			// fills the LL slot. Index 2 gives the figure name and index 4 the face.
			if( string.Compare( "C" , macro_arrey[ 6 ], true ) == 0 ){
				standCname = macro_arrey[ 2 ];
				standCface = macro_arrey[ 4 ];
			}
			if( string.Compare( "LL", macro_arrey[ 6 ], true ) == 0){
				standLLname = macro_arrey[ 2 ];
				standLLface = macro_arrey[ 4 ];
			}
			if( string.Compare( "RR" , macro_arrey[ 6 ], true ) == 0){
				standRRname = macro_arrey[ 2 ];
				standRRface = macro_arrey[ 4 ];
			}
			if( string.Compare("L", macro_arrey[ 6 ], true ) == 0){
				standLname = macro_arrey[ 2 ];
				standLface = macro_arrey[ 4 ];
			}
			if( string.Compare("R", macro_arrey[ 6 ], true ) == 0){
				standRname = macro_arrey[ 2 ];
				standRface = macro_arrey[ 4 ];
			}
		}
		else if( macro_arrey[ 0 ].Equals( "FO") ){

			if( string.Compare("C", macro_arrey[ 2 ], true) == 0 ){
				standCname = string.Empty;
				standCface = string.Empty;
			}
			if( string.Compare("LL", macro_arrey[ 2 ], true) == 0 ){
				standLLname = string.Empty;
				standLLface = string.Empty;
			}
			if( string.Compare("RR", macro_arrey[ 2 ], true) == 0 ){
				standRRname = string.Empty;
				standRRface = string.Empty;
			}
			if( string.Compare("L", macro_arrey[ 2 ], true) == 0 ){
				standLname = string.Empty;
				standLface = string.Empty;
			}
			if( string.Compare("R", macro_arrey[ 2 ], true) == 0 ){
				standRname = string.Empty;
				standRface = string.Empty;
			}
			// "A" or "ALL", in any case, clears every slot at once.
			if( string.Compare("A", macro_arrey[ 2 ], true) == 0 || string.Compare("ALL", macro_arrey[ 2 ], true) == 0 ){
				standCname = string.Empty;
				standCface = string.Empty;
				standLLname = string.Empty;
				standLLface = string.Empty;
				standRRname = string.Empty;
				standRRface = string.Empty;
				standLname = string.Empty;
				standLface = string.Empty;
				standRname = string.Empty;
				standRface = string.Empty;
			}
		}
		else if( macro_arrey[ 0 ].Equals( "plbgm") ){
			bgmname = macro_arrey[ 2 ];
		}
		else if( macro_arrey[ 0 ].Equals( "stbgm") ){
			bgmname = string.Empty;
		}
		else if( macro_arrey[ 0 ].Equals( "ps") ){
			sename = macro_arrey[ 2 ];
		}
		else if( macro_arrey[ 0 ].Equals( "stse") ){
			sename = string.Empty;
		}
		else if( macro_arrey[ 0 ].Equals( "pv") ){
			voicename = macro_arrey[ 2 ];
		}
		else if( macro_arrey[ 0 ].Equals( "cpg") ){

			//CGロードを跨いだか
			voicename = string.Empty;
            charaname = string.Empty;
			// After a page break bgpastname always equals backgroundname, with or without the
			// branch below. ChangeBgFlag only decides whether this is the first page break since
			// the last BG/Event.
			bgpastname = backgroundname;

			if( ChangeBgFlag ){
				//CGロードが連続なら入らない
				ChangeBgFlag = false;
                bgpastname = backgroundname;
			}
		}
		else if( macro_arrey[ 0 ].Equals( "cpg1") ){
			voicename = string.Empty;
			charaname = string.Empty;
			bgpastname = backgroundname;
			
			if( ChangeBgFlag ){
				ChangeBgFlag = false;
				bgpastname = backgroundname;
			}
		}
		else if( macro_arrey[ 0 ].Equals( "OnName") ){
			
			charaname = macro_arrey[ 2 ];
		}
	}

	/// <summary>
	/// Replaces every blank state string with a marker so that each saved line splits into a fixed
	/// number of tokens. For example, a blank standCname and standCface would write "FGC  ", which
	/// splits into one token, and loaddata's splittext[1] would fail; with the markers the line is
	/// "FGC empty empty", which also matches loaddata's hide check. The markers stay in the static
	/// fields after the save.
	/// </summary>
	void ChackSaveInit(){

		if( bgpastname == null || bgpastname == string.Empty )
			bgpastname = "black";
		if( backgroundname == null || backgroundname == string.Empty ){
			backgroundname = "black";
		}
		
		if( standCname == null || standCname == string.Empty ){
			standCname = "empty";
		}
		if( standCface == null || standCface == string.Empty ){
			standCface = "empty";
		}
		
		if( standLLname == null || standLLname == string.Empty ){
			standLLname = "empty";
		}
		if( standLLface == null || standLLface == string.Empty ){
			standLLface = "empty";
		}
		
		if( standRRname == null || standRRname == string.Empty ){
			standRRname = "empty";
		}
		if( standRRface == null || standRRface == string.Empty ){
			standRRface = "empty";
		}
		
		if( standLname == null || standLname == string.Empty ){
			standLname = "empty";
		}
		if( standLface == null || standLface == string.Empty ){
			standLface = "empty";
		}
		
		if( standRname == null || standRname == string.Empty ){
			standRname = "empty";
		}
		if( standRface == null || standRface == string.Empty ){
			standRface = "empty";
		}
		
		if( charaname == null || charaname == string.Empty ){
			charaname = "empty";
		}
		if( bgmname == null || bgmname == string.Empty ){
			bgmname = "empty";
		}
		if( sename == null || sename == string.Empty ){
			sename = "empty";
		}
		if( voicename == null || voicename == string.Empty ){
			voicename = "empty";
		}
		if( nowtext == null || nowtext == string.Empty ){
			nowtext = "empty";
		}
		if( cutinname == null || cutinname == string.Empty ){
			cutinname = "empty";
		}

		//flag001etc
		for( int i=0; i<100; i++ ){
			if( VariableName[i] == null || VariableName[i] == string.Empty ){
				VariableName[i]="empty";
			}
		}
	} 

	void ChackGameFlg(){
		// Replaces the static array references with the arrays LoadScenarioScript returns, so a
		// save writes its current variables.
		VariableNum = LoadScenarioScript.SendVNum();
		VariableName = LoadScenarioScript.SendVName();
	} 
	
	public void QloadData()
	{
		// Slot 0 with loaddata(0) restores both the background/cut-in/BGM block and the
		// figures/voice/name/text block.
		ReadloadFile( 0 );
		loaddata(0);
	}

	public void SaveGameData(int num)
	{
		string str = string.Empty;
		// Slot numbers under 10 are padded to two digits: 5 gives "savedata05d" and 12 gives
		// "savedata12d". ReadloadFile, SavePageSave and LoadPageLoad use the same rule.
		if( num < 10 ) 
			str = "/savedata0"+num+"d";
		else 
			str = "/savedata"+num+"d";
		
		ChackSaveInit();
		// ChackGameFlg runs after ChackSaveInit, so the variable names written are those
		// LoadScenarioScript supplies.
		ChackGameFlg();
		StreamWriter streamWriter = new StreamWriter(FileLoad.SavePath()+"/"+str, false, System.Text.Encoding.UTF8);

		
		text_num = LoadScenarioScript.ReturnTextNum();
		// Line layout that loaddata relies on: 0 slot, 1 type, scenario and position, 2 BG, 3 to 7
		// the C, LL, RR, L and R figures, 8 bgm, 9 se, 10 voice, 11 name, 12 nowtext, 13
		// cutinname, then the flag lines.
		streamWriter.WriteLine("savedata "+num);
		string typestr = PlayerPrefs.GetString("ScenarioTypeName");
		// An empty type name gives " First 42", which splits into two tokens; loaddata treats two
		// tokens as "no type" and three as type, scenario and position.
		streamWriter.WriteLine(typestr+" "+SecnarioTextName+" "+text_num);
		streamWriter.WriteLine("BG " + backgroundname + " " + bgpastname);
		streamWriter.WriteLine("FGC " + standCname + " " + standCface );
		streamWriter.WriteLine("FGLL " + standLLname + " " + standLLface );
		streamWriter.WriteLine("FGRR " + standRRname + " " + standRRface );
		streamWriter.WriteLine("FGL " + standLname + " " + standLface );
		streamWriter.WriteLine("FGR " + standRname + " " + standRface );
		streamWriter.WriteLine("bgm "+bgmname);
		streamWriter.WriteLine("se "+sename);
		streamWriter.WriteLine("voice "+voicename);
		streamWriter.WriteLine("name "+charaname);
		streamWriter.WriteLine("nowtext "+nowtext);
		streamWriter.WriteLine("cutinname "+cutinname);
		for( int i=0; i<200; i++ ){
			// Only named variables are written, as "flag" plus a three-digit index, the name and
			// the value, for example "flag012 door 1".
			if( VariableName[i] != "empty" )
				streamWriter.WriteLine("flag" + i.ToString("D3") + " "+VariableName[i]+" "+VariableNum[i]);
		}
		streamWriter.Flush();
		streamWriter.Close(); 
	}

	public void LoadGameData(int num)
	{
		// Restores both blocks from the chosen slot.
		ReadloadFile( num );
		loaddata(0);
	}
	
	public void AgainGameData1()
	{
		// Mode 1 reads slot 99 and restores only background, cut-in and BGM, plus variables. It
		// then calls LoadSE("se000"), stops the voice and stops the scenario in the message
		// window.
		ReadloadFile( 99 );
		loaddata(1);

		CreateSeScript.instanse.LoadSE("se000");
		CreateVoiceScript.instanse.StopVoice();
		CreateMessageWindowGUIScript.instanse.stopscenario();
	}
	
	public void AgainGameData2()
	{
		// Mode 2 stops SE first and then restores only the figures, voice, name and text from slot
		// 99, plus variables.
		CreateSeScript.instanse.StopSE();
		ReadloadFile( 99 );
		loaddata(2);
	}
	
	private void ReadloadFile(int data){
		string str = string.Empty;
		if( data < 10 ) 
			str = "/savedata0"+data+"d";
		else 
			str = "/savedata"+data+"d";
		
		FileInfo fi = new FileInfo(FileLoad.SavePath()+"/"+str);
		try{
			using( StreamReader sr= new StreamReader(fi.OpenRead(),System.Text.Encoding.UTF8)) {
				char[] delimiter= {'\n','\r'};	
				// Splitting on both '\n' and '\r' with RemoveEmptyEntries means CRLF endings and
				// blank lines add no entries, so indexes count non-blank lines only.
				texts=sr.ReadToEnd().Split(delimiter,System.StringSplitOptions.RemoveEmptyEntries);	  
			}
		}
		catch(FileNotFoundException){  
			Debug.Log("ファイルが見つかりません。");	
			// A null buffer makes loaddata return at once, so a missing slot changes nothing.
			texts = null;
		}
	}
	/// <summary>
	/// typenum 0 runs both restore blocks, 1 skips the figure/voice/name/text block, and 2 skips
	/// the background/cut-in/BGM block. Variables are restored in every mode.
	/// </summary>
	private void loaddata(int typenum){

		if( texts == null )
			return;
		string[] splittext= new string[]{};
		// '=' also separates tokens here, so "a=b" counts as two tokens.
		char[] delimiter= {' ','='};
		splittext=texts[1].Split(delimiter,System.StringSplitOptions.RemoveEmptyEntries);
		if(splittext.Length == 2){
			SecnarioTextName = splittext[0];
			text_num = int.Parse(splittext[1]);
		}else{
			// A three-token line restores the scenario type into PlayerPrefs; a two-token line
			// leaves the stored type unchanged.
			PlayerPrefs.SetString("ScenarioTypeName", splittext[0]);
			SecnarioTextName = splittext[1];
			text_num = int.Parse(splittext[2]);
		}
		// The scenario name is handed over first, then its file is read, then the saved position
		// is sent.
		LoadScenarioScript.StnBring(SecnarioTextName);

		LoadScenarioScript.ReadFileLoad();
		LoadScenarioScript.SendTextNum( text_num );

		if( typenum != 2) {
			splittext=texts[2].Split(delimiter,System.StringSplitOptions.RemoveEmptyEntries);	
			bgpastname = splittext[2];
			backgroundname = splittext[1];
			didbgano=false;
			Sprite2DBGImageScript.instanse.ChangeBG(splittext[1]);
			Sprite2DBGImageScript.instanse.QChengeBGStart();

			splittext=texts[13].Split(delimiter,System.StringSplitOptions.RemoveEmptyEntries);	
			cutinname = splittext[1];
			// The whole line is compared with the marker text, so a restore hides or stops
			// something only when the line is exactly as ChackSaveInit wrote it.
			if(texts[13].Equals("cutinname empty")){

			}else{
				Sprite2DBGImageScript.instanse.CutInOn(splittext[1]);
			}

			splittext=texts[8].Split(delimiter,System.StringSplitOptions.RemoveEmptyEntries);	
			bgmname = splittext[1];
			if( texts[8].Equals("bgm empty")){
				CreateSoundScript.instanse.StopSound();
			}else{
				CreateSoundScript.instanse.LoadSound(splittext[1]);
			}
		}
		
		if( typenum != 1) {
			splittext=texts[3].Split(delimiter,System.StringSplitOptions.RemoveEmptyEntries);	
			standCname = splittext[1];
			standCface = splittext[2];
			if(texts[3].Equals("FGC empty empty")){
				Sprite2DTestScript.instanseC.HideFGImage();
			}else{
				Sprite2DTestScript.instanseC.ShowFGImage(splittext[1],splittext[2]);
			}
			
			splittext=texts[4].Split(delimiter,System.StringSplitOptions.RemoveEmptyEntries);	
			standLLname = splittext[1];
			standLLface = splittext[2];
			if(texts[4].Equals("FGLL empty empty")){
				Sprite2DTestScript.instanseLL.HideFGImage();
			}else{
				Sprite2DTestScript.instanseLL.ShowFGImage(splittext[1],splittext[2]);
			}
			
			splittext=texts[5].Split(delimiter,System.StringSplitOptions.RemoveEmptyEntries);	
			standRRname = splittext[1];
			standRRface = splittext[2];
			if(texts[5].Equals("FGRR empty empty")){
				Sprite2DTestScript.instanseRR.HideFGImage();
			}else{
			Debug.Log(texts[5]);
				Sprite2DTestScript.instanseRR.ShowFGImage(splittext[1],splittext[2]);
			}
			
			splittext=texts[6].Split(delimiter,System.StringSplitOptions.RemoveEmptyEntries);	
			standLname = splittext[1];
			standLface = splittext[2];
			if(texts[6].Equals("FGL empty empty")){
				Sprite2DTestScript.instanseL.HideFGImage();
			}else{
				Sprite2DTestScript.instanseL.ShowFGImage(splittext[1],splittext[2]);
			}
			
			splittext=texts[7].Split(delimiter,System.StringSplitOptions.RemoveEmptyEntries);	
			standRname = splittext[1];
			standRface = splittext[2];
			if(texts[7].Equals("FGR empty empty")){
				Sprite2DTestScript.instanseR.HideFGImage();
			}else{
				Sprite2DTestScript.instanseR.ShowFGImage(splittext[1],splittext[2]);
			}
			
			splittext=texts[9].Split(delimiter,System.StringSplitOptions.RemoveEmptyEntries);	
			sename = splittext[1];
			
			splittext=texts[10].Split(delimiter,System.StringSplitOptions.RemoveEmptyEntries);	
			voicename = splittext[1];
			if(texts[10].Equals("voice empty")){
				CreateVoiceScript.instanse.StopVoice();
			}else{
				CreateVoiceScript.instanse.LoadSound(splittext[1]);
			}
			
			splittext=texts[11].Split(delimiter,System.StringSplitOptions.RemoveEmptyEntries);	
			charaname = splittext[1];
			if(texts[11].Equals("name empty")){
			}else{
				CreateMessageWindowGUIScript.instanse.ShowName(splittext[1]);
			}
			
			// Everything after the first space is kept, so text with spaces survives: "nowtext
			// Hello there[r]Bye" gives "Hello there[r]Bye", with the "[r]" markers still in place.
			nowtext = texts[12].Substring(texts[12].IndexOf(' ') + 1);
			if( texts[12].Equals("nowtext empty")){
			}else{
				CreateMessageWindowGUIScript.instanse.LoadScenario( nowtext );
			}
		}
		
		// Every line is searched for each tag "flag000" to "flag199". A match sets the name from
		// token 1 and the value from token 2, so "flag007 door 1" sets index 7 to "door" and 1.
		// Indexes with no matching line keep the values the arrays already held.
		for( int i=0; i<texts.Length; i++) {
			splittext=texts[i].Split(delimiter,System.StringSplitOptions.RemoveEmptyEntries);
			for( int j=0; j<200; j++ ){
				if(splittext != null && texts[i].IndexOf("flag"+j.ToString("D3")) != -1) {
					VariableName[j] = splittext[1];
					VariableNum[j]=int.Parse(splittext[2]);
				}
			}
		}
		
		LoadScenarioScript.CatchVNum( VariableNum );
		LoadScenarioScript.CatchVName( VariableName );
	}

	/// <summary>
	/// Seeds backlog entry 0 from the restored state and sets the count to 1. It relies on the
	/// "empty" markers, so it suits state that came from a save file.
	/// </summary>
	public void CallFirstlog(){
		Debug.Log("CallFirstlog");
		LoadScenarioScript.log_voice[0] = voicename;
		if(voicename != "empty"){
			// With no voice, logs_vs[0] is not reset and keeps its previous value.
			LoadScenarioScript.logs_vs[0] = 1;
		}
		if(charaname == "empty"){
			LoadScenarioScript.logs[0] = nowtext;
		}else{
			// Name and text are joined with no separator.
			LoadScenarioScript.logs[0] = charaname +""+ nowtext;
		}
		LoadScenarioScript.log_num = 1;
	}
	/// <summary>
	/// Adds cgname to the DidCG list unless it is already there. The file is always rewritten in
	/// full: with "cg01" and "cg02" stored, "cg02" leaves it unchanged and "cg03" is added as a
	/// third line.
	/// </summary>
	public void SaveDidCG(string cgname)
	{
		int flgnum = 0;
		bool aru = false;
		bool nofile = false;
		FileInfo fi = new FileInfo(FileLoad.SavePath()+"/DidCG");
		try{
			using( StreamReader sr= new StreamReader(fi.OpenRead(),System.Text.Encoding.UTF8)) {
				char[] delimiter= {'\n','\r'};	
				cgtext=sr.ReadToEnd().Split(delimiter,System.StringSplitOptions.RemoveEmptyEntries);	  
			}
		}
		catch(FileNotFoundException){  
			Debug.Log("ファイルが見つかりません。");
			nofile = true;
		}
		if(!nofile){
			flgnum = cgtext.Length;
			if(flgnum != 0){
				for(int i=0;i<cgtext.Length;++i){
					if(cgtext[i] == cgname){
						aru = true;
						// Setting i past the end stops the search at the first match.
						i = cgtext.Length;
					}
				}
			}
		}
		StreamWriter streamWriter = new StreamWriter(FileLoad.SavePath()+"/DidCG", false, System.Text.Encoding.UTF8);
		if(!nofile){
			// An existing but empty file is treated like a missing one.
			if(flgnum == 0){
				streamWriter.WriteLine(cgname);
			}else{
				for(int j=0;j<cgtext.Length;++j){
					streamWriter.WriteLine(cgtext[j]);
				}
				if(!aru){
					streamWriter.WriteLine(cgname);
				}
			}
		}else{
			streamWriter.WriteLine(cgname);
		}
		streamWriter.Flush();
		streamWriter.Close(); 
	}

	/// <summary>
	/// DidScene keeps one line per scene number: "1 &lt;scenario&gt;" for a seen scene and "0"
	/// otherwise. A missing file is rebuilt with 1000 lines.
	/// </summary>
	public void SaveDidScene(string scenename)
	{
		bool nofile = false;
		string[] scenetexts = new string[1000];
		FileInfo fi = new FileInfo(FileLoad.SavePath()+"/DidScene");
		try{
			using( StreamReader sr= new StreamReader(fi.OpenRead(),System.Text.Encoding.UTF8)) {
				char[] delimiter= {'\n','\r'};	
				scenetext=sr.ReadToEnd().Split(delimiter,System.StringSplitOptions.RemoveEmptyEntries);	  
			}
		}
		catch(FileNotFoundException){  
			Debug.Log("ファイルが見つかりません。");
			nofile = true;
			for(int j=0;j<1000;j++){
				scenetexts[j] = "0";
			}
		}
		// The scene number comes from the name after removing "sc_": "sc_12" gives 12, which is
		// written at line index 11. int.Parse throws if what remains is not a number.
		string scenenames = scenename.Replace("sc_",string.Empty);

		// This also overwrites the public SecnarioTextName with the scenario LoadScenarioScript
		// reports.
		SecnarioTextName = LoadScenarioScript.StnReturn();

		StreamWriter streamWriter = new StreamWriter(FileLoad.SavePath()+"/DidScene", false, System.Text.Encoding.UTF8);
		if(nofile){
			for(int i=0;i<scenetexts.Length;++i){
				if(i+1 == int.Parse(scenenames)){
					streamWriter.WriteLine("1 "+SecnarioTextName);
				}else{
					if(scenetexts[i] == string.Empty){
						streamWriter.WriteLine("0");
					}else{
						streamWriter.WriteLine(scenetexts[i]);
					}
				}
			}
		}else{
			
			// Existing lines are copied in order, except the target line, which is replaced.
			for(int am=0;am<scenetext.Length;++am){
				if(am+1 == int.Parse(scenenames)){
					streamWriter.WriteLine("1 "+SecnarioTextName);
				}else{
					if(scenetext[am] == string.Empty){
					    streamWriter.WriteLine("0");
					}else{
					    streamWriter.WriteLine(scenetext[am]);
					}
				}
			}

			//足りない分
			for(int am=scenetext.Length;am<1000;am++){
				if(am+1 == int.Parse(scenenames)){
					streamWriter.WriteLine("1 "+SecnarioTextName);
				}else{
					streamWriter.WriteLine("0");
				}
			}
		}
		
		streamWriter.Flush();
		streamWriter.Close(); 
	}
	
	/// <summary>
	/// Copies the slot-99 file line by line into slot num. If slot 99 is missing, nothing is
	/// written.
	/// </summary>
	public void SavePageSave(int num){
		string str = string.Empty;
		FileInfo fi = new FileInfo(FileLoad.SavePath()+"/savedata99d");
		try{
			using( StreamReader sr= new StreamReader(fi.OpenRead(),System.Text.Encoding.UTF8)) {
				char[] delimiter= {'\n','\r'};	
				texts=sr.ReadToEnd().Split(delimiter,System.StringSplitOptions.RemoveEmptyEntries);	  
			}
		}
		catch(FileNotFoundException){  
			Debug.Log("ファイルが見つかりません。");	
			return;
		}
		if( num < 10 ) 
			str = "/savedata0"+num+"d";
		else 
			str = "/savedata"+num+"d";

		// These calls still update the in-memory state and variable arrays, but the file receives
		// only the copied lines.
		ChackSaveInit();
		ChackGameFlg();
		StreamWriter streamWriter = new StreamWriter(FileLoad.SavePath()+"/"+str, false, System.Text.Encoding.UTF8);
		for(int i=0;i<texts.Length;++i){
			streamWriter.WriteLine(texts[i]);
		}
		streamWriter.Flush();
		streamWriter.Close(); 
	}

	/// <summary>
	/// The reverse of SavePageSave: copies slot num into slot 99, which AgainGameData1 and
	/// AgainGameData2 read from. If the source slot is missing, slot 99 is left unchanged.
	/// </summary>
	public void LoadPageLoad(int num)
	{
		string str = string.Empty;
		if( num < 10 ) 
			str = "/savedata0"+num+"d";
		else 
			str = "/savedata"+num+"d";

		FileInfo fi = new FileInfo(FileLoad.SavePath()+"/"+str);
		try{
			using( StreamReader sr= new StreamReader(fi.OpenRead(),System.Text.Encoding.UTF8)) {
				char[] delimiter= {'\n','\r'};	
				texts=sr.ReadToEnd().Split(delimiter,System.StringSplitOptions.RemoveEmptyEntries);	  
			}
		}
		catch(FileNotFoundException){  
			Debug.Log("ファイルが見つかりません。");	
			return;
		}
		
		StreamWriter streamWriter = new StreamWriter(FileLoad.SavePath()+"/savedata99d", false, System.Text.Encoding.UTF8);
		for(int i=0;i<texts.Length;++i){
			streamWriter.WriteLine(texts[i]);
		}
		streamWriter.Flush();
		streamWriter.Close(); 
	}

	/// <summary>
	/// Writes the read-history array to Histry/&lt;type folder&gt;/&lt;scenario name&gt;, creating
	/// folders as needed.
	/// </summary>
	public void SaveDidRead()
	{
		SecnarioTextName = LoadScenarioScript.SecnarioTextName;

		string str = string.Empty;
		str = FileLoad.SavePath()+"/Histry";
		if(!Directory.Exists(str))
		{
			DirectoryInfo dire = new DirectoryInfo(str);
			dire.Create();
		}

		string typefolder = string.Empty;
		string typestr = PlayerPrefs.GetString("ScenarioTypeName");
		// "main" maps to "main" and "ana0".."ana9" map to "0".."9". Any other type leaves the
		// folder name empty, so the file lands directly under Histry.
		if(typestr == "main"){
			typefolder = "main";
		}else if(typestr == "ana0"){
			typefolder = "0";
		}else if(typestr == "ana1"){
			typefolder = "1";
		}else if(typestr == "ana2"){
			typefolder = "2";
		}else if(typestr == "ana3"){
			typefolder = "3";
		}else if(typestr == "ana4"){
			typefolder = "4";
		}else if(typestr == "ana5"){
			typefolder = "5";
		}else if(typestr == "ana6"){
			typefolder = "6";
		}else if(typestr == "ana7"){
			typefolder = "7";
		}else if(typestr == "ana8"){
			typefolder = "8";
		}else if(typestr == "ana9"){
			typefolder = "9";
		}

		str = str+"/"+typefolder;
		if(!Directory.Exists(str))
		{
			DirectoryInfo dire = new DirectoryInfo(str);
			dire.Create();
		}
		
		StreamWriter streamWriter = new StreamWriter(str+"/"+SecnarioTextName, false, System.Text.Encoding.UTF8);
		did_read = LoadScenarioScript.SenddidreadNum();
		// The first element is written once before the loop and again inside it, so the file has
		// one more line than did_read and its first two lines are equal.
		streamWriter.WriteLine(did_read[ 0 ]);
		for(int i=0;i<did_read.Length;i++){
			streamWriter.WriteLine(did_read[ i ]);
		}
		streamWriter.Flush();
		streamWriter.Close(); 
	}

	/// <summary>
	/// Uses the same folder mapping as SaveDidRead and passes the file's non-blank lines to
	/// LoadScenarioScript only if the file exists.
	/// </summary>
	public void LoadDidRead()
	{
		SecnarioTextName = LoadScenarioScript.SecnarioTextName;

		string str = string.Empty;
		string typefolder = string.Empty;
		string typestr = PlayerPrefs.GetString("ScenarioTypeName");
		if(typestr == "main"){
			typefolder = "main";
		}else if(typestr == "ana0"){
			typefolder = "0";
		}else if(typestr == "ana1"){
			typefolder = "1";
		}else if(typestr == "ana2"){
			typefolder = "2";
		}else if(typestr == "ana3"){
			typefolder = "3";
		}else if(typestr == "ana4"){
			typefolder = "4";
		}else if(typestr == "ana5"){
			typefolder = "5";
		}else if(typestr == "ana6"){
			typefolder = "6";
		}else if(typestr == "ana7"){
			typefolder = "7";
		}else if(typestr == "ana8"){
			typefolder = "8";
		}else if(typestr == "ana9"){
			typefolder = "9";
		}
		str = FileLoad.SavePath()+"/Histry/"+typefolder+"/"+SecnarioTextName;
		if(File.Exists(str)){
			FileInfo fi = new FileInfo(str);
			try{
				using( StreamReader sr= new StreamReader(fi.OpenRead(),System.Text.Encoding.UTF8)) {
					char[] delimiter= {'\n','\r'};	
					readed=sr.ReadToEnd().Split(delimiter,System.StringSplitOptions.RemoveEmptyEntries);	  
				}
			}
			catch(FileNotFoundException){  
				Debug.Log("ファイルが見つかりません。");	
			}

			LoadScenarioScript.SendDidLoadData( readed );
		}

		// After the hand-off, readed is reset to a single "0".
		readed = new string[1];
		readed[0] = "0";
	}
	
	public void SaveBackLog(){
	
		StreamWriter streamWriter = new StreamWriter(FileLoad.SavePath()+"/BackLog", false, System.Text.Encoding.UTF8);
		String JoinedStr;
		// These assignments share LoadScenarioScript's arrays rather than copying them, so the
		// newline replacement below also changes LoadScenarioScript.logs. Every one of the 100
		// entries must be non-null.
		backlog_num = LoadScenarioScript.log_num;
		backlog_vs = LoadScenarioScript.logs_vs;
		backlog_logs = LoadScenarioScript.logs;
		backlog_voice = LoadScenarioScript.log_voice;
		for(int i=0;i<100;++i){
			backlog_logs[i] = backlog_logs[i].Replace("\n"," ");
			JoinedStr = backlog_vs[i]+" "+backlog_logs[i]+" "+backlog_voice[i];
			streamWriter.WriteLine(JoinedStr);
		}
		streamWriter.WriteLine(backlog_num);
		streamWriter.Flush();
		streamWriter.Close(); 
	}

	public void LoadBackLog(){
		Debug.Log("LoadBackLog");
	
		FileInfo fi = new FileInfo(FileLoad.SavePath()+"/BackLog");
		try{
			using( StreamReader sr= new StreamReader(fi.OpenRead(),System.Text.Encoding.UTF8)) {
				char[] lineDelimiter= {'\n','\r'};	
				backlogtext=sr.ReadToEnd().Split(lineDelimiter,System.StringSplitOptions.RemoveEmptyEntries);	  
			}
		}
		catch(FileNotFoundException){  
			Debug.Log("ファイルが見つかりません。");	
			return;
		}
		backlog_num = int.Parse(backlogtext[100]);
		string[] splittext= new string[]{};
		char[] delimiter= {' ','='};	
		for(int i=0;i<100;++i){
			backlog_vs[i] = 0;
			backlog_logs[i] = "empty";
			backlog_voice[i] = "empty";
		}

		for(int i=0;i<100;++i){
			if(i == backlog_num){
				backlog_vs[i] = 0;
				backlog_logs[i] = "empty";
				backlog_voice[i] = "empty";
			}
			splittext=backlogtext[i].Split(delimiter,System.StringSplitOptions.RemoveEmptyEntries);
			// Three tokens mean the text had no spaces. Otherwise the text is everything between
			// the first and the last space: "1 Hi there v001" gives "Hi there" and "0  empty"
			// gives "".
			if(splittext.Length == 3){
				backlog_vs[i] = int.Parse(splittext[0]);
				backlog_logs[i] = splittext[1];
				backlog_voice[i] = splittext[2];
			}else{
				backlog_vs[i] = int.Parse(splittext[0]);
				backlog_voice[i] = splittext[splittext.Length-1];
				backlog_logs[i] = backlogtext[i].Substring(backlogtext[i].IndexOf(' ') + 1);
				backlog_logs[i] = backlog_logs[i].Substring(0, backlog_logs[i].LastIndexOf(' '));
			}
		}
		// LoadScenarioScript now refers to these static arrays, so later changes on either side
		// are seen by both.
		LoadScenarioScript.log_num = backlog_num;
		LoadScenarioScript.logs_vs = backlog_vs;
		LoadScenarioScript.logs = backlog_logs;
		LoadScenarioScript.log_voice = backlog_voice;
	}
	
	/// <summary>
	/// Rewrites CLF with its previous lines and then appends name. The same name can be stored more
	/// than once.
	/// </summary>
	public void EndingFlgSave(string name){
		string str = string.Empty;
		bool aru = false;
		str = FileLoad.SavePath()+"/CLF"; 
		if(File.Exists(str)){
			FileInfo fi = new FileInfo(str);
			aru = true;
			try{
				using( StreamReader sr= new StreamReader(fi.OpenRead(),System.Text.Encoding.UTF8)) {
					char[] delimiter= {'\n','\r'};	
					clflgname = sr.ReadToEnd().Split(delimiter,System.StringSplitOptions.RemoveEmptyEntries);
Debug.Log(clflgname[0]);
				}
			}
			catch(FileNotFoundException){  
				Debug.Log("ファイルが見つかりません。");	
			}
		}
		StreamWriter streamWriter = new StreamWriter(str, false, System.Text.Encoding.UTF8);
		if(aru){
			for(int i=0;i<clflgname.Length;++i){
				streamWriter.WriteLine(clflgname[i]);
			}
		}
		streamWriter.WriteLine(name);

		streamWriter.Flush();
		streamWriter.Close(); 
	}
	
	/// <summary>
	/// True only if some line of CLF equals name exactly, including case; false when the file does
	/// not exist.
	/// </summary>
	public bool ChackEndingFlg(string name){
		string str = string.Empty;
		bool found = false;		
		str = FileLoad.SavePath()+"/CLF"; 
		if(File.Exists(str)){
			FileInfo fi = new FileInfo(str);
			try{
				using( StreamReader sr= new StreamReader(fi.OpenRead(),System.Text.Encoding.UTF8)) {
					char[] delimiter= {'\n','\r'};	
					clflgname = sr.ReadToEnd().Split(delimiter,System.StringSplitOptions.RemoveEmptyEntries);	  
				}
			}
			catch(FileNotFoundException){  
				Debug.Log("ファイルが見つかりません。");	
			}
			
			for(int i=0;i<clflgname.Length;++i){
				if(name == clflgname[i]){
					found = true;
				}
			}
		}
		return found;
	}
	
	/// <summary>
	/// SystemData is one value per line: 0 NonReadSkip, 1 MessegeColor, 2 WordSpeed, 3 AutoSpeed, 4
	/// to 6 the voice/page/window switches, 7 to 9 volumes, 10 to 12 mute flags. Any value other
	/// than "True" counts as false, and a missing file keeps the field defaults.
	/// </summary>
	public void LoadSystem() {
		string str = string.Empty;
		str = FileLoad.SavePath()+"/SystemData"; 
		if(File.Exists(str)){
		FileInfo fi = new FileInfo(str);
			try{
				using( StreamReader sr= new StreamReader(fi.OpenRead(),System.Text.Encoding.UTF8)) {
					char[] delimiter= {'\n','\r'};	
					texts=sr.ReadToEnd().Split(delimiter,System.StringSplitOptions.RemoveEmptyEntries);	  

					if(texts[0] == "True"){
						NonReadSkip = true;
					}else{
						NonReadSkip = false;
					}
					if(texts[1] == "True"){
						MessegeColor = true;
					}else{
						MessegeColor = false;
					}
					WordSpeed = int.Parse(texts[2]);
					AutoSpeed = int.Parse(texts[3]);
					if(texts[4] == "True"){
						VoiceBGMDown = true;
					}else{
						VoiceBGMDown = false;
					}
					if(texts[5] == "True"){
						VoiceOffChangePage = true;
					}else{
						VoiceOffChangePage = false;
					}
					if(texts[6] == "True"){
						ScreenWindow = true;
					}else{
						ScreenWindow = false;
					}
					BGMvol = float.Parse(texts[7]);
					SEvol = float.Parse(texts[8]);
					CVMvol = float.Parse(texts[9]);
					// Mute flags are applied after the volumes are parsed, so a muted channel ends
					// at 0.0 whatever its stored volume.
					if(texts[10] == "True") BGMvol = 0.0f;
					if(texts[11] == "True") SEvol = 0.0f;
					if(texts[12] == "True") CVMvol = 0.0f;
				}
			}
			catch(FileNotFoundException){  
				Debug.Log("ファイルが見つかりません。");	
			}
		}
	}
	
	/// <summary>
	/// The SE volume goes to both the one-shot and the looping SE players.
	/// </summary>
	public void InitSoundSet(){
		CreateSoundScript.instanse.ChackBGMVol( BGMvol );
		CreateSeScript.instanse.ChackSEVol( SEvol );
		CreateLoopSeScript.instanse.ChackSEVol( SEvol );
		CreateVoiceScript.instanse.ChackVoiceVol( CVMvol );
	}
	
	/// <summary>
	/// Returns one name per non-blank line of the system "name" file. If that file is missing, it
	/// returns whatever WinName held before, which is null on the first call.
	/// </summary>
	public string[] LoadCharaName() {
		FileInfo fi = FileLoad.Filepathinfo("system","name");
		try{
			using( StreamReader sr= new StreamReader(fi.OpenRead(),System.Text.Encoding.UTF8)) {
				char[] delimiter= {'\n','\r'};	
				WinName=sr.ReadToEnd().Split(delimiter,System.StringSplitOptions.RemoveEmptyEntries);	  
			}
		}
		catch(FileNotFoundException){  
			Debug.Log("ファイルが見つかりません。");	
		}
		return WinName;
	}
}
