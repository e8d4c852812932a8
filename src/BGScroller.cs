using UnityEngine;

/// <summary>
/// Scrolls the background down; lerpTime adds to the speed, e.g. during the start boost.
/// </summary>
public class BGScroller : MonoBehaviour
{
    public static BGScroller instance;

    public float scrollSpeed = 1f;
    public float lerpTime;

    Vector3 startPosition;

    void Awake()
    {
        instance = this;
        startPosition = transform.localPosition;
    }

    public void Initialize()
    {
        transform.localPosition = startPosition;
    }

    void Update()
    {
        transform.localPosition += Vector3.down * (scrollSpeed + lerpTime) * Time.deltaTime;
    }
}
