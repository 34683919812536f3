/*
 * Counts touches on an object up to a hit limit, and also holds an integer value and a hit kind.
 * SetLimit clears the count and the touched flag before it sets a new cap, so a caller sets the
 * limit first and then reads progress with Touch, IsLimit and GetTouchPer.
 */
using UnityEngine;

public class TouchObj : MonoBehaviour
{
	public enum HITKIND
	{
		NOP,
		PLAYER,
		/// <summary>
		/// NOP is 0 and PLAYER is 1, so the explicit 2 and 4 give every kind its own bit.
		/// </summary>
		ENEMY = 2,
		ENVIRON = 4,
	}
	bool isTouch = false;
	int touchCount = 0;
	int value = 0;
	int touchLimit = 1;
	public HITKIND kind;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}

	public HITKIND GetHitKind()
	{
		return kind;
	}
	public void Touch()
	{
		isTouch = true;
		// The clamp holds the count at the limit, so with a limit of 3, four touches still give 3.
		touchCount = Mathf.Clamp(touchCount + 1, 0, touchLimit);
	}

	public void AddValue(int val)
	{
		value += val;
	}
	public int GetValue()
	{
		return value;
	}
	public void ClearValue()
	{
		value = 0;
	}

	public bool IsLimit()
	{
		if (touchCount >= touchLimit) return true;
		return false;
	}
	public int GetTouchCount()
	{
		return touchCount;
	}
	public int GetTouchLimit()
	{
		return touchLimit;
	}
	public float GetTouchPer()
	{
		// Touches as a fraction of the limit, so 1 touch against a limit of 4 gives 0.25.
		return (float)touchCount / touchLimit;
	}

	public void SetScale(float scale)
	{
		gameObject.transform.localScale = Vector3.one * scale;
	}
	public void SetActive(bool flag) {
		gameObject.SetActive(flag);
	}
	public void SetLimit()
	{
		SetLimit(1);
	}
	public void SetLimit(int limit)
	{
		isTouch = false;
		touchCount = 0;
		touchLimit = limit;
	}
	public void Clear()
	{
		isTouch = false;
		touchCount = 0;
	}
	public bool IsTouch()
	{
		return isTouch;
	}
}
