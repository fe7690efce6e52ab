/*
 * Plays a quarter-second effect: a copy of the body sprite grows from zero to twice its texture
 * size while fading out, started by FgEffectStart or by setting setype to 3.
 */
using UnityEngine;
using UnityEngine.UI;

public class FgEffectScript : MonoBehaviour {
	/// <summary>
	/// Set in Start only by the object tagged "charaC".
	/// </summary>
	public static FgEffectScript instanseC;

	public Image sr_body;
	public RectTransform rc_body;
	public Image er_body;
	public RectTransform ec_body;
	private Texture2D t2d;
	private float feedtimer;
	private Vector2 pos;

	/// <summary>
	/// 1 while animating, 2 when finished, 3 to start on the next Update.
	/// </summary>
	public int setype;

	
	void Start () {
		if (gameObject.tag == "charaC") {
			instanseC = this;
		}
	}
	
	void Update () {
		if (setype == 1) {
			if(feedtimer>0.0f){
				// fm rises from 0 to 1 as feedtimer falls from 0.25; at 0.125, alpha is 0.5 and
				// the size equals the texture's.
				float fm = (0.25f - feedtimer) * 4;
				Color col = er_body.color;
				col.a = 1 - fm;
				er_body.color = col;
				ec_body.sizeDelta = new Vector2(t2d.width * fm * 2, t2d.height * fm * 2);
				ec_body.transform.localPosition = new Vector3(pos.x + t2d.width * fm - t2d.width / 2,
					pos.y + t2d.height * fm - t2d.height / 2, 0);
				feedtimer -= Time.deltaTime;
			}else{
				er_body.transform.gameObject.SetActive (false);
				feedtimer = 0.0f;
				setype = 2;
			}
		}
		// Checked after the setype 1 block, so the first animated frame comes on the following
		// Update.
		if(setype == 3){
			setype = 1;
			feedtimer = 0.25f;
			er_body.transform.gameObject.SetActive (true);
			er_body.sprite = sr_body.sprite;
			ec_body.transform.localPosition = rc_body.transform.localPosition;
			t2d = sr_body.sprite.texture;
			pos = new Vector2(rc_body.transform.localPosition.x, rc_body.transform.localPosition.y);
			ec_body.sizeDelta = new Vector2(0, 0);
		}
	}


	/// <summary>
	/// Same setup as the setype 3 branch, but applied immediately.
	/// </summary>
	public void FgEffectStart(){
		feedtimer = 0.25f;
		setype = 1;
		er_body.transform.gameObject.SetActive (true);
		er_body.sprite = sr_body.sprite;
		ec_body.transform.localPosition = rc_body.transform.localPosition;
		t2d = sr_body.sprite.texture;
		pos = new Vector2(rc_body.transform.localPosition.x, rc_body.transform.localPosition.y);
		ec_body.sizeDelta = new Vector2(0, 0);
	}
}
