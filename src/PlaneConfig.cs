using UnityEngine;
using System.Collections.Generic; //for list

[System.Serializable]
public class PlaneConfig
{
	public float UpliftFactor = 1.0f; //used to calculate total uplift potential

	[Header("Simple settings")]
	public float AccelerationSpeed = 0.05f; //how fast we can speed up and slow down
	public float MaxSpeed = 30000.0f; //highest our speed can possibly go
	public float ForwardForce = 700.0f; //the multiplied forward strength (is multiplied against acceleration multiplier to then uplift multiplier)
	
	#region Velocity
	[Header("Velocity decay rates")]
	[Range(0, 1)]
	public float GroundAngVeloNoControlDecay = 0.84f;
	[Range(0, 1)]
	public float GroundVeloNoControlDecay = 0.96f;
	[Range(0, 1)]
	public float FlightAngVeloNoControlDecay = 0.9f;
	[Range(0, 1)]
	public float FlightVeloNoControlDecay = 0.96f;
	[Space]
	[Range(0, 1)]
	public float GroundAngVeloControlDecay = 0.8f;
	[Range(0, 1)]
	public float GroundVeloControlDecay = 0.94f;
	[Range(0, 1)]
	public float FlightAngVeloControlDecay = 0.8f;
	[Range(0, 1)]
	public float FlightVeloControlDecay = 0.95f;
	#endregion
	
	#region Control Methods
	[Header("Yaw, roll and pitch speeds for different control methods")]	
	[Range(0, 2)]
	public float AccelerometerYawSpeed = 0.3f; //how quickly we turn Left/right when using accel
	[Range(0, 2)]
	public float AccelerometerRollSpeed = 0.15f; //how quickly we tilt Left/right when using accel
	[Range(0, 2)]
	public float AccelerometerPitchSpeed = 0.15f; //how quickly we adjust altitude up/down when using accel
	[Space]
	[Range(0, 2)]
	public float ButtonYawSpeed = 0.3f; //how quickly we turn Left/right when using buttons
	[Range(0, 2)]
	public float ButtonRollSpeed = 0.03f; //how quickly we tilt Left/right when using buttons
	[Range(0, 2)]
	public float ButtonPitchSpeed = 0.2f; //how quickly we adjust altitude up/down when using buttons
	#endregion
	
	#region Pitch and Roll limits
	[Header("Pitch, altitude and roll limits")]
	public float MaxPitchAngle = 35.0f;
	public float MaxRoll = 25.0f;
	[Space]
	public float RollResetSpeedMultiplier = 1.0f; //When releasing the button this is the speed that the plane comes zero. Adjustable to make sure the plane gets back straight before hitting the ground.
	public float YawResetSpeedMultiplier = 1.0f;
	#endregion

	#region Acceleration/Deceleration rates
	[Header("Acceleration rates from X speed to Y speed based on throttle position")]		
		//throttle max -> max
		public float AccelSpeedUpMaxGrounded = 1.0f;
		public float AccelSpeedUpMax = 1.0f;
		public float AccelSlowDownMaxGrounded = 3.0f;
		public float AccelSlowDownMax = 0.5f;
		[Space]
		//throttle high -> mid
		public float AccelSpeedUpMidHighGrounded = 0.8f;
		public float AccelSpeedUpMidHigh = 1.0f;
		public float AccelSlowDownMidHighGrounded = 4.0f;
		public float AccelSlowDownMidHigh = 1.0f;
		[Space]
		//throttle low -> min
		public float AccelSpeedUpMidLowGrounded = 0.8f;
		public float AccelSpeedUpMidLow = 1.0f;
		public float AccelSlowDownMidLowGrounded = 5.0f;
		public float AccelSlowDownMidLow = 2.0f;
		[Space]
		//throttle middle -> min
		public float AccelSpeedUpMinGrounded = 0.8f;
		public float AccelSpeedUpMin = 1.0f;
		public float AccelSlowDownMinGrounded = 6.5f;
		public float AccelSlowDownMin = 2.5f;
		[Space]
		//reverse rates
		public float AccelSpeedUpReverseGrounded = 4.0f;
		public float AccelSlowDownReverseGrounded = 50f;
	#endregion
	#region Construction
	public PlaneConfig() //make the script compatible with unities serialized fields
	{
	}
	#endregion

}
