/*
 * Launches the player ball on a ballistic arc toward realTarget, a marker that rides under
 * arrowRef while aiming and is detached for flight. SetTargetNew moves the marker over the next
 * patch and turns the launcher toward it. Update calls Launch on a tap in the lower half of the
 * screen while the game runs and the player is still. Launch sets time scale and global gravity
 * and gives the rigidbody the velocity from CalculateLaunchVelocity.
 */
using UnityEngine;

public class BallLauncher : MonoBehaviour
{
    public static BallLauncher instance;

    public float h = 25;
    public float gravity = -18;

    public GameObject leafs;

    public Rigidbody ball;
    public Transform target;

    public int count;

    public Animator animator;

    public Transform realTarget;

    public Transform stand;

    public Transform arrowRef;


    public GameObject nextPatch;

    void Awake()
    {
        instance = this;
    }


    public void SetTargetNew(GameObject other, bool isRotator)
    {
        nextPatch = other;
        realTarget.parent = null;
        // Keeps the marker's current height and only copies the patch's x and z.
        realTarget.position = new Vector3(other.transform.position.x, realTarget.position.y, other.transform.position.z);


        realTarget.transform.LookAt(transform.position);


        if (!isRotator)
        {
            PlayerMovement.instance.LookAt(transform.GetChild(0), other.transform);
            // Reparenting under arrowRef and zeroing local x and z puts the marker on the arrow's
            // axis at its existing height, so it follows the arrow as the launcher turns.
            realTarget.parent = arrowRef;
            realTarget.transform.localPosition = new Vector3(0, realTarget.transform.localPosition.y, 0);
            realTarget.parent = arrowRef;
            realTarget.transform.localPosition = new Vector3(0, realTarget.transform.localPosition.y, 0);
            realTarget.transform.localEulerAngles = Vector3.zero;

            transform.eulerAngles = new Vector3(0, 0, 0);
            PlayerMovement.instance.LookAt(transform, other.transform);
            transform.GetChild(0).localEulerAngles = new Vector3(0, 0, 0);

            if (GameManager.instance.isPowerUp || GameManager.instance.isBossLevel)
            {
                transform.eulerAngles = new Vector3(0, 0, 0);
                transform.GetChild(0).localEulerAngles = Vector3.zero;
            }
        }
        else
        {
            PlayerMovement.instance.LookAt(transform.GetChild(0), other.transform);
            realTarget.parent = arrowRef;
            realTarget.transform.localPosition = new Vector3(0, realTarget.transform.localPosition.y, 0);
            realTarget.parent = arrowRef;
            realTarget.transform.localPosition = new Vector3(0, realTarget.transform.localPosition.y, 0);
            realTarget.transform.localEulerAngles = Vector3.zero;


            transform.eulerAngles = new Vector3(0, 0, 0);
            PlayerMovement.instance.LookAt(transform, other.transform);
            transform.GetChild(0).localEulerAngles = new Vector3(0, 0, 0);
            // Rotator patches get a fixed marker height of 5.25 local units.
            realTarget.transform.localPosition = new Vector3(0, 5.25f, 0);

            if (GameManager.instance.isPowerUp || GameManager.instance.isBossLevel)
            {
                transform.eulerAngles = new Vector3(0, 0, 0);
                transform.GetChild(0).localEulerAngles = Vector3.zero;
            }

        }

        if (GameManager.instance.isPowerUp || GameManager.instance.isBossLevel)
        {
            transform.eulerAngles = new Vector3(0, 0, 0);
            transform.GetChild(0).localEulerAngles = Vector3.zero;
        }
    }

    public void SetTargetForBonus()
    {
        realTarget.gameObject.SetActive(false);
        realTarget.parent = arrowRef;
        // Hidden and parked at a fixed local height under the arrow for bonus play.
        realTarget.transform.localPosition = new Vector3(0, 6.755229f, 0);
    }

    public void SetPrevTargetForBonus()
    {
        realTarget.parent = null;
        realTarget.transform.position = new Vector3(stand.GetChild(0).position.x, realTarget.transform.position.y, stand.GetChild(0).position.z);

    }

    void Update()
    {
        if (GameManager.instance.gameStates == GameManager.GameStates.Running)
        {
            if (!PlayerMovement.instance.isPlayerMoving)
            {
                if (Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(0))
                {
                    // Only taps below mid-screen launch: with a 1920-pixel-high screen, y 800
                    // fires and y 1200 does not.
                    if (Input.mousePosition.y < Screen.height / 2f)
                    {
                        Launch();
                    }


                }
            }

            if (GameManager.instance.isPowerUp)
            {
                // During a power-up the launcher keeps facing nextPatch each frame, and zeroes its
                // rotations once it is parented to that patch.
                if (nextPatch != null && transform.parent != null)
                {
                    if (transform.parent.gameObject == nextPatch.gameObject)
                    {
                        transform.eulerAngles = new Vector3(0, 0, 0);
                        transform.GetChild(0).localEulerAngles = Vector3.zero;
                    }
                    else
                    {
                        PlayerMovement.instance.LookAt(transform, nextPatch.transform);
                    }
                }
            }
        }
    }



    public void Launch()
    {
        AudioManager.instance.Vibrate(UIFeedbackType.ImpactLight);
        AudioManager.instance.Sound_gamePlay(8);
        if (GameManager.instance.isPowerUp)
        {
            // Time is sped up for the flight, twice as much under a power-up.
            Time.timeScale = 5;
        }
        else
        {
            Time.timeScale = 2.5f;
        }

        // Detached so the landing point stays fixed while the arrow moves during flight.
        realTarget.parent = null;
        PlayerMovement.instance.Launch();

        animator.Play("jump");

        // Global gravity must equal the gravity field used in CalculateLaunchVelocity, or the ball
        // would miss realTarget.
        Physics.gravity = Vector3.up * gravity;
        ball.useGravity = true;
        ball.velocity = CalculateLaunchVelocity();
    }



    /// <summary>
    /// Solves for a launch that peaks h above the ball: vertical speed sqrt(-2*gravity*h),
    /// horizontal speed the XZ distance over rise plus fall time. With h 25 and gravity -18 the
    /// upward speed is 30, rise and fall at equal height each take about 1.67 s, so a target 10
    /// units away gets horizontal speed 3. gravity must be negative, and a target more than h above
    /// the ball gives NaN.
    /// </summary>
    Vector3 CalculateLaunchVelocity()
    {
        float displacementY = realTarget.position.y - ball.position.y;
        Vector3 displacementXZ = new Vector3(realTarget.position.x - ball.position.x, 0, realTarget.position.z - ball.position.z);
        Vector3 velocityY = Vector3.up * Mathf.Sqrt(-2 * gravity * h);
        Vector3 velocityXZ = displacementXZ / (Mathf.Sqrt(-2 * h / gravity) + Mathf.Sqrt(2 * (displacementY - h) / gravity));

        return velocityXZ + velocityY;
    }

    public void RealTarget(bool value)
    {
        realTarget.transform.GetChild(0).gameObject.SetActive(value);
    }
}
