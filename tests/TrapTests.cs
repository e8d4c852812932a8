/*
 * Plays a run over a track of trap platforms with the vehicle invincible, checking for six
 * distinct trap types that each trap's moving part shifts as the vehicle comes within 9 units and
 * stays put when OnPlayerTrigger is called again. A bridge is then queued and invincibility
 * cleared just before it, so three pieces should fall and the vehicle stop. The second test drops
 * a bridge's pieces only after the vehicle passes its far end and expects the same stop. Next
 * finds the nearest platform ahead and Part picks the transform to watch for its type.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class TrapTests : GameTest
{
    [Fact]
    public void EachTrapFiresOnceAsTheVehicleEntersItsPlatform()
    {
        SkipTutorial();
        Track("Platform", "Wall", "Blade", "Spike", "Rock", "Laser", "Gap");
        Host.Click("Play");
        Player.instance.invincible = true;
        HashSet<PlatformType> fired = new HashSet<PlatformType>();
        // The set ignores repeated types, so the loop runs until six different types have fired.
        while (fired.Count < 6)
        {
            DynamicPlatform trap = Next();
            Transform part = Part(trap);
            Vector3 before = part.localPosition;
            WaitUntil(() => Z > trap.transform.position.z - 9);
            Host.Wait(1f);
            Assert.NotEqual(before, part.localPosition);
            Vector3 after = part.localPosition;
            // A second trigger after the motion must not move the part again, which is what "fires
            // once" checks.
            trap.OnPlayerTrigger();
            Host.Wait(0.1f);
            Assert.Equal(after, part.localPosition);
            fired.Add(trap.platformType);
        }

        Track("Bridge");
        DynamicPlatform bridge = null;
        // The assignment inside the lambda keeps the latest platform, so polling stops with bridge
        // holding the first bridge ahead.
        WaitUntil(() => (bridge = Next()).platformType == PlatformType.platformBridge);
        WaitUntil(() => Z > bridge.transform.position.z - 12);
        // Invincibility is cleared only between 12 and 9 units out, so the earlier traps cannot
        // end the run.
        Player.instance.invincible = false;
        WaitUntil(() => Z > bridge.transform.position.z - 9);
        Host.Wait(0.2f);
        Assert.Equal(3, bridge.bridgeGo.Count(piece => !piece.GetComponent<Rigidbody>().isKinematic));
        WaitUntil(() => Player.instance.currentSpeed == 0, 5);
    }

    [Fact]
    public void AVehicleThatFallsThroughTheFarEndOfABridgeDies()
    {
        SkipTutorial();
        Track("Platform");
        Host.Click("Play");
        Track("Bridge");
        DynamicPlatform bridge = null;
        WaitUntil(() => (bridge = Next()) != null);
        Track("Platform");
        bridge.GetComponent<Collider>().enabled = false;
        // The collider is off, so the vehicle falls through and pieces are released only once it
        // is 6 units past the bridge.
        WaitUntil(() => Z > bridge.transform.position.z + 6);
        foreach (GameObject piece in bridge.bridgeGo)
        {
            piece.GetComponent<Rigidbody>().isKinematic = false;
        }
        WaitUntil(() => Player.instance.currentSpeed == 0, 5);
    }

    static DynamicPlatform Next()
    {
        // With Z at 100 and platforms at 105, 115 and 130, this returns the one at 115; it returns
        // null if none is more than 10 ahead.
        return UnityEngine.Object.FindObjectsOfType<DynamicPlatform>().Where(d => d.transform.position.z > Z + 10).OrderBy(d => d.transform.position.z).FirstOrDefault();
    }

    static Transform Part(DynamicPlatform trap)
    {
        switch (trap.platformType)
        {
            case PlatformType.platformWall: return trap.wall.transform;
            case PlatformType.platformBlade: return trap.centerBlade.transform;
            case PlatformType.platformSpike: return trap.spikes[0].transform;
            case PlatformType.platformRock: return trap.rocks[2].transform;
            case PlatformType.platformLaser: return trap.laser.transform;
            default: return trap.gapCube.transform;
        }
    }
}
