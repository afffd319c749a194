using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public Transform target;
    public Vector3 offset;
    public float speed;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void LateUpdate()
    {

        if (target == null)
            return;

        Vector3 newPos = target.position + offset;

        newPos.y = offset.y;

        transform.position = Vector3.Lerp(transform.position, newPos, Time.deltaTime * speed);
    }
}
