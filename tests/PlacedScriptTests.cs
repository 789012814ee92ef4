using UnityEngine;
using Xunit;

/// <summary>The two scripts that no scene holds, placed by the tests in the engine stand-in.</summary>
public class PlacedScriptTests
{
	static void Frames(int n)
	{
		for (int i = 0; i < n; i++) Engine.Frame();
	}

	/// <summary>
	/// The x and z angles must stay at 0 to three decimals and the yaw must match to two, so any
	/// pitch or roll toward the target fails.
	/// </summary>
	static void Faces(float yaw, Transform t)
	{
		Assert.Equal(0, t.eulerAngles.x, 3);
		Assert.Equal(yaw, t.eulerAngles.y, 2);
		Assert.Equal(0, t.eulerAngles.z, 3);
	}

	[Fact]
	public void TheOldControllerSteersByTiltAloneAndNeverGivesThrottle()
	{
		var truck = new GameObject("old truck");
		truck.AddComponent<Drivetrain>();
		var controller = truck.AddComponent<AxisCarControllerOld>();
		// Steering follows the sideways tilt from the first frame. The same test checks that
		// throttle stays at 0.
		Input.acceleration = new Vector3(0.8f, 0, 0);
		Frames(1);
		Assert.Equal(0.80067f, controller.steerInput, 4);
		Input.acceleration = new Vector3(-0.4f, 0, 0);
		Frames(1);
		Assert.Equal(-0.4f, controller.steerInput, 4);
		Assert.Equal(0, controller.throttleInput);
		Object.Destroy(truck);
	}

	[Fact]
	public void LookTargetTurnsOnlyItsYawToTheNearestTaggedObjectAndKeepsItUntilDestroyed()
	{
		var near = new GameObject("near") { tag = "DusmanAraba" };
		near.transform.position = new Vector3(10, 5, 0);
		var far = new GameObject("far") { tag = "DusmanAraba" };
		far.transform.position = new Vector3(0, 0, -20);
		var turret = new GameObject("turret").AddComponent<LookTarget>();
		// near is about 11.2 away (the square root of 10² + 5²) and far is 20 away, so near is
		// chosen. A yaw of 90 faces +x; the 5 up is ignored because only the yaw turns.
		Frames(200);
		Faces(90, turret.transform);
		// far is now 1 away, closer than near, yet the yaw stays at 90 because the chosen target
		// is kept until it is destroyed.
		far.transform.position = new Vector3(0, 0, -1);
		Frames(10);
		Faces(90, turret.transform);
		Object.Destroy(near);
		Frames(200);
		// With near destroyed, the turret turns to far at (0, 0, -1), which is a yaw of 180,
		// facing -z.
		Faces(180, turret.transform);
		Object.Destroy(far);
		Object.Destroy(turret.gameObject);
		Frames(1);
	}
}
