/*
 * Spins the object by Euler angles that advance at rollSpeed degrees per second, optionally from a
 * random start angle and at a random speed within ±randomSpeedRange on each axis.
 */
using UnityEngine;

public class RollXYZ : MonoBehaviour
{
    [SerializeField] private bool randomAngle;
    [SerializeField] private bool randomSpeed;
    [SerializeField] private Vector3 angle = new Vector3(0, 0, 0);
    [SerializeField] private float randomSpeedRange = 2.0f;
    [SerializeField] private Vector3 rollSpeed = new Vector3(0.0f, 0.0f, 0.0f);

    // Use this for initialization
    void Start()
    {
        if (randomAngle)
        {
            angle = new Vector3(Random.Range(-180.0f, 180.0f), Random.Range(-180.0f, 180.0f), Random.Range(-180.0f, 180.0f));
        }

        if (randomSpeed)
        {
            rollSpeed = new Vector3(Random.Range(-randomSpeedRange, randomSpeedRange), Random.Range(-randomSpeedRange, randomSpeedRange), Random.Range(-randomSpeedRange, randomSpeedRange));
        }
        // Calling Update here writes the rotation before the first frame; it also advances angle
        // by one deltaTime.
        Update();
    }

    // Update is called once per frame
    void Update ()
    {
        angle += rollSpeed * Time.deltaTime;

        gameObject.transform.localRotation = Quaternion.Euler(angle);
    }
}
