using UnityEngine;
using UnityEngine.UI;

public class TitleSpriteLoader : MonoBehaviour {

	bool _ready = false;

	SystemMan systemMan;
	// Use this for initialization
	void Start () {
		systemMan = SystemMan.Instance;
	}
	
	// Update is called once per frame
	void Update () {	
		if(_ready) return;
		if (systemMan && systemMan.gameMan) {
			this.gameObject.GetComponent<Image> ().sprite = systemMan.gameMan.GetTitleSprite ();

			_ready = true;
		}

		
	}
}
