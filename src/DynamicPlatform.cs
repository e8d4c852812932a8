/*
 * Animates one of seven platform variants chosen by platformType: falling bridge pieces, a
 * lowering wall, a sliding blade, rising spikes, falling rocks, a moving laser and a gap cube.
 * OnEnable puts the variant's pieces back in their start pose, and the first OnPlayerTrigger after
 * that starts the matching coroutine. The done flag stops later triggers from restarting it until
 * the next enable. The movement coroutines interpolate one local coordinate over a set time using
 * scaled deltaTime, so they slow with the game's time scale.
 */
using UnityEngine;
using System.Collections;

public class DynamicPlatform : MonoBehaviour
{
    public PlatformType platformType;

    [Header("PlatformBridge")]
    public GameObject[] bridgeGo;

    [Header("PlatformWall")]
    public GameObject wall;
    /// <summary>
    /// Wall start and end are local y values; with the defaults the wall moves down from 28.75 to
    /// 20.75 over wallLerpTime seconds.
    /// </summary>
    public float wallStartPt = 28.75f;
    public float wallEndPt = 20.75f;
    public float wallLerpTime = 0.5f;

    [Header("PlatformBlade")]
    public GameObject[] sideBlades;
    public GameObject centerBlade;
    public bool bladeMoveForth;
    /// <summary>
    /// OnEnable overwrites this with -4, so the inspector value does not reach MoveBlade.
    /// </summary>
    public float bladeEndPt = 4f;
    public float moveBladeTime = 0.5f;

    [Header("PlatformSpike")]
    public GameObject[] spikes;
    public float spikesStartPt = 8.75f;
    public float spikesEndPt = 10.25f;
    public float spikesLerpTime = 0.5f;

    [Header("PlatformRock")]
    public GameObject[] rocks;
    public float rockStartPt = 50f;
    public float rockEndPt = 10.5f;
    public float rockLerpTime = 0.5f;

    [Header("PlatformLaser")]
    public GameObject laser;
    public float laserStartPt = 0f;
    public float laserEndPt = 2.5f;
    public float laserLerpTime = 0.5f;

    [Header("PlatformGap")]
    public GameObject gapCube;
    public float gapCubeStartPt = 28.75f;
    public float GapCubeEndPt = 20.75f;
    public float gapCubeLerpTime = 0.5f;

    /// <summary>
    /// Set when a trigger starts the animation and cleared on enable, so each activation animates
    /// once.
    /// </summary>
    bool done = false;
    void OnEnable()
    {
        InitOfPlatformType();
    }

