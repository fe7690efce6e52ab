/*
 * Draws one background image at the screen's top-left corner at its own pixel size. The image is
 * loaded from a GameMaterial folder beside the application's data folder. Start stores the
 * component in the static field and loads "black"; ChangeBG swaps the image by name.
 */
using UnityEngine;
using System.IO;

public class CreateBackImageScript : MonoBehaviour {
	public static CreateBackImageScript instanse;

	Texture2D[] t2d;

    private int size = 1;

    string url = string.Empty;

	void Start () {
		instanse = this;
        t2d = new Texture2D[size];
        for (int i = 0; i < size; i++)
        {
            t2d[i] = new Texture2D(0, 0);
        }

        ChangeBG("black");
    }

    void Update()
    {
    }

	void OnGUI()
	{
		// The rectangle takes the texture's own size, so the image is not scaled to the screen.
		GUI.DrawTexture(new Rect(0, 0, t2d[0].width, t2d[0].height), t2d[0]);
    }

    public void ChangeBG(string file_name)
    {
        t2d[0] = LoadTexture2D("bgimage", file_name);
    }

    static byte[] LoadBytesDec(string path)
    {
        FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);
                BinaryReader binaryReader = new BinaryReader(fs);
                byte[] bytes = binaryReader.ReadBytes((int)binaryReader.BaseStream.Length);
                binaryReader.Close();
                // Only the first byte changes, and it wraps as a byte: a stored 37 becomes 193
                // before decoding.
                bytes[0] -= 100;
        return bytes;
    }
    byte[] LoadBytes(string path)
    {
        FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);
                BinaryReader binaryReader = new BinaryReader(fs);
                byte[] bytes = binaryReader.ReadBytes((int)binaryReader.BaseStream.Length);
                binaryReader.Close();
        return bytes;
    }

    /// <summary>
	/// Texture2Dの読み込み
	/// </summary>
	public Texture2D LoadTexture2D(string folder_name, string file_name)
    {
		Texture2D tex_img = new Texture2D (0, 0);
		
        // For example, ChangeBG("black") looks for GameMaterial/bgimage/black.png.
        url = Application.dataPath + "/../GameMaterial/" +folder_name+"/"+ file_name + ".png";
        
        if (File.Exists(url))
        {
			
			tex_img.LoadImage(LoadBytes(url));			
        }
        else
        {
            // The .psm file is tried only when no .png exists. If neither exists, the empty
            // texture is returned.
            url = Application.dataPath + "/../GameMaterial/" + folder_name + "/" + file_name + ".psm";
            if (File.Exists(url))
            {
                tex_img.LoadImage(LoadBytesDec(url));
            }
        }
        return tex_img;
    }
}
