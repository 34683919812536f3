/*
 * Fires enemy bullet patterns from this object by stepping through the inspector table barLogic,
 * one entry at a time. Update counts down lifeTime and calls BarUpdate. BarUpdate runs the current
 * barMode, then moves to the next entry (wrapping to 0) once barModeTime reaches that entry's
 * time. SetAIState only queues a new mode in barModeReq; the mode is applied at the end of
 * BarUpdate, so it takes effect on the following frame. Patterns ask IsBarTrigger or
 * IsBarStepTrigger when to fire, build bullets through GenerateBullet, and take their direction
 * from GetAngle.
 */
using UnityEngine;

public class Barrage : MonoBehaviour
{
	private SystemMan	systemMan;

	[SerializeField] private GameObject ballObj;		//プレハブ登録
	public	float				lifeTime;		//バレット消失残り時間

	//発生させるバレットの定義テーブル
	[Header( "敵動作パターンテーブル" )]
	[SerializeField] BarLogic[] barLogic;
	BarLogic	bar;

	public enum BARMODE
	{
		NOP = 0,		//トリガーしない時の安全動作

		STOP,			//何もしない
		BAN,			//強制削除

		//	パターン配列（数が増える時はここに追加）
		WAY,			//single
		NWAY,			//stripe
		WINDER,			//winder
		ROUND,			//round
		ROT,			//twirl
		DROT,			//cyclone
		BUCKSHOT,		//bullet shower
		BIRDSHOT,		//bird shower
		MULTISTAGE,		//multi-stage

		//	パターン配列（これより下には追加OUT）
	}
	/// <summary>
	/// barModeReq holds a pending mode, and NOP means none is pending. An entry whose mode is NOP
	/// therefore leaves barMode unchanged, so the previous pattern keeps running with that entry's
	/// parameters.
	/// </summary>
	public	BARMODE		barMode, barModeReq;
	float				barModeTime;
	int					barIndex, barLimit;

	[System.Serializable]
	class BarLogic
	{
		public BARMODE bar;		//動作指定(ONEWAY/NWAY/ROUND/BURST等
		public int num;		//発射弾数
		public float repeat;		//指定時間内の発射リピート数

		public float speed;		//発射初速
		public float speed2;		//発射初速の付加成分
		public float angle;		//基準となる方向
		public float angle2;		//基準方向を基準にした角度の付加成分
		public float angle3;		//基準方向を基準にした時間とともに角度がシフトする角度付加成分

		public bool aim;		//向け（WAY/N-WAYの時）
		public float aimSpeed;		//向け方向シフト速度（向けが有効な時の数値補正）
		public float aimDelay;		//向けシフト時の遅延フレーム数（向けが有効な時の数値補正）

		public float time;		//動作の実行時間
	}

	//バレットを生成（気持ち「お年玉」風に調整中
	void GenerateBullet( float speed, float angle, TouchObj.HITKIND kind = TouchObj.HITKIND.ENEMY )
	{
		//バレット総数カウンター取得
		if ( systemMan.IsBulletLimit() ) return;
		// The bullet-limit check and BulletAck run before the prefab null check, so they happen
		// even when no bullet is built.
		systemMan.BulletAck();

		//BulletのGameObjが無ければ何もしない
		if ( ballObj == null ) return;

		//バレットを生成
		GameObject	obj = Instantiate( ballObj );

		if ( obj )
		{
			obj.transform.position = gameObject.transform.position + new Vector3( 0, 0, 0 );

			Bullet	bullet = obj.GetComponent<Bullet>();
			// The yaw angle in degrees turns Vector3.forward about Y: 0 moves along +z and 90
			// moves along +x. Speed is in units per second, because Bullet multiplies moveVec by
			// deltaTime.
			if ( bullet )
			{
				//攻撃相手を設定
				bullet.kind = kind;

				//弾速と進行方向をセット
				bullet.moveVec = Quaternion.Euler( 0, angle, 0 ) * Vector3.forward * speed;
			}
		}
	}

	//扇状
	void Fan( float angle, int divide, float divAngle, float speed, TouchObj.HITKIND kind = TouchObj.HITKIND.ENEMY )
	{
		//残弾ゼロでなにもしない
		if ( divide <= 0 ) return;
		if ( divAngle <= 0.0f ) return;
		if ( speed <= 0.0f ) return;

		for ( int i = 0; i < divide; ++i )
		{
			// Bullets are centred on angle and spaced divAngle/2 apart: divide 3 with divAngle 20
			// gives offsets of -10, 0 and +10.
			GenerateBullet( speed, angle + divAngle * 0.5f * ( i-(divide-1.0f)/2.0f ), kind );
		}
	}

