/*
 * Spawns enemy or terrain prefabs from a looping table of timed entries and speeds up over play
 * time. FixedUpdate waits until SystemMan.timeCount reaches startSec, recomputes difficultCycle
 * and difficultSpeed, then calls NoteUpdate. NoteUpdate runs the current entry's mode, asks
 * IsBarTrigger when to spawn, and has SetAIState queue the next entry once the current one's time
 * is used up. Both timers advance by DeltaTime, which is scaled by difficultCycle, and
 * GenerateNote scales spawn speed by difficultSpeed.
 */
using UnityEngine;

public class EndlessGene : MonoBehaviour
{
	private SystemMan	systemMan;

	[Header( "難易度カーブ調整用" )]
	[Tooltip( "動き始めるゲーム時間（秒）" )]
	[SerializeField] float	startSec;

	[Header( "デバッグ中だけ表示してる内部パラメータ" )]
	public	float			localSec;
	public	int				frameCounter;

	//発生するノートの定義テーブル
	[Header( "生成する敵（地形も）の諸元登録用" )]
	[Tooltip( "登録した物はノート番号として管理" )]
	[SerializeField] private NoteStyle[] noteStyle;
	public enum NOTEMODE
	{
		NOP = 0,		//トリガーしない時の安全動作

		STOP,			//何もしない
		BAN,			//強制削除

		GENE,			//生成
	}
	//発生させるノートの動作テーブル
	[Header( "敵動作パターンテーブル" )]
	[SerializeField] private NoteLogic[] noteLogic;
	private NoteLogic	note;
	/// <summary>
	/// noteModeReq is a pending mode applied at the end of NoteUpdate. An entry whose mode is NOP
	/// keeps the previous mode running.
	/// </summary>
	NOTEMODE			noteMode, noteModeReq;
	float				noteModeTime;
	int					noteIndex, noteLimit;
	float				barModeTrgTime, batModeCycleTime;
	int					barModeStep;

	[System.Serializable]
	class NoteStyle
	{
		[Tooltip( "敵プレハブ登録" )] public GameObject noteObj;

		[Tooltip( "生成中心" )] public Vector2 bornPos;
		[Tooltip( "生成範囲" )] public Vector2 bornArea;

		[Tooltip( "進行方向" )] public float angle = 180;
		[Tooltip( "方向のブレ" )] public float angleRange;
		[Tooltip( "進行速度" )] public float speed = 2;
		[Tooltip( "速度のブレ" )] public float speedRange;
	}
	//発生させるノートの動作テーブル
	[System.Serializable]
	class NoteLogic
	{
		[Tooltip( "動作指定(GENE=ノート生成/STOP=何もしない/BAN=強制削除" )]
		public NOTEMODE	mode;
		[Tooltip( "ノート番号" )] public int note;
		[Tooltip( "指定時間内の生成リピート数" )] public float repeat;

