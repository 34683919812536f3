/*
 * Pans mainCamera sideways after a swipe: the reversed horizontal drag distance sets a speed,
 * which drops to 90% each frame.
 */
using UnityEngine;

public class CameraCtl : MonoBehaviour
{
	public Vector3 start, end;
	public float deltaX;
	public Camera mainCamera;

	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			start = Input.mousePosition;
		}
		if (Input.GetMouseButtonUp(0))
		{
			end = Input.mousePosition;
			deltaX = (start - end).x;
		}

		mainCamera.transform.Translate( deltaX * Time.deltaTime, 0.0f, 0.0f);
		deltaX *= 0.9f;
	}
}
