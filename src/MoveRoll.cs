/*
 * Tilts an object about its z axis in proportion to its smoothed sideways speed, keeping its
 * starting x and y rotation.
 */
using UnityEngine;

/// <summary>
/// 進行方向に応じ傾く見た目処理
/// </summary>

public class MoveRoll : MonoBehaviour {
  public float limitAngle = 60.0f;
  public float weight = 10.0f;
  [SerializeField]
  float weightLimit = 1000;

  public float x;
  public float xo;
  public float xm;
  public float xd;
  public float dt;

  float xAngle;
  float yAngle;
  bool flip;

  /// <summary>
  /// 生成の初期パラメータ処理
  /// </summary>
	void Start () {
     x = xo = gameObject.transform.position.x;
     xm = xd = dt = 0;

     xAngle = gameObject.transform.localEulerAngles.x;
     yAngle = gameObject.transform.localEulerAngles.y;
     flip = ((yAngle + 90.0f)%360) > 180.0f;
	}
  /// <summary>
  /// 更新処理
  /// </summary>
	void Update () {
     xo = x;
     x = gameObject.transform.position.x;
     dt = Time.deltaTime;

     xd = x - xo;

     // Each frame xm decays by the factor (1 − dt), adds the current x speed and is clamped to
     // ±limitAngle. The roll is xm divided by weight, so with the defaults the tilt is at most 6
     // degrees.
     xm = xm * Mathf.Clamp(1.0f - dt, 0, 1) + xd / Mathf.Clamp(dt, 0.001f, 1);
     xm = Mathf.Clamp(xm, -limitAngle, limitAngle );

     gameObject.transform.rotation = Quaternion.Euler ( xAngle, yAngle, -xm / Mathf.Clamp( weight, 0.1f, weightLimit ) * (flip ? -1 : 1)  );
	}
}
