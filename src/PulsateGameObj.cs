using UnityEngine;

/// <summary>
/// While enabled, scales the object up and down around its own scale, in real time so that it
/// also pulses while the game is frozen.
/// </summary>
public class PulsateGameObj : MonoBehaviour
{
    public float speed = 6f;
    public float amount = 0.1f;

    Vector3 scale;
    float timer;

    void Awake()
    {
        scale = transform.localScale;
    }

    void Update()
    {
        timer += Time.unscaledDeltaTime;
        transform.localScale = scale * (1f + Mathf.Sin(timer * speed) * amount);
    }
}
