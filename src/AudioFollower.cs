/*
 * Each frame snaps this object to the given camera's position and rotation.
 */
using UnityEngine;


public class AudioFollower : MonoBehaviour {
   public Transform PrimaryCamera;

   void Update () {
      this.transform.position = PrimaryCamera.position;
      this.transform.rotation = PrimaryCamera.rotation;
   }
}
