/*
 * Drives the player piece that is launched from leaf to leaf and handles what happens when it
 * lands, falls or passes over things. Init caches the rigidbody, arrow, particle and Rotate
 * script, so it must run before Launch or any collision. Launch frees the rigidbody for flight. A
 * base2 contact then freezes it again, parents it to the leaf, scores the landing by its distance
 * to the leaf's "hole", and may start or count down a power-up through perfectCount and
 * GameManager.isPowerUp. A Floor trigger ends the run with a delayed Attack, and GiveReward puts
 * the player back on currentPatch or at startPosition.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it refers to whichever instance woke last.
    /// </summary>
    public static PlayerMovement instance;
    public bool isPlayerMoving;
    /// <summary>
    /// Counts consecutive landings within 0.6 of a leaf's hole; at 4 a power-up starts, and while
    /// it lasts each landing counts it back down.
    /// </summary>
    public int perfectCount;
    public GameObject impact_water, impact_Attack;
    public GameObject[] impact_leaf;
    public GameObject Follower;
    public Animator rotateAnimator;
    public Rotate rotateScript;
    public new Animation animation;
    public GameObject frog;
    public SkinnedMeshRenderer skinnedMeshRenderer;
    public Material _normalMat, _powerMat;
    public float finalXAngle;
    public bool is_Khrab_Animation;
    private Rigidbody rb;
    private GameObject arrow;
    public GameObject particle;
    /// <summary>
    /// launch is set by Launch and cleared by the first base2 contact, so only that contact is
    /// handled per flight; isFollower is set in FollowerHandling and read then cleared in
    /// ScoreCalculation.
    /// </summary>
    private bool launch, isFollower; 
    /// <summary>
    /// Set on the first "base" trigger of a flight and cleared on landing or GiveReward, so
    /// SetTargetNew runs once per flight.
    /// </summary>
    private bool ekDfa;
    /// <summary>
    /// The base2 object last landed on; GiveReward puts the player back here.
    /// </summary>
    public GameObject currentPatch;
    private Vector3 startPosition;
    /// <summary>
    /// Bonus-level gem count; the level completes when it reaches 6.
    /// </summary>
    private int gemCounter;
    private bool isFollowerLeaf;
    public float speedAnimator = 1f;
    public float startScale = 1f;
    public float animatedScale = 1.5f;

    private void Awake()
    {
        // Time.timeScale is global and survives scene loads, so the 0.5 slow motion set on a fall
        // is undone here.
        Time.timeScale = 1f;
        instance = this;
        gemCounter = 0;
    }

    public void Init()
    {
        rb = gameObject.GetComponent<Rigidbody>();
        isPlayerMoving = false;
        arrow = transform.Find("Player/arrow").gameObject;
        LevelManager.instance.croco_Rotate.SetActive(true);
        startPosition = transform.position;
        impact_Attack = LevelManager.instance.attackParticle;
        PopulationController.instance.currentName = gameObject.name;
        // GetFloat returns 0 for a missing key, which the clamp turns into 1; a stored 1.7 becomes
        // 1.5.
        speedAnimator = PlayerPrefs.GetFloat("speedAnimator");
        if (speedAnimator <= 0)
            speedAnimator = 1f;
        if (speedAnimator >= 1.5f)
            speedAnimator = 1.5f;
        rotateAnimator.speed = speedAnimator;
        particle = transform.Find("particle1").gameObject;
        rotateScript = transform.Find("Player").GetComponent<Rotate>();
        // Turns on the Rotate script on bonus levels and the animator otherwise.
        RotationEnabler(true);
    }

    private void OnCollisionEnter(Collision collision)
    {
        // Clearing launch below keeps later contacts with the same leaf from repeating this
        // landing.
        if (collision.gameObject.CompareTag("base2") && launch)
        {
            Time.timeScale = 1f;
            CameraManager.instance.CameraShakeMethod(CameraManager.CameraType.main, 2f, 2f, 0.5f, 1f, new Vector3(0.1f, 0f, 0.05f), new Vector3(0.5f, 0f, 0.2f));
            FrogEffects();
            launch = false;
            GameObject gb = collision.gameObject.transform.parent.gameObject;
            // Moves the leaf's parent to y -0.2 and springs it back to where it was, so the leaf
            // bobs under the landing.
            iTween.MoveFrom(gb, iTween.Hash("y", -0.2f, "time", .5, "EaseType", iTween.EaseType.spring));
            // Leaves only vertical movement free and snaps the height to 0.6, so the player rests
            // upright on the leaf.
            FixRigidBody();
            transform.eulerAngles = Vector3.zero;
            transform.position = new Vector3(transform.position.x, 0.6f, transform.position.z);
            // During a power-up the aim rotation stays off and the flight particle is hidden
            // instead.
            if (!GameManager.instance.isPowerUp)
            {
                RotationEnabler(true);
            }
            else
                particle.SetActive(false);

            isPlayerMoving = false;
            ArrowControl(true);
            ShowLeafParticle(gb, collision);
            // Parenting makes the player move with the leaf it stands on.
            transform.parent = collision.gameObject.transform;
            if (GameManager.instance.isPowerUp)
            {
                transform.eulerAngles = new Vector3(0, 0, 0);
                transform.GetChild(0).localEulerAngles = Vector3.zero;
            }
            print(gb.name);
            // Must run before ScoreCalculation, which reads the follower flags this sets and then
            // clears them.
            FollowerHandling(collision);
            ScoreCalculation(collision.gameObject);
            // Bonus levels count gems through LeafUpdate instead of leaves.
            if (!GameManager.instance.isBonusLevel)
                LevelManager.instance.LeafUpdate(1);
            LevelManager.instance.WaterPositionUpdate();
            ekDfa = false;
            currentPatch = collision.gameObject;
            // On bonus levels the player is unparented and relaunched at once, so it chains from
            // stand to stand.
            if (GameManager.instance.isBonusLevel)
            {
                BallLauncher.instance.SetPrevTargetForBonus();
                transform.parent = null;
                BallLauncher.instance.Launch();
            }
            rotateAnimator.Play("rotateFrog");
        }
        // Reaching the target ends the level: the rigidbody is destroyed so physics stops, and the
        // player is turned to finalXAngle and raised to y 2.
        if (collision.gameObject.CompareTag("target"))
        {
            PopulationController.instance.LevelComplete(gameObject.name);
            frog.transform.GetChild(0).gameObject.SetActive(false);
            LevelManager.instance.LeafUpdate(10);
            PowerUpEnd();
            Time.timeScale = 1f;
            Destroy(rb);
            transform.eulerAngles = new Vector3(finalXAngle, 180, 0);
            transform.position = new Vector3(transform.position.x, 2f, transform.position.z);
            if (is_Khrab_Animation) {
                frog.transform.localPosition = new Vector3(frog.transform.localPosition.x, -1.5f, -3f);
            }
            GameManager.instance.ScoreUpdate(1, transform.position, "simple", 1);
            BallLauncher.instance.animator.Play("flipjump");
            GameManager.instance.LevelComplete();
            transform.parent = collision.gameObject.transform;

            if (Follower != null)
            {
                Follower.GetComponent<follower>().Launch(transform, true);
            }
            
            rotateAnimator.enabled = false;
            // Each completed level speeds the aim animation: 1.0 is stored as 1.2, and a stored
            // 1.6 is clamped back to 1.5 by the next Init.
            speedAnimator += 0.2f;
            PlayerPrefs.SetFloat("speedAnimator",speedAnimator);
        }
        // On a bonus level, touching a stand returns the player to the aiming state.
        if (collision.gameObject.CompareTag("stand") && GameManager.instance.isBonusLevel)
        {
            Time.timeScale = 1f;
            BallLauncher.instance.SetTargetForBonus();
            FixRigidBody();
            RotationEnabler(true);
            isPlayerMoving = false;
            transform.eulerAngles = Vector3.zero;
            ArrowControl(true);
        }
    }
    private void OnTriggerEnter(Collider other) // GAME OVER
    {
        // Only handled while the game is Running, so a fall after the state has changed is
        // ignored.
        if (other.gameObject.CompareTag("Floor") && GameManager.instance.gameStates == GameManager.GameStates.Running)
        {
            print("Floor");
            Time.timeScale = 0.5f;
            transform.parent = null;
            frog.transform.GetChild(0).gameObject.SetActive(false);
            BallLauncher.instance.RealTarget(false);
            AudioManager.instance.Sound_gamePlay(3);
            Destroy(Instantiate(impact_water, transform.position, Quaternion.Euler(90f, 0, 0)), 1f);
            transform.position = new Vector3(transform.position.x, 0.189f, transform.position.z);
            rb.constraints = RigidbodyConstraints.FreezeAll;
            // Disabling the capsule collider stops any further contacts from it while the sinking
            // plays out.
            transform.GetComponent<CapsuleCollider>().enabled = false;
            PowerUpEnd();
            // Invoke uses scaled time, so at timeScale 0.5 Attack runs after about 0.2 real
            // seconds.
            Invoke("Attack", 0.1f);
            // When S_Ads reports a rewarded video, Revive is called and GameOver is skipped.
            if (S_Ads.instance.is_RewardedVideoAvalaible("default"))
            {
                GameManager.instance.Revive();
                return;
            }
            GameManager.instance.GameOver(1f);

        }
        // Runs once per flight because of ekDfa, and never on bonus levels.
        if (other.gameObject.CompareTag("base") && !ekDfa && !GameManager.instance.isBonusLevel)
        {
            ekDfa = true;
            if (other.gameObject.name == "FinalPoint")
                BallLauncher.instance.RealTarget(false);
            else
                BallLauncher.instance.RealTarget(true);
            // Once the player has landed somewhere, a rotator leaf is passed as itself with true;
            // any other base passes its "realLeaf" child with false.
            if (currentPatch && other.transform.name.Contains("rotator"))
            {
                BallLauncher.instance.SetTargetNew(other.gameObject, true);
            }
            else
            {
                BallLauncher.instance.SetTargetNew(other.gameObject.transform.Find("realLeaf").gameObject, false);
            }
        }
        if (other.gameObject.tag == "gem" && GameManager.instance.gameStates == GameManager.GameStates.Running)
        {
            GameManager.instance.GemUpdate(1);
            // The "explode" child is detached before the gem is destroyed, so its effect survives
            // for 2 seconds.
            GameObject gb = other.gameObject.transform.Find("explode").gameObject;
            gb.transform.parent = null;
            gb.SetActive(true);
            Destroy(gb, 2f);
            Destroy(other.gameObject);
            AudioManager.instance.Sound_gamePlayGem(12);
            if (GameManager.instance.isBonusLevel)
            {
                gemCounter++;
                LevelManager.instance.LeafUpdate(1);
                // gemCounter is only reset in Awake, so exactly the sixth gem completes the bonus
                // level.
                if (gemCounter == 6)
                {
                    GameManager.instance.LevelComplete();
                }
            }
            UiManager.instance.GemUpdate();
        }
    }
    public void Launch()
    {
        // The box collider stays off for 0.2 seconds of takeoff, so the leaf being left is not
        // reported as a landing.
        GetComponent<BoxCollider>().enabled = false;
        Invoke("EnableCollider", 0.2f);
        launch = true;
        transform.parent = null;
        if (GameManager.instance.isPowerUp)
            particle.SetActive(true);
        // All axes are freed for flight; FixRigidBody restores the constraints on landing.
        rb.constraints = RigidbodyConstraints.None;
        ArrowControl(false);
        isPlayerMoving = true;
        RotationEnabler(false);
    }
    public void LookAt(Transform t, Transform target)
    {
        // The player's own height replaces the target's, so the turn stays level.
        t.LookAt(new Vector3(target.position.x, transform.position.y, target.position.z));
    }
    public void ArrowControl(bool value)
    {
        arrow.SetActive(value);
    }
    /// <summary>
    /// Restores the player after a fall: back onto the last leaf, or to startPosition if it never
    /// landed.
    /// </summary>
    public void GiveReward()
    {
        Time.timeScale = 1f;
        if (currentPatch)
        { 
            if (currentPatch.transform.parent.name.Contains("rotator"))
            {
                // A rotator leaf is replaced by the "realLeaf" of the allleafs child at the
                // current level's childLocation minus 2.
                currentPatch = LevelDesigner.instance.allleafs.transform.GetChild(LevelDesigner.instance.levelModes[LevelDesigner.instance.levelNo].childLocation - 2).Find("realLeaf").gameObject;

            }
            transform.parent = currentPatch.gameObject.transform;
            transform.position = new Vector3(transform.position.x, 1f, transform.position.z);
            // The zero local position puts the player at the leaf's centre, overriding the height
            // set just above.
            transform.localPosition = new Vector3(0f, 0f, 0f);
        }
        else
        {
            transform.position = startPosition;
        }
        FixRigidBody();
        transform.eulerAngles = Vector3.zero;
        // Attack deactivated the object, so it is reactivated here.
        gameObject.SetActive(true);
        LevelManager.instance.Revive();
        ArrowControl(true);
        ekDfa = false;
        isPlayerMoving = false;
        perfectCount = 0;
    }

    private void EnableCollider()
    {
        GetComponent<BoxCollider>().enabled = true;
    }
    private void Attack()
    {
        // The player is hidden and the crocodile attack starts at the spot where it sank.
        transform.parent = null;
        gameObject.SetActive(false);
        LevelManager.instance.CrocodileAttack(transform.position);
        Instantiate(impact_Attack, transform.position, Quaternion.Euler(0f, 0, 0));
    }
    /// <summary>
    /// Swaps to the power material and stops the aim rotation; it is called from ScoreCalculation
    /// when perfectCount reaches 4.
    /// </summary>
    private void PowerUpStart()
    {
        SkinManager.instance.PowerUpStart();
        AudioManager.instance.Sound_gamePlayPowerUp(11);
        LevelDesigner.instance.PowerUp();
        RotationEnabler(false);
        rotateAnimator.transform.localEulerAngles = Vector3.zero;
        animation.Play("frogPowerUp");
        skinnedMeshRenderer.material = _powerMat;
    }
    /// <summary>
    /// Also called on reaching the target and on a fall, whether or not a power-up is running.
    /// </summary>
    private void PowerUpEnd()
    {
        SkinManager.instance.PowerUpEnd();
        skinnedMeshRenderer.material.color = Color.white;
        particle.SetActive(false);
        RotationEnabler(true);
        rotateAnimator.transform.localEulerAngles = Vector3.zero;
        animation.Play("frogEndPower");
        skinnedMeshRenderer.material = _normalMat;
    }
    private void ScoreCalculation(GameObject gb)
    {
        // A landing counts as perfect when the player is within 0.6 units of the leaf's "hole".
        float dist = Vector3.Distance(gameObject.transform.position, gb.transform.Find("hole").position);
        if (dist <= 0.6f)
        {
            if (!GameManager.instance.isPowerUp)
            {
                if (gb.transform.parent.name.Contains("rotator"))
                {
                    // On rotator leaves this decrement and the later increment cancel. For
                    // example, 2 is scored as 1 and ends at 2 again, while a normal leaf scores 2
                    // and ends at 3.
                    perfectCount--;
                }
                if (!isFollower && !isFollowerLeaf)
                    GameManager.instance.ScoreUpdate(5, transform.position, "special", perfectCount < 0 ? perfectCount = 0 : perfectCount);
                if (!isFollowerLeaf)
                    perfectCount++;
                if (perfectCount == 4)
                {
                    perfectCount = 4;
                    if (!GameManager.instance.isBonusLevel)
                    {
                        GameManager.instance.isPowerUp = true;
                        PowerUpStart();
                    }
                }
            }
        }
        else
        {
            perfectCount = 0;
            if (!isFollower)
                GameManager.instance.ScoreUpdate(1, transform.position, "simple", 0);
        }
        // Also runs in the same call that started the power-up, taking 4 down to 3. Three more
        // perfect landings reach 0 and end it, while a miss resets the count to 0 and then to -1,
        // which ends it at once.
        if (GameManager.instance.isPowerUp)
        {
            perfectCount--;
            AudioManager.instance.Sound_gamePlayPowerUp(11);
            UiManager.instance.PowerScreen();
            SkinManager.instance.PowerUpStart();
            if (perfectCount <= 0)
            {
                perfectCount = 0;
                GameManager.instance.isPowerUp = false;
                PowerUpEnd();
            }
        }
        isFollower = false;
        isFollowerLeaf = false;
    }
    /// <summary>
    /// Bonus levels rotate through the Rotate script and other levels through the animator, so only
    /// one of the two is switched.
    /// </summary>
    private void RotationEnabler(bool value)
    {
        if (GameManager.instance.isBonusLevel)
        {
            rotateScript.enabled = value;
        }
        else
        {
            rotateAnimator.enabled = value;
        }
    }
    private void FrogEffects()
    {
        // Turning the first child off and on again restarts whatever it runs on enable.
        frog.transform.GetChild(0).gameObject.SetActive(false);
        frog.transform.GetChild(0).gameObject.SetActive(true);
        // Scales up to animatedScale over 0.5 s, and the second tween waits 0.5 s before scaling
        // back, for 1 s in total.
        iTween.ScaleTo(frog, iTween.Hash("x", animatedScale, "y", animatedScale, "z", animatedScale, "easeType",iTween.EaseType.easeOutBounce, "time",.5f));
        iTween.ScaleTo(frog, iTween.Hash("x", startScale, "y", startScale, "z", startScale,"easeType", iTween.EaseType.easeOutBounce, "delay",.5f, "time",.5f));
    }
    private void ShowLeafParticle(GameObject gb, Collision collision)
    {
        // "red" is checked first, so a name containing both colours picks index 1; impact_leaf
        // needs at least three entries.
        int access = 0;
        if (gb.name.Contains("red"))
        {
            access = 1;
        }
        else if (gb.name.Contains("purple"))
        {
            access = 2;
        }
        else
        {
            access = 0;
        }
        Destroy(Instantiate(impact_leaf[access], transform.position, Quaternion.Euler(90f, 0, 0)), 1f);
        collision.gameObject.transform.Find("Ring").GetComponent<ParticleSystem>().Play();
    }
    private void FollowerHandling(Collision collision)
    {
        // An active "Follower" child on the leaf is a rescue: it scores 10 and marks this landing
        // as a follower landing.
        if (collision.transform.Find("Follower") != null && collision.transform.Find("Follower").gameObject.activeInHierarchy)
        {
            isFollower = true;
            UiManager.instance.RescueMsg(transform.position);
            Follower = collision.transform.Find("Follower").gameObject;
            GameManager.instance.ScoreUpdate(10, transform.position, "simple", 0);
            AudioManager.instance.Sound_gamePlay(4);
            isFollowerLeaf = true;
            collision.gameObject.transform.Find("ChildParticle").gameObject.SetActive(true);
            Destroy(collision.gameObject.transform.Find("ChildParticle").gameObject, 2f);
        }
        // Once rescued, the follower is relaunched after the player on every later landing, with
        // true when the leaf has an itwana component.
        if (Follower != null)
        {
            if (!collision.gameObject.GetComponent<itwana>())
                Follower.GetComponent<follower>().Launch(transform, false);
            else
                Follower.GetComponent<follower>().Launch(transform, true);
        }
    }
    private void FixRigidBody()
    {
        rb.useGravity = true;
        // Gravity stays on, but only Y movement is left free.
        rb.constraints = RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionX;
    }
}
