/*
 * Sets an orthographic camera's size from shared SystemMan values. Start records the base size and
 * sets every zoom factor to 1. Update follows changes to the base size, applies a direct size and
 * position while cameraDirectFlag is set, and otherwise eases from cameraZoom to cameraZoomReq
 * over cameraZoomTime (at once when it is 0) when a new request appears. A non-orthographic
 * camera is left unchanged.
 */
using UnityEngine;

public class Zoom : MonoBehaviour
{
	SystemMan systemMan;
	Camera cam;
	float defSize = 1.0f;
	bool ortho;
	/// <summary>
	/// now is the current zoom factor, tim is the length of the running ease (0 when idle), and cnt
	/// is the time elapsed in it.
	/// </summary>
	float now,tim,cnt;

	// Use this for initialization
	void Start () {
		systemMan = SystemMan.Instance;
		cam = gameObject.GetComponent<Camera>();
		if (cam)
		{
			ortho = cam.orthographic;
			if (ortho)
			{
				defSize = cam.orthographicSize;
				SystemMan.cameraSize = defSize;

				now = 1;
				SystemMan.cameraZoomNow = now;
				SystemMan.cameraZoomReq = now;
				SystemMan.cameraZoom = now;
				tim = cnt = 0;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (cam == null)
		{
			return;
		}
		if(ortho){
			if(SystemMan.cameraSize != defSize){
				defSize = SystemMan.cameraSize;
				cam.orthographicSize = defSize * now;
			}
			if (SystemMan.cameraDirectFlag) {
				cam.orthographicSize = defSize * SystemMan.cameraDirectSize;
				gameObject.transform.position = SystemMan.cameraDirectPosition;
			}
			else {
				if (tim == 0)
				{
					if (SystemMan.cameraZoom != SystemMan.cameraZoomReq)
					{
						tim = SystemMan.cameraZoomTime;
						cnt = 0;
						// A zoom time of 0 switches at once.
						if (tim == 0)
						{
							now = SystemMan.cameraZoomNow = SystemMan.cameraZoom = SystemMan.cameraZoomReq;
							cam.orthographicSize = defSize * now;
						}
					}
				}
				else
				{
					cnt += Time.deltaTime;

					// cnt / tim is linear progress, shaped by SystemMan.Lerp before blending; 0.25
					// s into a 0.5 s zoom passes 0.5.
					now = SystemMan.cameraZoomNow = Mathf.Lerp(SystemMan.cameraZoom, SystemMan.cameraZoomReq, SystemMan.Lerp(cnt / tim, SystemMan.LERP.SMOOTH));
					if (cnt >= tim)
					{
						tim = 0;
						// The finished target becomes the new start, so the next different request
						// begins a fresh ease from it.
						SystemMan.cameraZoom = SystemMan.cameraZoomReq;
					}
					cam.orthographicSize = defSize * now;
				}
			}
		}
	}
}
