/*
 * Loads a scenario as a list of text lines and steps through it one displayed line at a time.
 * ReadFile looks for a plain .txt file in numbered folders and then the material folder, and falls
 * back to a Base64 Rijndael-encrypted .dsm file, which it decrypts with a key derived from a
 * password. GetShowText starts at text_num and skips marker lines. It hands each bracketed command
 * to CheckProgram, which drives backgrounds, sprites, sound, voice, choices, jumps, branches and a
 * 200-slot variable table through other scripts' singleton instances. It stops at the first plain
 * line, which it logs into a 100-entry backlog and wraps at 29 characters. Almost all state is
 * static, so save/load code reads and restores it through the public accessors, and Awake must
 * reset it for each scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System.Security.Cryptography;
using System.Text;

///<summary>
///Load Scenario Script
///シナリオを読み込んでテキストの検索とコマンドの解析
///テキストの摘出
///</summary>
public class LoadScenarioScript : MonoBehaviour {
	/// <summary>
	/// Index into texts of the line being processed. After GetShowText returns text, it is left on
	/// the shown line. Jump, if, choice and load code move it directly.
	/// </summary>
	private static int text_num = 0;				//テキスト行カウント
	public static string SecnarioTextName = "First";		//シナリオファイル名
	private static string[] texts;					//読み込んだファイル文字列を入れる
	/// <summary>
	/// Added once to the next GetShowTextLength result and then cleared back to zero.
	/// </summary>
	private static int changenum = 0;

	/// <summary>
	/// Speaker name set by OnName and put in front of the next backlog entry. It is cleared after
	/// each displayed line.
	/// </summary>
	private static string LastName = string.Empty;	//名称の保存

	/// <summary>
	/// Label read from PlayerPrefs "jumptarget". When it is not empty, reaching SceneEnd returns to
	/// the SceneMode scene instead of recording the scene as seen.
	/// </summary>
	private static string stj = string.Empty;
	/// <summary>
	/// Scene name that Update loads once acrossnow is set and acrosstimer drops below 0.5.
	/// </summary>
	private static string lebelname = string.Empty;
	/// <summary>
	/// Countdown in seconds for the scene change. The ending commands set it to 0 so the load
	/// happens on the next Update. SceneEnd leaves it near 1.0, which gives roughly half a second
	/// of fade first.
	/// </summary>
	private static float acrosstimer = 1.0f;

	/// <summary>
	/// Next write slot in logs. Once a line has been logged it stays between 1 and 99.
	/// </summary>
	public static int log_num = 0;					//ログ保存のカウンタ
	/// <summary>
	/// logs, logs_vs and log_voice are parallel arrays: one index holds a backlog line, its voice
	/// flag and its voice name.
	/// </summary>
	public static string[] logs = new string[100];	//ログ用のテキスト配列
	public static int[] logs_vs = new int[100];		//ログ用ボイス記録配列
	public static string[] log_voice = new string[100];//ログ用のボイス配列

	/// <summary>
	/// Mirrors the letterbox state so save/load code can read and restore it through Lbox_sw.
	/// </summary>
	private static bool lb_switch = false;

	/// <summary>
	/// One entry per scenario line, set to 1 once GetShowText has visited that line. Each ReadFile
	/// reallocates it to the new line count.
	/// </summary>
	public static int[] didreadnum;					//既読スキップ用に既読フラグの配列

	/// <summary>
	/// Variable values. Indices 0-199 pair with the VariableName slots, and VariableNamechack's
	/// 200+ results index the upper half.
	/// </summary>
	private static int[] VariableNum = new int[400];//変数用に配列
	/// <summary>
	/// Variable names. The string "empty" marks a free slot that VariableNamechack can hand out.
	/// </summary>
	private static string[] VariableName = new string[200];//変数名用に配列

	/// <summary>
	/// PlayerPrefs "from". The value "SceneMode" switches Update to the replay path that loads
	/// storagetarget and jumps to stj.
	/// </summary>
	private static string GameFrom;
	/// <summary>
	/// Receives the choice targets built by CreateDialog and passes them on to the message window.
	/// </summary>
	private static string[] jumpstg = new string[100];
	private static bool acrossnow = false;
	/// <summary>
	/// Set by fade-complete callbacks. From then on OnGUI covers the screen with black until the
	/// next Start.
	/// </summary>
	private static bool blsw = false;

	private int cfwcnt=0;
	private float feedcnt=0.0f;

	/// <summary>
	/// 1x1 black texture that OnGUI stretches over the whole screen.
	/// </summary>
	private Texture2D bgblack;

	/// <summary>
	/// Defers the one-time replay setup to the first Update, which Unity runs after Start on the
	/// scene's objects.
	/// </summary>
	private bool first = true;

	/// <summary>
	/// Material folder name, replaced in Awake by FileLoad.MaterialName. ReadFile uses it as the
	/// last folder searched (pnum 0).
	/// </summary>
	private static string FileName = "GameMaterial";		//ゲーム素材フォルダ名

	/// <summary>
	/// Static fields survive scene loads, so the read position, the backlog counter and the
	/// variables are reset each time this object wakes.
	/// </summary>
	void Awake(){
		FileName = FileLoad.MaterialName;
		text_num = 0;
		log_num = 0;
		ResetVariable();
	}

		//オブジェクト呼ばれたときに一回呼ばれる
		void Start () {
		first=true;
		SecnarioTextName = "First";
		// Both PlayerPrefs values are read here. GameFrom is read again in ReadFile.
		GameFrom = PlayerPrefs.GetString("from");
		stj = PlayerPrefs.GetString("jumptarget");
		resetlog ();
		blsw = false;
		bgblack = new Texture2D(1,1);//背景黒
		bgblack.SetPixel( 0, 0, new Color(0.0f,0.0f,0.0f,1.0f) );
		bgblack.Apply();
		// Reads "First" from the folder chosen by PlayerPrefs ScenarioTypeName. The first Update
		// may replace it.
		ReadFile ();
		lebelname = string.Empty;
		acrossnow = false;
		acrosstimer = 1.0f;
	}
	
	void Update(){
		if(first){
			// Replay from SceneMode: the stored target file replaces "First" before the read flags
			// are loaded and the jump is made.
			if(GameFrom=="SceneMode"){
				SecnarioTextName = PlayerPrefs.GetString("storagetarget");
				ReadFile ();
			}
			// Restores saved read flags into didreadnum for the file now loaded.
			QSaveQLoadScript.instanse.LoadDidRead();
			first=false;
			if(GameFrom=="SceneMode"){
				Debug.Log("jump target="+stj);
				// Moves text_num onto the label line named by stj, then tells the message window
				// to carry on reading from there.
				SenarioJump(stj);
				CreateMessageWindowGUIScript.instanse.GoOnReading();
			}
		}
		// While a scene change is armed, the timer runs down each frame and the named scene loads
		// once it passes 0.5. The timer is then set back to 1.0.
		if(acrossnow){
			acrosstimer-=Time.deltaTime;
			if(acrosstimer<0.5f && lebelname!=string.Empty){
				Application.LoadLevel(lebelname);
				acrosstimer=1.0f;
			}
		}
	}
	
	///<summary>
	///テキストファイルの読み込み、行ごとに保存してゆく
	///</summary>
	private static void ReadFile(){
		string url = string.Empty;			//ファイル名URL
		string folname = string.Empty;		//フォルダ名
		bool openkicker = false;
		bool datakicker = false;
		string Secnariofolder = string.Empty;

		// "main" maps to Scenario/main and "ana0" to "ana9" map to Scenario/0 to Scenario/9. Any
		// other value leaves the subfolder empty, so those paths contain "//".
		string ty = PlayerPrefs.GetString("ScenarioTypeName");
		if(ty=="main"){
			Secnariofolder = "Scenario/main";
		}else if(ty=="ana0"){
			Secnariofolder = "Scenario/0";
		}else if(ty=="ana1"){
			Secnariofolder = "Scenario/1";
		}else if(ty=="ana2"){
			Secnariofolder = "Scenario/2";
		}else if(ty=="ana3"){
			Secnariofolder = "Scenario/3";
		}else if(ty=="ana4"){
			Secnariofolder = "Scenario/4";
		}else if(ty=="ana5"){
			Secnariofolder = "Scenario/5";
		}else if(ty=="ana6"){
			Secnariofolder = "Scenario/6";
		}else if(ty=="ana7"){
			Secnariofolder = "Scenario/7";
		}else if(ty=="ana8"){
			Secnariofolder = "Scenario/8";
		}else if(ty=="ana9"){
			Secnariofolder = "Scenario/9";
		}

		GameFrom = PlayerPrefs.GetString("from");
		Debug.Log("Read Scenario = "+FileName+"/"+Secnariofolder+"/"+SecnarioTextName);

		// Searches folders from p999 down to p001 and then the material folder. For example, pnum
		// 7 gives "p007", 42 gives "p042" and 0 gives FileName. Setting pnum to 0 on a hit ends
		// the loop, so the highest-numbered folder holding the file wins.
		for(int pnum=999;pnum>=0;pnum--){
			if(pnum==0){
				folname=FileName;
			}else if(pnum<10){
				folname="p00"+pnum;
			}else if(pnum<100){
				folname="p0"+pnum;
			}else{
				folname="p"+pnum;
			}
			// Order tried in each folder: the typed subfolder, Scenario, and Scenario/0 to
			// Scenario/8 with ".txt". Then the same without an extension. Last, data.txt.
			url=Application.dataPath + "/../"+folname+"/"+Secnariofolder+"/"+SecnarioTextName+".txt";							//テキストファイルが存在しないかチェックする
			if(!File.Exists(url)){
				url = Application.dataPath + "/../"+folname+"/Scenario/" +SecnarioTextName+".txt";						//今までの場所も調べる	
				// Setting h to 100 on a hit ends the loop, and the File.Exists test in the
				// condition also stops it, so url keeps the found path.
				for(int h=0;h<9 && !File.Exists(url);h++){
					url = Application.dataPath + "/../"+folname+"/Scenario/"+h+"/" +SecnarioTextName+".txt";						//今までの場所も調べる	
					if(File.Exists(url)){
						h=100;
					}
				}
				
				if(!File.Exists(url)){
					url=Application.dataPath + "/../"+folname+"/"+Secnariofolder+"/"+SecnarioTextName;							//テキストファイルが存在しないかチェックする
					if(!File.Exists(url)){
						url = Application.dataPath + "/../"+folname+"/Scenario/"+SecnarioTextName;						//今までの場所も調べる	
						for(int h=0;h<9 && !File.Exists(url);h++){
							url = Application.dataPath + "/../"+folname+"/Scenario/"+h+"/" +SecnarioTextName;						//今までの場所も調べる	
							if(File.Exists(url)){
								h=100;
							}
						}
						
						if(!File.Exists(url)){	//データファイルが3か所共に存在しないかチェックする
							url = Application.dataPath + "/../"+folname+"/data.txt";												//データファイルが同じフォルダにあるかチェックをするのじゃ
							if(File.Exists(url)){
								// Falling back to data.txt renames the scenario to "data". That
								// name stays for later reads and is what gets passed to the save
								// system.
								SecnarioTextName="data";															//新しい場所から読み直し
							}
						}
					}
				}
			}
			if(File.Exists(url)){
				openkicker=true;
				pnum=0;
					Debug.Log("URL1 = "+url);
			}
		}

		// url holds the found path, or the last path tried in the material folder, so this test
		// decides between the plain-text and the encrypted route.
		if(File.Exists(url)){				//ファイルの存在チェック
			Debug.Log("URL2 = "+url);
			if(datakicker){
				SecnarioTextName="data";													//優先リストに無い場合データファイルを設定し直して読みにいく
			}
			FileInfo fi = new FileInfo(url);
			try {
				
				using(StreamReader sr = new StreamReader(fi.OpenRead(), Encoding.UTF8))
				{ //UTF-8で書いてあるのでそのように読んでやりますよと
					char[] LineDelimiter = {'\r', '\n'};									//改行で区切ってやるよと
					// Splitting on both CR and LF with empty entries removed makes CRLF a single
					// break and drops blank lines. Line indices therefore count only non-empty
					// lines, and every line has at least one character.
					texts = sr.ReadToEnd().Split(LineDelimiter,System.StringSplitOptions.RemoveEmptyEntries);	//一行ごとに区切り直してやりますよと
					didreadnum=new int[texts.Length];										//既読スキップ用にシナリオの行数の配列を作ってやりますよと
				}
			} catch( FileNotFoundException ) {
				Debug.Log("シナリオファイルが見つかりません。");							//シナリオファイルが無いみたいです
			}
		}else{
			datakicker=false;
			folname=string.Empty;
			openkicker=false;
			// Second pass over the same folder order, looking for encrypted .dsm files instead of
			// text files.
			for(int pnum=999;pnum>=0;pnum--){
				if(pnum==0){
					folname=FileName;
				}else if(pnum<10){
					folname="p00"+pnum;
				}else if(pnum<100){
					folname="p0"+pnum;
				}else{
					folname="p"+pnum;
				}
				
				url=Application.dataPath + "/../"+folname+"/"+Secnariofolder+"/"+SecnarioTextName+".dsm";							//暗号化ファイルが存在しないかチェックをするのじゃ
				if(!File.Exists(url)){
					url = Application.dataPath + "/../"+folname+"/Scenario/" +SecnarioTextName+".dsm";						//今までの場所も調べる	
					
					for(int i=0;i<9 && !File.Exists(url);i++){
						url = Application.dataPath + "/../"+folname+"/Scenario/"+i+"/" +SecnarioTextName+".dsm";						//今までの場所も調べる	
						if(File.Exists(url)){
							i=100;
						}
					}
					
					if(!File.Exists(url)){	//暗号化ファイルが3か所共に存在しないかチェックする
						url = Application.dataPath + "/../"+folname+"/data.dsm";												//暗号化データファイルが同じフォルダにあるかチェックをするのじゃ
						if(File.Exists(url)){
							SecnarioTextName="data";																//データファイルがいるよってファイル名を入れ替えに行くよ
						}
					}
				}
				if(File.Exists(url)){
					Debug.Log("URL3 = "+url);
					openkicker=true;
					pnum=0;
				}
			}

			// When no numbered folder matched, only the material folder's Scenario directory is
			// checked. The last resort is data.dsm, and datakicker is set so the name becomes
			// "data".
			if(!openkicker ){												//見つからなかった場合はゲーム素材固有フォルダを調べる
				datakicker=false;
				url=Application.dataPath + "/../"+FileName+"/Scenario/"+SecnarioTextName+".dsm";							//暗号化ファイルが存在しないかチェックをするのじゃ
				if(!File.Exists(url)){
					url = Application.dataPath + "/../"+FileName+"/Scenario/" +SecnarioTextName+".dsm";
					if(!File.Exists(url)){
						url = Application.dataPath + "/../"+FileName+"/Scenario/" +SecnarioTextName;						//今までの場所も調べる				
						if(!File.Exists(url)){
							url = Application.dataPath + "/../"+FileName+"/Scenario/" +SecnarioTextName;						//今までの場所も調べる				
							if(!File.Exists(url)){
								url = Application.dataPath + "/../"+FileName+"/data.dsm";												//暗号化データファイルが同じフォルダにあるかチェックをするのじゃ
								datakicker=true;	
							}
						}
					}
				}
			}
			
			if(File.Exists(url)){
					Debug.Log("URL4 = "+url);
				if(datakicker){
					SecnarioTextName="data";																	//データファイルがいるよってファイル名を入れ替えに行くよ
				}
			}
			// The save system is told which name was finally used, including the "data" fallback.
			QSaveQLoadScript.instanse.SecnarioTextName = SecnarioTextName;

			// Scenario を読み込んで、System.String に結果を取得する例

				StreamReader sry = new StreamReader (url);
				string tex = sry.ReadToEnd ();
				sry.Close ();

				// 複合化
				string secrettext = DecryptString (tex, "PASSWORD_PLACEHOLDER");
				
				// 複合化したシナリオを改行ごとに保存してゆく
				char[] LineDelimiter = {'\r', '\n'};
				// The decrypted text is split the same way as the plain file, so line numbers and
				// read flags behave identically for both formats.
				texts = secrettext.Split (LineDelimiter, System.StringSplitOptions.RemoveEmptyEntries);
							
				didreadnum = new int[texts.Length];										//既読スキップ用
				

		}

		//既読スキップフラグの配列初期化
		for(int i=0;i<didreadnum.Length;i++){
			didreadnum[i]=0;
		}

		QSaveQLoadScript.instanse.LoadDidRead();
	}
	
	// 復号化
	public static string DecryptString(string sourceString, string password)
	{
		// RijndaelManagedオブジェクトを作成
		RijndaelManaged rijndael = new RijndaelManaged();
		
		// パスワードから共有キーと初期化ベクタを作成
		byte[] key, iv;
		// Key and IV both come from the password. With RijndaelManaged's default 256-bit key and
		// 128-bit block, that is 32 and 16 bytes.
		GenerateKeyFromPassword(password, rijndael.KeySize, out key, rijndael.BlockSize, out iv);
		rijndael.Key = key;
		rijndael.IV = iv;
		
		// 文字列をバイト型配列に変換する
		byte[] strBytes = System.Convert.FromBase64String(sourceString);
		
		// 復号化されたデータを取得するための
		// ICryptoTransformオブジェクトを作成
		System.Security.Cryptography.ICryptoTransform desdecrypt = rijndael.CreateDecryptor();
		
		// 復号化されたデータを取得して、byte配列で格納する
		byte[] decryptedData = desdecrypt.TransformFinalBlock(strBytes, 0, strBytes.Length);
		
		// Dispose and Clear release the transform and clear the key material held by the algorithm
		// object.
		desdecrypt.Dispose();
		rijndael.Clear();
		
		// 復号化されたデータを文字列に変換する
		return System.Text.Encoding.UTF8.GetString(decryptedData);
	}
	
	// パスワードから共有キーと初期化ベクタを作成する
	// keySizeは共有キーのサイズ（ビット）
	// blockSizeは初期化ベクタのサイズ（ビット）
	private static void GenerateKeyFromPassword(string password, int keySize, out byte[] key, int blockSize, out byte[] iv)
	{
		// パスワードから共有キーと初期化ベクタを作成する
		// saltを決める
		byte[] salt = System.Text.Encoding.UTF8.GetBytes("SALT_PLACEHOLDER");
		// Rfc2898DeriveBytesオブジェクトを作成する
		System.Security.Cryptography.Rfc2898DeriveBytes deriveBytes = new System.Security.Cryptography.Rfc2898DeriveBytes(password, salt);
		// 反復処理回数を指定する デフォルトで1000回
		deriveBytes.IterationCount = 1000;
		
		// 共有キーと初期化ベクタを生成する
		key = deriveBytes.GetBytes(keySize / 8);
		// Key and IV are taken in sequence from one PBKDF2 stream (1000 iterations), so swapping
		// these two calls or changing a size would change both values.
		iv = deriveBytes.GetBytes(blockSize / 8);
	}
	
	/// <summary>
	/// Called after GetShowText, when text_num is on the shown line. It measures the raw line, so
	/// [r] markers and the inserted wrap breaks are not reflected.
	/// </summary>
	public static int GetShowTextLength(){
		int returnnum= changenum;
		changenum=0;
		return texts[text_num].Length+returnnum;
	}

	///<summary>
	///現在表示中のテキストを返します
	///</summary>
	public static string GetShowText (){
		string text = " ";					//表示テキスト
		string wati = "0";					//ウエイトタイム
		string firstchar;					//テキストの最初一文字を確認用

		int f=0;							//次の行番号

		// Walks forward until a plain text line is found, which breaks out, or until a command
		// returns early without advancing text_num.
		while(true){
			text = texts[text_num];									//現在行取得
			firstchar= text.Substring(0,1);							//最初の文字を切り抜き
 
			Debug.Log("num="+text_num+" t="+texts[text_num]);	//疎通テスト用のログ吐き
			
			// Marks this line read and tells the window whether the next line was read before, for
			// read-skip. Past the last line it reports 0.
			didreadnum[text_num]=1;											//既読スキップフラグを立てておく
			f=text_num+1;													//次の行が読まれているかチェックしてやるのじゃ
			int i=f<didreadnum.Length ? didreadnum[f] : 0;
			CreateMessageWindowGUIScript.instanse.nextdidread=i;	

			// Lines starting with ; * @ or / are skipped. Labels such as *label remain in texts as
			// jump targets.
			if (firstchar.Equals(";") || firstchar.Equals("*") || firstchar.Equals("@") || firstchar.Equals ("/")){
				//はじめがアスキーアートか選択肢の場合は通過
					text_num++;
				}else{

				// This catches any line containing SceneEnd while a replay target exists, before
				// bracket handling. It fades to black and leaves it to Update to load SceneMode.
				if(text.IndexOf("SceneEnd")!=-1 && stj!=string.Empty){
					CreateMessageWindowGUIScript.instanse.stopscenario();
					FadeInOutScript.StartAlphaFade( Color.black, false, 2.0f,0.0f,()=>{
						blsw=true;
					});
					lebelname = "SceneMode";
					acrossnow = true;
					wati = "3000";
					CreateMessageWindowGUIScript.instanse.WaitTime(wati);
					return string.Empty;
				}

				//waitはそのあとのテキストウインドウ表示を止めるために入れました
				if(text.IndexOf("[wait time=")!=-1){
					CreateMessageWindowGUIScript.instanse.show_msg_window = false;
					CreateMessageWindowGUIScript.instanse.show_name_window = false;
					wati=WaitTimeCount(text);
					CreateMessageWindowGUIScript.instanse.WaitTime(wati);
					return string.Empty;
				}

				// Splitting also on quotes turns [playmovie storage="op"] into "[playmovie",
				// "storage", "op", "]", so comd[2] is the movie name. The very long wait holds the
				// text until the movie ends.
				if(text.IndexOf("[playmovie")!=-1){
					Debug.Log("playmovie="+text);
					string[] comd;											//ファイル名とコマンドを分けておくとこ
					char[] SplitString = {' ', '=' ,'"'};						//半角スペースとイコールでハシッコして置く
					comd = text.Split(SplitString,System.StringSplitOptions.RemoveEmptyEntries);			//
					CreateMessageWindowGUIScript.instanse.show_msg_window = false;
					CreateMessageWindowGUIScript.instanse.show_name_window = false;
					CreateMessageWindowGUIScript.instanse.TutoWait=true;
					CreateVoiceScript.instanse.StopVoice();
					Sprite2DBGImageScript.instanse.PlayOpMovie(comd[2]);
					CreateMessageWindowGUIScript.instanse.WaitTime("9999999");
					return string.Empty;
				}


				// SelectDialog shows the choices and leaves text_num on the [s] line. serectreturn
				// walks back to the line before [SQ], then cpgreturn walks back to the line before
				// the nearest "[cpg" line. wati is still "0" here.
				if(text.Equals("[SQ]")){				//選択肢
					//選択肢の時にメインウインドウ消すか否か
					CreateMessageWindowGUIScript.instanse.show_skip=false;
					//裏では要求された行数まで移動しておく記事は自動選択肢表示
					SelectDialog();						//選択肢の時の特殊命令
					serectreturn();
					cpgreturn();
					CreateMessageWindowGUIScript.instanse.WaitTime(wati);
					return string.Empty;
				}

				// A stop also rewinds to the line before the nearest preceding "[cpg" line.
				if(text.Equals("[s]")){					//シナリオストップ
					CreateMessageWindowGUIScript.instanse.stopscenario();
					cpgreturn();
					CreateMessageWindowGUIScript.instanse.WaitTime(wati);
					return string.Empty;
				}

				//プログラム側のプロパティの場所
				//読みに行くことで[を除去しておいてやりますよ
				if(firstchar.Equals("[")){			//先頭が[かどうか
					// Every bracket is removed, not only the outer pair, before the command is
					// split into tokens.
					text = text.Replace("[",string.Empty);		//[を除去〜
					text = text.Replace("]",string.Empty);		//]を除去〜
					CheckProgram(text);				//受け取ったテキストの先頭が[]で囲んである場合プログラム側の処理に移す
					// Advancing after CheckProgram means a jump that sets text_num to a label
					// resumes on the line after it.
					text_num++;						//渡したらテキスト行を進めてやる
				}else{								//プログラムじゃない場合はログ記録してからブレーク
						bool loginset = true;				//ボイスだった場合にログに残すか残さないか

						if(log_num<0){log_num=0;}			//ログの数がマイナスになった場合はゼロにする
						// Half-width spaces become full-width spaces in both the shown text and
						// the backlog copy. The backlog copy also drops [r] markers.
						text = text.Replace(" ","　");
						string tall = text.Replace("[r]",string.Empty);			//改行空白スペースで除去しておく
						tall=tall.Replace (" ", "　");
						logs [log_num] = LastName + tall;	//ログとして保存するためのもの LastNameは名前を付ける系の命令に立ち会ったら入りますよ
						if(loginset){										//ログ認識してくれていい奴だった場合のみ次に進めるテラワロス	
							log_num++;
							// When the counter reaches 100, every entry shifts down one and the
							// counter stays at 99. For example, after 150 lines the backlog holds
							// the last 99, plus whatever was written at slot 99.
							if(log_num>99){									//ログが99行いっちゃったので
								for(int a=0;a<99;a++){						//ずらしてあげるの
									logs[a]=logs[a+1];						//ずらしてあげるの
									logs_vs[a]=logs_vs[a+1];
									log_voice[a]=log_voice[a+1];
								}
								log_num=99;									//ずらしてあげるの
							}
							// The voice fields of slot 99 are cleared after every logged line, so
							// a voice set on that slot before the shift is not kept there.
							logs_vs[99]=0;									//ログ記録用のボイスフラグをリセットしてあげるの
							log_voice[99]="empty";							//ログ記録用のボイス名称をリセットしてあげるの
							// If slot 0 is still blank or "empty", everything shifts down one so
							// the backlog starts at index 0, and the counter is set to 1.
							if(logs[0]==string.Empty || logs[0]=="empty"){	//最初が未記入だったら
								for(int b=0;b<99;b++){						//ずらす
									logs[b]=logs[b+1];
									logs_vs[b]=logs_vs[b+1];
									log_voice[b]=log_voice[b+1];
								}
								log_num=1;									//ログカウンターは１に設定し直し
							}
						}
						if(log_num==0){log_num=1;}
					// Leaves text_num on the shown line, which GetShowTextLength and ReturnTextNum
					// rely on.
					break;												//ブレーク
				}
			}
		}

	// Read flags are saved each time a line is shown, and the save system gets the raw line before
	// wrapping.
	QSaveQLoadScript.instanse.SaveDidRead();
	QSaveQLoadScript.instanse.SendLastText(text);
	LastName = string.Empty;										//ログ一件記録したんで名前は入れないよってやるの

	if(text.IndexOf("[r]")!=-1){
		text = text.Replace("[r]","\n");
	}
	// Wrapping is by character count. With a 70-character line, a 29-character chunk is cut, then
	// another from the remaining 41, and the last 12 stay. If the character at index 29 is 、 。 ）
	// or 」, the cut is made after 28 instead, so that mark opens the next chunk rather than a
	// line.
	int basenum=29; //テキストの読み込み表示の初期位置を変更する場合はこちらを変えてやりますよと
	string textbox=text; //テキストを変更するための
	string returntext=string.Empty; //改行テキストの代入先
	string donetext=string.Empty; //改行済みテキスト
	
	while(textbox.Length>basenum){
		if(textbox.Length>basenum){
			string check =textbox.Substring(basenum,1);							//basenum番目に記号があったら改行を調整してやる
			Debug.Log("s1="+check);
			if(check.Equals("、") || check.Equals("。") || check.Equals("）") || check.Equals("」")){	//改行位置の文字が記号だった場合は一文字前で改行する
				returntext = textbox.Substring(0,basenum-1);				//調整のための文字列作成
				textbox = textbox.Substring(basenum-1);						//調整後の残りの文字列セット
				Debug.Log("ok  NLtext="+returntext+" TxChack="+textbox);
			}else{
				returntext = textbox.Substring(0,basenum);					//調整のための文字列作成
				textbox = textbox.Substring(basenum);						//調整後の残りの文字列セット
				Debug.Log("el NLtext="+returntext+" TxChack="+textbox);
			}
		}
		
		if(returntext!=string.Empty){
			donetext=donetext+returntext+"\n";
			// returntext is rebuilt each pass as the wrapped part plus the unwrapped rest. The
			// value from the last pass becomes the result.
			returntext=donetext+textbox;								//調整後の文字列作成から残りの文字列を結合する
		}
	}
	
	// Lines of 29 characters or fewer never enter the loop and come back unchanged, apart from the
	// [r] conversion.
	if(returntext!=string.Empty){
		text=returntext;
	}

	return text;
//テキスト作成用のコードが終了場所
	
	}

	///<summary>
	///プログラム系（先頭[])の命令の実行と
	///ボイスの再生と
	///既読スキップ用のフラグを見いやで
	///</summary>
	static void CheckProgram(string stg){
		string[] comd;											//ファイル名とコマンドを分けておくとこ
		char[] SplitString = {' ', '='};						//半角スペースとイコールでハシッコして置く
		// Every kind of quote becomes a space before splitting on spaces and '='. For example, BG
		// file="A16" type="fade" becomes BG, file, A16, type, fade, so values sit at indices 2, 4
		// and 6.
		stg=stg.Replace('\'',' ');							//シングルクォーテーションを除去
		stg=stg.Replace('"',' ');							//ダブルクォーテーションを除去
		stg=stg.Replace('“',' ');							//カーブシングルクォーテーションを除去
		stg=stg.Replace('”',' ');							//カーブダブルクォーテーションを除去
		comd = stg.Split(SplitString,System.StringSplitOptions.RemoveEmptyEntries);			//半角スペースかイコールでスプリットして余分な空白を消す

		// AutoSave receives every command's tokens before the command itself is dispatched.
		QSaveQLoadScript.instanse.AutoSave(comd);                       //オートセーブ系を動かす

		if(comd[0].Equals("BG")){			//[BG file="A16" type="fade"]とかかったら
			Sprite2DBGImageScript.instanse.CutInOff();				//BGに戻しておいてやりますよ
			QSaveQLoadScript.instanse.SaveDidCG(comd[2]);				//CG回想保存
			// Six or more tokens pass three values, four or five pass file and type, and fewer
			// pass the file alone unless it is "empty".
			if(comd.Length>5){
				Sprite2DBGImageScript.instanse.ChangeBG(comd[2],comd[4],comd[6]);
			}else if(comd.Length>3){
				Sprite2DBGImageScript.instanse.ChangeBG(comd[2],comd[4]);
			}else if(comd.Length>1 && comd[2]!="empty"){
				Sprite2DBGImageScript.instanse.ChangeBG(comd[2],false);
			}
		//レターボックス
		}else if(comd[0].Equals("lbox")){
			// "on" and "true" in three casings turn the letterbox on. Any other value turns it
			// off.
			if(comd[1].Equals("on") || comd[1].Equals("ON") || comd[1].Equals("On") || comd[1].Equals("true") || comd[1].Equals("TRUE") || comd[1].Equals("True")){
				Sprite2DBGImageScript.instanse.LetBoxOn();				//レターボックスON！
				lb_switch=true;
			}else{
				lb_switch=false;
				Sprite2DBGImageScript.instanse.LetBoxOff();				//レターボックスOFF！
			}
		}else if(comd[0].Equals("CutBG")){			//カットイン表示
			QSaveQLoadScript.instanse.SaveDidCG(comd[2]);						//CG回想保存
			Sprite2DBGImageScript.instanse.CutInOn(comd[2]);
		}else if(comd[0].Equals("CutOff")){			//カットイン消去
			Sprite2DBGImageScript.instanse.CutInOff();
		}else if(comd[0].Equals("Event")){			//[Event file="1" type="temp"]
			Sprite2DBGImageScript.instanse.CutInOff();
			// A seventh token of true first shows a white background. More than seven tokens take
			// the type from index 8. Otherwise a true at index 4 also starts the event movie.
			if(comd.Length>6 && (comd[6]=="true" || comd[6]=="True" || comd[6]=="TRUE")){
				Sprite2DBGImageScript.instanse.ChangeOnylBG("white");		//背景追加の場合背景は消さない
			}
			if(comd.Length>7){
				QSaveQLoadScript.instanse.SaveDidCG(comd[2]);						//CG回想保存
				Sprite2DBGImageScript.instanse.ChangeBG(comd[2],comd[8]);
			}else if(comd[4]=="true" || comd[4]=="True" || comd[4]=="TRUE"){
				QSaveQLoadScript.instanse.SaveDidCG(comd[2]);						//CG回想保存
				Sprite2DBGImageScript.instanse.ChangeBG(comd[2],false);
				Sprite2DBGImageScript.instanse.PlayEventMovie(comd.Length>6 ? comd[6] : "false");
			}else{
				QSaveQLoadScript.instanse.SaveDidCG(comd[2]);						//CG回想保存
				Sprite2DBGImageScript.instanse.ChangeBG(comd[2],false);
			}
		}else if(comd[0].Equals("FG")){
			//C　立ち絵センター
			if(string.Compare("C" , comd[6],true)==0){						//大文字と小文字を区別しないで一致しているか確認する場合に使う
				Sprite2DTestScript.instanseC.ShowFGImage(comd[2],comd[4]);
			}
			
			//LL 立ち絵左端
			if(string.Compare("LL", comd[6],true)==0){
				Sprite2DTestScript.instanseLL.ShowFGImage(comd[2],comd[4]);
			}
			
			//RR 立ち絵右端
			if(string.Compare("RR", comd[6],true)==0){
				Sprite2DTestScript.instanseRR.ShowFGImage(comd[2],comd[4]);
			}
		
			//L 立ち絵左
			if(string.Compare("L", comd[6],true)==0){
				Sprite2DTestScript.instanseL.ShowFGImage(comd[2],comd[4]);
			}
			
			//R 立ち絵右
			if(string.Compare("R", comd[6],true)==0){
				Sprite2DTestScript.instanseR.ShowFGImage(comd[2],comd[4]);
			}
		}else if(comd[0].Equals("FO")){
			//c　立ち絵消す
			if(string.Compare("C", comd[2],true)==0){
				Sprite2DTestScript.instanseC.HideFGImage();
			}

			//LL 立ち絵消す
			if(string.Compare("LL", comd[2],true)==0){
				Sprite2DTestScript.instanseLL.HideFGImage();
			}
			
			//RR 立ち絵消す
			if(string.Compare("RR", comd[2],true)==0){
				Sprite2DTestScript.instanseRR.HideFGImage();
			}
			
			//L 立ち絵消す
			if(string.Compare("L", comd[2],true)==0){
				Sprite2DTestScript.instanseL.HideFGImage();
			}
			
			//R 立ち絵消す
			if(string.Compare("R", comd[2],true)==0){
				Sprite2DTestScript.instanseR.HideFGImage();
			}
			
			//全部消す
			if(string.Compare("ALL", comd[2],true)==0 || string.Compare("A", comd[2],true)==0){
				Sprite2DTestScript.instanseC.HideFGImage();
				Sprite2DTestScript.instanseLL.HideFGImage();
				Sprite2DTestScript.instanseRR.HideFGImage();
				Sprite2DTestScript.instanseL.HideFGImage();
				Sprite2DTestScript.instanseR.HideFGImage();
			}
			
		}else if(comd[0].Equals("t_move")){
			//立ち絵動かす
			
			string fgn=comd[2];
			
			if(fgn!="empty"){
				//C　立ち絵センター
				if(string.Compare("C", fgn,true)==0){
					// The action is read from index 3, right after the position value, for example
					// t_move pos=C shake.
					Sprite2DTestScript.instanseC.MoveAction(comd[3]);
				}
				
				//LL 立ち絵左端
				if(string.Compare("LL", fgn,true)==0){
					Sprite2DTestScript.instanseLL.MoveAction(comd[3]);
				}
				
				//RR 立ち絵右端
				if(string.Compare("RR", fgn,true)==0){
					Sprite2DTestScript.instanseRR.MoveAction(comd[3]);
				}
				
				//L 立ち絵左
				if(string.Compare("L", fgn,true)==0){
					Sprite2DTestScript.instanseL.MoveAction(comd[3]);
				}
				
				//R 立ち絵右
				if(string.Compare("R", fgn,true)==0){
					Sprite2DTestScript.instanseR.MoveAction(comd[3]);
				}
			}
			
		}else if(comd[0].Equals("plbgm")){							//BGM再生
			CreateSoundScript.instanse.LoadSoundIn(comd[2]);
		}else if(comd[0].Equals("stbgm")){							//BGM停止
			CreateSoundScript.instanse.StopSound();
		}else if(comd[0].Equals("feedoutbgm")){							//BGMフェードアウト
			if(comd.Length>2){
				// A time token after the value name is parsed as float. Without one, the sound
				// script's default fade is used.
				CreateSoundScript.instanse.FeedOutSound(float.Parse(comd[2]));
			}else{
				CreateSoundScript.instanse.FeedOutSound();
			}
		}else if(comd[0].Equals("ps")){							//SE再生
			CreateSeScript.instanse.LoadSE(comd[2]); 
		}else if(comd[0].Equals("stse")){							//SE停止
			CreateSeScript.instanse.StopSE();
		}else if(comd[0].Equals("psl")){							//ループSE再生
			CreateLoopSeScript.instanse.LoadSE(comd[2]);
		}else if(comd[0].Equals("stsel")){							//ループSE停止
			CreateLoopSeScript.instanse.StopSE();
		}else if(comd[0].Equals("pv")){							//ボイス再生
			//ログ用ボイスフラグ
			logs_vs[log_num]=1;
			log_voice[log_num]=comd[2];

			CreateVoiceScript.instanse.LoadSound(comd[2]);
		}else if(comd[0].Equals("OnName")){							//名前表示
			// The name goes in front of the next backlog entry and is cleared once that line is
			// shown.
			LastName=comd[2];										//ログ用名前保存
			CreateMessageWindowGUIScript.instanse.ShowName(comd[2]);
		}else if(comd[0].Equals("cpg1")){									//ネームウインドウ消す
			CreateMessageWindowGUIScript.instanse.show_name_window=false;
		}else if(comd[0].Equals("cpg")){									//ネームウインドウ消す
			CreateMessageWindowGUIScript.instanse.show_name_window=false;
		}else if(comd[0].Equals("cpgQ")){
			//空白処理
		}else if(comd[0].Equals("OnMes")){				//テキストウインドウとネームウインドウを出す子
			CreateMessageWindowGUIScript.instanse.show_msg_window=true;
			CreateMessageWindowGUIScript.instanse.show_name_window=false;
		}else if(comd[0].Equals("jump")){				//ジャンプ[jump storage="scenario.txt" target="*label"]
			// With target only, this jumps within the current file. With storage, it reads the new
			// file, sets text_num to 0 and, if a target follows at index 3, jumps to the label at
			// index 4. GetShowText's increment after this call moves one line on.
			if(comd.Length>=3){
				if(comd[1]=="target"){
					SenarioJump(comd[2]);
				}
				if(comd[1]=="storage"){
					SecnarioTextName = comd[2];
					text_num=0;
					ReadFile();
					if(comd.Length>=5 && comd[3]=="target"){
						SenarioJump(comd[4]);
					}
				}
			}
		}else if(comd[0].Equals("SQ")){				//選択肢処理
			//裏では要求された行数まで移動しておく記事は自動選択肢表示
			SelectDialog();						//選択肢の時の特殊命令
		}else if(comd[0].Equals(";//")){//[; コメント文]　コメント
			//空白処理
		}else if(comd[0].Equals(";")){//[; コメント文]　コメント
			//空白処理
		}else if(comd[0].Equals("end")){			//エンディングムービー（スタッフロール）再生して戻れるならゲームタイトルへ行っちゃうので基本終了ね
			CreateMessageWindowGUIScript.instanse.show_msg_window=false;
			CreateMessageWindowGUIScript.instanse.show_name_window=false;
			CreateMessageWindowGUIScript.instanse.stopscenario();
			CreateMessageWindowGUIScript.instanse.callbk();
			FadeInOutScript.StartAlphaFade( Color.black, false, 2.0f,0.0f,()=>{
				blsw=true;
			});
			lebelname="EndingScene";
			acrosstimer = 0.0f;
			acrossnow=true;
		}else if(comd[0].Equals("badend")){			//バッドエンドムービー再生するとこ
			CreateMessageWindowGUIScript.instanse.show_msg_window=false;
			CreateMessageWindowGUIScript.instanse.show_name_window=false;
			CreateMessageWindowGUIScript.instanse.stopscenario();
			CreateMessageWindowGUIScript.instanse.callbk();
			FadeInOutScript.StartAlphaFade( Color.black, false, 2.0f,0.0f,()=>{
				blsw=true;
			});
			lebelname="GameTitle";
			acrosstimer = 0.0f;
			acrossnow=true;
			CreateVoiceScript.instanse.StopVoice();
		}else if (comd[0].Equals("Ending_SetUp")) {    //エンディング日数をカウント
            CreateMessageWindowGUIScript.instanse.show_msg_window = false;
            CreateMessageWindowGUIScript.instanse.show_name_window = false;
            // The ending flag named at index 2 is saved before the same fade-out and switch to
            // EndingScene.
            QSaveQLoadScript.instanse.EndingFlgSave(comd[2]);
            CreateMessageWindowGUIScript.instanse.stopscenario();
			CreateMessageWindowGUIScript.instanse.callbk();
			FadeInOutScript.StartAlphaFade( Color.black, false, 2.0f,0.0f,()=>{
				blsw=true;
			});
			lebelname="EndingScene";
			acrosstimer = 0.0f;
			acrossnow=true;
		}else if(comd[0].Equals("clif")){				//ifが偽ならこのタブの一番下まで一気に飛ぶ
			// Skips to [endif] unless the ending flag named at index 2 has already been saved.
			ConditionalClesrBranch(comd[2]);
		}else if(comd[0].Equals("if")){				//if 条件が偽ならこのタブの一番下まで一気に飛ぶ
			ConditionalBranch();
		}else if(comd[0].Equals("endif")){			//if のエンドポイント
			//if で大丈夫だった時は何も処理をしないで素通りする専用（フラグ立てないとここを素通りしはしない）
		}else if(comd[0].Equals("compare3")){			//３つの変数を比較して移動するところ
			VariableCompare();
		}else if(comd[0].Equals("s")){				//シナリオストップ
			CreateMessageWindowGUIScript.instanse.stopscenario();
		}else if(comd[0].Equals("SceneEnd")){				//シナリオ終了　既読フラグ保存
			//stjの優先度はここが一番高い
			if(stj!=string.Empty){
				//stjの処理はここが大本
				CreateMessageWindowGUIScript.instanse.WaitTime("1000");
				FadeInOutScript.StartAlphaFade( Color.black, false, 2.0f,0.0f,()=>{
					blsw=true;
				});
				lebelname="SceneMode";
				acrossnow=true;
				Resources.UnloadUnusedAssets();
			}else{
				QSaveQLoadScript.instanse.SaveDidScene(comd[2]);
			}
		}else if(comd[0].Equals("wait")){			//なにもしない
		}else if(comd[0].Equals("DQ")){		//選択肢を測る
		}else if(comd[0].Equals("eval")){		//変数放り込むよ
			VariableOperate();
		}else if(comd[0].Equals("sysbtopt")){		//どうでもいい命令
			//フィルム用なのだ
		}else if(comd[0].Equals("position")){		//どうでもいい命令
			
		}else if(comd[0].Equals("wm")){		//フィルムでは用途不明
			Debug.Log("call");
		}else if(comd[0].Equals("MovieStop")){		//映像止める命令
			Sprite2DBGImageScript.instanse.MovieStop();
		}else if(comd[0].Equals("ClickMap")){		//クリックマップの赤を変えておく
			ClickableMapScript.instanse.SetClickMapRed("bgimage",comd[2]);
		}else if(comd[0].Equals("MapSet")){		//クリックマップにファイル名差し込む
			// The slot number at index 2 must parse as an int. The file name is at index 4.
			ClickableMapScript.instanse.ClickMapSet(int.Parse(comd[2]),comd[4]);
		}else if(comd[0].Equals("ClickMapEnd")){		//クリックマップ表示終了
			//読み送りだけで処理は何もなし！
		}else if(comd[0].Equals("current")){		//どうでもいい命令
			//フィルム用なのだ
		}else{													//プログラムに存在しない命令だった場合
		// Any command not listed is only logged, with its tokens joined by spaces.
		string showtx=string.Empty;
			foreach(string s in comd){
				showtx+=s;
				showtx+=" ";
			}
			Debug.Log ("error : "+showtx);
		}
	}

	///<summary>
	///ロード画面で再ロードするための
	///</summary>
	public static void ReadFileLoad(){
		// Reads the file named by SecnarioTextName, so StnBring should be called first when
		// restoring a save.
		ReadFile();
	}

	///<summary>
	///QloadとQsaveに向けてシナリオファイル名を返すところ。
	///</summary>
	public static string StnReturn(){
			return SecnarioTextName;
		}

	///<summary>
	///Qloadで読み込んだのをぶち込む
	///<summary>
	public static void StnBring(string scn){
			SecnarioTextName=scn;
		}
	
	///<summary>
	///ロード時にログウインドウに入れ込むのはここを使う
	///</summary>
	public static void RoadBackLogFirst(string scn){
		// Seeds slot 0 with the restored text, so the next logged line goes to slot 1.
		log_num=1;					//log_numは最初から１で設定しておく
		logs[0]=scn;				//ログ上の渡された名前をぶち込む
	}

	///<summary>
	///ロード時にログウインドウに入れ込むのはここを使う
	///</summary>
	public static void RoadBackLogVoice(string vname){
		log_voice[0]=vname;		//ログ上の渡されたボイス名称をぶち込む
		logs_vs[0]=1;			//ログ上の渡されたボイスフラグをぶち込む
	}

	///<summary>
	///戻る命令が来た場合にシナリオの読み進み方を１戻す奴
	///</summary>
	public static void ShowTextNumMinas(){
		text_num--;
	}
	
	///<summary>
	///シナリオの読み進み行数を１行増やすやつ
	///</summary>
	public static void ShowTextNumPlus(){
		text_num++;
	}

	///<summary>
	///テキストを読んでいる行数を調べるよ
	///</summary>
	public static int ShowLogLength(){
		return log_num;											//テキストログがあるか
	}

	///<summary>
	///返されたテキストログを返すやつ
	///</summary>
	public static string ShowLog(int num){
		return logs[num];										//指定されたテキストログを返すやよ
	}

	///<summary>
	///返されたテキストログを返すやつ
	///</summary>
	public static int ShowLogi(int num){
		return logs_vs[num];										//指定されたボイスログを返すやよ
	}
	
	///<summary>
	///返されたボイスログ名を返すやつ
	///</summary>
	public static string ShowLogv(int num){
		return log_voice[num];											//指定されたボイスログを返すやよ
	}
	
	///<summary>
	///現在処理されている文章の行を返しますよ
	///</summary>
	public static int ReturnTextNum(){
		// After GetShowText this is the index of the line currently on screen.
		return text_num;
	}
	
	///<summary>
	///返されたレターボックスのスイッチを返すのじゃ
	///</summary>
	public static bool Lbox_sw(){
		return lb_switch;
	}

	///<summary>
	///レターボックスのスイッチを設定するのじゃ
	///</summary>
	public static void Lbox_sw(bool lsw){
		lb_switch=lsw;
	}
	

	///<summary>
	///渡された数の行数まで移動して移動してやります
	///</summary>
	public static void SendTextNum(int sendnum){
		text_num=sendnum;
	}


	///<summary>
	///選択肢の行まで戻してやるのじゃ
	///</summary>
	private static void serectreturn(){
		// Walks back from text_num to the nearest line that is exactly "[SQ]", then one more,
		// leaving text_num just before it.
		while(true){
			if (texts[text_num].Equals("[SQ]")) {				//選択肢
				break;
			}
			text_num--;
		}
		text_num--;
	}

	///<summary>
	///cpgの行まで戻してやるのじゃ
	///</summary>
	private static void cpgreturn(){
		Debug.Log("tn1="+text_num);
		while(true){
			// IndexOf matches any line containing "[cpg", so cpg, cpg1 and cpgQ all stop the walk
			// back.
			if (texts[text_num].IndexOf("[cpg")!=-1) {
				break;
			}
			text_num--;
		}
		text_num--;
		Debug.Log("tn2="+text_num);
	}
	
	///<summary>
	///既読スキップのフラグの配列を渡すところ。
	///</summary>
	public static string[] SenddidreadNum(){
		// One string per line flag, such as "0" or "1", in line order for the save system.
		string[] dids= new string[didreadnum.Length];
		for(int i=0;i<didreadnum.Length;i++){
			dids[i]=string.Empty + didreadnum[i];
		}
		return dids;
	}
	
	///<summary>
	///ロードから既読スキップのフラグの配列を再設定するとこ
	///</summary>
	public static void SendDidLoadData(string[] readedcom){
		// Copies only as many flags as both arrays hold, so a save taken from a longer or shorter
		// file is cut to fit. Entries must parse as int.
		for(int i=0;i<readedcom.Length && i<didreadnum.Length;i++){
			didreadnum[i]=int.Parse(readedcom[i]);
		}
	}

	//ここから変数用の命令
	///<summary>
	///変数取得用に数字を渡してやる
	///</summary>
	public static int[] SendVNum(){
		// Returns the live array, so changes made by the caller change the variables directly.
		return VariableNum;
	}
	
	///<summary>
	///変数取得用に変数名を渡してやる
	///</summary>
	public static string[] SendVName(){
		return VariableName;
	}

	///<summary>
	///ロード時に変数内容を再設定してやる
	///</summary>
	public static void CatchVNum(int[] num){
		// Copies into the existing 400-entry array. A longer source array makes CopyTo throw.
		num.CopyTo(VariableNum,0);
	}

	///<summary>
	///ロード時に変数名を再設定してやる
	///</summary>
	public static void CatchVName(string[] name){
		// Replaces the name table itself. VariableNamechack expects at least 200 non-null entries.
		VariableName=name;
	}
	
	///<summary>
	///ログをリセットする
	///<summary>
	public static void resetlog(){
			// New arrays are filled with "empty", and slots 0 and 1 are set blank, so the first
			// logged line lands in slot 0.
			logs=new string[100];
			logs_vs = new int[100];	
			log_voice = new string[100];
			for(int i=0;i<100;i++){
				logs_vs[i]=0;
				logs[i]="empty";
				log_voice[i]="empty";
			}
			logs[0]=string.Empty;
			logs[1]=string.Empty;
			log_num=0;
		}

	///<summary>
	///指定名称まで移動するための操作を行うところ、一行ずつ調べる
	///</summary>
	public static void SenarioJump(string stg) {
		int i = 0;
		Debug.Log("jump t="+stg);
		// The line must equal the label exactly, so a label line with trailing text does not
		// match. The first match wins. If nothing matches, text_num is left where it was.
		foreach (string sd in texts) {
			if(texts[i].Equals(stg)){
				text_num=i;
				break;
			}
			i++;
		}
		Debug.Log("jump sarch end");
	}
	
	///<summary>
	///選択肢を作る命令のやつを入口出口ごとに引っこ抜く作業を行う
	///切り分けて作る命令が一つしかないから時系列順に入口からと出口を指定して回るのと、
	///見にいくテキストのビュー配列に送り込んでやる事、
	///作りやすさを考慮すると後者
	///</summary>
	private static void SelectDialog(){
		// Gathers the lines from the current [SQ] line through the first "[s]". For example, with
		// text_num 10 and [s] at 15, Dialog holds 6 lines and text_num ends on 15.
		int movenum = text_num;											//作るための配列の下限を設定する		
		int maxnum = text_num;											//作るための配列の上限を設定する
		int totalnum = 0;
		while(true){
			if (texts[maxnum].Equals("[s]")) {
				maxnum++;
				break;
			}
			maxnum++;
		}

		string[] Dialog = new string[maxnum - movenum];					//指定された数のテキスト需要量を計算して配列を作る
		for (int i = movenum; i < maxnum; i++) {						//移動しながら切り分けテキスト配列に命令を入れていくテラワッロス
			Dialog [totalnum] = texts [i];
			totalnum++;
		}
		//選択肢の表示
		jumpstg=CreateDialogScript.instanse.CreateDialog (totalnum, Dialog);					//今度はインスタンスを作って受け取る
		CreateMessageWindowGUIScript.instanse.Callselectdialog (jumpstg);			//次はメッセージウインドウスクリプトを見に行く
		
		text_num = maxnum-1;																//終了位置を代入してやる
	}

//変数関連操作
	///<summary>
	///与えられたエンディングフラグのセーブが行われていたらジャンプをしない
	///<summary>
	private static void ConditionalClesrBranch(string name) {
        // If the named ending flag has not been saved, text_num moves to the first following
        // [endif] line. GetShowText's increment then resumes after it.
        if (!QSaveQLoadScript.instanse.ChackEndingFlg(name)) {
			int moving = text_num;												//エリアを拡大しないように位置記憶からカウンターをする
			while(true){
				if (texts[moving].Equals("[endif]")) {							//if終了を見付けたらそこで止まるするの
					text_num=moving;
					break;
				}
				moving++;														//調べているので歩く
			}
		}
		
	}

	///<summary>
	///変数の比較をして移動する命令
	///</summary>
	private static void VariableCompare(){
		int moving = text_num;												//エリアを拡大しないように位置記憶からカウンターをする
		string[] ifsort;													//与えられた指定数以下や以上の場合を探すための
		char[] SplitString = {' ', '='};									//ファイル名とコマンドを分けておくとこ
		// The raw line is used, so "[compare3 a b c]" becomes "[compare3", "a", "b", "c" and
		// indices 1 to 3 are the three variable names.
		string text = texts[text_num];										//現在読んでいる文を受け取る
		text=text.Replace("[eval exp=\"",string.Empty);					//命令部分を除去
		text=text.Replace("\"]",string.Empty);						//ダブルクォーテーションを除去
		text=text.Replace("]",string.Empty);							//]を除去
		text=text.Replace("+",string.Empty);							//+を除去
		text=text.Replace("-",string.Empty);							//-を除去

		ifsort = text.Split(SplitString,System.StringSplitOptions.RemoveEmptyEntries);			//半角スペースかイコールでスプリットして余分な空白を消す

		//比較という名のもとに変数名をチェックを行う
		int varindex = VariableNamechack (ifsort [1]);
		int varindex2 = VariableNamechack (ifsort [2]);
		int varindex3 = VariableNamechack (ifsort [3]);

		// Reading continues only when the first variable is larger than both others. Otherwise it
		// jumps to [com2] if the second is below the third, or to [com1] if not. For example, 5,
		// 3, 7 goes to [com2].
		if (VariableNum [varindex2] < VariableNum [varindex3]) {
			if(VariableNum [varindex3] < VariableNum [varindex]){
				//条件が整ったので調節命令の解除まで
			}else{
				while(true){
				if (texts[moving].Equals("[com2]")) {			//com2を見付けたらそこで止まるするの
						text_num=moving;										//
						break;													//
					}
					moving++;													//行送り
				}
			}
		}else{
			if(VariableNum [varindex2] < VariableNum [varindex]){
			}else{
				while(true){
					if (texts[moving].Equals("[com1]")) {			//com1を見付けたらそこで止まるするの
						text_num=moving;										//
						break;													//
					}
					moving++;													//行送り
				}
			}
		}
		moving=0;																//移動要素をゼロクリアする
	}
	
	///<summary>
	///条件分岐の命令のやつ
	///<summary>
	private static void ConditionalBranch(){
		int moving = text_num;												//エリアを拡大しないように位置記憶からカウンターをする

		if(!Conditional ()){												//条件分岐をするのじゃ
			while(true){
				if (texts[moving].Equals("[endif]")) {						//if終了を見付けたらそこで止まるするの
					text_num=moving;
					break;
				}
				moving++;													//調べているので歩く
			}
		}
		moving=0;															//見られてる要素をゼロクリアする
	}
	
	///<summary>
	///与えられた式が真か偽かを判定する命令のやつ
	///<summary>
	private static bool Conditional(){
		string[] ifsort;													//与えられた指定数以下や以上の場合を探すための
		char[] SplitString = {' ', '='};									//ファイル名とコマンドを分けておくとこ
		int num = 0;														//与えられた数字をぶち込む
		// The operator is removed before splitting, so the raw line needs spaces around it. For
		// example, [if exp="f <= 3"] becomes the tokens "f" and "3".
		string text = texts[text_num];										//現在読んでいる文を受け取る
		bool chanse = false;												//戻り値の命令
		text=text.Replace("[if exp=\"",string.Empty);						//余分な命令を除去
		text=text.Replace("\"]",string.Empty);
		text=text.Replace("<",string.Empty);
		text=text.Replace(">",string.Empty);
		text=text.Replace("==",string.Empty);
		text=text.Replace("=",string.Empty);

		ifsort = text.Split(SplitString,System.StringSplitOptions.RemoveEmptyEntries);				//半角スペースかイコールでスプリットして余分な空白を消す

		int varindex = VariableNamechack (ifsort [0]);						//はいっているかだけチェック
		
		//判定
		if (varindex < 200) {
			num =int.Parse(ifsort [1]);											//イコールの後の数字が入る
			// The operator is chosen from the raw line in this order so that "<=" and ">=" are
			// found before "<" and ">". For example, with f at 2, "f <= 3" is true.
			if(texts[text_num].Contains("==")){						//＝＝が含まれていた場合のみ有効
				if(VariableNum [varindex]==num){						//変数語の内容とあたいを比べておいてやるぞ
					chanse=true;
				}
			}else if(texts[text_num].Contains("<=")){				//＜＝（以下）が含まれていた場合のみ有効
				if(VariableNum [varindex]<=num){						//変数語の内容とあたいを比べておいてやるぞ
					chanse=true;
				}
			}else if(texts[text_num].Contains("<")){				//＜（未満）が含まれていた場合のみ有効
				if(VariableNum [varindex]<num){							//変数語の内容とあたいを比べておいてやるぞ
					chanse=true;
				}
			}else if(texts[text_num].Contains(">=")){				//＞＝（以上）が含まれていた場合のみ有効
				if(VariableNum [varindex]>=num){						//変数語の内容とあたいを比べておいてやるぞ
					chanse=true;
				}
			}else if(texts[text_num].Contains(">")){				//＞（より大きい）が含まれていた場合のみ有効
				if(VariableNum [varindex]>num){							//変数語の内容とあたいを比べておいてやるぞ
					chanse=true;
				}
			}else if(texts[text_num].Contains("=")){				//＝が含まれていた場合のみ有効
				if(VariableNum [varindex]==num){						//変数語の内容とあたいを比べておいてやるぞ
					chanse=true;
				}
			}
		} 
		return chanse;														//判定された判定が入っているのだ
	}
	
	///<summary>
	///テスト変数配列を初期化する
	///<summary>
	private void ResetVariable(){
		// Clears slots 0 to 199 of both tables and marks every name free.
		for(int i=0;i<200;i++){
			VariableNum [i]=0;
			VariableName [i]= "empty";
		}
	}

	///<summary>
	///指定された変数名の数値を返すやつ
	///<summary>
	public static int ReturnVariableInt(string name){
		Debug.Log("name="+name+" int="+VariableNamechack(name));
		// An unknown name returns the value at 200 plus the first free slot, in the upper half of
		// VariableNum.
		return VariableNum[VariableNamechack(name)];
	}


	///<summary>
	///変数操作命令の+=とか-=とか=とか
	///<summary>
	private static void VariableOperate(){
		string[] eval;													//変数放り込むための
		char[] SplitString = {' ', '='};								//ファイル名とコマンドを分けておくとこ
		int num = 0;													//計算する数字入れる
		string text = texts[text_num];									//現在読んでいる文を受け取る
		text=text.Replace("[eval exp=\"",string.Empty);				//命令部分を除去
		text=text.Replace("\"]",string.Empty);					//ダブルクォーテーションを除去
		// Signs are stripped before splitting. For example, [eval exp="f += 2"] becomes "f" and
		// "2". The raw line still decides the operation.
		text=text.Replace("+",string.Empty);						//+を除去
		text=text.Replace("-",string.Empty);						//-を除去

		eval = text.Split(SplitString,System.StringSplitOptions.RemoveEmptyEntries);			//半角スペースかイコールでスプリットして余分な空白を消す
		
		int varindex = VariableNamechack (eval [0]);						//名前がテキストテーブルか変数テーブルがきちんと返されているかチェックする
		int mathset = 0;												//算数的な足し算や引き算を判定させてやるためのもの
		
		//ここから数を足したり引かせたりするやつ

		if (texts[text_num].Contains("+=") || texts[text_num].Contains("+")) {										//＋＝か＋を含んでいたら
			mathset = 1;												//足し算判定
			if (varindex != 1000) {											//変数枠が見つからない場合は1000が戻ってくる
				if(varindex<200){
					num = int.Parse(eval [1]);								//変数が整っていてさえもらえればこっちで計算するよ
					VariableNum [varindex] = VariableNum [varindex] + num;	//変数の今の数字に変数から渡された数字をぶち込む
				}else{
					// A new name takes the free slot VariableNamechack found and starts at the
					// given value, or at its negative for subtraction. A result of 1000 means the
					// table is full, and nothing is stored.
					VariableName[varindex-200]=eval[0];						//変数が見付からないようなら新しい変数用のテーブルに格納する
					num = int.Parse(eval [1]);								//変数を格納したらとりあえず名前と放り込んだ数字を調べる
					VariableNum[varindex-200]=num;							//格納準備が終わったら数字を格納する
				}
			}
		} else if (texts[text_num].Contains("-=") || texts[text_num].Contains("-")) {								//ー＝かー 算数的な引き算の判定
			mathset = 2;													//ひき算判定
			if (varindex != 1000) {											//変数枠が見つからない場合は1000が戻ってくる
				if(varindex<200){
					num = int.Parse(eval [1]);								//数字を取り出す
					VariableNum [varindex] = VariableNum [varindex] - num;	//変数の今の数字から渡された数字を引く
				}else{
					VariableName[varindex-200]=eval[0];						//変数が見付からないようなら新しい変数用のテーブルに格納する
					num = int.Parse(eval [1]);								//変数を格納したらとりあえず名前と放り込んだ数字を調べる
					VariableNum[varindex-200]=-num;							//格納準備が終わったら数字を格納する
				}
			}
		} else if (texts[text_num].Contains("=")) {	//ここから＝演算
			mathset=5;																//とりあえず入れ物を作っといてやるぞ
			if (varindex != 1000) {													//変数枠が見つからない場合は1000が戻ってくる
				if(varindex<200){													//既存の変数の場合
					num = int.Parse(eval [1]);								//＝だったら数字を変数に代入する
					VariableNum [varindex] = num;							//変数に渡された数字をぶち込む
				}else{
					VariableName[varindex-200]=eval[0];						//変数が見付からないようなら新しい変数用のテーブルに格納する
					num = int.Parse(eval [1]);								//変数を格納したらとりあえず名前と放り込んだ数字を調べる
					VariableNum[varindex-200]=num;							//格納準備が終わったら数字を格納する
				}
			}
		}
	}
	
	///<summary>
	///スクリプト読み込んだ際に変数名を数値に置き換えるためのチェック
	///<summary>
	private static int VariableNamechack(string stg){
		// Returns 0-199 for a known name, 200 plus the first free slot for a new one, or 1000 when
		// all 200 slots are used. For example, with "a" and "b" in slots 0 and 1 and the rest
		// free, "c" gives 202.
		int returnnumber = 1000;
		for (int i = 0; i < 200; i++) {
			if(VariableName[i].Equals(stg)){							//変数名が合致していたら
				returnnumber=i;									//その場所を記録する
				return returnnumber;
			}
		}

		for(int i=0;i<200;i++){
			if(VariableName[i].Equals("empty")){						//変数名が空いていたら登録対象
				returnnumber=i+200;									//空いている変数枠を返すよ
				return returnnumber;
			}
		}
		return 1000;												//見つかんない場合は1000を返す
	}

	///<summary>
	///waitコマンドから待ち時間を取り出します
	///</summary>
	private static string WaitTimeCount(string time){
		string wtime = time;
		string[] ifsort;												//コマンドを分けたもの
		char[] SplitString = {' ', '='};								//ファイル名とコマンドを分けておくとこ
		wtime=wtime.Replace("]",string.Empty);						//]を消す
		wtime=wtime.Replace('\'',' ');							//シングルクォーテーションを除去
		wtime=wtime.Replace('"',' ');							//ダブルクォーテーションを除去
		wtime=wtime.Replace('“',' ');							//カーブシングルクォーテーションを除去
		wtime=wtime.Replace('”',' ');							//カーブダブルクォーテーションを除去
		// For example, [wait time="1500"] becomes "[wait", "time", "1500", so index 2 is the time
		// string handed to WaitTime.
		ifsort = wtime.Split(SplitString,System.StringSplitOptions.RemoveEmptyEntries);			//半角スペースかイコールでスプリットして余分な空白を消す
		
		return ifsort [2];									//三個目が時間
	}

	///<summary>
	///GUIでテクスチャーを描くところ
	///</summary>
	void OnGUI() {
		// Depth 1 sets where this black cover sits among the other OnGUI layers. It is drawn every
		// frame once blsw is set.
		GUI.depth = 1;						//描画深度順位１
		if(blsw){
			GUI.DrawTexture(new Rect(0f, 0.0f, Screen.width, Screen.height),bgblack);//黒背景を描画してやる
		}
	}
}
