/// <summary>
/// The trap a DynamicPlatform sets off.
/// </summary>
public enum PlatformType
{
    platformBridge,
    platformWall,
    platformBlade,
    platformSpike,
    platformRock,
    platformLaser,
    platformGap
}
