/*
 * Grows a bomb effect from zero to maxSize over lifeTime and then destroys it. Start reports the
 * duration to SystemMan through SetBomb.
 */
using UnityEngine;

public class Bomb00 : MonoBehaviour
{
	private SystemMan	systemMan;
	private float		timeCount;

	[SerializeField] private float	lifeTime = 3.0f;				//消失残時間
	[SerializeField] private float	maxSize = 40.0f;				//最大サイズ

	//------------------------------
	void Start()
	{
		systemMan = SystemMan.Instance;
		systemMan.SetBomb(lifeTime);

		timeCount = 0.0f;
		transform.localScale = Vector3.zero;
	}

	// Update is called once per frame
	void Update()
	{
		//消失管理
		timeCount += Time.deltaTime;
		if ( timeCount >= lifeTime )
		{
			Destroy( gameObject );
		}

		//   拡大管理
		gameObject.transform.localScale = Vector3.one * Mathf.Sin(Mathf.PI/2 * timeCount / lifeTime) * maxSize;
		// The scale follows a quarter sine ease-out: halfway through lifeTime, sin(π/4) ≈ 0.71
		// gives about 28 with maxSize 40.
		gameObject.transform.localScale = Vector3.one * Mathf.Sin(Mathf.PI/2 * timeCount / lifeTime) * maxSize;
	}
}
