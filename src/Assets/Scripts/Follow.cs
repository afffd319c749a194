using UnityEngine;

public class Follow : MonoBehaviour
{
    //Bu scriptin attachlandığı platforma kendisini hareket ettirmesi gerekiyorsa true kendisini hareket ettirmesi gerekmiyorsa false atılmalıdır.
    public GameObject target;
    public float offset;
    public bool follow;

    Vector3 lastPos;

    // Use this for initialization
    void Start()
    {
        lastPos = transform.position;
    }

    private void FixedUpdate()
    {
        if (target == null)
        {
            return;
        }

        // Copies the target's x and z each physics step while keeping this object's own height.
        if(follow)
        transform.position =  new Vector3(target.transform.position.x,transform.position.y,target.transform.position.z);
    }
}
