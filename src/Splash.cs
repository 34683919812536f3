/*
 * Switches to the title scene on request by enabling the load canvas and asking it to load
 * TitleScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Splash : MonoBehaviour {

    public SceneLoadManager.LoadCanvasManager _load;

	// Use this for initialization
	void Start () {
		
	}

    // Update is called once per frame
    void Update()
    {

    }

    public void GoTitle()
    {
        _load.gameObject.SetActive(true);
        _load.LoadSceneEvent(SceneLoadManager.SceneName.TitleScene);
    }
 

}
