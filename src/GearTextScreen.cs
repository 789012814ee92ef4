using UnityEngine;
using UnityEngine.UI;


public class GearTextScreen : MonoBehaviour
{
	private Drivetrain driveTrain;
	private float truckSpeed;

	public Text gearText;
    public Text speedValue;

	void Start ()
	{
		driveTrain = transform.GetComponent<Drivetrain>();
	}

	void FixedUpdate ()
	{
		if (driveTrain)
		{
			// Gear indices below neutral mean reverse. Above it the shown number counts from
			// neutral, so neutral 1 and gear 3 shows "2".
			if (driveTrain.gear < driveTrain.neutral)
			{
				gearText.text = "R";
			}
			else if (driveTrain.gear == driveTrain.neutral)
			{
				gearText.text = "N";
			}
			else
			{
				gearText.text = (driveTrain.gear - driveTrain.neutral).ToString();
			}

            //TEXTMESH SPEED
			truckSpeed = Mathf.Abs(driveTrain.wheelTireVelo) * 3.6f; // *3.6 to convers speed to km/h instead of m/s
			// Abs keeps reverse speed positive, so 10.2 m/s in either direction gives 36.72 and
			// shows "37".
			speedValue.text = Mathf.Round(truckSpeed).ToString(); //to not show digits after point
		}
	}
}
