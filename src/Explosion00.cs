using UnityEngine;

public class Explosion00 : MonoBehaviour
{
	private float		timeCount;

	[SerializeField] private float	lifeTime = 1.0f;				//消失残時間
	[SerializeField] private float	maxSize = 4.0f;					//最大サイズ

	// Start is called before the first frame update
	void Start()
	{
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
		gameObject.transform.localScale = Vector3.one * Mathf.Sin(Mathf.PI * timeCount / lifeTime) * maxSize;
	}
}
