/*
 * Resets local rotation to the set Euler angles each time the object is enabled.
 */
using UnityEngine;

public class InitRotation : MonoBehaviour {

	public Vector3 rotation;

	void OnEnable()
	{
		transform.localRotation = Quaternion.Euler (rotation);
	}
}
