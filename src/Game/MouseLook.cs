/*
 * Turns this transform from mouse movement on yaw, pitch or both, as set by axes; the component
 * disables itself on Android.
 */
using UnityEngine;

public class MouseLook : MonoBehaviour
{ 
	public enum RotationAxes
	{
		MouseXAndY = 0,
		MouseX = 1,
		MouseY = 2
	}

	public RotationAxes axes = RotationAxes.MouseXAndY;

	float sensitivityX = 3F;
	float sensitivityY = 3F;
	
	public float minimumX = -360f;
	public float maximumX = 360f;
	
	float minimumY = -90f;
	float maximumY = 90f;
	float rotationY = 0F;

	void Start ()
	{
		// HideCursor
		if (Application.platform == RuntimePlatform.Android){
			// With enabled set to false, Update no longer runs, but the cursor is still hidden
			// below.
			enabled = false;
		}

		Cursor.visible = false;
	}

	void Update ()
	{
		if (axes == RotationAxes.MouseXAndY){

			float rotationX = transform.localEulerAngles.y + Input.GetAxis("Mouse X") * sensitivityX;
			// Pitch is accumulated in rotationY and clamped to plus or minus 90 degrees. Yaw is
			// read back from the current angles each frame, so it is not clamped.
			rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
			rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);

			// Pitch is negated because moving the mouse up gives a positive Mouse Y, while looking
			// up needs a negative X rotation.
			transform.localEulerAngles = new Vector3(-rotationY, rotationX, 0);

		} else if (axes == RotationAxes.MouseX){
			transform.Rotate(0, Input.GetAxis("Mouse X") * sensitivityX, 0);
		} else {
			rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
			rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
			transform.localEulerAngles = new Vector3(-rotationY, transform.localEulerAngles.y, 0);
		}
	}
}
