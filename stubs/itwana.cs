// Stand-in for the itwana tween component (an asset): from its first frame it moves its object to Location.
using UnityEngine;

public class itwana : MonoBehaviour
{
    public GameObject Location;

    void Update()
    {
        if (Location)
            transform.position = Vector3.Lerp(transform.position, Location.transform.position, Time.deltaTime * 10);
    }
}
