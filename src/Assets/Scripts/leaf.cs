/*
 * Empty behaviour; Start and Update do nothing.
 */
using UnityEngine;

public class leaf : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }
}
