/*
 * Maps accelerometer tilt to steering and the public handbrakestatus flag to the handbrake for the
 * CarController base. Throttle and brake stay at zero on every call. The requested gear is the
 * drivetrain's current one.
 */
using UnityEngine;

public class AxisCarControllerOld : CarController
{
	private Vector2 startPos;
	public bool handbrakestatus = false;
	
	public string throttleAxis = "Throttle";
	public string brakeAxis = "Brake";
	
	protected override void GetInput(out float throttleInput, out float brakeInput, out float steerInput, out float handbrakeInput, out float clutchInput, out bool startEngineInput, out int targetGear) {
		clutchInput = 0;
		startEngineInput = false;
		throttleInput = 0.0f;
		brakeInput = 0.0f;
		steerInput = 0.0f;
		handbrakeInput = 0.0f;

		bool nextGearButton = false;
		bool prevGearButton = false;


		steerInput = Input.acceleration.x;
		
		// Tilt beyond ±0.5 moves deltaTime/6 of the way toward ±1 each call, and smaller tilt is
		// used as read.
		if(steerInput < -0.5f && steerInput < 0) 
		{
			steerInput = Mathf.Lerp(steerInput, -1, Time.deltaTime/6); 
		}
		
		else if (steerInput > 0.5f) {
			
			steerInput = Mathf.Lerp(steerInput, 1f, Time.deltaTime/6);
		}

		if (handbrakestatus == true) {
			handbrakeInput = 1.0f;
		}

		else {
			handbrakeInput = 0.0f;
		}


		targetGear = drivetrain.gear;
		
		if (nextGearButton && !prevGearButton) {
			targetGear = targetGear + 1;

		}
		
		else if (prevGearButton && !nextGearButton) {
			targetGear = targetGear - 1;

		}
	}
}
