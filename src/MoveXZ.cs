/*
 * Moves an object across the floor at a fixed heading and speed, each randomized once within its
 * range. The object is removed after its lifetime or, when suicideCall is set, after it leaves the
 * screen, and that exit is reported through SystemMan.SuicideCall. Parameters come from the
 * inspector or from SetMovePara called before Start.
 */
using UnityEngine;

/// <summary>
/// 床の上を移動制御（ある程度自由が効く）
/// </summary>
public class MoveXZ : MonoBehaviour {
    private SystemMan systemMan;

    [Header("進行方向（度）")]
    [SerializeField]
    private float angle = 180.0f;//進行方向
    [Header("進行方向のブレ幅（度）")]
    [SerializeField]
    private float randomAngleRange = 0.0f;//進行方向のブレ幅

    [Header("速度")]
    [SerializeField]
    private float speed = 1.0f;//速度
    [Header("速度のブレ幅")]
    [SerializeField]
    private float randomSpeedRange = 0.0f;//速度のブレ幅

    [Header("移動方向に向きをあわせる")]
    [SerializeField]
    private bool angleFit = false;//移動方向に向きをあわせる

    [Header("自滅した時のコールバック設定（倒さなかったカウント）")]
    [SerializeField]
    private bool suicideCall = false;

    [Header("生存時間（秒）マイナス値で自滅無し")]
    [SerializeField]
    private float lifeTime = -1.0f;

    private bool setFlag = false;

  private float timeCount = 0;

    /// <summary>
    /// 移動パラメータ設定
    /// </summary>
    /// <param name="speed">速さ</param>
    /// <param name="speedRange">速さのブレ幅</param>
    /// <param name="angle">進行方向角度</param>
    /// <param name="angleRange">進行方向角度のブレ幅</param>
    public void SetMovePara( float speed, float speedRange, float angle, float angleRange )
    {
        this.speed = speed;
        this.randomSpeedRange = speedRange;

        this.angle = angle;
        this.randomAngleRange = angleRange;

        this.SetUp();

        // setFlag stops Start from applying the random spread a second time when SetMovePara has
        // already called SetUp.
        setFlag = true;
    }

  /// <summary>
  /// ブレ幅等を考慮した最終調整処理
  /// </summary>
    void SetUp() {
        if (randomAngleRange != 0)
        {
            // Float Random.Range includes both ends, so an angle of 180 with range 10 gives a
            // heading anywhere from 170 to 190 degrees.
            angle += Random.Range(-randomAngleRange, randomAngleRange);
        }
        if (randomSpeedRange != 0)
        {
            speed += Random.Range(-randomSpeedRange, randomSpeedRange);
        }

        if (angleFit)
        {
            this.gameObject.transform.rotation = Quaternion.Euler(0, angle + 180, 0);
        }
    }

    /// <summary>
    /// 生成の初期処理
    /// </summary>
    void Start() {
      systemMan = SystemMan.Instance; 

        if (!setFlag)
        {
            SetUp();
        }
    timeCount = 0.0f;
  }

  /// <summary>
  /// 更新処理
  /// </summary>
    void Update () {
        // The angle is converted to radians: 0 moves along +z and 90 along +x, and speed is the
        // distance per second.
        this.gameObject.transform.position += new Vector3( Mathf.Sin((2.0f*Mathf.PI) * angle/360.0f), 0.0f, Mathf.Cos((2.0f*Mathf.PI) * angle/360.0f)) * speed * Time.deltaTime;
        timeCount += Time.deltaTime;
        if(timeCount < 2.0f)
        {//２秒以内に画面から見えなくなる筈があるか？
          return;
        }//即死防止(音が聞こえるまで

        // The screen-out check waits two seconds, so an object spawned outside the view is not
        // removed at once.
        if (suicideCall && timeCount >= 2.0f && systemMan.IsScreenOut(this.gameObject.transform.position))
        {
            systemMan.SuicideCall();
            Destroy(this.gameObject);
            return;
        }

        //更新終了時に生存時間判定
        if (lifeTime >= 0)
        {
            lifeTime -= Time.deltaTime;
            if (lifeTime <= 0)
            {
                // Lifetime expiry reports a suicide only when suicideCall is set.
                if (suicideCall && timeCount >= 2.0f)
                {
                    systemMan.SuicideCall();
                }

                Destroy(this.gameObject);
                return;
            }
        }
	}
}
