using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A touch area: pressing it raises OnSingleTap and OnHoldDown, releasing it OnHoldUp.
/// </summary>
public class TouchControls : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public event Action OnSingleTap;
    public event Action OnHoldDown;
    public event Action OnHoldUp;

    public void OnPointerDown(PointerEventData eventData)
    {
        if (OnSingleTap != null)
        {
            OnSingleTap();
        }
        if (OnHoldDown != null)
        {
            OnHoldDown();
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (OnHoldUp != null)
        {
            OnHoldUp();
        }
    }
}
