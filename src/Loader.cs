/*
 * Instantiates the current game's GameMan prefab from Resources, using the game ID in the folder
 * path.
 */
using UnityEngine;

using UserDatas;

/// <summary>
/// GameManにロードさせる処理
/// </summary>
public class Loader : MonoBehaviour {

    private SystemMan systemMan;

	void Start () {
    systemMan = SystemMan.Instance; 
        string path = "Prefabs/Game" + SystemMan.gameID + "/GameMan";

        Instantiate(Resources.Load(path));
    }

	// Update is called once per frame
	void Update () {

	}
}
