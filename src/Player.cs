/*
 * Drives the runner vehicle: it moves its parent forward every frame at currentSpeed, turns taps
 * into jumps and holds into ducking, and reacts to trigger tags for death, coins, score, level-up
 * and rank markers. Tutorial triggers start SlowDown, which eases Time.timeScale to zero and
 * stores the trigger's number in tutorialNo. The tap and hold handlers then branch on that number,
 * restore the time scale from LevelManager and clear tutorialNo before normal input resumes.
 * Several coroutines write the shared currentSpeed field, and the wheel rotators are kept in step
 * with it. Death stops movement and, after two seconds, hands off to PlayerManager and GameOver.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the most recently awakened Player; PlayerManager uses it to change the speed
    /// of the vehicle it has just spawned.
    /// </summary>
    public static Player instance;

    [Header("References")]
    public GameObject playerParent;
    public Rigidbody rb;
    public Animator animator;
    public Collider normalCollider;
    public Collider duckCollider;
    public TouchControls tapControl;
    public TouchControls holdControl;
    /// <summary>
    /// Forward speed in units per second used by Move. OnEnable, the Win trigger, Dead and the
    /// speed coroutines all write it, so the last writer wins.
    /// </summary>
    public float currentSpeed;
    /// <summary>
    /// Each rotator's y is set to minus the speed: -10 while cruising and 0 when stopped.
    /// </summary>
    public Rotator[] wheelRotator;

    [Header("Boost")]
    public GameObject[] boostEffect;

    [Header("Move")]
    public float moveSpeed = 10f;

    [Header("Dash")]
    public float dashSpeed = 20f;
    public float dashTransition = .5f;
    public float dashTime = 3f;

    [Header("Jump")]
    public float jumpForce = 10f;

    [Header("Invincible")]
    public bool invincible;
    public GameObject model;

    private bool isGrounded;
    private bool isDead;
    private bool levelUp;
    /// <summary>
    /// Seconds spent without ground contact; Update resets it to 0 on every grounded frame.
    /// </summary>
    private float offGroundTime;
    private TutorialText tt;
    /// <summary>
    /// Number of the tutorial step waiting for input; 0 means no step is pending and the normal
    /// controls apply.
    /// </summary>
    private int tutorialNo;
    /// <summary>
    /// False while DuckUpCo runs a tutorial duck; releasing the hold in that window freezes time
    /// instead of standing up.
    /// </summary>
    private bool duckOver;

    private void OnEnable()
    {
        duckOver = true;
        
        tutorialNo = 0;
        // Replaces any inspector value for jumpForce on every enable.
        jumpForce = 700;
        isDead = false;
        isGrounded = true;
        duckCollider.enabled = false;
        invincible = false;
        levelUp = false;

        // PlayerManager sets oneMoreChance before instantiating a respawned vehicle, so a respawn
        // starts from rest, blinks and is invincible, while a fresh start runs at moveSpeed at
        // once.
        if (PlayerManager.instance != null && PlayerManager.instance.oneMoreChance)
        {
            StartCoroutine(InvincibleCo());
        }
        else
        {
            rb.useGravity = true;
            invincible = false;
            model.SetActive(true);
            currentSpeed = moveSpeed;
            for (int i = 0; i < wheelRotator.Length; i++)
            {
                wheelRotator[i].y = -10;
            }
        }

        // The controls raise these events for a tap, the start of a hold and the release of a
        // hold.
        tapControl.OnSingleTap += TapControl_OnSingleTap;
        holdControl.OnHoldDown += HoldControl_OnHoldDown;
        holdControl.OnHoldUp += HoldControl_OnHoldUp;

    }
    private void Awake()
    {
        // Awake runs before OnEnable, so instance is already set when OnEnable and later calls
        // run.
        instance = this;
    }

    private void Update()
    {
        Move();

        // offGroundTime grows only while airborne; OnCollisionStay compares it against 0.1 s.
        if (isGrounded == false)
        {
            offGroundTime += Time.deltaTime;
        }
        else
        {
            offGroundTime = 0;
        }
    }

    private void OnCollisionStay(Collision collision)
    {
        // After death, ground contact no longer changes isGrounded or the boost effects.
        if (isDead)
            return;
        if (collision.gameObject.tag == "Ground" && isGrounded == false && offGroundTime > .1f)
        {
            isGrounded = true;
        }
        // Any ground contact marks the vehicle as grounded and shows every boost effect object;
        // OnCollisionExit hides them again.
        if (collision.gameObject.tag == "Ground")
        {
            isGrounded = true;
            if (boostEffect.Length != 0)
            {
                for (int i = 0; i < boostEffect.Length; i++)
                {
                    boostEffect[i].SetActive(true);
                }
            }
        }
    }

    private void OnCollisionExit(Collision collision)
    {
        if (collision.gameObject.tag == "Ground")
        {
            // Leaving the ground stops the tap handler from calling Jump until contact returns.
            isGrounded = false;
            if (boostEffect.Length != 0)
            {
                for (int i = 0; i < boostEffect.Length; i++)
                {
                    boostEffect[i].SetActive(false);
                }
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Obstacle")
        {
            // Obstacles kill only when the vehicle is not invincible, so during the respawn blink
            // they are passed through.
            if (invincible == false)
            {
                Dead();
            }
        }

        if(other.tag == "Tutorial")
        {
            tt = other.GetComponent<TutorialText>();
            // SlowDown acts only when no step is pending, so a tutorial trigger met during a
            // pending step changes nothing but the coin or score display below.
            StartCoroutine(SlowDown());

            // Steps 6 and 8 also show and pulse the coin or score display; the matching tap or
            // hold handler hides the info again and resets its scale.
            if (tt.tutorialNo == 6)
            {
                TutorialManagerInGame.instance.coins.SetActive(true);
                TutorialManagerInGame.instance.coinsInfo.SetActive(true);
                TutorialManagerInGame.instance.coins.GetComponent<PulsateGameObj>().enabled = true;
            }

            if(tt.tutorialNo == 8)
            {
                TutorialManagerInGame.instance.score.SetActive(true);
                TutorialManagerInGame.instance.scoreInfo.SetActive(true);
                TutorialManagerInGame.instance.score.GetComponent<PulsateGameObj>().enabled = true;
            }
        }

        if(other.tag == "Coin")
        {
            AudioManager.instance.PlayCoinCollectSound();
            // Coins are hidden rather than destroyed. Each adds one coin, and during challenge
            // stage 5 each also adds one to the challenge count.
            other.gameObject.SetActive(false);
            LevelManager.instance.AddCoins(1);
            if (ChallengeManager.instance.challengeStage == 5)
            {
                ChallengeManager.instance.IncreamentChallengeCount(1);
            }
        }

        if(other.tag == "Win")
        {
            // levelUp stays latched for five seconds through ResetLevelUp, so repeated Win
            // triggers in that span raise the level only once. The line image still turns white on
            // every hit.
            if (levelUp == false)
            {
                currentSpeed = 20;
                levelUp = true;
                StartCoroutine(ResetLevelUp());
                LevelManager.instance.LevelUp();
            }
            other.GetComponent<LevelUpLines>().img.color = Color.white;
        }

        if(other.tag == "Platform")
        {
            // Disabling the trigger collider means each platform awards its 10 points and spawns
            // the next platform only once.
            other.enabled = false;
            LevelManager.instance.AddScore(10);
            if (ChallengeManager.instance.challengeStage == 1)
            {
                ChallengeManager.instance.IncreamentChallengeCount(1);
            }
            PlatformGenerator.instance.GeneratePlatform();

            DynamicPlatform dyn = other.GetComponent<DynamicPlatform>();

            if (dyn != null)
                dyn.OnPlayerTrigger();

            if (other.GetComponentInParent<DestroyNotInGame>() != null)
            {
                other.GetComponentInParent<DestroyNotInGame>().DisableGo();
            }
        }

        if(other.tag == "Rank")
        {
            other.GetComponent<RankPrefab>().Deactivate();
            // The marker is deactivated on every pass, but the fireworks play only once per run,
            // because isRankUp stays set until PlayerManager is enabled again.
            if (PlayerManager.instance.isRankUp) return;

            // Fires when the stored player rank is numerically greater than the marker's rank, or
            // when it is 0.
            if (TournamentScreen.instance.playerRank > other.GetComponent<RankPrefab>().rank || TournamentScreen.instance.playerRank == 0)
            {
                AudioManager.instance.PlayFireworksSound();
                PlayerManager.instance.RankParticlesDisable();
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        // Platforms tagged iPlatform are deactivated through their IPlatforms parent once the
        // vehicle leaves them.
        if (other.tag == "iPlatform" && other.GetComponentInParent<IPlatforms>() != null)
        {
            other.GetComponentInParent<IPlatforms>().DeactivateGo();
        }
    }

    private void TapControl_OnSingleTap()
    {
        // Each pending step restores the game's time scale and clears tutorialNo before returning,
        // so the tutorial uses up the tap and Jump is skipped; steps 1 and 4 do nothing else.
        if (tutorialNo == 1)
        {
            Time.timeScale = LevelManager.instance.timeScale;
            tutorialNo = 0;
            return;
        }

        // Step 2 jumps directly, without Jump's tutorialScreen and score checks. Unless
        // directTutorial is set, the force is divided by the time scale, e.g. 700 / 1.25 = 560.
        if (tutorialNo == 2)
        {
            Time.timeScale = LevelManager.instance.timeScale;
            animator.SetTrigger("Jump");
            if (SaveManager.Instance.state.directTutorial == false)
                rb.AddForce(Vector3.up * jumpForce * (1/LevelManager.instance.timeScale));
            else
                rb.AddForce(Vector3.up * jumpForce);
            tutorialNo = 0;
            return;
        }

        if (tutorialNo == 4)
        {
            Time.timeScale = LevelManager.instance.timeScale;
            tutorialNo = 0;
            return;
        }

        if(tutorialNo == 5)
        {
            Time.timeScale = LevelManager.instance.timeScale;
            animator.SetTrigger("Jump");
            rb.AddForce(Vector3.up * jumpForce * (1 / LevelManager.instance.timeScale));
            tutorialNo = 0;
            return;
        }

        // Step 6 jumps and also ends the coin highlight that the Tutorial trigger turned on.
        if (tutorialNo == 6)
        {
            Time.timeScale = LevelManager.instance.timeScale;
            animator.SetTrigger("Jump");
            rb.AddForce(Vector3.up * jumpForce * (1 / LevelManager.instance.timeScale));
            tutorialNo = 0;
            TutorialManagerInGame.instance.coinsInfo.SetActive(false);
            TutorialManagerInGame.instance.coins.GetComponent<PulsateGameObj>().enabled = false;
            TutorialManagerInGame.instance.coins.transform.localScale = Vector3.one;
            return;
        }

        if (tutorialNo == 8)
        {
            Time.timeScale = LevelManager.instance.timeScale;
            tutorialNo = 0;
            TutorialManagerInGame.instance.scoreInfo.SetActive(false);
            TutorialManagerInGame.instance.score.GetComponent<PulsateGameObj>().enabled = false;
            TutorialManagerInGame.instance.score.transform.localScale = Vector3.one;
            return;
        }

        // Step 9 ends the tutorial. It saves tutorialScreen as true, which Jump and DuckDown
        // require, clears the other tutorial flags and brings back the pause button and the
        // non-tutorial objects.
        if (tutorialNo == 9)
        {
            Time.timeScale = LevelManager.instance.timeScale;
            tutorialNo = 0;
            SaveManager.Instance.state.tutorialScreen = true;
            SaveManager.Instance.state.fromSettings = false;
            SaveManager.Instance.state.directTutorial = false;
            SaveManager.Instance.UpdateState();
            TutorialManagerInGame.instance.pause.SetActive(true);
            TutorialManagerInGame.instance.nonTutorialGos[0].SetActive(true);
            TutorialManagerInGame.instance.nonTutorialGos[1].SetActive(true);
            TutorialManagerInGame.instance.skip.SetActive(false);
            return;
        }

        // Outside the tutorial, a tap jumps only while grounded.
        if (isGrounded)
        {
            Jump();
        }
    }

    private void HoldControl_OnHoldUp()
    {
        // In duck steps 3 and 7, a release after DuckUpCo has finished stands the vehicle up. An
        // early release sets the time scale to 0, so DuckUpCo's scaled wait stalls until the next
        // hold resumes time.
        if(tutorialNo == 3)
        {
            if (duckOver == true)
            {
                DuckUp();
            }
            else
            {
                Time.timeScale = 0;
            }

            return;
        }

        if(tutorialNo == 7)
        {
            if (duckOver == true)
            {
                DuckUp();
            }
            else
            {
                Time.timeScale = 0;
            }

            return;
        }

        // Outside those steps a release always stands the vehicle up, even if DuckDown refused to
        // duck.
        DuckUp();
    }

    private void HoldControl_OnHoldDown()
    {
        // Hold start mirrors the tap handler: steps 1, 4, 8 and 9 are completed by a hold as well
        // as by a tap.
        if (tutorialNo == 1)
        {
            Time.timeScale = LevelManager.instance.timeScale;
            tutorialNo = 0;
            return;
        }

        // Steps 3 and 7 duck directly, without DuckDown's checks, and keep tutorialNo so that the
        // release is still handled here; DuckUpCo clears it after 0.6 or 1.5 scaled seconds.
        if (tutorialNo == 3)
        {
            Time.timeScale = LevelManager.instance.timeScale;
            animator.SetBool("Duck", true);
            normalCollider.enabled = false;
            duckCollider.enabled = true;
            // A new timer starts only when none is running, so a second hold after an early
            // release reuses the waiting one.
            if(duckOver == true)
                StartCoroutine(DuckUpCo(.6f));
            return;
        }

        if (tutorialNo == 4)
        {
            Time.timeScale = LevelManager.instance.timeScale;
            tutorialNo = 0;
            return;
        }

        if(tutorialNo == 7)
        {
            Time.timeScale = LevelManager.instance.timeScale;
            animator.SetBool("Duck", true);
            normalCollider.enabled = false;
            duckCollider.enabled = true;
            if(duckOver == true)
                StartCoroutine(DuckUpCo(1.5f));
            return;
        }

        if (tutorialNo == 8)
        {
            Time.timeScale = LevelManager.instance.timeScale;
            tutorialNo = 0;
            TutorialManagerInGame.instance.scoreInfo.SetActive(false);
            TutorialManagerInGame.instance.score.GetComponent<PulsateGameObj>().enabled = false;
            TutorialManagerInGame.instance.score.transform.localScale = Vector3.one;
            return;
        }

        if (tutorialNo == 9)
        {
            Time.timeScale = LevelManager.instance.timeScale;
            tutorialNo = 0;
            SaveManager.Instance.state.tutorialScreen = true;
            SaveManager.Instance.state.fromSettings = false;
            SaveManager.Instance.state.directTutorial = false;
            SaveManager.Instance.UpdateState();
            TutorialManagerInGame.instance.pause.SetActive(true);
            TutorialManagerInGame.instance.nonTutorialGos[0].SetActive(true);
            TutorialManagerInGame.instance.nonTutorialGos[1].SetActive(true);
            TutorialManagerInGame.instance.skip.SetActive(false);
            return;
        }

        // Steps with no branch here, such as 2, 5 and 6, fall through to a normal duck attempt.
        DuckDown();
    }

    private void Move()
    {
        if (isDead)
            return;
        // Uses scaled frame time, so the time scale changes distance covered: at speed 10 and 0.02
        // s per frame, the parent moves 0.2 units.
        playerParent.transform.Translate(Vector3.forward * Time.deltaTime * currentSpeed);
    }

    private void Jump()
    {
        // Jump and DuckDown need the saved tutorialScreen flag and at least 10 points, which the
        // first Platform trigger provides.
        if (SaveManager.Instance.state.tutorialScreen == false) return;
        if (isDead || LevelManager.instance.score < 10) return;
        animator.SetTrigger("Jump");
        // The force shrinks as the time scale grows: at scale 2 the default 700 becomes 350.
        rb.AddForce(Vector3.up * jumpForce * (1/LevelManager.instance.timeScale));

        // During challenge stage 3 each jump adds one to the challenge count; in DuckDown, stage 4
        // does the same for ducks.
        if (ChallengeManager.instance.challengeStage == 3)
        {
            ChallengeManager.instance.IncreamentChallengeCount(1);
        }
    }

    private void DuckDown()
    {
        if (SaveManager.Instance.state.tutorialScreen == false) return;
        if (isDead || LevelManager.instance.score < 10) return;
        animator.SetBool("Duck", true);
        normalCollider.enabled = false;
        duckCollider.enabled = true;
        if (ChallengeManager.instance.challengeStage == 4)
        {
            ChallengeManager.instance.IncreamentChallengeCount(1);
        }
    }

    private void DuckUp()
    {
        // Every place that changes these colliders swaps both, so that only one of the pair is
        // enabled.
        if (isDead)
            return;
        animator.SetBool("Duck", false);
        normalCollider.enabled = true;
        duckCollider.enabled = false;

    }

    private void Dash()
    {
        if (isDead)
            return;
        StartCoroutine(DashEffect());
    }

    private IEnumerator InvincibleCo()
    {
        LevelManager.instance.smoothCameraFollow.init = true;
        // The respawned vehicle starts at rest, and RegainSpeed runs alongside the blinking.
        currentSpeed = 0;
        for (int i = 0; i < wheelRotator.Length; i++)
        {
            wheelRotator[i].y = 0;
        }
        rb.useGravity = true;
        invincible = true;
        StartCoroutine(RegainSpeed());

        // Blinking uses real time, so the time scale does not affect it: six 0.3 s waits, then six
        // 0.1 s waits, for 2.4 s in total before invincibility ends.
        yield return new WaitForSecondsRealtime(.3f);
        model.SetActive(false);
        yield return new WaitForSecondsRealtime(.3f);
        model.SetActive(true);
        yield return new WaitForSecondsRealtime(.3f);

        model.SetActive(false);
        yield return new WaitForSecondsRealtime(.3f);
        model.SetActive(true);
        yield return new WaitForSecondsRealtime(.3f);

        model.SetActive(false);
        yield return new WaitForSecondsRealtime(.3f);
        model.SetActive(true);
        yield return new WaitForSecondsRealtime(.1f);

        model.SetActive(false);
        yield return new WaitForSecondsRealtime(.1f);
        model.SetActive(true);
        yield return new WaitForSecondsRealtime(.1f);

        model.SetActive(false);
        yield return new WaitForSecondsRealtime(.1f);
        model.SetActive(true);
        yield return new WaitForSecondsRealtime(.1f);

        model.SetActive(false);
        yield return new WaitForSecondsRealtime(.1f);
        model.SetActive(true);

        invincible = false;


    }

    private IEnumerator RegainSpeed()
    {
        while (currentSpeed < moveSpeed)
        {
            // Speed grows by 5 per scaled second, so going from 0 to the default 10 takes two
            // seconds; the wheels follow the rising speed.
            currentSpeed += Time.deltaTime * 5;
            for (int i = 0; i < wheelRotator.Length; i++)
            {
                wheelRotator[i].y = -currentSpeed;
            }
            yield return null;
        }
        // The last step can overshoot, so speed is set exactly to moveSpeed and the wheels go back
        // to their cruising value.
        currentSpeed = moveSpeed;
        for (int i = 0; i < wheelRotator.Length; i++)
        {
            wheelRotator[i].y = -10;
        }
    }

    private IEnumerator DashEffect()
    {
        float lerpTimer = 0;

        while (lerpTimer <= dashTransition)
        {
            lerpTimer += Time.deltaTime;
            // The ratio passes 1 on the last step and Mathf.Lerp clamps it, so speed lands exactly
            // on dashSpeed. With the defaults, the ramp, hold and return take about 0.5 + 3 + 0.5
            // s.
            currentSpeed = Mathf.Lerp(moveSpeed, dashSpeed, lerpTimer / dashTransition);
            yield return null;
        }

        yield return new WaitForSeconds(dashTime);

        lerpTimer = 0;
        while (lerpTimer <= dashTransition)
        {
            lerpTimer += Time.deltaTime;
            currentSpeed = Mathf.Lerp(dashSpeed, moveSpeed, lerpTimer / dashTransition);
            yield return null;
        }
    }

    private IEnumerator SlowDown()
    {
        // Does nothing while another step is pending.
        if (tutorialNo == 0)
        {
            tt.ShowTutorial();

            float timer = 0;
            // The ease runs on unscaled time because scaled time shrinks as the scale falls. From
            // a scale of 1.2, half a real second in gives 0.6.
            float ts = Time.timeScale;
            while (timer < 1f)
            {
                timer += Time.unscaledDeltaTime;
                Time.timeScale = Mathf.Lerp(ts, 0f, timer / 1f);
                yield return null;
            }
            Time.timeScale = 0;
            // tutorialNo is set only once time has fully stopped, so input during the one-second
            // ease still takes the normal path.
            tutorialNo = tt.tutorialNo;
        }
    }

    private IEnumerator DuckUpCo(float time)
    {
        duckOver = false;

        // WaitForSeconds uses scaled time, so the wait stalls while an early release has frozen
        // time.
        yield return new WaitForSeconds(time);
        duckOver = true;

        // Clearing tutorialNo here, not in the hold handlers, is what ends duck steps 3 and 7.
        tutorialNo = 0;
    }

    private IEnumerator ResetLevelUp()
    {
        // After one second the Win speed of 20 drops back to moveSpeed unless the vehicle has
        // died; levelUp stays set four seconds longer.
        yield return new WaitForSeconds(1);
        if (!isDead)
        {
            currentSpeed = moveSpeed;
        }
        yield return new WaitForSeconds(4);
        levelUp = false;
    }

    public void Dead()
    {
        // Repeated calls return at once, so several obstacle hits run the death sequence only
        // once.
        if (isDead) return;
        AudioManager.instance.FadeOutMusic();
        AudioManager.instance.PlayDieSound();
        ObjectsPooler.instance.InstantiateAndDeactivatePooledObject("Explosion", transform.position, Quaternion.identity, 2);
        CameraShake.instance.Shake(.5f, .5f);
        
        LevelManager.instance.smoothCameraFollow.init = false;
        // Only the in-memory save state is updated; UpdateState is not called here.
        SaveManager.Instance.state.currentChallengeCount = ChallengeManager.instance.currentChallengeCount;
        isDead = true;
        currentSpeed = 0;
        for (int i = 0; i < wheelRotator.Length; i++)
        {
            wheelRotator[i].y = 0;
        }
        // dashSpeed is zeroed too, so a DashEffect still running lerps toward 0 instead of pushing
        // the vehicle on.
        dashSpeed = 0;
        animator.SetTrigger("Dead");
        if (boostEffect.Length != 0)
        {
            for (int i = 0; i < boostEffect.Length; i++)
            {
                boostEffect[i].SetActive(false);
            }
        }
        // OnDeadCo waits two scaled seconds before notifying PlayerManager and GameOver.
        StartCoroutine(OnDeadCo());
    }

    private IEnumerator OnDeadCo()
    {
        yield return new WaitForSeconds(2);
        PlayerManager.instance.OnWinLose();
        GameOver.instance.OnGameOver();
    }

    public void DestroyGo()
    {
        Destroy(gameObject);
    }

    private IEnumerator OnWin()
    {
        // Slows by 10 per scaled second, so from the default 10 it stops in about one second. It
        // then sets isDead, which halts Move and input, and shows the game-over screen.
        while (currentSpeed > 0)
        {
            currentSpeed -= Time.deltaTime * 10;
            yield return null;
        }

        currentSpeed = 0;
        for (int i = 0; i < wheelRotator.Length; i++)
        {
            wheelRotator[i].y = 0;
        }
        isDead = true;
        GameOver.instance.OnGameOver();
    }
}
