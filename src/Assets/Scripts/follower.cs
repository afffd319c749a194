/*
 * Moves a follower between patches. Launch either throws its rigidbody toward a marker at the next
 * patch's hole, using the same arc formula as the ball, or snaps it straight there. Collisions
 * then settle it on a base or flip it on the target.
 */
using UnityEngine;

public class follower : MonoBehaviour
{
    public Rigidbody rb;
    public Transform target;
    public Transform realTarget;

    public Animator animator;

    public float h = 25;
    public float gravity = -18;
    // Use this for initialization
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        realTarget = LevelManager.instance.followerJumpTarget;
    }


    public void Launch(Transform t,bool isMove)
    {
        // Below ground level the jump is replaced by a direct snap.
        if (transform.position.y < 0)
        {
            isMove = true;
        }

        rb.constraints = RigidbodyConstraints.None;
        realTarget.parent = t.parent;
        // The marker sits at the hole's local position nudged 0.015 along local z, inside t's
        // parent.
        realTarget.localPosition = t.parent.Find("hole").localPosition+new Vector3(0,0,0.015f);
        transform.parent = null;
      
        rb.constraints = RigidbodyConstraints.None;
        animator.Play("jump");



        if (!isMove)
        {
            Physics.gravity = Vector3.up * gravity;
            rb.useGravity = true;

            // Skips setting velocity while the body's current x velocity is NaN.
            if (!float.IsNaN(rb.velocity.x))
            {
                rb.velocity = CalculateLaunchVelocity();
            }
        }
        else
        {
            transform.parent = t.parent;
            transform.localPosition = t.parent.Find("hole").localPosition+new Vector3(0,0,0.015f);
        }



    }

    Vector3 CalculateLaunchVelocity()
    {
        float displacementY = realTarget.position.y - rb.position.y;
        Vector3 displacementXZ = new Vector3(realTarget.position.x - rb.position.x, 0, realTarget.position.z - rb.position.z);
        Vector3 velocityY = Vector3.up * Mathf.Sqrt(-2 * gravity * h);
        Vector3 velocityXZ = displacementXZ / (Mathf.Sqrt(-2 * h / gravity) + Mathf.Sqrt(2 * (displacementY - h) / gravity));

        return velocityXZ + velocityY;
    }

    void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.CompareTag("base2"))
        {
            transform.parent = collision.gameObject.transform;
            // Landing on base2 parents the follower to it, freezes the body and fixes height at
            // 0.55 so it rides the patch.
            rb.constraints = RigidbodyConstraints.FreezeAll;
            transform.eulerAngles = Vector3.zero;
            transform.position = new Vector3(transform.position.x, 0.55f, transform.position.z);
        }

        if (collision.gameObject.CompareTag("target"))
        {
            // Removing the rigidbody leaves the follower to the flipjump animation, turned to 180
            // degrees.
            Destroy(rb);
            transform.eulerAngles = new Vector3(0, 180, 0);
            animator.Play("flipjump");
        }

    }

}
