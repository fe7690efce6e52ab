/*
 * Exposes, through the instanse field set in Awake, a helper that reads an entire file into a byte
 * array in one read.
 */
using UnityEngine;
using System.IO;

public class GeneralScript : MonoBehaviour
{
    public static GeneralScript instanse;
    
    // Use this for initialization
    void Awake()
    {
        instanse = this;
    }
    void Start()
    {
    }

    // Update is called once per frame
    void Update () {
    }
    public byte[] LoadBytes(string path)
    {
		FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);
		BinaryReader bin = new BinaryReader(fs);
		// The cast to int limits a single read to files under 2 GB.
		byte[] bin_data = bin.ReadBytes((int)bin.BaseStream.Length);
  		bin.Close();
		return bin_data;
	}
}
