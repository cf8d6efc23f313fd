// Stand-in for the grayscale camera image effect: a behaviour that is switched on and off, renders nothing (see README).
using UnityEngine;

public class GrayscaleEffect : MonoBehaviour
{
}
