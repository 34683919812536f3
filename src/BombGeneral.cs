/*
 * Reports its lifeTime to SystemMan through SetBomb at Start, then after that many seconds calls
 * EndItemAction and destroys itself.
 */
using UnityEngine;

public class BombGeneral : MonoBehaviour
{
	private SystemMan	systemMan;
	private float		timeCount;

	[SerializeField] private float lifeTime = 3.0f;				//消失残時間

	//------------------------------
	void Start()
	{
		systemMan = SystemMan.Instance;
		systemMan.SetBomb(lifeTime);

		timeCount = 0.0f;
	}

	// Update is called once per frame
	void Update()
	{
		//消失管理
		timeCount += Time.deltaTime;
		if ( timeCount >= lifeTime )
		{
			systemMan.EndItemAction();
			Destroy( gameObject );
		}
	}
}
