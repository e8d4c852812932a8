/*
 * Shakes the camera by jittering its local position for a set time, then restores the position
 * saved in Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraShake : MonoBehaviour
{
	public static CameraShake instance;
	private Vector3 originalPos;

	private void Awake()
	{
		instance = this;
	}


	// Use this for initialization
	void Start()
	{
		originalPos = transform.localPosition;
	}

	public void Shake(float duration, float magnitude)
	{
		StartCoroutine(ShakeCo(duration, magnitude));
	}

	IEnumerator ShakeCo(float duration, float magnitude)
	{
		float timer = 0f;
		while (timer < duration)
		{
			timer += Time.deltaTime;
			// Each frame, x and y get new random values within plus or minus magnitude, while z
			// keeps its saved depth.
			float x = UnityEngine.Random.Range(-1f, 1f) * magnitude;
			float y = UnityEngine.Random.Range(-1f, 1f) * magnitude;
			transform.localPosition = new Vector3(x, y, originalPos.z);
			yield return null;
		}
		transform.localPosition = originalPos;
	}
}
