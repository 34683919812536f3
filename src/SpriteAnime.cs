/*
 * Cycles a SpriteRenderer through spr once every totalTime seconds. In auto mode it runs at real
 * time; otherwise it runs at speed/100 of real time, and a negative speed plays backwards.
 */
using UnityEngine;

public class SpriteAnime : MonoBehaviour
{
    [SerializeField] private Sprite[] spr;
    private SpriteRenderer render;

    private float countTime = 0;
    [SerializeField]private float totalTime = 2;

    // 常時動作への切り分けのためのフラグ
    [SerializeField] private bool autoFlag;
    /// <summary>
    /// Percent of real time; 100 plays at normal rate.
    /// </summary>
    [SerializeField] private float speed=100.0f;

    public float GetSpeed()
    {
        return (speed);
    }

    public void SetSpeed(float spd)
    {
        speed = spd;
    }

    public void SetAutoMode(bool flag)
    {
        autoFlag = flag;
    }

    void Start()
    {
        render = gameObject.GetComponent<SpriteRenderer>();
        if (render)
        {
            countTime = 0.0f;
            return;
        }
    }

    void Update()
    {
        if (render==null || spr.Length==0)
        {
            return;
        }

        // With 4 sprites, totalTime 2 and countTime 1.3, the index is (int)2.6 = 2.
        int index = (int)(spr.Length * countTime / totalTime);
        index %= spr.Length;
        render.sprite = spr[index];

        if (autoFlag)
        {   // 常時動作
            countTime += Time.deltaTime;
            if (countTime >= totalTime)
            {
                countTime -= totalTime;
            }
        }
        else
        {   // 時間経過型
            countTime += Time.deltaTime * speed / 100.0f;
            if (countTime >= totalTime)
            {
                // Removes whole cycles; 4.5 with totalTime 2 becomes 0.5.
                countTime -= ((int)(countTime / totalTime)) * totalTime;
            }
            else
            if (countTime < 0.0f)
            {
                // Adds enough whole cycles to come back into range; -0.5 with totalTime 2 becomes
                // 1.5.
                countTime += ((int)((-countTime) / totalTime)+1) * totalTime;
            }
        }
    }
}
