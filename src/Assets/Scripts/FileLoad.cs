/*
 * Finds and loads game asset files from folders next to the data folder. ResetFileLoad records
 * which numbered patch folders (p001 to p999) exist and reads env settings, from plain env.txt or
 * encrypted env.cof, that set the brand, title, material folder and save path. Loaders search
 * patch folders from the highest number down, then the material folder, or the save path for
 * SaveData. For .png they also accept .psm files. The bytes found become textures or audio clips,
 * and a missing texture is replaced by a transparent 1x1 one.
 */
using UnityEngine;
using System.Security.Cryptography; //暗号化に利用する
using System.Text;//文字列処理に利用する
using System.IO;
using System;

public class FileLoad : MonoBehaviour {
	/// <summary>
	/// Highest patch folder number found. Loaders scan down from it, so while it is 0 no patch
	/// folder is searched.
	/// </summary>
	static int LastNum = 0;
	static bool[] FileFind = new bool[1000];
	/// <summary>
	/// LoadTexture2D sets this true before loading, and FileByteLoad sets it false on a miss, so
	/// the caller can tell that the file was missing.
	/// </summary>
	static bool ChackLastReadSucssece = false;
	public static string CompanyName = "Brand";
	public static string GameName = "Title";
	public static string MaterialName = "GameMaterial";
	/// <summary>
	/// 999 means no save path override. EnvSet sets 0 or 2, and SavePath then uses SavePathst.
	/// </summary>
	static int SavePathsw = 999;
	static string SavePathst = string.Empty;
	static int FirstReadChack = 999;

	static Texture2D clear; //透明の1x1ピクセルテクスチャを用意しておく

	/// <summary>
	/// Awake runs before Start, so the transparent texture exists before Start-time code can call
	/// the loaders.
	/// </summary>
	void Awake () { // ←Start() じゃないよ
		// 透明の 1x1 テクスチャを作成しておく
		clear = new Texture2D(1, 1);
		clear.SetPixel(0, 0, new Color(0, 0, 0, 0));
		clear.Apply();
	}//Awake

	/// <summary>
	/// Call this before loading. Until it runs, LastNum stays 0 and MaterialName keeps its default,
	/// so only the default material folder is searched.
	/// </summary>
	public static void ResetFileLoad(){
		PatchFileSarch();
		ChackENV ();
		
		// 透明の 1x1 テクスチャを作成しておく
		clear = new Texture2D(1, 1);
		clear.SetPixel(0, 0, new Color(0, 0, 0, 0));
		clear.Apply();
		
		Debug.Log ("FileLoad Setting");
	}//ResetFileLoad
	
	static void ChackENV(){
		string ENVpath = string.Empty;
		string ENVfileName = string.Empty;
		
		//envを走査
		ENVfileName = "env.txt";
		// env.txt is looked for beside the data folder first, then in the fixed GameMaterial
		// folder, whatever MaterialName is.
		ENVpath = Application.dataPath + "/../" + ENVfileName;
		if(!File.Exists (ENVpath)){
			ENVpath = Application.dataPath + "/../GameMaterial/" + ENVfileName;
		}
		
		string[] get;
		if(File.Exists (ENVpath)){
			FileInfo fileInfo = new FileInfo(ENVpath);
			try{
				using(StreamReader sr = new StreamReader(fileInfo.OpenRead(), Encoding.UTF8)){
					// Splitting on both \r and \n and dropping empty entries handles CRLF and LF
					// files alike and skips blank lines.
					get = sr.ReadToEnd().Split(new char[]{'\r','\n'}, StringSplitOptions.RemoveEmptyEntries);
					EnvSet (get);
				}
			}
			catch(FileNotFoundException e){
			}
		}else{
			//暗号化したenvを走査
			ENVfileName = "env.cof";
			// The whole env.cof file is treated as one base64 ciphertext, decrypted with a fixed
			// password.
			ENVpath = Application.dataPath + "/../" + ENVfileName;
			if(!File.Exists (ENVpath)){
				ENVpath = Application.dataPath + "/../GameMaterial/" + ENVfileName;
			}	
			if(File.Exists (ENVpath)){
				//すべて読み込む
				StreamReader sr = new StreamReader(ENVpath);
				string textLines = sr.ReadToEnd();
				
				sr.Close();
				
				//暗号化文字列を戻す
				var pass = DecryptString(textLines, "ENV_PASSWORD_PLACEHOLDER");
				
				//でコードした文字をわける
				get = pass.Split(new char[]{'\r','\n'}, StringSplitOptions.RemoveEmptyEntries);
				// The first decrypted line is taken as the material folder name as it stands. A
				// later material= line passed to EnvSet can still override it.
				MaterialName = get[0];
				
				EnvSet (get);
			}
		}
		Debug.Log ("MaterialName=" + MaterialName);
	}//ChackENV
	
