/*
 * Each frame eases the camera toward an offset given in the target's local space, so the camera
 * turns with the target.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
	public Transform target;        
	public Vector3 cameraOffset;
	public float smoothTime = .3F;
	Vector3 velocity = Vector3.zero;


	void Update()
	{
		Vector3 targetPosition = target.TransformPoint(cameraOffset);
		transform.position = Vector3.SmoothDamp(transform.position, targetPosition, ref velocity, smoothTime);
	}
}
