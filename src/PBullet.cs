/*
 * Moves a player bullet along moveVec each frame and removes it when its life runs out or it
 * leaves the screen area. When it hits something with a Status, it deals damage and may pass
 * through a set number of targets. Hitting an environment obstacle always ends it. The hit and
 * lost effect objects are unparented before the bullet is destroyed, so they outlive it.
 */
using UnityEngine;

using UserDatas;

public class PBullet : MonoBehaviour {
    private SystemMan systemMan;

    public Vector3 moveVec = new Vector3( 0, 0, 1 );

    public int power = 1;
    public float lifeTime = 3.0f;
  [SerializeField]
  GameObject lostEventObj;
  [SerializeField]
  GameObject hitEventObj;
  [SerializeField]
  int throughTime = 0;
  bool destroy = false;
	void Start () {
    systemMan = SystemMan.Instance;
  }
	
	// Update is called once per frame
	void Update () {
    this.gameObject.transform.position += moveVec * Time.deltaTime;

    lifeTime -= Time.deltaTime;
    if(lifeTime <= 0.0f || !systemMan.IsOnScreenArea( this.gameObject.transform.position * 0.9f))
    {
      if(lostEventObj)
      {
        lostEventObj.SetActive( true );
        lostEventObj.transform.parent = null;
      }
      Destroy ( this.gameObject );
    }
	}

  void OnTriggerEnter (Collider t) {
    if(this.gameObject == null)
    {
      return;//既に処理済み
    }
    if(destroy)
    {
      return;//処理予約済み
    }
    Status status = t.gameObject.GetComponent<Status>();
    if(status)
    {
      status.Damege( power );

      if(hitEventObj)
      {
        hitEventObj.SetActive( true );
        hitEventObj.transform.parent = null;
      }


      // throughTime counts the extra targets the bullet can pass through. With 0, the first hit
      // drops it to -1 and destroys the bullet; with 2, the bullet dies on the third hit. A
      // negative start is never decremented, so the bullet pierces everything.
      if(throughTime >= 0)
      {
        --throughTime;
        if(throughTime < 0)
        {
          destroy = true;
          Destroy ( this.gameObject );
        }
      }
      return;
    }

    TouchObj touchObj = t.gameObject.GetComponent<TouchObj>();
    if(touchObj)
    {
      switch (touchObj.kind) {
      default:
        break;
      case TouchObj.HITKIND.ENVIRON:
    if(hitEventObj)
    {
    hitEventObj.SetActive( true );
    hitEventObj.transform.parent = null;
    }

        destroy = true;
      Destroy ( this.gameObject );
    //遮蔽物には吸い込まれる
        break;
      }
    }
  }
}
