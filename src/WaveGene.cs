/*
 * Spawns enemy or terrain prefabs on a schedule and destroys itself once lifeTime seconds have
 * passed. FixedUpdate drives NoteUpdate, which steps through the noteLogic table one phase at a
 * time and wraps back to the start. During a GENE phase, IsBarTrigger fires about repeat times
 * across the phase's time, and each firing instantiates a random noteStyle entry beside this
 * object. The spawned object's MoveXZ gets one velocity that adds the style's own speed and angle
 * to the scroll speed and angle. WaveMan sets lifeTime and the scroll values right after it
 * instantiates this object.
 */
using UnityEngine;

public class WaveGene : MonoBehaviour
{
	// Wave時間計測用
	public float lifeTime;
	public float localSec;
	public int frameCounter;

	// 谷の設定
	public float scrollAngle = 180;
	public float scrollSpeed = 2;

	// 生成の諸元登録用
	[System.Serializable] class NoteStyle
	{
		[Tooltip("敵プレハブ登録")] public GameObject noteObj;
		[Tooltip("生成中心")] public Vector2 bornPos;
		[Tooltip("生成範囲")] public Vector2 bornArea;
		[Tooltip("方向のブレ")] public float angleRange;
		[Tooltip("速度のブレ")] public float speedRange;
		[Tooltip("進行方向")] public float angle = 180;
		[Tooltip("進行速度")] public float speed = 2;
		[Tooltip("難易度スライド範囲")] public Vector2 difficultSlide;
	}
	// テキスト形式の動作パターンを格納するオブジェクト
	public enum NOTEMODE
	{
		NOP,
		STOP,
		BAN,
		GENE,
	}
	[System.Serializable] class NoteLogic
	{
		[Tooltip("動作指定(GENE=ノート生成/STOP=何もしない/BAN=強制削除")] public NOTEMODE mode;
		[Tooltip("ノート番号")] public int[] note;
		[Tooltip("指定時間内の生成リピート数")] public float repeat;
		[Tooltip("動作の実行時間")] public float time;
		public Vector2 offset;
		public bool scrollCancel = false;
		public bool regiment = false;
	}

	SystemMan systemMan;

	[Header("生成する敵（地形も）の諸元登録用")]
	[Tooltip("登録した物はノート番号として管理")]
	[SerializeField] private NoteStyle[] noteStyle;
	[Header("敵動作パターンテーブル")]
	[SerializeField] private NoteLogic[] noteLogic;
	/// <summary>
	/// The phase table entry that is running now.
	/// </summary>
	NoteLogic note;

	NOTEMODE noteMode;
	/// <summary>
	/// Mode requested by SetAIState; NoteUpdate applies it after the phase's action and then resets
	/// the phase timer.
	/// </summary>
	NOTEMODE noteModeReq;
	float noteModeTime;
	int noteIndex;
	int noteLimit;

	public float barModeTrgTime;
	public float batModeCycleTime;
	public int barModeStep;
	Vector3 genPosKeep;
	float genAngleKeep;
	float genSpeedKeep;

