using UnityEngine;

//
// 爆発オブジェクト管理
//
public class Explosion01 : MonoBehaviour
{
	[SerializeField]	float lifeTime = 1.0f;		// 寿命
	[SerializeField]	float maxSize = 4.0f;		// 最大サイズ

	[SerializeField]	Sprite[] spr;				// エフェクション登録

	float timeCount;								// カウンタ
	
	SpriteRenderer render;							// スプライト描画

	int len;

	// Use this for initialization
	void Start()
	{
		timeCount = 0.0f;
		render = gameObject.GetComponent<SpriteRenderer>();
		len = spr.Length;
	}
	
	// Update is called once per frame
	void Update()
	{
		// カウンタ
		timeCount += Time.deltaTime;

		// 破壊判定
		if(timeCount >= lifeTime){
			Destroy(gameObject);
			return;
		}

		// アニメーションさせる
		if(render){
			render.sprite = spr[(int)(Mathf.Clamp(timeCount / lifeTime * len, 0.0f, len - 1))];
		}
	}
}
