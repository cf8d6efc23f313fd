// Stand-in for the ProFlares lens-flare component: holds its settings, draws nothing (see README).
using UnityEngine;

public class ProFlare : MonoBehaviour
{
    public float GlobalMaxDistance = 7000f;
    public bool DisabledPlayMode;
}
