/*
 * Holds a game-state value and the message and name window positions. It also has two loaders that
 * read a PNG from the GameMaterial folder beside the data folder into a Texture2D: one reads and
 * decodes the file's bytes, and the other goes through a WWW request.
 */
using UnityEngine;
using System.IO;
namespace MyClasses
{
    public class MyClass
    {
        #region Read_original_variable
		public GameControllerScript.GameStates gameStates;

		#endregion
        //Template_setting----------------
        Vector2 msg_win_pos;
        public Vector2 MessageWindowPos
        {
            get
            {
                return msg_win_pos;
            }
            set
            {
                msg_win_pos = value;
            }
        }

        Vector2 name_win_pos;
        public Vector2 NameWindowPos
        {
            get
            {
                return name_win_pos;
            }
            set
            {
                name_win_pos = value;
            }
        }
            //-------------------------------
        byte[] LoadBytes(string path)
        {
            FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);
            BinaryReader bin = new BinaryReader(fs);
            byte[] bin_data = bin.ReadBytes((int)bin.BaseStream.Length);
            bin.Close();
            return bin_data;
        }
        public Texture2D LoadTexture2D(string folder_name ,string file_name)
        {
            // LoadImage replaces the 0x0 size with the image's own dimensions.
            Texture2D t2d = new Texture2D(0, 0);
            t2d.LoadImage(LoadBytes(Application.dataPath + "/../GameMaterial/" + folder_name + "/" + file_name + ".png"));
            return t2d;
        }
        public Texture2D LoadWWWTexture2D(string folder_name, string file_name)
        {
            string path1 = string.Empty;
            path1 = "file:///" + Application.dataPath + "/../GameMaterial/" + folder_name + "/" + file_name + ".png";
            WWW load_www = new WWW(path1);
            // Spins until the request completes, so the call holds up the frame until the texture
            // has loaded.
            while (!load_www.isDone) { }
            Texture2D t2d = load_www.texture;
            // The texture is read before the request is disposed.
            load_www.Dispose();
            return t2d;
        }
	}
}
