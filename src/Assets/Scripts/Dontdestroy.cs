/*
 * Keeps the GameObject it is on alive across scene loads.
 */
using UnityEngine;

public class Dontdestroy : MonoBehaviour {
	
	void Awake(){ // シーン遷移時にオブジェクトが消えてしまわないように
			DontDestroyOnLoad (this.transform.gameObject);
	}
}
