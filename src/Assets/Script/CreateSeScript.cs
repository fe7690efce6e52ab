/*
 * Plays a sound effect once on this object's AudioSource and keeps the object alive across scene
 * loads. LoadSE finds the file under se/ the same way as the looping variant: numbered folders
 * p999 down to p001 first, then FileLoad.MaterialName, trying .wav before .ogg. It then assigns a
 * non-looping clip and sets OneShot and playsw. Update starts the clip once it is ready and clears
 * OneShot, so the clip does not restart when it ends. The next LoadSE sets OneShot again, which
 * lets a new clip play. Volume is read once from QSaveQLoadScript on the first Update.
 */
using UnityEngine;

public class CreateSeScript : MonoBehaviour
{
    public static CreateSeScript instanse;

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
        
        if (first)
        {
            first = false;
            vol = QSaveQLoadScript.instanse.SEvol;
        }
        
        //音を鳴らすスクリプトを読み込んだら
        if (playsw)
        {
            //一回限り検知を有効化していたら
            if (!GetComponent<AudioSource>().isPlaying && GetComponent<AudioSource>().clip.isReadyToPlay &&
                OneShot)
            {
                //一回限り検知を開始する
                OneShot = false;
                // OneShot is cleared before Play, so once the clip finishes, the !isPlaying test
                // does not start it again.
                GetComponent<AudioSource>().Play();
            }
        }
        else
        {
            //一回限り検知したら
            if (!OneShot)
            {
                //一回限り検知を終了する
                GetComponent<AudioSource>().Stop();
                OneShot = true;
            }

        }
    }
    
    /// <summary>
    /// This applies the volume at once; LoadSE also copies vol onto each new clip.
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

        // Counting down means the highest-numbered folder holding the file wins, and setting i to
        // 0 ends the search. Numbers are padded to three digits, so 7 becomes "p007".
        for (var i = 999; i > 0; i--)
        {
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
        // When no file is found, url stays empty and nothing changes.
        if(url != ""){

            url = "file://" + url;
            WWW www = new WWW(url);
            GetComponent<AudioSource>().clip = www.GetAudioClip();
            GetComponent<AudioSource>().volume = vol;
            GetComponent<AudioSource>().loop = false;
            // Setting OneShot again lets Update play the new clip even when an earlier clip has
            // already used up its one play.
            OneShot = true;
            
            playsw = true;
        }
    }
    
    //Se音ファイルを停止する処理です
    public void StopSE()
    {
        // Unlike the looping variant, this leaves playsw set.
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