	//円状
	void BarRound( float angle, int divide, float speed, TouchObj.HITKIND kind = TouchObj.HITKIND.ENEMY )
	{
		//残弾ゼロでなにもしない
		if ( divide <= 0 ) return;
		if ( speed <= 0.0f ) return;

		for ( int i = 0; i < divide; ++i )
		{
			// Spacing is even over the full circle: divide 4 from angle 0 gives 0, 90, 180 and
			// 270.
			GenerateBullet( speed, angle + 360f * i / divide , kind );
		}
	}


	//---------------------
	void Start()
	{
		systemMan = SystemMan.Instance;
		BarInit();
	}

	// Update is called once per frame
	void Update()
	{
		lifeTime -= Time.deltaTime;
		if ( lifeTime <= 0 )
		{
			// Destroy takes effect at the end of the frame, so BarUpdate still runs once more
			// below.
			Destroy( gameObject );
		}

		BarUpdate();
	}

	//：敵条件テーブル取得
	private void SetAIState()
	{
		bar = barLogic[barIndex];
		barModeReq = bar.bar;
		barModeTime = 0;
	}
	//：敵更新初期化
	void BarInit()
	{
		// barMode starts as NOP and the first entry is only queued, so the first BarUpdate fires
		// nothing and applies the mode for the next frame.
		barMode = barModeReq = BARMODE.NOP;
		barModeTime = 0.0f;
		barIndex = 0;
		barLimit = barLogic.Length;
		// An empty table leaves bar unset, but BarUpdate returns early when barLimit is 0, so bar
		// is never read.
		if ( barLimit > 0 ) SetAIState();
	}

	//：敵状態更新
	void BarUpdate()
	{
		//バレット定義が無ければ何もしない
		if ( barLimit == 0 ) return;

		switch ( barMode )
		{
		case BARMODE.NOP:
		default:
			break;

		case BARMODE.STOP:		//放置する（だけ）
			break;

		case BARMODE.BAN:		//バレットを消滅させる
			Destroy( gameObject );
			return;

		case BARMODE.WAY:		//シングル
			if ( IsBarTrigger() )
			{
				GenerateBullet( bar.speed, GetAngle() );
			}
			break;

		case BARMODE.NWAY:		//ストライプ
			if ( IsBarTrigger() )
			{
				Fan( GetAngle(), bar.num, bar.angle2, bar.speed );
			}
			break;

		case BARMODE.WINDER:	//らせん
			if ( IsBarTrigger() )
			{
				// The fan's centre shifts by angle3, scaled by a SystemMan easing of barModeTime
				// against bar.time, so successive volleys sweep across angle3 over the course of
				// the entry.
				Fan( GetAngle() + bar.angle3 * ( SystemMan.Lerp( SystemMan.LerpTurn( barModeTime, bar.time ), SystemMan.LERP.SMOOTH ) ), bar.num, bar.angle2, bar.speed );//矢羽根
			}
			break;

		case BARMODE.ROUND:		//リング
			if ( IsBarTrigger() )
			{
				BarRound( GetAngle(), bar.num, bar.speed );
			}
			break;

		case BARMODE.ROT:		//twirl
			{
				// div is the number of angle2 steps in a full turn; for example, angle2 30 gives
				// 12. Because step counts shots since the last reset, each shot turns another
				// angle2.
				int		step = IsBarStepTrigger( (int)( 360.0f / Mathf.Abs( bar.angle2 ) ) );
				if ( step >= 0 )
				{
					GenerateBullet( bar.speed, GetAngle() + bar.angle2 * step );
				}
			}
			break;

		case BARMODE.DROT:		//cyclone
			{
				int		step = IsBarStepTrigger( (int)( 360.0f / Mathf.Abs( bar.angle2 ) ) );
				if ( step >= 0 )
				{
					GenerateBullet( bar.speed, GetAngle() + bar.angle2 * step );
					// The second bullet mirrors the first, turning the opposite way.
					GenerateBullet( bar.speed, GetAngle() - bar.angle2 * step );
				}
			}
			break;

		case BARMODE.BUCKSHOT:	//bullet shower
			if ( IsBarTrigger() )
			{
				GenerateBullet( bar.speed, GetAngle() );
				// The first bullet is exact. The other num-1 bullets get a random speed within
				// ±speed2/2 and a random angle within ±angle2/2.
				for ( int i = 1; i < bar.num; ++i )
				{
					GenerateBullet( bar.speed + Random.Range( bar.speed2 * -0.5f, bar.speed2 * 0.5f ), GetAngle() + Random.Range( bar.angle2 * -0.5f, bar.angle2 * 0.5f ) );
				}
			}
			break;

		case BARMODE.BIRDSHOT:	//bird shower
			if ( IsBarTrigger() )
			{
				// Bullets are generated the same way as in BUCKSHOT.
				GenerateBullet( bar.speed, GetAngle() );
				for ( int i = 1; i < bar.num; ++i )
				{
					GenerateBullet( bar.speed + Random.Range( bar.speed2 * -0.5f, bar.speed2 * 0.5f ), GetAngle() + Random.Range( bar.angle2 * -0.5f, bar.angle2 * 0.5f ) );
				}
			}
			break;

		case BARMODE.MULTISTAGE:	//波状（段階）
			if ( IsBarTrigger() )
			{
				for ( int i = 0; i < bar.num; ++i )
				{
					// All num bullets share one direction. Each speed is Mathf.Lerp from speed to
					// speed2, using a SystemMan LINEAR ratio of i to num-1.
					GenerateBullet
					(
						Mathf.Lerp( bar.speed, bar.speed2, SystemMan.Lerp( i, bar.num - 1, SystemMan.LERP.LINEAR ) ),
						GetAngle()
					);
				}
			}
			break;
		}

		//バレット動作切り替え
		if (barModeTime >= bar.time)
		{
			// The index advances cyclically through the table. An entry with time 0 runs the
			// switch once and is left on that same frame, because a barModeTime of 0 already meets
			// its time.
			++barIndex;
			if (barIndex >= barLimit) barIndex = 0;
			SetAIState();
		}

		//モード変更があれば動作時間リセット
		if (barModeReq != BARMODE.NOP)
		{
			barMode = barModeReq;
			barModeReq = BARMODE.NOP;
			barModeTime = 0;
		}
		else
		{
			barModeTime += Time.deltaTime;
		}
	}


