/*
 * Destroys the object once lifeTime seconds have run down; a negative starting value never
 * expires.
 */
using UnityEngine;

public class SuicideTimer : MonoBehaviour
{
    [SerializeField] private float lifeTime = 1.0f;

    void Start()
    {

    }

    void Update()
    {
        if (lifeTime >= 0)
        {
            lifeTime -= Time.deltaTime;
            if (lifeTime < 0)
            {
                Destroy(gameObject);
            }
        }
    }
}
