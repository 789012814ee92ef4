// Stand-in for the vehicle physics asset the truck is built on: the members the scripts call, with no simulation.
// The drivetrain's gear and wheel speed are set by the start, as the simulation would set them.
using UnityEngine;

/// <summary>Reads the driver's input every fixed step and hands the requested gear on to the drivetrain.</summary>
public abstract class CarController : MonoBehaviour
{
	public Drivetrain drivetrain;
	public float throttleInput, brakeInput, steerInput, handbrakeInput, clutchInput;
	public bool startEngineInput;
	public int targetGear;

	void Awake()
	{
		drivetrain = GetComponent<Drivetrain>();
	}

	void FixedUpdate()
	{
		GetInput(out throttleInput, out brakeInput, out steerInput, out handbrakeInput, out clutchInput, out startEngineInput, out targetGear);
		drivetrain.gear = targetGear;
	}

	protected abstract void GetInput(out float throttleInput, out float brakeInput, out float steerInput, out float handbrakeInput, out float clutchInput, out bool startEngineInput, out int targetGear);
}

/// <summary>Gear indices below neutral are reverse; wheelTireVelo is the wheels' speed in m/s.</summary>
public class Drivetrain : MonoBehaviour
{
	public int gear = 1;
	public int neutral = 1;
	public float rpm;
	public float wheelTireVelo;
}

/// <summary>Turns each hit the truck takes into damage: the impact's speed in m/s, rounded, on GManager's scale.</summary>
public class CarDamage : MonoBehaviour
{
	/// <summary>Set at each level start to undo the last try's dents; there is no mesh to mend here.</summary>
	public bool repair;

	void OnCollisionEnter(Collision collision)
	{
		GManager.instance.carDmgValue += (int)Mathf.Round(collision.relativeVelocity.magnitude);
		GManager.instance.updateHud = true;
	}
}

/// <summary>The follow camera's settings: what it follows, how far behind, how high, how steep.</summary>
public class CarCameras : MonoBehaviour
{
	public Transform target;
	public float distance = 8;
	public float height = 3;
	public float pitchAngle = 10;
}

public class CarCamerasController : MonoBehaviour
{
	public int view = 1;

	public void CameraDegistir(int newView)
	{
		view = newView;
	}

	public void ResetCamera(Transform newTarget)
	{
		GetComponent<CarCameras>().target = newTarget;
	}
}

/// <summary>The truck's engine sound, a looping source on the truck that CarSoundOnOff mutes or unmutes.</summary>
public class SoundController : MonoBehaviour
{
	static AudioSource engineSound;

	void Awake()
	{
		engineSound = gameObject.AddComponent<AudioSource>();
		engineSound.loop = true;
		engineSound.Play();
	}

	public static void CarSoundOnOff(bool on)
	{
		if (engineSound) engineSound.mute = !on;
	}
}
