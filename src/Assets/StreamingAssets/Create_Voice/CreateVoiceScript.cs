/*
 * Plays one voice clip at a time through the attached AudioSource, looked up by file name on disk.
 * LoadSound finds the file, assigns the clip and sets two flags. Update then starts playback once
 * the clip is ready, nothing is playing and Sprite2DBGImageScript.chenge_bg_prosses is zero.
 * Together, playsw and OneShot make each loaded clip start at most once per LoadSound. The volume
 * is copied from QSaveQLoadScript.instanse.CVMvol on the first frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class CreateVoiceScript : MonoBehaviour {
    /// <summary>
    /// Set in Start, so code that runs before this object's Start sees it as null.
    /// </summary>
    public static CreateVoiceScript instanse;

    /// <summary>
    /// True while a loaded clip is waiting to start; cleared the moment Update calls Play.
    /// </summary>
    bool OneShot;
    /// <summary>
    /// Stays false until the first successful LoadSound; while it is false, Update keeps the source
    /// stopped.
    /// </summary>
    bool playsw;
    public string url = string.Empty;

    public float vol = 1.0f;
    bool first = true;
	void Awake () {
		// Keeps this object, and so the voice player, alive across level loads.
		DontDestroyOnLoad(this.gameObject);
	}
    // Use this for initialization
    void Start () {
        instanse = this;
        sFileName = FileLoad.MaterialName;
    }
    static string sFileName = "GameMaterial";//サウンドが設置されているファイル名を取得
    // Update is called once per frame
    void Update () {
        if (first)//起動時に変数を読み込む
        {
            first = false;
            // The copied volume reaches the AudioSource only at the next LoadSound or
            // ChackVoiceVol.
            vol = QSaveQLoadScript.instanse.CVMvol;
        }
        if (playsw)
        {
            // All four conditions must hold in the same frame. While a background change is in
            // progress the start is postponed, not dropped, because OneShot stays true.
            if (GetComponent<AudioSource>().isPlaying == false && GetComponent<AudioSource>().clip.isReadyToPlay && OneShot && Sprite2DBGImageScript.chenge_bg_prosses==0)
            {
                OneShot = false;
                GetComponent<AudioSource>().Play();
            }
        }
        else
        {
            if (OneShot == false)
            {
                GetComponent<AudioSource>().Stop();
                OneShot = true;
            }
        }
    }
	public void ChackVoiceVol(float num)
	{
		vol = num;
		GetComponent<AudioSource>().volume = vol;
	}
	public void LoadSound(string file_name)
    {
        string cnt_str = string.Empty;
        bool found = false;

        // Searches folders p999 down to p001 beside the data folder, so the highest-numbered
        // folder that holds the voice wins; .wav is tried before .ogg in each folder.
        for (int pcnt = 999;pcnt > 0;pcnt--)//GameMaterial以外のpフォルダからボイスを探す。
        {
            if (pcnt < 10)
            {
                // Pads the number to three digits: 7 becomes p007 and 42 becomes p042.
                cnt_str = "p00" + pcnt.ToString();
            }
            else if (pcnt < 100)
            {
                cnt_str = "p0" + pcnt.ToString();
            }
            else
            {
                cnt_str = "p" + pcnt.ToString();
            }
            url = Application.dataPath + "/../" + cnt_str + "/voice/" + file_name + ".wav";
            if (File.Exists(url) == false)
            {
                url = Application.dataPath + "/../" + cnt_str + "/voice/" + file_name + ".ogg";
                if (File.Exists(url) == true)
                {
                    found = true;
                    // Setting pcnt to 0 ends the loop after this pass and leaves url on the found
                    // file.
                    pcnt = 0;
                }
            }
            else
            {
                found = true;
                pcnt = 0;
            }
        }
        if (found == false)//見つからなかった場合はファイルパス名をGameMaterialに変更
        {
            sFileName = FileLoad.MaterialName;
            url = Application.dataPath + "/../" + sFileName + "/voice/" + file_name + ".wav";
            if (File.Exists(url) == false)
            {
                url = Application.dataPath + "/../" + sFileName + "/voice/" + file_name + ".ogg";
                if (File.Exists(url) == false)
                {
                    // An empty url marks a miss; nothing is loaded, and the previous clip and
                    // flags stay as they were.
                    url = string.Empty;
                }
            }
        }
        if (url != string.Empty)
        {
            url = "file://" + url;
            //WWWを扱うためのコンストラクター
            WWW www = new WWW(url);
            // The clip is taken from the request at once; Update waits on isReadyToPlay before
            // playing it.
            GetComponent<AudioSource>().clip = www.GetAudioClip();
            GetComponent<AudioSource>().volume = vol;
            GetComponent<AudioSource>().loop = false;
            OneShot = true;
            playsw = true;
        }
    }

    public void StopVoice()
    {
        if (GetComponent<AudioSource>().isPlaying)
        {
            GetComponent<AudioSource>().Stop();
        }
    }
    public bool VoicePlayNow()
    {
        if (GetComponent<AudioSource>().isPlaying)
        {
            return true;
        }
        return false;
    }
}
