/*
 * While the player is idle and no power-up runs, this orbits origin about world up at 30 degrees
 * per second, restoring the start rotation so only its position changes.
 */
using UnityEngine;

public class AroundRotate : MonoBehaviour
{
    public Transform origin;
    public float speed;
    Quaternion rot;
    void Start()
    {
        rot = transform.rotation;
    }

    // Update is called once per frame
    void Update()
    {
        if (!gameObject)
            return;
        if(!PlayerMovement.instance.isPlayerMoving&&!GameManager.instance.isPowerUp)
        {
            transform.RotateAround(origin.position, Vector3.up, 30 * Time.deltaTime);
            transform.rotation = rot;
        }

    }
}
