/*
 * Destroys its object on SystemMan signals (bomb, kill, bullet clear) or on trigger contact, each
 * gated by its own flag. For bomb and kill, an object with Status outside pass time gets its hp
 * set to 0, so Status scores and explodes it instead.
 */
using UnityEngine;

public class SuicideReceptor : MonoBehaviour
{
    private SystemMan systemMan;
    [Header("ボム発動中で消滅")]    [SerializeField] private bool bomb;
    [Header("強制削除指令で消滅")]  [SerializeField] private bool kill;
    [Header("弾丸削除指令で消滅")]  [SerializeField] private bool bullet;
    [Header("接触で消滅")]         [SerializeField]private bool touch;

    /// <summary>
    /// Returns true when destruction is handed to Status through its hp.
    /// </summary>
    private bool    ScoreUpChecker()
    {
        Status sc = gameObject.GetComponent<Status>();
        if (sc && systemMan.playerPassTime<=0)
        {
            sc._hp = 0;
            return (true);
        }
        return (false);
    }

    void Start()
    {
        systemMan = SystemMan.Instance;
    }

    void Update()
    {
        if (bomb && systemMan.IsBomb())
        {
            if (!ScoreUpChecker())
            {
                Destroy(gameObject);
            }
        }

        if (kill && systemMan.IsKill())
        {
            if (!ScoreUpChecker())
            {
                Destroy(gameObject);
            }
        }

        if (bullet && systemMan.IsKillBullet())
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Any collider entering the trigger counts; there is no filtering.
    /// </summary>
    void OnTriggerEnter(Collider t)
    {
        if (touch)
        {
            Destroy(gameObject);
        }
    }
}
