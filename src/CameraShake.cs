using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraShake : MonoBehaviour
{
	public static CameraShake instance;

	private void Awake()
	{
		instance = this;
	}


	// Use this for initialization
	void Start()
	{

	}

	public void Shake(float duration, float magnitude)
	{
		StartCoroutine(ShakeCo(duration, magnitude));
	}

	IEnumerator ShakeCo(float duration, float magnitude)
	{
		Vector3 originalPos = transform.localPosition;
		float timer = 0f;
		while (timer < duration)
		{
			timer += Time.deltaTime;
			float x = UnityEngine.Random.Range(-1f, 1f) * magnitude;
			float y = UnityEngine.Random.Range(-1f, 1f) * magnitude;
			transform.localPosition = new Vector3(x, y, originalPos.z);
			yield return null;
		}
		transform.localPosition = originalPos;
	}
}
