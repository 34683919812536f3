/*
 * An object that disappears when SystemMan reports a kill; when it touches the player, it damages
 * the player and destroys itself.
 */
using UnityEngine;

using UserDatas;

public class Lamb : MonoBehaviour {
    private SystemMan systemMan;

	void Start () {
      systemMan = SystemMan.Instance; 
	}
	
	// Update is called once per frame
	void Update () {
    if(systemMan.IsKill())
    {
      Destroy( this.gameObject );
    }
	}
  void OnTriggerEnter(Collider t) {

    TouchObj touchObj = t.gameObject.GetComponent<TouchObj>();
    if(touchObj)
    {
      switch (touchObj.GetHitKind()) {
      case TouchObj.HITKIND.PLAYER:
    systemMan.PlayerDamage();
        Destroy( this.gameObject );
    return;
      }
    }
  }
}
