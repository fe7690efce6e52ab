using UnityEngine;

/// <summary>
/// Swaps this object's GUITexture image on mouse events, so a GUITexture must be on the same
/// GameObject.
/// </summary>
public class CreateButtonScript : MonoBehaviour {
public Texture textureNomal;
public Texture textureHover;
public Texture textureActive;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// マウスのボタンが押されると
	/// </summary>
	void OnMouseDown(){
		print("MouseDown!");
		GetComponent<GUITexture>().texture = textureActive;
	}
	/// <summary>
	/// マウスを挙げると
	/// </summary>
	void OnMouseUp(){
		print("MouseUp!");
		// Release and exit both go back to the normal image, not the hover image.
		GetComponent<GUITexture>().texture = textureNomal;
	}
	/// <summary>
	/// マウスがオブジェクトを外れると
	/// </summary>
	void OnMouseExit(){
		print("MouseExit!");
		GetComponent<GUITexture>().texture = textureNomal;
	}
	/// <summary>
	/// マウスがオブジェクトに入ると
	/// </summary>
	void OnMouseEnter(){
		print("MouseEnter!");
		GetComponent<GUITexture>().texture = textureHover;
	}
	/// <summary>
	/// マウスオーバーで
	/// </summary>
	void OnMouseOver(){
		print("MouseOver!");
	}
}//class