	/// <summary>
	/// Each line is read as key=value by splitting on '='. Lines without a value are ignored, and a
	/// later line overwrites an earlier one with the same key. A value containing '=' is cut short:
	/// "sp0=a=b" stores "a".
	/// </summary>
	static void EnvSet(string[] GetPath){
		//環境設定
		foreach (var s in GetPath){
			string[] dialogs = s.Split(new char[]{'\r','\n', '='}, StringSplitOptions.RemoveEmptyEntries);
			if(dialogs.Length > 1){
				if(dialogs[0] == "sp00" || dialogs[0] == "sp0"){
					SavePathsw = 0;
					SavePathst = dialogs[1];
					continue;
				}else if(dialogs[0] == "sp01" || dialogs[0] == "sp1"){
				}else if(dialogs[0] == "sp02" || dialogs[0] == "sp2"){
					SavePathsw = 2;
					SavePathst = dialogs[1];
				}else if(dialogs[0] == "sp03" || dialogs[0] == "sp3"){
				}else if(dialogs[0] == "sp04" || dialogs[0] == "sp4"){
				}else if(dialogs[0] == "sp05" || dialogs[0] == "sp5"){
				}else if(dialogs[0] == "Brand" || dialogs[0] == "brand"){
					CompanyName = dialogs[1];
				}else if(dialogs[0] == "Title" || dialogs[0] == "title"){
					GameName = dialogs[1];
				}else if(dialogs[0] == "Material" || dialogs[0] == "material"){
					MaterialName =  dialogs[1];
				}
			}			
		}
		Debug.Log ("SavePath=" + SavePathsw + "/" + SavePathst);
	}//EnvSet
	
	/// <summary>
	/// The base64 text is decoded, then decrypted with Rijndael's default 256-bit key and 128-bit
	/// block, so 32 key bytes and 16 IV bytes are derived from the password. Bad base64 or a wrong
	/// key throws.
	/// </summary>
	public static string DecryptString(string sourceString, string password){
		RijndaelManaged rijndaelCipher = new RijndaelManaged();
		byte[] key, iv;
		GenerateKeyFromPassword(password, rijndaelCipher.KeySize,
			out key, rijndaelCipher.BlockSize, out iv);
		rijndaelCipher.Key = key;
		rijndaelCipher.IV = iv;
		
		var encryptedData = Convert.FromBase64String(sourceString);
		var decryptor = rijndaelCipher.CreateDecryptor();
		byte[] originalBytes = decryptor.TransformFinalBlock(
			encryptedData, 0, encryptedData.Length);
		decryptor.Dispose();
		rijndaelCipher.Clear();
		
		return Encoding.UTF8.GetString(originalBytes);
	}//DecryptString
	
	/// <summary>
	/// PBKDF2 is run with 1000 iterations. The key and the IV come from consecutive output of the
	/// same stream, so taking the IV first would change both values.
	/// </summary>
	private static void GenerateKeyFromPassword(string password,int keySize,
	                                            out byte[] key, int blockSize, out byte[] iv){
		var salt = Encoding.UTF8.GetBytes("SALT_PLACEHOLDER");
		
		var deriveBytes = new Rfc2898DeriveBytes(password, salt);
		deriveBytes.IterationCount = 1000;
		key = deriveBytes.GetBytes(keySize / 8);
		iv = deriveBytes.GetBytes(blockSize / 8);
	}//GenerateKeyFromPassword
	
	/// <summary>
	/// Builds names with three digits: 7 gives "p007", 42 gives "p042", 123 gives "p123". The flags
	/// are cleared first so that a rescan reflects folders that are now gone.
	/// </summary>
	static void PatchFileSarch(){//使用する対象は p + 3桁の数字で
		for(int i = 0; i < FileFind.Length; i++)
			FileFind[i] = false;
		var path = string.Empty;
		var str = string.Empty;
		for(int i = 1; i < 1000; i++){
			if(i < 10){
				str = "p00" + i;
			}else if(i < 100){
				str = "p0" + i;
			}else{
				str = "p" + i;
			}
			path = Application.dataPath + "/../" + str;
			if(Directory.Exists (path)){
				FileFind[i] = true;
				LastNum = i;
			}
		}
	}//PatchFileSarch
	
