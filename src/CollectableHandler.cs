/*
 * Spins a collectable about its vertical axis through its rigidbody while on screen.
 */
using UnityEngine;

public class CollectableHandler : MonoBehaviour
{
    public Rigidbody StarRigidbody;

    float RotationProgress;

    public Renderer SelfRenderer;

    public void FixedUpdate()
    {
        if (SelfRenderer != null && SelfRenderer.isVisible == false) { return; }

        // Eases toward a yaw that climbs 100 degrees per second, closing fixedDeltaTime * 30 of
        // the gap each step.
        StarRigidbody.MoveRotation(Quaternion.Lerp(StarRigidbody.rotation, Quaternion.Euler(new Vector3(0,RotationProgress,0)),Time.fixedDeltaTime * 30f));
        RotationProgress += Time.fixedDeltaTime * 100;
    }

    public enum CollectableType
    {
        Star = 0,
        Ring = 1
    }

    public CollectableType Type;
    public bool IsStartingRing;
}