    void InitOfPlatformType()
    {
        done = false;
        if (platformType == PlatformType.platformBridge)
        {
            // Pieces are lined up along z two units apart from -3, so five pieces sit at -3, -1,
            // 1, 3 and 5, all at height 9.75.
            float pos = -3f;
            for (int i = 0; i < bridgeGo.Length; i++)
            {
                bridgeGo[i].GetComponent<Rigidbody>().useGravity = false;
                bridgeGo[i].transform.localPosition = new Vector3(0f, 9.75f, pos);
                // Kinematic bodies ignore gravity, so turning gravity on here has no effect until
                // BridgeFall clears isKinematic on the chosen pieces.
                bridgeGo[i].GetComponent<Rigidbody>().isKinematic = true;
                bridgeGo[i].GetComponent<Rigidbody>().useGravity = true;
                pos = pos + 2f;
            }
        }

        if (platformType == PlatformType.platformWall)
        {
            wall.transform.localPosition = new Vector3(0f, wallStartPt, 0f);
        }

        if (platformType == PlatformType.platformBlade)
        {
            for (int i = 0; i < sideBlades.Length; i++)
            {
                sideBlades[i].transform.localPosition = new Vector3(sideBlades[i].transform.localPosition.x, sideBlades[i].transform.localPosition.y, 0f);
            }
            // Only the center blade is moved later; the side blades are just put back at z 0.
            centerBlade.transform.localPosition = new Vector3(centerBlade.transform.localPosition.x, centerBlade.transform.localPosition.y, 0f);
            bladeMoveForth = true;
            bladeEndPt = -4f;
        }

        if (platformType == PlatformType.platformSpike)
        {
            for (int i = 0; i < spikes.Length; i++)
            {
                spikes[i].transform.localPosition = new Vector3(spikes[i].transform.localPosition.x, spikesStartPt, spikes[i].transform.localPosition.z);
            }
        }

        if (platformType == PlatformType.platformRock)
        {
            for (int i = 0; i < rocks.Length; i++)
            {
                rocks[i].transform.localPosition = new Vector3(rocks[i].transform.localPosition.x, rockStartPt, rocks[i].transform.localPosition.z);
                // Rocks stay hidden at their start height until RockFall activates them.
                rocks[i].SetActive(false);
            }
        }

        if (platformType == PlatformType.platformLaser)
        {
            // Random.Range with ints returns 0 to 99, so 51 to 99, 49 chances in 100, swap the
            // endpoints. The swap is stored in the fields, so each enable flips the direction
            // relative to the previous one with that chance.
            if (Random.Range(0, 100) > 50)
            {
                float tempPos = laserStartPt;
                laserStartPt = laserEndPt;
                laserEndPt = tempPos;
            }
            laser.transform.localPosition = new Vector3(0f, laserStartPt, 0f);
        }

        if (platformType == PlatformType.platformGap)
        {
            // The gap cube keeps a fixed z of 5 in both its start and end positions.
            gapCube.transform.localPosition = new Vector3(0f, gapCubeStartPt, 5f);
        }
    }

    public void OnPlayerTrigger()
    {
        if (done == true)
        {
            return;
        }
        DynamicOfPlatformType();
    }

    void DynamicOfPlatformType()
    {
        done = true;

        if (platformType == PlatformType.platformBridge)
        {
            StartCoroutine(BridgeFall());
        }

        if (platformType == PlatformType.platformWall)
        {
            StartCoroutine(LowerPlatformWall());
        }

        if (platformType == PlatformType.platformBlade)
        {
            StartCoroutine(MoveBlade());
        }

        if (platformType == PlatformType.platformSpike)
        {
            StartCoroutine(UpSpikes());
        }

        if (platformType == PlatformType.platformRock)
        {
            StartCoroutine(RockFall());
        }

        if (platformType == PlatformType.platformLaser)
        {
            StartCoroutine(MoveLaser());
        }

        if (platformType == PlatformType.platformGap)
        {
            StartCoroutine(ExposeGap());
        }
    }

    IEnumerator BridgeFall()
    {
        if (platformType == PlatformType.platformBridge)
        {
            float rBridge = Random.Range(0f, 100f);
            // The random value picks one of three bands, each releasing three consecutive pieces.
            // Pieces 0 to 2 drop at once, or pieces 1 to 3 or 2 to 4 drop after 0.1 seconds. This
            // needs at least five pieces.
            if (rBridge >= 0 && rBridge < 33)
            {
                bridgeGo[0].GetComponent<Rigidbody>().isKinematic = false;
                bridgeGo[1].GetComponent<Rigidbody>().isKinematic = false;
                bridgeGo[2].GetComponent<Rigidbody>().isKinematic = false;
            }
            else if (rBridge >= 33 && rBridge < 66)
            {
                yield return new WaitForSeconds(0.1f);
                bridgeGo[1].GetComponent<Rigidbody>().isKinematic = false;
                bridgeGo[2].GetComponent<Rigidbody>().isKinematic = false;
                bridgeGo[3].GetComponent<Rigidbody>().isKinematic = false;
            }
            else if (rBridge >= 66)
            {
                yield return new WaitForSeconds(0.1f);
                bridgeGo[2].GetComponent<Rigidbody>().isKinematic = false;
                bridgeGo[3].GetComponent<Rigidbody>().isKinematic = false;
                bridgeGo[4].GetComponent<Rigidbody>().isKinematic = false;
            }
        }
        yield return null;
    }

