using UnityEngine;

public class EventIgniter : MonoBehaviour
{
	SystemMan	systemMan;

	[Header( "発火イベント登録(現在１種類)" )]
	[Tooltip("プレイヤーへのダメージ")]
	[SerializeField]
	bool		playerDamage;

	// Start is called before the first frame update
	void Start()
	{
		systemMan = SystemMan.Instance;

		//ダメージ発生
		if ( playerDamage ) systemMan.PlayerDamage();
	}

	// Update is called once per frame
	void Update()
	{
	}
}
