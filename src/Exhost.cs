/*
 * Each frame, sets both exhaust particle systems' start speed from the car controller's throttle:
 * 0.7 at full throttle, 0.2 at zero, unchanged for values in between.
 */
using UnityEngine;

public class Exhost : MonoBehaviour {
	public GameObject exhost1; //partküller t ve tr
	public GameObject exhost2; //partküller tr

	void Update () {
		if (exhost1 != null && exhost2 != null) {
			/// tam hızlandırma yapıldıysa
			if (GetComponent<AxisCarController>().throttleInput == 1) { 
				exhost1.particleSystem.startSpeed = 0.7f;
				exhost2.particleSystem.startSpeed = 0.7f;
				
			}
			/// hızlandırma bırakıldıysa
			if (GetComponent<AxisCarController>().throttleInput == 0) {
				exhost1.particleSystem.startSpeed = 0.2f;
				exhost2.particleSystem.startSpeed = 0.2f;
			}
		}
	}
}
