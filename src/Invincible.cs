/*
 * Runs the invincibility power-up: it sets the player's pass time and style at start, then after
 * lifeTime it ends the item action and destroys itself.
 */
using UnityEngine;

using UserDatas;

public class Invincible : MonoBehaviour {
    private SystemMan systemMan;

  [SerializeField]
  bool dontKill = false;
  float timeCount;

  [SerializeField]
  float lifeTime = 3.0f;

	void Start () {
    systemMan = SystemMan.Instance; 

    systemMan.playerPassTime = lifeTime;
    systemMan.playerPassStyle = 1;
    timeCount = 0;
  }
	
	// Update is called once per frame
	void Update () {
    if(dontKill)
    {//バレットのプレゼンテーションモード
      return;
    }

    timeCount += Time.deltaTime;
    if(timeCount >= lifeTime)
    {
      systemMan.EndItemAction();
      Destroy( this.gameObject );
    }
	}
}
