using UnityEngine;

public class ApplyForce : MonoBehaviour
{
    public static ApplyForce instance;
    public int vertSpeed;
    public float horSpeed;
    public float maxHeight;
    public float maxDistance;

    public float xVelocity;
    public float yVelocity;

    [SerializeField]    Transform target;
    [SerializeField] float initialAngle;
    public bool jump;
    Rigidbody rigid;

    public bool startmove;


    void Awake()
    {
        instance = this;
        jump = false;
        xVelocity = 0;
        rigid = GetComponent<Rigidbody>();
        startmove = false;
    }


    public void force()
    {
        startmove = true;

        Vector3 velocity = Vector3.zero;

        //gravity is actually a variable we can ask the physics system for
        //g：重力加速度
        target = GameObject.Find("Instantiate Manager").transform.GetChild(1).gameObject.transform;
        target.transform.parent = null;
        Vector3 endpoint = target.position;
        float gravity = Physics.gravity.magnitude;

        // Selected angle in radians  θ： 初速度与水平方向夹角
        float angle = initialAngle * Mathf.Deg2Rad;

        // Positions of this object and the target on the same plane  
        Vector3 planarTapePoint = new Vector3(endpoint.x, 0, endpoint.z);
        Vector3 planarCrossbowPosition = new Vector3(transform.position.x, 0, transform.position.z);

        // Planar distance between objects  
        float distance = Vector3.Distance(planarTapePoint, planarCrossbowPosition);
        // Distance along the y axis between objects  
        float yOffset = transform.position.y - endpoint.y;

        // Launch speed that lands on the target at the chosen angle. For example, 45°, g 9.81,
        // distance 10 and yOffset 0 give about 9.9. If distance·tan(angle)+yOffset is not
        // positive, the square root yields NaN.
        float initialVelocity = (1 / Mathf.Cos(angle)) * Mathf.Sqrt((0.5f * gravity * Mathf.Pow(distance, 2)) / (distance * Mathf.Tan(angle) + yOffset));

        Vector3 forward = new Vector3(0, initialVelocity * Mathf.Sin(angle), initialVelocity * Mathf.Cos(angle));

        // Rotate our velocity to match the direction between the two objects  
        float angleBetweenObjects = Vector3.Angle(Vector3.forward, planarTapePoint - planarCrossbowPosition) * (endpoint.x > transform.position.x ? 1 : -1);


        

        // Vector3.Angle is unsigned, so the sign taken from the x comparison decides which way the
        // launch direction turns around y.
        velocity = Quaternion.AngleAxis(angleBetweenObjects, Vector3.up) * forward;//将向量转换一定的角度，即：该方法返回的是：绕y轴旋转angleBetweenObjects后的forword向量

        rigid.velocity = velocity;
    }

    private void Update()
    {
        // Once launched, x eases toward xVelocity, closing deltaTime·2 of the remaining gap each
        // frame.
        if(startmove)
        transform.position = Vector3.Lerp(transform.position, new Vector3(xVelocity, transform.position.y, transform.position.z),Time.deltaTime*2);

    }
}
