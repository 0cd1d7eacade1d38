// Stand-in for Unity's Standard Assets camera script SmoothFollow: the car's camera carries it and
// the game only switches it on and off; it moves nothing.
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
}