	/// <summary>
	/// The trigger accumulator is shared by IsBarTrigger and IsBarStepTrigger. SetAIState does not
	/// reset it, so leftover time carries into the next entry.
	/// </summary>
	float barModeTrgTime;
	float batModeCycleTime;
	bool IsBarTrigger()
	{
		bool	result	= false;

		//リピート数が定義外(=0以下)の場合は不発
		if ( bar.repeat <= 0.0f ) return result;

		//（時間定義が無い時は専用の一発発射）
		if ( bar.time == 0.0f )
		{
			barModeTrgTime = 0.0f;
		}

		// The cycle is time/repeat: time 2 with repeat 4 fires at most every 0.5 s, and the first
		// call fires at once. After each shot the accumulator drops by the cycle and climbs back
		// with deltaTime. With time 0, the reset above and a cycle of 0 make it fire on each call.
		batModeCycleTime = bar.time / bar.repeat;

		if ( barModeTrgTime >= 0.0f )
		{
			barModeTrgTime -= batModeCycleTime;
			result = true;
		}

		barModeTrgTime += Time.deltaTime;

		return result;
	}


	int barModeStep;
	int IsBarStepTrigger( int div )
	{
		bool	result	= false;

		//リピート数が定義外(=0以下)の場合は不発
		if ( bar.repeat <= 0.0f ) return -1;

		//分割数が定義外(=0以下)の場合は不発
		if ( div <= 0 ) return -1;

		//（時間定義が無い時は専用の一発発射）
		if ( bar.time == 0.0f )
		{
			barModeTrgTime = 0.0f;
			barModeStep = 0;
		}

		// Shots are spread so that repeat full turns fit in one entry: time 3, repeat 1 and div 12
		// give 0.25 s per shot.
		batModeCycleTime = bar.time / ( bar.repeat * div );

		if ( barModeTrgTime >= 0.0f )
		{
			barModeTrgTime -= batModeCycleTime;
			++barModeStep;
			result = true;
		}

		barModeTrgTime += Time.deltaTime;

		// The count is returned after the increment, so the first shot gives step 1. barModeStep
		// is only reset when time is 0.
		return result ? barModeStep : -1;
	}

	//向けか方向角（水平方向）を判定
	float GetAngle()
	{
		// Atan2(dx, dz) converted to degrees matches GenerateBullet's yaw: a player straight along
		// +x gives 90.
		return bar.aim ? Mathf.Atan2( systemMan.playerPos.x - transform.position.x, systemMan.playerPos.z - transform.position.z ) * 360 / ( 2 * Mathf.PI ) : bar.angle;
	}
}
