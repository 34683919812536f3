/*
 * Runs a looping table of steps for an enemy. Each SeqLogic entry gives a mode, a duration and
 * parameters, and SeqUpdate carries out the current mode every frame. When the step time is up,
 * the next entry is loaded, wrapping back to the first. Steps can move the object, spawn a note
 * object, wait, remove the object or report a suicide. The object also removes itself when
 * lifeTime runs out, and it pauses while its Status reports layout.
 */
using UnityEngine;

/// <summary>
/// 壁ロボのAI動作
/// いろんなパターンで動作する。
/// 但し動作定義が複雑かも....
/// </summary>
public class MoveSequencer : MonoBehaviour {
    private SystemMan systemMan;

    [Header("生成対象オブジェクト登録")]
    [SerializeField]
    private GameObject[] noteObj;
    private int noteIndex;

    [Header("同期アニメ用オブジェクト登録")]
    [Tooltip("戦車の履帯（子オブジェクト）など")]
    [SerializeField]
    private GameObject[] syncAnimeObj;

    /// <summary>
    /// WEAVING and SWING store x and z in the Vector2 x and y.
    /// </summary>
    private Vector2 startPos;
    private Vector2 checkPos;
    private Vector2 endPos;

    /// <summary>
    /// MOVE stores its heading in targetAngle, so a following CURV turns from that heading.
    /// </summary>
    public float keepAngle;
    public float targetAngle;

    public enum SEQMODE {
      NOP,//没
      STOP,//止まる
      BAN,//ただ単に消える
      HOLD,//ただただ待つ
      SINGLE,
      GOAHEAD,//まっすぐ前進
      WEAVING,//足踏み（プレイヤー方向）
      SWING,//振り子運動
      SYNCMOVE,//アニメと歩調を合わせる
      MOVE,//指定方向に移動
      CURV,//滑らか方向転換
      SUICIDE//プレイヤースーツさせる
    }

    [Header("シーケンステーブル")]
    [Tooltip("エディタ拡張するまでは不必要なパラメータも表示されている")]
    [SerializeField]
    private SeqLogic[] seqLogic;
    private SeqLogic seq;

    private SEQMODE seqMode = SEQMODE.NOP;
    /// <summary>
    /// SetAIState only sets this request. SeqUpdate moves it into seqMode at the end of a frame and
    /// clears seqModeTime, so each step's first run sees time zero.
    /// </summary>
    private SEQMODE seqModeReq = SEQMODE.NOP;
    private float seqModeTime = 0.0f;

    private int seqIndex;
    private int seqLimit;

    private Status statusCmp;

    [Header("オブジェクトの寿命")]
    [Tooltip("単位は秒(マイナス値だと自滅無し)")]
    public float lifeTime = 10.0f;

    [System.Serializable]
    private class SeqLogic {//戦車一個分のパラメータを格納
      public  SEQMODE seq = SEQMODE.NOP;//モード
      public  int     note = 0;//生成対象オブジェクト指定
  
      public Vector3 pos; //位置

      public float    time = 1.0f; //モード時間
      public int      num; //関数回数
      public float    repeat;//再ループ回数

      public float    speed; //速度
      public float    speed2; //速度

      public float    angle; //角度
      public float    angle2;//角度
      public float    angle3;//角度
      public bool    angleFit;//移動角度に顔を向けるか

      public bool    free;//親から切り離して生成
      public bool    absolute;//絶対座標での位置設定にするか
    }

/// <summary>
/// 生成の初期処理
/// </summary>
    void Start () {
      systemMan = SystemMan.Instance;

      SeqInit();
      statusCmp = this.gameObject.GetComponent<Status>();
	}
  /// <summary>
  /// 更新処理
  /// </summary>
	void Update () {
        if (statusCmp && statusCmp.IsLayout())
        {
            return;
        }

        // A negative lifeTime is never counted down.
        if (lifeTime >= 0 )
        {
            lifeTime -= Time.deltaTime;
            if ( lifeTime <= 0 ){
              Destroy( this.gameObject );
            }
        }
        SeqUpdate();
	}

