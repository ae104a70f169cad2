using UnityEngine;

[AddComponentMenu("Camera-Control/Smooth Follow")]
public class SmoothFollow : MonoBehaviour {
 
	public Transform target;
	public float distance = 10.0f;
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
 
	/// <summary>
	/// LateUpdate runs after the target has moved this frame, so the camera never trails a frame
	/// behind.
	/// </summary>
	void LateUpdate () {
	if (!target)
		return;
 
		// Calculate the current rotation angles
		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;
 
 		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
 
		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
 
		// Damp the height
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
 
		// Convert the angle into a rotation
		Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
 
		// Set the position of the camera on the x-z plane to:
		transform.position = target.position;
		// Offset is applied in the damped yaw only, so pitch and roll of the target never tilt the
		// camera.
		transform.position -= currentRotation * Vector3.forward * distance;
		// distance meter behind the target
 
		Vector3 position = transform.position;
		// Height is set separately so that it lags on its own damping rather than following the
		// target rigidly.
		position.y = currentHeight;
		transform.position = position;
 
		// Always look at the target
		transform.LookAt (target);
	}
}
