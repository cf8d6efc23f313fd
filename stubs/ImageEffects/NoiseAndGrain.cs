// Stand-in for the noise-and-grain camera image effect: a behaviour that is switched on and off, renders nothing (see README).
using UnityEngine;

public class NoiseAndGrain : MonoBehaviour
{
}
