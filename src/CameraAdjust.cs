using UnityEngine;

public class CameraAdjust : MonoBehaviour
{
	// Start is called before the first frame update
	void Start()
	{
		Camera cam = gameObject.GetComponent<Camera>();
		float aspect = (float)Screen.width / Screen.height;
		float fit = 5.25f / aspect;
		cam.orthographicSize = fit;

		UnityEngine.UI.CanvasScaler canvasScaler = GameObject.Find( "MainCanvas" ).GetComponent<UnityEngine.UI.CanvasScaler>();
		if( canvasScaler ) canvasScaler.scaleFactor = Screen.width / 900.0f;
	}

	// Update is called once per frame
	void Update()
	{
	}
}
