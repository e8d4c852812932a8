/// <summary>
/// One vehicle's name, unlock cost in coins and boost.
/// </summary>
[System.Serializable]
public class PlayerVehicleStats
{
    public string vehicleName;
    public int unlockCost;
    public int boostPercent;
}
