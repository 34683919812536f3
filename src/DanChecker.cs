/*
 * Spawns a barrage object as a child of this object every cycle seconds.
 */
using UnityEngine;

public class DanChecker : MonoBehaviour {
    private SystemMan systemMan;

    [SerializeField]
    private GameObject barrageObj;
    public float timeCount;
    public float cycle = 4.0f;

	void Start () {
    systemMan = SystemMan.Instance;
    // Starting one second short of a full cycle makes the first barrage appear one second after
    // start; with cycle 4, barrages then appear at 5, 9 and 13 seconds.
    timeCount = cycle - 1.0f;

    }
	
	// Update is called once per frame
	void Update () {
        timeCount += Time.deltaTime;
        if(timeCount >= cycle)
        {
            timeCount -= cycle;

            GameObject gameObj = Instantiate( barrageObj, this.gameObject.transform );
            if(gameObj)
            {
                gameObj.transform.parent = this.gameObject.transform;

                Barrage barrage = gameObj.GetComponent<Barrage>();
                if(barrage)
                {
                }
            }
        }
	}
}