		[Tooltip( "動作の実行時間" )] public float time;
	}
	//動作テーブルセット
	private void SetAIState()
	{
		note = noteLogic[noteIndex];
		noteModeReq = note.mode;
		noteModeTime = 0.0f;
	}
	//ノート生成初期化
	void NoteInit()
	{
		// The first entry is queued, not applied, so the first NoteUpdate spawns nothing.
		noteMode = noteModeReq = NOTEMODE.NOP;
		noteModeTime = 0.0f;
		noteIndex = 0;
		noteLimit = noteLogic.Length;
		if ( noteLimit > 0 ) SetAIState();
	}
	//ノート生成
	void NoteUpdate()
	{
		//ノート定義が無ければ何もしない
		if ( noteLimit == 0 ) return;

		switch ( noteMode )
		{
		case NOTEMODE.NOP:
		default:
			break;

		case NOTEMODE.STOP:		//放置する（だけ）
			break;

		case NOTEMODE.BAN:		//バレットを消滅させる
			Destroy( gameObject );
			return;

		case NOTEMODE.GENE:		//ノート生成
			// note.note selects a noteStyle slot, and GenerateNote ignores out-of-range indexes.
			if ( IsBarTrigger() ) GenerateNote( note.note );
			break;
		}

		//バレット動作切り替え
		if ( noteModeTime >= note.time )
		{
			++noteIndex;
			// The index wraps to entry 0, so the table loops for as long as the object lives.
			if ( noteIndex >= noteLimit ) noteIndex = 0;
			SetAIState();
		}

		//モード変更があれば動作時間リセット
		if ( noteModeReq != NOTEMODE.NOP )
		{
			noteMode = noteModeReq;
			noteModeReq = NOTEMODE.NOP;
			noteModeTime = 0.0f;
		}
		else
		{
			noteModeTime += DeltaTime();
		}
	}
	//発射タイミング判定
	bool IsBarTrigger()
	{
		bool	result	= false;

		//リピート数が定義外(=0以下)の場合は不発
		if ( note.repeat <= 0.0f ) return result;

		//（時間定義が無い時は専用の一発発射）
		if ( note.time == 0.0f )
		{
			barModeTrgTime = 0.0f;
		}

		// The cycle is in scaled seconds: time 4 with repeat 2 spawns every 2 s at difficultCycle
		// 1, and about every 0.67 s of real time at 3. Time 0 forces a spawn on each call, and
		// such an entry lasts only one pass.
		batModeCycleTime = note.time / note.repeat;

		if ( barModeTrgTime >= 0.0f )
		{
			barModeTrgTime -= batModeCycleTime;
			result = true;
		}

		barModeTrgTime += DeltaTime();

		return result;
	}
	//ノート生成
	void GenerateNote( int index )
	{
		//GameObjが無ければ何もしない
		if (( index < 0 ) || ( noteStyle.Length <= index ) || ( noteStyle[index].noteObj == null )) return;

		//バレットを生成
		GameObject	obj = Instantiate( noteStyle[index].noteObj );

		if ( obj )
		{
			// Spawned objects become children of this object, so bornPos is local to it; bornPos.y
			// maps to z.
			obj.transform.parent = gameObject.transform;

			Vector2	pos = noteStyle[index].bornPos;
			Vector2	range = noteStyle[index].bornArea;

			obj.transform.localPosition = new Vector3
			(
				pos.x + Random.Range( -range.x / 2, range.x / 2 ),
				0.0f,
				pos.y + Random.Range( -range.y / 2, range.y / 2 )
			);

			MoveXZ	moveXZ = obj.GetComponent<MoveXZ>();
			if ( moveXZ )
			{
				// MoveXZ receives the style speed multiplied by difficultSpeed, while the ranges
				// and angle pass through unchanged.
				moveXZ.SetMovePara( noteStyle[index].speed * difficultSpeed, noteStyle[index].speedRange, noteStyle[index].angle, noteStyle[index].angleRange );
			}
		}
	}


	[Tooltip( "難易度上昇の制限時間（秒）" )]
	[SerializeField] float limitSec = 60.0f;
	[Tooltip( "発生サイクルの最大（％）" )]
	[SerializeField] float limitCyclePer = 200.0f;
	[Tooltip( "速度の最大（％）" )]
	[SerializeField] float limitSpeedPer = 200.0f;
	public float		difficultCycle = 1.0f;
	public float		difficultSpeed = 1.0f;

	float DeltaTime()
	{
		// Time.deltaTime read inside FixedUpdate gives the fixed step, so timing follows physics
		// steps.
		return Time.deltaTime * difficultCycle; 
	}

	void Start()
	{
		systemMan = SystemMan.Instance;
		frameCounter = 0;
		NoteInit();
	}

	void FixedUpdate()
	{
		//（開始時間でM動ストップ）
		if ( SystemMan.timeCount < startSec ) return;

		localSec = SystemMan.timeCount - startSec;

		//ゲーム開始からの経過時間に応じて発生サイクルと速度を上昇
		difficultCycle = Mathf.Clamp( localSec, 0.0f, limitSec ) / limitSec * limitCyclePer * 0.01f + 1.0f;
		difficultSpeed = Mathf.Clamp( localSec, 0.0f, limitSec ) / limitSec * limitSpeedPer * 0.01f + 1.0f;

		NoteUpdate();
		++frameCounter;
	}
}
