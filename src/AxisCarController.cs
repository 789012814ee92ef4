/*
 * Turns device tilt and two on-screen button flags into driving input for the CarController base.
 * GetInput reads the accelerometer for steering. It maps the gaz and fren flags, which the four
 * public press/release methods set, to full throttle or brake. The handbrake follows
 * handbrakestatus.
 */
using UnityEngine;

public class AxisCarController : CarController
{
	private Vector2 startPos;
	private bool gaz = false;
	private bool fren = false;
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
		if (gaz == true) {
			throttleInput = 1.0f;
		}

		if (fren == true) {
			brakeInput = 1.0f;
		}
		
		// Tilt past ±0.5 is eased toward full lock by deltaTime/6 of the gap; x = -0.8 with a 0.06
		// s frame gives t = 0.01 and -0.802.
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


		// Passing back the current gear requests no shift.
		targetGear = drivetrain.gear;
		

		if (nextGearButton && !prevGearButton) {
			targetGear = targetGear + 1;

		}
		
		else if (prevGearButton && !nextGearButton) {
			targetGear = targetGear - 1;

		}
	}

	public void GazBasildi () {
		gaz = true;
	}

	public void GazBirakildi () {
		gaz = false;
	}

	public void FrenBasildi () {
		fren = true;
	}

	public void FrenBirakildi () {
		fren = false;
	}
}
