/*
 * Tilts the object's local rotation toward the mouse, easing each frame and scaling by range in
 * degrees.
 */
using UnityEngine;

public class TiltPanel : MonoBehaviour
{
	public Vector2 range = new Vector2(5f, 3f);

	private Transform mTrans;
	private Quaternion mStart;
	private Vector2 mRot = Vector2.zero;

	private void Start()
	{
		mTrans = transform;
		mStart = mTrans.localRotation;
	}

	private void Update()
	{
		var mouse = Input.mousePosition;

		// A cursor at three quarters of the screen width gives px = 0.5; a cursor outside the
		// window clamps to ±1.
		var px = Mathf.Clamp((mouse.x - (Screen.width * 0.5f)) / (Screen.width * 0.5f), -1f, 1f);
		var py = Mathf.Clamp((mouse.y - (Screen.height * 0.5f)) / (Screen.height * 0.5f), -1f, 1f);

		mRot = Vector2.Lerp(mRot, new Vector2(px, py), Time.deltaTime * 5f);

		// Moving the mouse up gives up to -range.y degrees about X, and moving it right gives up
		// to range.x degrees about Y.
		mTrans.localRotation = mStart * Quaternion.Euler(-mRot.y * range.y, mRot.x * range.x, 0f);
	}
}
