using UnityEngine;

public class RollY : MonoBehaviour {

    private float angle;

    public float rollSpeed = 1.0f;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        angle += rollSpeed * Time.deltaTime;

        gameObject.transform.rotation = Quaternion.Euler(0, angle, 0);
	}
}
