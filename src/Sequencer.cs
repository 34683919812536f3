/*
 * Runs a looping table of steps on its object. Each step sets a mode and holds it for time
 * seconds, and a SINGLE step spawns one noteObj prefab. Update first waits until IsPlayerInsight
 * reports true (waitView), then until |z| is within insightLength (waitSight), then counts
 * lifeTime down, and only then advances the table.
 */
using UnityEngine;

public class Sequencer : MonoBehaviour
{
    private SystemMan systemMan;

    // モードの定義
    public enum SEQMODE
    {
        NOP = 0,    // 何もしない
        STOP,       // 停止(目標地点まで動いて止まる。ターゲットになる)
        BAN,        // 消滅
        SINGLE,     // 1ショットのみ

    };

    // 生成対象のオブジェクトのテーブル
    [Header("生成対象オブジェクト登録")]
    [SerializeField] protected GameObject[] noteObj;

    /// <summary>
    /// Prefab index taken from the current step's note.
    /// </summary>
    protected int noteIndex;


    /// <summary>
    /// 条件まで待機するパラメータ群
    /// </summary>

    // 「視野に入るまで待機」フラグ
    [Header("条件まで待機するパラメータ群")]
    [Tooltip("ビューが視野に入るまで待機フラグ")]
    public bool waitView;

    // 「プレイヤーが視野に入るまで待機」フラグ
    [Tooltip("プレイヤーが視野に入るまで待機フラグ")]
    public bool waitSight;


    // 一つのシークエンスのデータ構造
    [System.Serializable]
    class SeqLogic
    {
        /// <summary>
        /// Of these fields, only seq, note, pos, time and child are read by this class.
        /// </summary>
        public SEQMODE seq;
        public int     note;
        public Vector3 pos;
        public int     num;
        public float   repeat;
        public float   speed;
        public float   speed2;
        public float   angle;
        public float   angle2;
        public float   angle3;
        public float   time;
        public bool    child;
    }

    [Header("シーケンステーブル")]
    [Tooltip("エディタ拡張するまでは不必要なパラメータも表示されている")]
    // すべてのシークエンス
    [SerializeField] private SeqLogic[] seqLogic;

    // 今回のシークエンス
    private SeqLogic seq;

    protected SEQMODE seqMode;
    /// <summary>
    /// Pending mode, applied at the end of SeqUpdate; because NOP also means nothing pending, a
    /// step whose mode is NOP leaves the previous mode in effect.
    /// </summary>
    protected SEQMODE seqModeReq;
    protected float   seqModeTime;
    protected int     seqIndex;
    protected int     seqLimit;

    // 寿命系

    [Header("オブジェクトの寿命")]
    [Tooltip("単位は秒(マイナス値だと自滅無し)")]
    public float lifeTime = 10;

    [Tooltip("視野の距離")]    public float insightLength = 4;

    // Use this for initialization
    void Start()
    {
        systemMan = SystemMan.Instance;
        SeqInit();
    }

    // Update is called once per frame
    void Update()
    {
        if (waitView)
        {
            if (systemMan.IsPlayerInsight(transform.position, insightLength))
            {
                waitView = false;
            }
            return;
        }

        if (waitSight)
        {
            if (Mathf.Abs(transform.position.z) <= insightLength)
            {
                waitSight = false;
            }
            return;
        }

        // A negative lifeTime never expires, and time spent in the wait phases is not counted.
        if (lifeTime >= 0)
        {
            lifeTime -= Time.deltaTime;
            if (lifeTime <= 0)
            {
                Destroy(gameObject);
                return;
            }
        }

        SeqUpdate();
    }

    void SetAIState()
    {
        // Loads step seqIndex, queues its mode and resets the step timer.
        seq = seqLogic[seqIndex];
        seqModeReq = seq.seq;
        seqModeTime = 0;
        noteIndex = seq.note;
    }

    void SeqInit()
    {
        seqMode = seqModeReq = SEQMODE.NOP;
        seqModeTime = 0;
        seqIndex = 0;
        seqLimit = seqLogic.Length;
        // With an empty table seq stays null, and SeqUpdate returns before reading it.
        if (seqLimit > 0)
        {
            SetAIState();
        }
    }

    void SeqUpdate()
    {
        if (seqLimit == 0)
        {
            return;
        }

        switch (seqMode)
        {
            case SEQMODE.NOP:
                break;

            case SEQMODE.STOP:
                break;

            case SEQMODE.BAN:
                Destroy(gameObject);
                return;

            case SEQMODE.SINGLE:
                // seqModeTime is zero only on the first update after a mode is applied, because
                // the timer starts advancing after that, so a SINGLE step normally spawns once.
                if (seqModeTime == 0)
                {
                    GenerateNote();
                }
                break;
        }

        // When the step's time is used up, the next step loads, and after the last step the table
        // wraps back to 0.
        if (seqModeTime >= seq.time)
        {
            seqIndex++;
            if (seqIndex >= seqLimit)
            {
                seqIndex = 0;
            }
            SetAIState();
        }

        if (seqModeReq != SEQMODE.NOP)
        {
            seqMode = seqModeReq;
            seqModeReq = SEQMODE.NOP;
            seqModeTime = 0;
        }
        else
        {
            seqModeTime += Time.deltaTime;
        }
    }

    void GenerateNote()
    {
        // An out-of-range note index spawns nothing.
        if (noteObj.Length == 0 || noteIndex < 0 || noteIndex >= noteObj.Length)
        {
            return;
        }
        GameObject obj = Instantiate(noteObj[noteIndex]);
        if (obj)
        {
            // Child spawns are parented and use pos as a local offset; others get a world offset
            // from this object and stay unparented.
            if (seq.child)
            {
                obj.transform.parent = gameObject.transform;
                obj.transform.localPosition = seq.pos;
            }
            else
            {
                obj.transform.position = gameObject.transform.position + seq.pos;
            }
        }
    }
}
