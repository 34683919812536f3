/*
 * Moves the player toward a target point inside a zoom-scaled area, switches body sprites by
 * sideways roll, and fires volleys of bullet prefabs on a timer. Start registers this object with
 * SystemMan.Instance, which every later method relies on. Each FixedUpdate shows the pass-time
 * effect, calls Shot, then PosUpdate, then writes the position back to SystemMan. The target
 * setters only change posTarget, and PosUpdate does the moving. shotType is copied from
 * systemMan.shotType every FixedUpdate, so values set by ShotChange or ShotPowerUp last only until
 * the next step.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    private SystemMan systemMan;

    [System.Serializable]
    public class ShotParam
    {
        public GameObject obj;
        public float speed;
        public float angle;
        public Vector2 offset;
    }

    [System.Serializable]
    public class ShotDesign
    {
        public ShotParam[] shot;
        public float rapidTime;
        public int power;
    }

    [SerializeField] private Sprite[] sprBody;
    [SerializeField] private bool rollBody;
    [SerializeField] private SpriteRenderer spriteCmp;
    [SerializeField] private MeshRenderer meshBody;
    /// <summary>
    /// Rate per second at which rollX decays back toward zero.
    /// </summary>
    [SerializeField] private float rollCancelSpeed = 4.0f;
    /// <summary>
    /// rollX must pass this value, in either direction, before a tilted sprite is shown.
    /// </summary>
    [SerializeField] private float rollSledge = 0.5f;
    [SerializeField] private AudioClip seShot;

    public ShotDesign[] shotDesign;
    public int shotType;

    /// <summary>
    /// Half-extents of the movement area before they are scaled by the camera zoom.
    /// </summary>
    public Vector2 moveArea;
    public float speed = 0.5f;
    public Vector2 touchArea = new Vector2(3,5);
    public Vector2 pos;
    public Vector2 posTarget;
    private float rollX;
    private float rollXReq;
    private float rapidCount;

    private float debTimer;
    private bool passEnd;

    public void MoveReq(float x, float y)
    {
        posTarget = new Vector2(x, y);
    }

    public void ChangeRapd()
    {

    }

    public void SetPosTarget(float x, float y)
    {
        posTarget = new Vector2(x, y);
    }

    /// <summary>
    /// Targets one frame's step ahead, scaled by the input length; for example (1,0) with speed 0.5
    /// and deltaTime 0.02 puts the target 0.01 units to the right.
    /// </summary>
    public void SetPosTargetVec(float x, float y)
    {
        posTarget = pos + new Vector2(x, y) * speed * Time.deltaTime;
    }

    /// <summary>
    /// Normalizing keeps diagonal input from moving faster; a zero vector normalizes to zero, so
    /// the target stays at pos.
    /// </summary>
    public void SetPosTargetVecNor(float x, float y)
    {
        posTarget = pos + new Vector2(x, y).normalized * speed * Time.deltaTime;
    }

    public void SetPosTargetVecTrack(float x, float y)
    {
        // Moves pos at once and sets the target to match, so PosUpdate only clamps; x is stored as
        // the roll request that RollBody consumes.
        posTarget = pos = pos + new Vector2(x, y);
        rollXReq = x;
    }

    private void PosUpdate()
    {
        // Under autopilot, movement, clamping, the transform write and RollBody are all skipped.
        if (systemMan.IsAutoPilot())
        {
            return;
        }

        var length = (posTarget - pos);
        // Steps at most speed*deltaTime and snaps when closer, so it never overshoots; with speed
        // 0.5 and deltaTime 0.02 the step is 0.01.
        if (length.magnitude>speed*Time.deltaTime)
        {
            pos += length.normalized * speed * Time.deltaTime;
        }
        else
        {
            pos = posTarget;
        }


        // The bounds grow with zoom; moveArea.x 3 at zoom 1.5 gives ±4.5.
        var vx = moveArea.x * SystemMan.cameraZoomNow;
        var vy = moveArea.y * SystemMan.cameraZoomNow;
        pos = new Vector2(Mathf.Clamp(pos.x, -vx, vx), Mathf.Clamp(pos.y, -vy, vy));

        // The 2D pos lies on the XZ plane with height 0.
        transform.position = new Vector3(pos.x, 0.0f, pos.y);
        RollBody();
    }

    private void RollBody()
    {
        // Needs three sprites: 0 is neutral, 1 is for negative roll and 2 is for positive roll.
        if (rollBody && sprBody.Length >= 3)
        {
            if (spriteCmp == null)
            {
                return;
            }

            // The request is added once and then cleared, so only SetPosTargetVecTrack feeds the
            // roll.
            rollX += rollXReq;
            rollXReq = 0;
            if (rollX   > rollSledge)
            {
                spriteCmp.sprite = sprBody[2];
            }
            else
            if (rollX < -rollSledge)
            {
                spriteCmp.sprite = sprBody[1];
            }
            else
            {
                spriteCmp.sprite = sprBody[0];
            }

            // The decay runs after the sprite is chosen; rollX 0.8 with rollCancelSpeed 4 and
            // deltaTime 0.02 becomes 0.72, clamped within [0,1].
            if (rollX > 0)
            {
                rollX = Mathf.Clamp(rollX - rollCancelSpeed * Time.deltaTime, 0.0f, 1.0f);
            }
            else
            if (rollX < 0)
            {
                rollX = Mathf.Clamp(rollX + rollCancelSpeed * Time.deltaTime, -1.0f, 0.0f);
            }

        }
    }

    /// <summary>
    /// force skips the design checks and the rapid timer; autopilot still blocks firing.
    /// </summary>
    public void Shot(bool force=false)
    {

        if (!force)
        {
            if (shotType >= shotDesign.Length)
            {
                return;
            }

            if (shotDesign[shotType].shot.Length <= 0)
            {
                return;
            }

            // The interval is subtracted at the end, so the remainder carries over: with rapidTime
            // 0.1 and a count of 0.12 it fires and keeps 0.02.
            rapidCount += Time.deltaTime;
            // A zero or negative interval turns off automatic fire.
            if (shotDesign[shotType].rapidTime <= 0.0f)
            {
                return;
            }
            if (rapidCount < shotDesign[shotType].rapidTime)
            {
                return;
            }

            rapidCount -= shotDesign[shotType].rapidTime;
        }
        if (systemMan.IsAutoPilot())
        {
            return;
        }
        int i;
        for (i=0;i<shotDesign[shotType].shot.Length;i++)
        {
            if (shotDesign[shotType].shot[i].obj)
            {
                GameObject obj = Instantiate(shotDesign[shotType].shot[i].obj);
                if (obj)
                {
                    obj.transform.position = gameObject.transform.position + new Vector3(shotDesign[shotType].shot[i].offset.x, 0.0f, shotDesign[shotType].shot[i].offset.y);
                    PBullet sc = obj.GetComponent<PBullet>();
                    if (sc)
                    {
                        // Forward +Z at twice the shot speed, rotated by angle around Y; angle 90
                        // and speed 1 give (2,0,0).
                        sc.moveVec = Quaternion.Euler(0, shotDesign[shotType].shot[i].angle, 0) * new Vector3(0, 0, shotDesign[shotType].shot[i].speed * 2.0f);
                        sc.power = shotDesign[shotType].power;
                    }
                }
            }
        }

        // Plays seShot on this object's AudioSource once per volley.
        gameObject.GetComponent<AudioSource>().PlayOneShot(seShot);
    }

    public void ButtonBombTest()
    {
        systemMan.GenerateBomb();
    }

    public void ShotChange()
    {
        // Cycles through the designs and wraps to 0 after the last one.
        shotType++;
        if (shotType >= shotDesign.Length)
        {
            shotType = 0;
        }
    }

    public void ShotChange(int typ)
    {
        // Out-of-range indices are ignored.
        if (typ<0 || typ>=shotDesign.Length)
        {
            return;
        }

        shotType = typ;
    }

    public int GetShotType()
    {
        return (shotType);
    }

    public void ShotPowerUp()
    {
        // Unlike ShotChange, this stops at the last design.
        shotType++;
        if (shotType >= shotDesign.Length)
        {
            shotType = shotDesign.Length-1;
        }
    }

    void Start()
    {
        systemMan = SystemMan.Instance;
        systemMan.playerObj = gameObject;
        systemMan.playerScr = this;

        ChangeRapd();
    }

    void FixedUpdate()
    {
        // debTimer wraps every 3 seconds and drives the blink phase.
        debTimer += Time.deltaTime;
        if (debTimer>3.0f)
        {
            debTimer-=3.0f;
        }
        if (systemMan.playerPassTime > 0)
        {
            if (systemMan.playerPassStyle==0)
            {
                // Style 0 blinks by flattening X scale to zero for the first 0.125 s of each 0.25
                // s window.
                if ((debTimer % 0.25f) < 0.125)
                {
                    transform.localScale = new Vector3(0, 1, 1);
                }
                else
                {
                    transform.localScale = Vector3.one;
                }
            }
            else
            {
                if (meshBody!=null)
                {
                    // The channels cycle three times per second of pass time, each offset by 0.33;
                    // a pass time of 0.5 gives tim 1.5, r 0.5, g 0.83, b 0.16.
                    float tim = systemMan.playerPassTime * 3.0f;
                    float r = tim % 1;
                    float g = (r + 0.33f) % 1;
                    float b = (g + 0.33f) % 1;
                    meshBody.material.color = new Color(r,g,b);
                }
            }
            // passEnd marks that an effect was applied, so the scale and color reset runs only
            // once after pass time ends.
            passEnd = true;
        }
        else if (passEnd)
        {
            passEnd = false;
            transform.localScale = Vector3.one;
            if (meshBody!=null)
            {
                meshBody.material.color = Color.white;
            }
        }
        if (systemMan.IsAutoPilot()==false)
        {
            Shot();
        }
        PosUpdate();
        systemMan.playerPos = transform.position;
        shotType = systemMan.shotType;
        // A shot type past the table is clamped to the last design and written back to SystemMan.
        if (shotType >= shotDesign.Length)
        {
            shotType = shotDesign.Length - 1;
            systemMan.shotType = shotType;
        }
    }
}
