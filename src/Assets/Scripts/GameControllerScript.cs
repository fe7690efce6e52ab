using UnityEngine;

public class GameControllerScript : MonoBehaviour {

	public enum GameStates {
		WeakeUp,
		Logo,
		Title,
		Game,
		Config,
		Save,
		Load,
		Ending,
		CgMode,
		SceenMode
	}//GameStates
	/// <summary>
	/// Starts in WeakeUp. Nothing in this class changes it.
	/// </summary>
	public GameStates gameStates = GameStates.WeakeUp;
	// Use this for initialization
	void Start () {
	
	}//Start
	
	// Update is called once per frame
	void Update () {
	}//Update
}//class
