/*
 * Plays an intro camera animation for initDelay seconds after Initialize, then hands the camera
 * over to smooth world-space following of the target.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SmoothCameraFollow : MonoBehaviour
{

	/// <summary>
	/// Hides the inherited transform property; Awake fills it with this object's own transform.
	/// </summary>
	[HideInInspector]
	public Transform transform;
	public Transform target;
	public Vector3 cameraOffset;
	public Animator ceneAnim;	//The camera intro animations
	private Vector3 _smoothDampVelocity;
	public float smoothDampTime = 0.2f;
	public bool init = false;
	public float initDelay = 1f;

	private void Awake()
	{
		transform = this.gameObject.transform;
	}

	public void Initialize()
	{
		StartCoroutine(InitCo());
	}
	IEnumerator InitCo()
	{
		GetComponent<Animator>().enabled = true;
		init = false;
		yield return new WaitForSeconds(initDelay);
		init = true;
		GetComponent<Animator>().enabled = false;
		ceneAnim.SetTrigger("off");
	}


	void Update()
	{
		// Until InitCo finishes, the Animator controls the camera position.
		if (!init)
			return;

		transform.position = Vector3.SmoothDamp(transform.position, target.position + cameraOffset, ref _smoothDampVelocity, smoothDampTime);
	}
}
