/*
 * Fills a grid of matWidth by matHeight random parts under this object and wraps them by scroll
 * phases x and y, so the field repeats endlessly. In blink mode a random subset of tiles is hidden
 * by zero scale for the first blinkPer percent of each blinkCycle. The phases advance with
 * moveWidth and moveHeight, scaled by SystemMan's stage speed.
 */
using UnityEngine;

public class StarBG : MonoBehaviour
{
    private SystemMan systemMan;

    [SerializeField] private GameObject[] parts;
    [SerializeField] private int matWidth = 4;
    [SerializeField] private int matHeight = 4;
    [SerializeField] private float spacing = 1.0f;
    [SerializeField] private bool blinkMode;
    [SerializeField] private float blinkCycle;
    [SerializeField] private float blinkPer;
    [SerializeField] private float blinkRate;

    /// <summary>
    /// At stage speed 1, a value of 100 scrolls one whole grid per second.
    /// </summary>
    [SerializeField] private float moveWidth;
    [SerializeField] private float moveHeight;
    /// <summary>
    /// Scroll phases, where 1 unit is the whole grid; LoopClamp wraps them.
    /// </summary>
    [SerializeField] private float x;
    [SerializeField] private float y;

    private GameObject[] obj;
    private bool[]  blink;

    private int index;

    private float blinkCounter;
    
    private void PosUpdate()
    {
        bool blinkDraw = false;
        blinkCounter += Time.deltaTime;
        if (blinkMode)
        {
            // Blink is on for blinkCycle*blinkPer/100 at the start of each cycle; cycle 1 and per
            // 30 give the first 0.3 s.
            if (blinkCounter <= (blinkCycle * blinkPer * 0.01f))
            {
                blinkDraw = true;
            }
        }

        if (blinkCounter >= blinkCycle)
        {
            blinkCounter -= blinkCycle;
        }

        for (int dy = 0; dy < matHeight; dy++)
        {
            for (int dx = 0; dx < matWidth; dx++)
            {
                // Row-major index into obj and blink.
                index = dy * matWidth + dx;
                if (obj[index])
                {
                    obj[index].transform.localPosition = new Vector3(LoopClamp(dx, matWidth,spacing, x), 0, LoopClamp(dy, matHeight,spacing, y));
                    
                    if (blinkDraw && blink[index])
                    {
                        obj[index].transform.localScale = Vector3.zero;
                    }
                    else
                    {
                        obj[index].transform.localScale = Vector3.one;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Phase above 1 is reduced mod 1, and negative phase maps to 1 - (|pos| mod 1), so -0.25
    /// becomes 0.75. The result centers the grid: total 4, spacing 1 and pos 0.5 put index 0 at
    /// 0.5, and index 3 at 3.5, which is at or past 1.5, so it wraps to -0.5.
    /// </summary>
    private float LoopClamp(int index, int total, float scale, float pos)
    {
        if (pos > 1)
        {
            pos = pos % 1;
        }
        else if (pos < -0)
        {
            float retpos = -pos;
            retpos %= 1;
            pos = -retpos + 1;
        }

        float h;
        float halftotal = (total - 1) * 0.5f;

        h = (index - halftotal + pos * (total)) * scale;
        if (h >= halftotal * scale)
        {
            h -= (total) * scale;
        }
        else if (h < -halftotal * scale)
        {
            h -= (total) * scale;
        }

        return (h);
    }


    // Use this for initialization
    void Start()
    {
        systemMan = SystemMan.Instance;

        if (parts.Length==0 || matWidth<=0 || matHeight<=0)
        {
            Destroy(gameObject);
            return; 
        }

        obj = new GameObject[matWidth * matHeight];
        if (obj==null || obj.Length < matWidth*matHeight)
        {
            Destroy(gameObject);
            return;
        }

        // Cycles at or below 0.032 s are replaced by 1 s.
        if (blinkCycle <= 0.032)
        {
            blinkCycle = 1.0f;
        }
        blinkPer = Mathf.Clamp(blinkPer, 0, 100);
        if (blinkMode)
        {
            blinkRate = Mathf.Clamp(blinkRate, 0, 100);
        }
        else
        {
            // blinkRate is the percent of tiles that blink, forced to 0 when blink mode is off.
            blinkRate = 0;
        }

        blink = new bool[matWidth * matHeight];
        for (int i = 0; i<matWidth * matHeight; i++)
        {
            blink[i] = (Random.Range(0.0f, 100.0f) < blinkRate);
        }

        for (int dy = 0; dy < matHeight; dy++)
        {
            for (int dx = 0; dx < matWidth; dx++)
            {
                index = dy * matWidth + dx;
                // The integer Random.Range excludes the upper bound, so any entry of parts can be
                // chosen.
                obj[index] = Instantiate(parts[Random.Range(0, parts.Length)]);
                if (obj[index])
                {
                    obj[index].transform.parent = gameObject.transform;
                    obj[index].transform.localScale = Vector3.one;
                }
            }
        }

        PosUpdate();
    }

    void Update()
    {
        PosUpdate();
        // The phase advances after positioning, so the change shows on the next frame.
        x += Time.deltaTime * moveWidth * 0.01f * systemMan.GetStageSpeed();
        y += Time.deltaTime * moveHeight * 0.01f * systemMan.GetStageSpeed();
    }
}
