/*
 * Plays a looping sound effect on this object's AudioSource and keeps the object alive across
 * scene loads. LoadSE looks for the named file under se/ beside the data folder, first in numbered
 * folders from p999 down to p001 and then in the FileLoad.MaterialName folder, trying .wav before
 * .ogg. When a file is found it loads the clip through WWW and sets playsw. Update then restarts
 * the clip whenever it has stopped and is ready, and stops it while playsw is false. Start
 * publishes the component in instanse, so other scripts can reach it only after Start has run.
 */
using UnityEngine;

public class CreateLoopSeScript : MonoBehaviour
{
    public static CreateLoopSeScript instanse;

    public string url = "";
    bool OneShot;
    bool playsw;
    public float vol = 1;
    
    bool first = true;

    void Awake()
    {
        DontDestroyOnLoad(transform.gameObject);
    }

    static string sFileName = "GameMaterial";

    // Use this for initialization
    void Start()
    {
        instanse = this;
        sFileName = FileLoad.MaterialName;
    }
    
    void Update()
    {
        
        // On the first Update only, the volume is read from the save script, so
        // QSaveQLoadScript.instanse must be set by then.
        if (first)
        {
            first = false;
            vol = QSaveQLoadScript.instanse.SEvol;
        }
        
        //音を鳴らすスクリプトを読み込んだら
        if (playsw)
        {
            //ループ再生する
            if (!GetComponent<AudioSource>().isPlaying && GetComponent<AudioSource>().clip.isReadyToPlay)
            {
                GetComponent<AudioSource>().Play();
            }
        }else{
            // This runs on every frame while playsw is false, not just once.
            GetComponent<AudioSource>().Stop();
        }
    }
    
    /// <summary>
    /// This applies the volume at once; LoadSE also copies vol onto each newly loaded clip.
    /// </summary>
    public void ChackSEVol(float num)
    {
        vol = num;
        GetComponent<AudioSource>().volume = vol;
    }

    public void LoadSE(string file_name)
    {
        var materialname = "";
        var endswitch = false;

        // The loop counts down, so the highest-numbered folder wins. For example, if both p012 and
        // p003 hold the file, p012 is used. Setting i to 0 ends the loop after a match.
        for (var i = 999; i > 0; i--)
        {
            // The folder number is padded to three digits: 7 becomes "p007", 42 becomes "p042" and
            // 120 becomes "p120".
            if (i < 10)
            {
                materialname = "p00" + i;
            }
            else if (i < 100)
            {
                materialname = "p0" + i;
            }
            else
            {
                materialname = "p" + i;
            }
            
            url = Application.dataPath+"/../"+materialname+"/se/"+file_name+".wav";
            if(!System.IO.File.Exists(url))
            {
                url = Application.dataPath + "/../"+materialname+"/se/"+file_name+".ogg";
                if(System.IO.File.Exists(url))
                {
                    endswitch = true;i = 0;
                }
            }else{
                endswitch = true;i = 0;
            }
        }
        // This fallback runs only when no numbered folder had the file.
        if (!endswitch){
            sFileName = FileLoad.MaterialName;
            url = Application.dataPath+"/../"+sFileName+"/se/"+file_name+".wav";
        
            if(!System.IO.File.Exists(url)){
                url = Application.dataPath + "/../"+sFileName+"/se/"+file_name+".ogg";
                if(!System.IO.File.Exists(url)){
                    url = "";
                }
            }
        }
        // When url is empty, nothing is loaded, and the current clip and playsw stay as they were.
        if(url != ""){

            url = "file://" + url;
            WWW www = new WWW(url);
            // The clip is taken without waiting for the download; Update checks isReadyToPlay
            // before it calls Play.
            GetComponent<AudioSource>().clip = www.GetAudioClip();
            GetComponent<AudioSource>().volume = vol;
            GetComponent<AudioSource>().loop = true;
            OneShot = true;
            
            playsw = true;
        }
    }
    
    //Se音ファイルを停止する処理です
    public void StopSE()
    {
        // Clearing playsw makes Update keep calling Stop until the next LoadSE.
        playsw = false;
        if(GetComponent<AudioSource>().isPlaying){
            GetComponent<AudioSource>().Stop();
        }
    }

    
    public bool SEPlayNow()
    {
        if (GetComponent<AudioSource>().isPlaying)
        {
            return true;
        }
        return false;
    }
}
