/*
 * Turns the object y degrees about its y axis every frame.
 */
using UnityEngine;

public class Rotator : MonoBehaviour
{
    public float y;

    void Update()
    {
        transform.Rotate(0f, y, 0f);
    }
}