  /// <summary>
  /// AIの振る舞い設定
  /// </summary>
  private void SetAIState() {
    seq = seqLogic[seqIndex];

    // A step time of zero or less becomes one second, and the change is written into the table
    // entry itself.
    if( seq.time <= 0 )
    {
      seq.time = 1.0f;
    }

    seqModeReq = seq.seq;
    seqModeTime = 0.0f;

    noteIndex = seq.note;
  }
  /// <summary>
  /// 振る舞い初期パラメーター
  /// </summary>
  private void SeqInit() {
      seqMode = seqModeReq = SEQMODE.NOP;
      seqModeTime = 0.0f;
      seqIndex = 0;
      seqLimit = seqLogic.Length;
      if( seqLimit > 0 )
      {
        SetAIState();
      }
  }
  /// <summary>
  /// 振る舞い更新処理
  /// </summary>
  private void SeqUpdate() {
        if (seqLimit == 0)
        {
            return;
        }

        switch (seqMode)
        {
            default:
            case SEQMODE.NOP://シーケンス未使用
                break;

            case SEQMODE.STOP://停止
                break;

            case SEQMODE.BAN://思い出を消す
                Destroy(this.gameObject);
                return;

            case SEQMODE.HOLD://定位置保持
                break;

            case SEQMODE.GOAHEAD://前進
                // speed is the distance per second toward -z.
                gameObject.transform.position += new Vector3(0f, 0f, -seq.speed * Time.deltaTime);
                break;

            case SEQMODE.SINGLE://テキトー関数処理
                // seqModeTime is zero only on a step's first run, so one note spawns per step.
                if (seqModeTime == 0.0f)
                {
                    GenerateNote();
                }
                break;

            case SEQMODE.WEAVING://足踏み歩行
                if (seqModeTime == 0.0f)
                {
                    startPos = new Vector2(transform.position.x, transform.position.z);
                    // The path reaches its sideways peak halfway along z and ends at the player's
                    // x, seq.pos.z beyond the start.
                    checkPos = new Vector2(seq.pos.x, startPos.y + seq.pos.z / 2.0f);
                    endPos = new Vector2(systemMan.playerPos.x, startPos.y + seq.pos.z);

                }
                float alpha = seqModeTime / (seq.time > 0 ? seq.time : 1.0f);

                float baseX = alpha <= 0.5f ? startPos.x : endPos.x;
                float offsetX = (startPos.x < 0 ? checkPos.x : -checkPos.x) - baseX;

                // sin(π·alpha) is 0 at both ends and 1 at alpha 0.5, where baseX also switches
                // from the start x to the end x, so x goes from start to checkpoint to end.
                // Example: start x −2, pos.x 3 and alpha 0.25 give 0.707 × 5 − 2 ≈ 1.54.
                float tmpX = Mathf.Sin(Mathf.PI * alpha) * (offsetX) + baseX;

 
                transform.position = new Vector3(tmpX, 0, Mathf.Lerp( startPos.y, endPos.y, alpha));

                break;


            case SEQMODE.SWING://振り子運動
                if (seqModeTime == 0.0f)
                {
                    startPos = new Vector2(transform.position.x, transform.position.z);
                    checkPos = new Vector2(seq.pos.x, seq.pos.z);

                    Debug.Log("CheckPos:" + checkPos);
                }

                // x swings by ±pos.x with one full period every 1/speed seconds, while z advances
                // by pos.z × speed per second.
                transform.position = new Vector3(startPos.x + Mathf.Sin((Mathf.PI*2) * seqModeTime * seq.speed) * checkPos.x, 0.0f, startPos.y + checkPos.y * seqModeTime * seq.speed);//シンプルに時間で制御

                break;

            case SEQMODE.SYNCMOVE:
              // Angles are in degrees, with 0 along +z and 90 along +x. Each sync object needs a
              // SpriteAnime, whose speed follows the z step times 10000.
              float spd = seq.speed * Time.deltaTime;
                float mz = Mathf.Cos((Mathf.PI/180.0f) * seq.angle) * spd;

                gameObject.transform.position += new Vector3((Mathf.Sin((Mathf.PI/180.0f) * seq.angle) * spd),0,mz);

                for(int i=0; i< syncAnimeObj.Length; ++i)
                {
                  syncAnimeObj[i].GetComponent<SpriteAnime>().SetSpeed( 10000.0f * mz );
                }
                break;

            case SEQMODE.MOVE:
            spd = seq.speed * Time.deltaTime;
                float mx = Mathf.Sin((Mathf.PI/180.0f) * seq.angle) * spd;
                float mz2 = Mathf.Cos((Mathf.PI/180.0f) * seq.angle) * spd;

                gameObject.transform.position += new Vector3(mx,0, mz2);
                targetAngle = seq.angle;//旋回中間点を設定

                if(seq.angleFit)
                {
                    float dirAngle = seq.angle + 180;
                    gameObject.transform.rotation = Quaternion.Euler(0, dirAngle, 0);
                    Debug.Log("AngleFit");
                }

                break;

            case SEQMODE.CURV:
            float spd3 = seq.speed * Time.deltaTime;
            if(seqModeTime == 0.0f)
            {
                keepAngle = targetAngle;
                targetAngle = seq.angle;
            }

            // Turning from 0 to 90 over a 2-second step gives a heading of 45 after 1 second, and
            // the heading stays at 90 once the step time has passed.
            float seekAngle = Mathf.Lerp( keepAngle, targetAngle, Mathf.Clamp01( seqModeTime / seq.time ) );

                float mx3 = Mathf.Sin((Mathf.PI/180.0f) * seekAngle) * spd3;
                float mz3 = Mathf.Cos((Mathf.PI/180.0f) * seekAngle) * spd3;

                gameObject.transform.position += new Vector3(mx3,0, mz3);

                if(seq.angleFit)
                {
                    float dirAngle = seekAngle + 180;
                    gameObject.transform.rotation = Quaternion.Euler(0, dirAngle, 0);
                    Debug.Log("AngleFit");
                }
                break;

              case SEQMODE.SUICIDE:
                systemMan.SuicideCall();
                Destroy(this.gameObject);
                return;
        }

        // After the step time the index advances, wrapping to zero. A HOLD step skips SetAIState,
        // so no new mode is requested and the object stays in HOLD.
        if ( seqModeTime >= seq.time )
        {
          ++seqIndex;
          if( seqIndex >= seqLimit )
          {
            seqIndex = 0;
          }
          //同一AIをリピートしないのならば次の工程へ
          if( seqMode != SEQMODE.HOLD ) {
            SetAIState();
          }
        }

        // On the first frame seqMode is still NOP, and the request from SeqInit is taken here.
        if( seqModeReq != SEQMODE.NOP )
        {//次の処理へ
          seqMode = seqModeReq;
          seqModeReq = SEQMODE.NOP;
          seqModeTime = 0.0f;
        }
        else {
          seqModeTime += Time.deltaTime;
        }
	}

    /// <summary>
    /// シーケンスに吊るされた弾を生成する。
    /// </summary>
 private void GenerateNote() {
   if(noteObj.Length == 0 || noteIndex < 0 || noteIndex >= noteObj.Length) 
   {
     return;
   }

   GameObject gameObj = Instantiate( noteObj[noteIndex] );
   if(gameObj)
   {
     // free leaves the spawn unparented. absolute puts it at seq.pos in world space; otherwise
     // seq.pos is a world offset when free and a local position when parented.
     if(seq.free)
        {
            if (seq.absolute)
            {
                gameObj.transform.position = seq.pos;
            }
            else {
                gameObj.transform.position = this.gameObject.transform.position + seq.pos;
            }
        }
        else
        {
            gameObj.transform.parent = this.gameObject.transform;
            if (seq.absolute)
            {
                gameObj.transform.position = seq.pos;
            }
            else {
                gameObj.transform.localPosition = seq.pos;
            }

        }
   }
  }

}
