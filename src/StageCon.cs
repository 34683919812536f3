/*
 * Scrolls the stage object along -Z from its start position to z 0 at speed units per second. On
 * reaching 0 it reports StageEnd to SystemMan once and spawns the boss. Awake registers the target
 * count and this object with SystemMan.
 */
using UnityEngine;

public class StageCon : MonoBehaviour
{
    private SystemMan systemMan;

    [SerializeField] private int targets;
    [SerializeField] private float speed = 1.0f;
    [SerializeField] private GameObject bossObj;
    [SerializeField] private Vector2 bossPos;

    private float startY;
    private float endY;
    private float nowY;
    private bool stageEndFlag;

    public float GetScrollSpeed()
    {
        return (speed);
    }

    public void SetScrollSpeed(float spd)
    {
        // Negative speeds are ignored; zero halts the scroll.
        if (spd < 0)
        {
            return;
        }
        speed = spd;
    }

    void Awake()
    {
        systemMan = SystemMan.Instance;
        systemMan.SetStageTarget(targets);
        systemMan.SetStageObj(gameObject);
        stageEndFlag = false;
        startY = transform.position.z;
        nowY = startY;
        endY = 0.0f;
    }
    void Update()
    {
        if (stageEndFlag)
        {
            return;
        }

        nowY -= speed * Time.deltaTime;
        // Crossing 0 clamps the position, and stageEndFlag makes the end and boss spawn happen
        // once.
        if (nowY<endY)
        {
            nowY = endY;
            systemMan.StageEnd();
            stageEndFlag = true;
            if (bossObj)
            {
                GameObject obj = Instantiate(bossObj);
                if (obj)
                {
                    // bossPos is on the XZ plane.
                    obj.transform.position = new Vector3(bossPos.x, 0, bossPos.y);
                }
            }
        }
        // X and Y are always forced to 0.
        transform.position = new Vector3( 0.0f, 0.0f, nowY);
    }
}
