/*
 * Serializable data holder pairing a camera transform with three boolean flags.
 */
using UnityEngine;

[System.Serializable]
public class CameraAngles
{
    public Transform CamTransform;
    public bool LookAtPlane;
    public bool NoRotations;
    public bool LerpAngles;
}
