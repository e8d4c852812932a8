/*
 * Asset type holding one PlayerVehicleStats value, created from the Shop menu.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Shop/PlayerVehicle")]
public class PlayerVehicles : ScriptableObject
{
    public PlayerVehicleStats playerVehicleStats;
}
