/*
 * Runs the camera zoom power-up. It requests a zoom in at start and a zoom back to 1 after
 * lifeTime. Once the zoom-out time has also passed, it ends the item action and destroys itself.
 */
using UnityEngine;

using UserDatas;

public class HawkEye : MonoBehaviour {
    private SystemMan systemMan;

  float timeCount;

  bool delDelay;

  [SerializeField]
  float lifeTime = 3.0f;

  [SerializeField]
  float zoomScale = 2.0f;
  [SerializeField]
  float zoomTime = 1.0f;
  
	void Start () {
    systemMan = SystemMan.Instance; 
    SystemMan.cameraZoomReq = zoomScale;
    SystemMan.cameraZoomTime = zoomTime;
    timeCount = 0;
    delDelay = false;
  }
	
	// Update is called once per frame
	void Update () {
      timeCount += Time.deltaTime;
    if(delDelay && timeCount >= lifeTime + zoomTime)
    {
      systemMan.EndItemAction();
      Destroy( this.gameObject );
    }
    else if(timeCount >= lifeTime)
    {
      SystemMan.cameraZoomReq = 1.0f;
      SystemMan.cameraZoomTime = zoomTime;
      delDelay = true;
    }
	}
}
