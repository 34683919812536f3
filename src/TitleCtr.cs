/*
 * Waits on the title screen for the first click or tap, then enables the load canvas, asks it to
 * load GameCenter and plays a sound effect.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class TitleCtr : MonoBehaviour {

    public SceneLoadManager.LoadCanvasManager _load;

    public AudioSource _se;
    public AudioClip _seClip;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        if(Input.GetMouseButtonDown(0))
        {
            _load.gameObject.SetActive(true);
            _load.LoadSceneEvent(SceneLoadManager.SceneName.GameCenter);
            _se.PlayOneShot(_seClip);
            enabled = false;
        }
	}
}
