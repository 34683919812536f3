/*
 * Works like SpriteAnimeSequencer, but each step of param also sets the object's local scale.
 * Empty arrays or a non-positive lifeTime destroy the object in Start.
 */
using UnityEngine;

public class SpriteAnimeSequencerEx : MonoBehaviour
{
    [System.Serializable]
    public class ExParam
    {
        public int pat;
        /// <summary>
        /// Becomes localScale; converting the Vector2 gives a Z scale of 0.
        /// </summary>
        public Vector2 scale = Vector2.one;
    }

    [SerializeField] private Sprite[] spr;
    [SerializeField] private float lifeTime = 1.0f;
    [SerializeField] private ExParam[] param;
    [SerializeField] private bool dontKill;
    private float   timeCount;
    private SpriteRenderer render;
    private int sprLen;
    private int patLen;

    // Use this for initialization
    void Start()
    {
        timeCount = 0;
        render = gameObject.GetComponent<SpriteRenderer>();

        sprLen = spr.Length;
        patLen = param.Length;

        if (sprLen <= 0 || patLen <= 0 || lifeTime <= 0)
        {
            Destroy(gameObject);
            return;
        }
    }

    // Update is called once per frame
    void Update()
    {
        timeCount += Time.deltaTime;
        if (!dontKill)
        {
            if (timeCount >= lifeTime)
            {
                Destroy(gameObject);
                return;
            }
        }

        if (render)
        {
            render.sprite = spr[Mathf.Clamp(param[(int)Mathf.Clamp((timeCount / lifeTime) * patLen, 0, patLen - 1)].pat, 0, sprLen - 1)];
        }

        // Uses the same slot as the sprite, and is applied even without a SpriteRenderer.
        gameObject.transform.localScale = param[(int)Mathf.Clamp((timeCount / lifeTime) * patLen, 0, patLen - 1)].scale;
    }
}