	void SetAIState()
	{
		note = noteLogic[noteIndex];
		noteModeReq = note.mode;
		noteModeTime = 0;
	}
	void NoteInit()
	{
		noteMode = noteModeReq = NOTEMODE.NOP;
		noteModeTime = 0;
		noteIndex = 0;
		noteLimit = noteLogic.Length;
		if (noteLimit > 0)
		{
			SetAIState();
		}
	}
	/// <summary>
	/// The order in each step is: act on the current mode, advance to the next entry if the phase
	/// time is used up, then either apply a pending request (which zeroes the timer) or add the
	/// frame time. Because of this, the first active frame of every phase sees noteModeTime of 0,
	/// which IsBarTrigger and the regiment logic use to detect a phase start.
	/// </summary>
	void NoteUpdate()
	{
		if (noteLimit == 0)
		{
			return;
		}
		switch (noteMode)
		{
			case NOTEMODE.NOP:
			default:
				break;
			case NOTEMODE.STOP:
				break;
			case NOTEMODE.BAN:
				// The return skips the phase bookkeeping for an object that is being destroyed.
				Destroy(gameObject);
				return;
			case NOTEMODE.GENE:
				if (IsBarTrigger())
				{
					GenerateNote();
				}
				break;
		}

		// Advances and wraps, so with 3 entries, index 2 goes back to 0.
		if (noteModeTime >= note.time)
		{
			noteIndex++;
			if (noteIndex >= noteLimit)
			{
				noteIndex = 0;
			}
			SetAIState();
		}
		if (noteModeReq != NOTEMODE.NOP)
		{
			noteMode = noteModeReq;
			noteModeReq = NOTEMODE.NOP;
			noteModeTime = 0;
		}
		else
		{
			noteModeTime += DeltaTime();
		}
	}
	/// <summary>
	/// Works as an accumulator. At phase start it is reset to 0, so the first call fires. Each
	/// firing subtracts one cycle of time/repeat, and every call adds the frame time back. For
	/// example, time 2 and repeat 4 give a 0.5 s cycle: it fires at the start and then again each
	/// time the accumulator climbs back to 0, about four times per phase. It never fires once the
	/// phase time is reached or when repeat is 0 or less.
	/// </summary>
	bool IsBarTrigger()
	{
		bool ret = false;
		if(note.repeat <= 0)
		{
			return ret;
		}
		if(noteModeTime >= note.time)
		{
			return ret;
		} 
		if(noteModeTime == 0)
		{
			barModeTrgTime = 0;
		}
		// repeat can be fractional, so time 3 with repeat 1.5 gives a 2 s cycle.
		batModeCycleTime = note.time / note.repeat;
		if (barModeTrgTime >= 0)
		{
			Debug.Log("TrTime=" + barModeTrgTime + " / Cycle=" + batModeCycleTime);
			barModeTrgTime -= batModeCycleTime;
			ret = true;
		}
		barModeTrgTime += DeltaTime();
		return ret;
	}
	void GenerateNote(int index)
	{
		if (index < 0 || noteStyle.Length <= index || noteStyle[index].noteObj == null)
		{
			return;
		}
		GameObject noteObj = Instantiate(noteStyle[index].noteObj);
		if (noteObj)
		{
			noteObj.transform.parent = gameObject.transform.parent.transform;
			Vector2 pos = noteStyle[index].bornPos;
			Vector2 area = noteStyle[index].bornArea;

			noteObj.transform.localPosition = new Vector3(pos.x + Random.Range(-area.x / 2.0f, area.x / 2.0f) + note.offset.x, 0.0f, pos.y + Random.Range(-area.y / 2.0f, area.y / 2.0f) + note.offset.y);


			MoveXZ moveXZ = noteObj.GetComponent<MoveXZ>();
			if (moveXZ)
			{
				moveXZ.SetMovePara(noteStyle[index].speed, noteStyle[index].speedRange, noteStyle[index].angle, noteStyle[index].angleRange);
			}
		}
	}
	void GenerateNote()
	{
		if(noteStyle.Length <= 0)
		{
			return;
		}
		// The integer Random.Range excludes its upper bound, so index runs from 0 to Length - 1.
		int index = Random.Range(0, noteStyle.Length);
		if (index < 0 || noteStyle.Length <= index || noteStyle[index].noteObj == null)
		{
			return;
		}
		GameObject noteObj = Instantiate(noteStyle[index].noteObj);
		if (noteObj)
		{
			noteObj.transform.parent = gameObject.transform.parent.transform;
			Vector2 pos = noteStyle[index].bornPos;
			Vector2 area = noteStyle[index].bornArea;
			// In a regiment phase, every spawn after the phase's first frame reuses the position
			// stored by that first spawn, even when a different style is picked.
			if ( (note.regiment) && noteModeTime != 0)
			{
				// 前回keep
			}
			else
			{
				genPosKeep = new Vector3(pos.x + Random.Range(-area.x / 2.0f, area.x / 2.0f) + note.offset.x, 0.0f, pos.y + Random.Range(-area.y / 2.0f, area.y / 2.0f) + note.offset.y);
			}
			noteObj.transform.localPosition = genPosKeep;

			MoveXZ moveXZ = noteObj.GetComponent<MoveXZ>();
			if (moveXZ)
			{
				float rot, brot, speed, bspeed;
				float brange;
				bspeed = noteStyle[index].speedRange;
				speed = noteStyle[index].speed + Random.Range(-bspeed, bspeed);
				// scrollCancel drops the scroll component, so the object moves only by its own
				// velocity.
				bspeed = note.scrollCancel ? 0 : scrollSpeed;
				brange = noteStyle[index].angleRange;
				rot = noteStyle[index].angle + Random.Range(-brange, brange);
				brot = scrollAngle;
				// Angles are in degrees measured from +y toward +x (sin gives x, cos gives y), so
				// 180 points along -y. For example, own speed 1 at 90 added to scroll 2 at 180
				// gives (1, -2), which is a speed of about 2.24 at about 153.4 degrees.
				Vector2 vec = new Vector2(Mathf.Sin(Mathf.PI * 2 * (rot) / 360), Mathf.Cos(Mathf.PI * 2 * (rot) / 360)) * speed +
							  new Vector2(Mathf.Sin(Mathf.PI * 2 * (brot) / 360), Mathf.Cos(Mathf.PI * 2 * (brot) / 360)) * bspeed;
				float sp = vec.magnitude;
				float an = Mathf.Atan2(vec.x, vec.y) * 360 / (Mathf.PI * 2);
				if ( (note.regiment) && noteModeTime != 0)
				{
					// 前回keep
					sp = genSpeedKeep;
					an = genAngleKeep;
				}
				else
				{
					genSpeedKeep = sp;
					genAngleKeep = an;
				}
				// The random spread is already applied above, so both spread ranges are passed as
				// zero.
				moveXZ.SetMovePara(sp,0,an,0);
			}
		}
	}
	/// <summary>
	/// Called only from FixedUpdate here, where Time.deltaTime gives the fixed timestep.
	/// </summary>
	float DeltaTime()
	{
		return Time.deltaTime;
	}
	// Use this for initialization
	void Start ()
	{
		systemMan = SystemMan.Instance;

		frameCounter = 0;
		localSec = 0;
		NoteInit();
	}

	// Update is called once per frame
	void FixedUpdate ()
	{
		// With a lifeTime of 0 the object is destroyed on its first step without spawning
		// anything.
		if (localSec >= lifeTime)
		{
			Destroy(gameObject);
		}
		else
		{
			NoteUpdate();
			frameCounter++;
			localSec += DeltaTime();
		}
	}
}
