/*
 * Smooths the accelerometer reading across frames and rotates it into the space of a rest pose
 * captured by SetCalibrationAngle, which must run before GetAngle's result is relative to that
 * pose. Awake publishes the single instance.
 */
using UnityEngine;

public class AccelerometerManager : MonoBehaviour {
   public static AccelerometerManager Instance;
   void Awake () {
      Instance = this;

   }
   Matrix4x4 CalibrationMatrix;


   public float LerpSpeed = 20f;

   public Vector3 RawSmoothedAngle {
      get;
      private set;
   }
   public void SetCalibrationAngle () {

      GetAngle(true);

      //First of all, we're going to calculate our Quaternion along the axis of device Up, and the calibrated down direction.
      Quaternion GyroToUser = Quaternion.FromToRotation(new Vector3(0, 0, -1), RawSmoothedAngle);

      //Here we create a matrix to rotate any vector into the space of the calibrated device - 
      //useful if we want to rotate the input into a more expected orientation.
      Matrix4x4 TestMatrix = Matrix4x4.TRS(Vector3.zero, GyroToUser, Vector3.one);

      // The inverse maps the calibrated down direction back onto (0, 0, -1), so holding the device
      // in the calibration pose reads as straight down.
      CalibrationMatrix = TestMatrix.inverse;



   }
   Vector3 UnmappedSmoothedAngle;
   public Vector3 GetAngle (bool DoInstant = false) {
      Vector3 LastSmoothedAngle = UnmappedSmoothedAngle;
      

      Vector3 CurVector = Input.acceleration;
      Vector3 SmoothedAngle = Vector3.Lerp(LastSmoothedAngle, CurVector, DoInstant ? 1f : LerpSpeed * Time.unscaledDeltaTime);
      UnmappedSmoothedAngle = SmoothedAngle;
      // When z is positive, y is remapped: a negative y becomes exactly -1 and a y of 0.3 becomes
      // 1.6. The next frame lerps from the value before this remap.
      SmoothedAngle.y = (SmoothedAngle.z > 0f) ? (SmoothedAngle.y < 0f) ? SmoothedAngle.y - (1f + SmoothedAngle.y) : SmoothedAngle.y + (1f + SmoothedAngle.y) : SmoothedAngle.y;
      RawSmoothedAngle = SmoothedAngle;
      return CalibrationMatrix.MultiplyVector(RawSmoothedAngle);
   }
}
