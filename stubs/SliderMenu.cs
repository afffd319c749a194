// Stand-in for the slide menu asset: the host sets ActiveSiblingIndex when the player swipes.
using UnityEngine;

public class SliderMenu : MonoBehaviour
{
    public GameObject SlidesContent;
    public int ActiveSiblingIndex;
}
