/*
 * Component that tags a game object with a PowerUpType value and nothing else.
 */
using UnityEngine;

public class PowerUps : MonoBehaviour
{
    public PowerUpType powerUpType;

    void Start()
    {
        
    }

}