	static byte[] LoadBytes(string path)//使用する対象のbyteを読み込んでreturn
	{
		var fs = new FileStream(path, FileMode.Open, FileAccess.Read);
		var bin = new BinaryReader(fs);
		var Objbyte=bin.ReadBytes((int)bin.BaseStream.Length);
		bin.Close();
		return Objbyte;
	}//LoadBytes
	
	/// <summary>
	/// A .psm file is a PNG with its first byte raised by 100. Subtracting 100 (wrapping mod 256)
	/// restores it; a stored 237 becomes 137, the first byte of the PNG signature.
	/// </summary>
	static byte[] LoadBytesDec(string path)//使用する対象のbyteを読み込んでreturn
	{
		var fs = new FileStream(path, FileMode.Open, FileAccess.Read);
		var bin = new BinaryReader(fs);
		var Objbyte=bin.ReadBytes((int)bin.BaseStream.Length);
		bin.Close();
		Objbyte[0] -= 100;
		return Objbyte;
	}//LoadBytesDec
	
	/// <summary>
	/// The highest-numbered patch folder that holds the file wins. Within each folder, .psm is
	/// tried right after a missing .png before the search moves to a lower number. The material
	/// folder, or the save path for SaveData, is the last fallback.
	/// </summary>
	static byte[] FileByteLoad(string folderName, string fileName, string fileNameEX){
		var path = string.Empty;
		var str = string.Empty;
		bool ReadArloyDone = false;
		bool Dec = false;
		
		//pフォルダを走査
		for(int i = LastNum; i > 0; i--){
			if(i < 10){
				str = "p00" + i;
			}else if(i < 100){
				str = "p0" + i;
			}else{
				str = "p" + i;
			}
			path = Application.dataPath + "/../" + str + "/" + folderName + "/" + fileName + fileNameEX;
			if(File.Exists (path)){
				ReadArloyDone = true;
				// Setting i to 0 ends the loop after the decrement, so path keeps the match.
				i = 0;
			} else if(fileNameEX == ".png"){
				path = Application.dataPath + "/../" + str + "/" + folderName + "/" + fileName + ".psm";
				if(File.Exists (path)){
					ReadArloyDone = true;
					Dec = true;
					i = 0;
				}
			}
		}
		
		if(!ReadArloyDone){
			path = Application.dataPath + "/../" + MaterialName + "/" + folderName + "/" + fileName + fileNameEX;
			if(folderName == "SaveData"){
				path = SavePath() +  "/" + fileName + fileNameEX;
			}
			if(File.Exists (path)){
				ReadArloyDone = true;
			} else if(fileNameEX == ".png"){
				path = Application.dataPath + "/../" + MaterialName + "/" + folderName + "/" + fileName + ".psm";
				if(folderName == "SaveData"){
					path = SavePath() +  "/" + fileName + ".psm";
				}
				if(File.Exists (path)){
					ReadArloyDone = true;
					Dec = true;
				}
			}
		}
		
		if(!ReadArloyDone){
			ChackLastReadSucssece = false;
			return null;
		}
		if(Dec){
			return LoadBytesDec(path);
		}
		return LoadBytes(path);
	}//FileByteLoad
	
	public static AudioClip LoadAudioFile(string folderName, string fileName)
	{
		var sound = FileByteLoad (folderName, fileName, ".wav");
		if(sound == null){
			return null;
		}
		// The WAV bytes are parsed, and only the left channel is copied into a mono clip. Every
		// clip gets the same fixed name.
		WWUtils.Audio.WAV wav = new WWUtils.Audio.WAV(sound);
		var _ac = AudioClip.Create("bg_com", wav.SampleCount, 1, wav.Frequency, false, false);
		_ac.SetData(wav.LeftChannel, 0);
		return _ac;
	}//LoadAudioFile
	
