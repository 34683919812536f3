using UnityEngine;

public class Environ : MonoBehaviour
{
	private	SystemMan		systemMan;

	[SerializeField] private bool killPlayer = true;
	[SerializeField] private bool killEnemy = true;

	// Start is called before the first frame update
	void Start()
	{
		systemMan = SystemMan.Instance;
	}

	// Update is called once per frame
	void Update()
	{
	}

    //------------------------------
    //衝突
    void OnTriggerEnter( Collider t )
    {
		TouchObj	obj		= t.gameObject.GetComponent<TouchObj>();
		Status		status	= t.gameObject.GetComponent<Status>();

		if ( killPlayer && obj )
		{
			if ( TouchObj.HITKIND.PLAYER == obj.GetHitKind() ) systemMan.PlayerDamage();
		}

		if ( killEnemy && status )
		{
			t.gameObject.GetComponent<Status>().Damege( 100 );
		}

	}
}
