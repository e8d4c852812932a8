/// <summary>
/// The kind of power-up a PowerUps object gives.
/// </summary>
public enum PowerUpType
{
}