	public static Texture2D LoadTexture2D(string folderName, string fileName) {
		ChackLastReadSucssece = true;
		// A new Texture2D is never null, so the transparent fallback below depends only on the
		// read flag. LoadImage resizes the texture to the image size.
		var tex = new Texture2D(0, 0);
		var bmp = FileByteLoad (folderName, fileName, ".png");
		if(bmp != null){
			tex.LoadImage(bmp);
			// Point filtering keeps pixels sharp when scaled. Repeat tiles UVs that fall outside 0
			// to 1.
			tex.wrapMode = TextureWrapMode.Repeat;
			tex.filterMode = FilterMode.Point;
		}
		
		if(tex == null || !ChackLastReadSucssece){
			// 透明の 1x1 テクスチャを作成しておく
			clear = new Texture2D(1, 1);
			clear.SetPixel(0, 0, new Color(0, 0, 0, 0));
			clear.Apply();
			tex = clear;
		}
		
		return tex;
	}//LoadTexture2D
	
	/// <summary>
	/// Uses the same search order, but fileName already includes its extension and there is no .psm
	/// fallback. The FileInfo is returned even when no file exists, so callers must check Exists.
	/// </summary>
	public static FileInfo Filepathinfo(string folderName, string fileName) {
		FileInfo fileInfo;
		
		var path = string.Empty;
		var str = string.Empty;
		bool nextup = false;
		
		//pフォルダを走査
		for(int i = LastNum; i > 0; i--){
			if(i < 10){
				str = "p00" + i;
			}else if(i < 100){
				str = "p0" + i;
			}else{
				str = "p" + i;
			}
			path = Application.dataPath + "/../" + str + "/" + folderName + "/" + fileName;
			if(File.Exists (path)){
				nextup = true;
				i = 0;
			}
		}
		
		if(!nextup){
			path = Application.dataPath + "/../" + MaterialName + "/" + folderName + "/" + fileName;
			if(folderName == "SaveData"){
				path = SavePath() +  "/" + fileName;
			}	
		}
		
		fileInfo = new FileInfo(path);
		return fileInfo;
	}//Filepathinfo
	
	/// <summary>
	/// Runs the same lookup as FileByteLoad for a picture, .png then .psm, but only reports whether
	/// a file exists, without reading it.
	/// </summary>
	public static bool SarchPic(string folderName, string fileName){
		var path = string.Empty;
		var str = string.Empty;
		string extNames = ".png";
		bool nextup = false;
		
		//pフォルダを走査
		for(int i = LastNum; i > 0; i--){
			if(i < 10){
				str = "p00" + i;
			}else if(i < 100){
				str = "p0" + i;
			}else{
				str = "p" + i;
			}
			path = Application.dataPath + "/../" + str + "/" + folderName + "/" + fileName + extNames;
			if(File.Exists (path)){
				nextup = true;
				i = 0;
			} else if(extNames == ".png"){
				path = Application.dataPath + "/../" + str + "/" + folderName + "/" + fileName + ".psm";
				if(File.Exists (path)){
					nextup = true;
					i = 0;
				}
			}
		}		
		
		if(!nextup){
			path = Application.dataPath + "/../" + MaterialName + "/" + folderName + "/" + fileName + extNames;
			if(folderName == "SaveData"){
				path = SavePath() +  "/" + fileName + extNames;
			}
			if(File.Exists (path)){
				nextup = true;
			} else if(extNames == ".png"){
				path = Application.dataPath + "/../" + MaterialName + "/" + folderName + "/" + fileName + ".psm";
				if(folderName == "SaveData"){
					path = SavePath() +  "/" + fileName + ".psm";
				}	
				if(File.Exists (path)){
					nextup = true;
				}
			}
		}
		
		return nextup;
	}//SarchPic
	
	public static string GamePath(){
		var path = string.Empty;
		path = Application.dataPath + "/../" + MaterialName;
		return path;
	}//GamePath
	
	public static string SavePath(){
		var path = string.Empty;
		path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "/../AppData/Local/" + CompanyName + "/" + GameName + "/" + MaterialName + "/SaveData";
		if(SavePathsw == 2){
			path = SavePathst;
		}else if(SavePathsw == 0){//%home%%asset%
			path = SavePathst;
		}else{
			path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "/../AppData/Local/" + CompanyName + "/" + GameName + "/" + MaterialName + "/SaveData";
		}
		// %home% becomes the roaming application data folder, and %assets% or %asset% become the
		// folder beside the data folder. %assets% is replaced first so that no stray "s" is left;
		// for example "%asset%saves" becomes dataPath + "/../saves".
		path = path.Replace("%home%", Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "/");
		path = path.Replace("%assets%", Application.dataPath + "/../");
		path = path.Replace("%asset%", Application.dataPath + "/../");
		return path;
	}//SavePath
}//class
