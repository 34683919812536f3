/*
 * Moves a spawned bullet by moveVec each frame and removes it on timeout, on SystemMan bomb or
 * kill states, or when it goes off-screen. Enemy bullets damage the player on contact. Each
 * physics step calls BulletAck on SystemMan.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
	private SystemMan	systemMan;

	public TouchObj.HITKIND kind;
	public	Vector3		moveVec = new Vector3(0f, 0f,1f);	//進行方向ベクトル
	public	float		lifeTime = 3.0f;

	// Start is called before the first frame update
	void Start()
	{
		systemMan = SystemMan.Instance;
	}

	// Update is called once per frame
	void Update()
	{
		//前進
		gameObject.transform.position = gameObject.transform.position + moveVec * Time.deltaTime;

		//生存時間経過したら自分を消滅
		lifeTime -= Time.deltaTime;
		// Any one of these conditions ends the bullet, including leaving SystemMan's screen area.
		if ( 0 >= lifeTime || systemMan.IsBomb() || systemMan.IsKill() || systemMan.IsKillBullet() || !systemMan.IsOnScreenArea( gameObject.transform.position ) )
		{
			Destroy( gameObject );
		}
	}

	//------------------------------
	private void FixedUpdate()
	{
		systemMan.BulletAck();
	}

	//------------------------------
	//衝突
	void OnTriggerEnter( Collider t )
	{
		TouchObj		obj = t.gameObject.GetComponent<TouchObj>();

		if ( obj )
		{
			switch ( kind )
			{
			case TouchObj.HITKIND.ENEMY:
				// Enemy bullets react only to PLAYER objects and survive contact with anything
				// else. ENVIRON bullets vanish on contact with any TouchObj.
				if ( TouchObj.HITKIND.PLAYER == obj.GetHitKind() )
				{
					systemMan.PlayerDamage();
					Destroy( gameObject );
				}
				break;

			case TouchObj.HITKIND.ENVIRON:
				Destroy( gameObject );
				break;

			case TouchObj.HITKIND.NOP:
			case TouchObj.HITKIND.PLAYER:
			default:
				break;
			}
		}

	}


}
