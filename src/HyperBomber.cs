/*
 * Runs the screen-clearing bomb power-up: it asks SystemMan to force-kill at start, then after
 * lifeTime it ends the item action and destroys itself.
 */
using UnityEngine;

using UserDatas;

public class HyperBomber : MonoBehaviour {
    private SystemMan systemMan;

  float timeCount;

  [SerializeField]
  float lifeTime = 0.5f;

	void Start () {
      systemMan = SystemMan.Instance; 

    systemMan.ForceKill(true, true, lifeTime);
    timeCount = 0;
  }
	
	// Update is called once per frame
	void Update () {
      timeCount += Time.deltaTime;
    if(timeCount >= lifeTime)
    {
      systemMan.EndItemAction();
      Destroy( this.gameObject );
    }
	}
}
