/*
 * Runs a looping phase table. In GENE phases it spawns a randomly chosen wave prefab, plus the
 * pair prefab at the same index when one exists, about repeat times per phase. Each spawned
 * WaveGene gets the phase's cycle length as its lifetime, along with this manager's scroll
 * settings. REV and REVN phases send the table back to replay earlier entries. Phase timing and
 * triggering work the same way as in WaveGene.
 */
using UnityEngine;

public class WaveMan : MonoBehaviour
{
	// 谷の設定
	public float scrollAngle = 180;
	public float scrollSpeed = 2;

	// テキスト形式の動作パターンを格納するオブジェクト
	public enum NOTEMODE
	{
		NOP,
		STOP,
		BAN,
		GENE,
		REV,
		REVN,
	}
	[System.Serializable] class NoteLogic
	{
		[Tooltip("動作指定(GENE=ノート生成/STOP=何もしない/BAN=強制削除")] public NOTEMODE mode;
		[Tooltip("WAVEプレハブ")] public GameObject[] wavePfb;
		[Tooltip("Pairプレハブ")]
		public GameObject[] pairPfb;
		[Tooltip("フェーズ内の生成リピート数")] public float repeat;
		[Tooltip("フェーズの実行時間")] public float time;
		public Vector2 offset;
		public int num;
	}

	/// <summary>
	/// Mirrors SystemMan.timeCount; the schedule itself runs on noteModeTime.
	/// </summary>
	public float localSec;
	public int frameCounter;

	SystemMan systemMan;

	[Header("フェーズウェーブパターンテーブル")]
	[SerializeField] private NoteLogic[] noteLogic;
	NoteLogic note;

	NOTEMODE noteMode;
	NOTEMODE noteModeReq;
	float noteModeTime;
	int noteIndex;
	int noteLimit;
	float barModeTrgTime;
	float batModeCycleTime;
	int barModeStep;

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
				Destroy(gameObject);
				return;
			case NOTEMODE.GENE:
				if (IsBarTrigger() && note.wavePfb.Length > 0)
				{
					int index = Random.Range(0, note.wavePfb.Length);
					GeneratePfb(note.wavePfb[index]);
					// Pairs are matched by index, so when pairPfb is shorter than wavePfb, the
					// later waves have no pair.
					if (note.pairPfb.Length > index)
					{
						GeneratePfb(note.pairPfb[index]);
					}
				}
				break;
			case NOTEMODE.REV:
				// Subtracts 2 and marks the phase as finished, so the advance below adds 1 back.
				// For example, REV at index 3 goes to 1 and then to 2, which replays the entry
				// just before it.
				noteIndex -= 2;
				noteModeTime = note.time;
				break;
			case NOTEMODE.REVN:
				// Goes back num entries, limited to between 1 and noteIndex. For example, index 5
				// with num 3 gives 5 - 4 = 1, then the advance moves to 2, replaying entries 2
				// through 4.
				noteIndex -= 1 + Mathf.Clamp(note.num, 1, noteIndex);
				noteModeTime = note.time;
				break;

		}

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
	bool IsBarTrigger()
	{
		bool ret = false;
		if (note.repeat <= 0)
		{
			return ret;
		}
		if (noteModeTime >= note.time)
		{
			return ret;
		}
		if (noteModeTime == 0)
		{
			barModeTrgTime = 0;
		}
		batModeCycleTime = note.time / note.repeat;
		if (barModeTrgTime >= 0)
		{
			barModeTrgTime -= batModeCycleTime;
			ret = true;
		}
		barModeTrgTime += DeltaTime();
		return ret;
	}
	void GeneratePfb(GameObject pfbObj)
	{
		if(pfbObj == null)
		{
			return;
		}
		GameObject noteObj = Instantiate(pfbObj);
		if (noteObj)
		{
			noteObj.transform.parent = gameObject.transform.parent.transform;
			WaveGene gene = noteObj.GetComponent<WaveGene>();
			if (gene)
			{
				// batModeCycleTime was set by IsBarTrigger in this same step, so each wave lives
				// exactly until the next one is due.
				gene.lifeTime = batModeCycleTime;
				gene.scrollAngle = scrollAngle;
				gene.scrollSpeed = scrollSpeed;
			}
		}
	}
	float DeltaTime()
	{
		return Time.deltaTime;
	}
	// Use this for initialization
	void Start()
	{
		systemMan = SystemMan.Instance;

		frameCounter = 0;
		localSec = 0;
		NoteInit();
	}

	// Update is called once per frame
	void FixedUpdate()
	{
		localSec = SystemMan.timeCount;
		NoteUpdate();
		frameCounter++;
	}
}