    IEnumerator LowerPlatformWall()
    {
        float timer = 0;
        // The timer is advanced before interpolating and Mathf.Lerp clamps its fraction to 0..1,
        // so the last pass lands on wallEndPt; the line after the loop sets it again.
        while (timer <= wallLerpTime)
        {
            timer += Time.deltaTime;
            float newPos = Mathf.Lerp(wallStartPt, wallEndPt, timer / wallLerpTime);
            wall.transform.localPosition = new Vector3(0f, newPos, 0f);
            yield return null;
        }
        wall.transform.localPosition = new Vector3(0f, wallEndPt, 0f);
    }

    IEnumerator MoveBlade()
    {
        // The center blade moves from z 0 to bladeEndPt, -4 after OnEnable, over moveBladeTime
        // seconds.
        float timer = 0;
        while (timer <= moveBladeTime)
        {
            timer += Time.deltaTime;
            float newPos = Mathf.Lerp(0f, bladeEndPt, timer / moveBladeTime);
            centerBlade.transform.localPosition = new Vector3(centerBlade.transform.localPosition.x, centerBlade.transform.localPosition.y, newPos);
            yield return null;
        }
    }

    IEnumerator UpSpikes()
    {
        float timer = 0;
        while (timer <= spikesLerpTime)
        {
            timer += Time.deltaTime;
            float newPos = Mathf.Lerp(spikesStartPt, spikesEndPt, timer / spikesLerpTime);
            for (int i = 0; i < spikes.Length; i++)
            {
                spikes[i].transform.localPosition = new Vector3(spikes[i].transform.localPosition.x, newPos, spikes[i].transform.localPosition.z);
            }
            yield return null;
        }
    }

    IEnumerator RockFall()
    {
        float timer = 0;
        for (int i = 0; i < rocks.Length; i++)
        {
            rocks[i].SetActive(true);
        }

        while (timer <= rockLerpTime)
        {
            timer += Time.deltaTime;
            // Each rock uses a different duration: rockLerpTime minus 0.2, minus 0.1, and the full
            // time. With 0.5 they land at 0.3, 0.4 and 0.5 seconds, and the earlier ones hold at
            // rockEndPt because Lerp clamps. This needs at least three rocks and rockLerpTime
            // above 0.2.
            float newPos = Mathf.Lerp(rockStartPt, rockEndPt, timer / (rockLerpTime - 0.2f));
            rocks[0].transform.localPosition = new Vector3(rocks[0].transform.localPosition.x, newPos, rocks[0].transform.localPosition.z);

            newPos = Mathf.Lerp(rockStartPt, rockEndPt, timer / (rockLerpTime - 0.1f));
            rocks[1].transform.localPosition = new Vector3(rocks[1].transform.localPosition.x, newPos, rocks[1].transform.localPosition.z);

            newPos = Mathf.Lerp(rockStartPt, rockEndPt, timer / (rockLerpTime));
            rocks[2].transform.localPosition = new Vector3(rocks[2].transform.localPosition.x, newPos, rocks[2].transform.localPosition.z);

            yield return null;
        }
    }

    IEnumerator MoveLaser()
    {
        float timer = 0;
        while (timer <= laserLerpTime)
        {
            timer += Time.deltaTime;
            // The endpoints may have been swapped in OnEnable, so with the defaults the laser
            // moves either up or down between 0 and 2.5.
            float newPos = Mathf.Lerp(laserStartPt, laserEndPt, timer / laserLerpTime);
            laser.transform.localPosition = new Vector3(0f, newPos, 0f);
            yield return null;
        }
    }

    IEnumerator ExposeGap()
    {
        float timer = 0;
        while (timer <= gapCubeLerpTime)
        {
            timer += Time.deltaTime;
            // With the defaults the gap cube drops from y 28.75 to 20.75; the end position is set
            // again after the loop.
            float newPos = Mathf.Lerp(gapCubeStartPt, GapCubeEndPt, timer / gapCubeLerpTime);
            gapCube.transform.localPosition = new Vector3(0f, newPos, 5f);
            yield return null;
        }
        gapCube.transform.localPosition = new Vector3(0f, GapCubeEndPt, 5f);
    }
}
