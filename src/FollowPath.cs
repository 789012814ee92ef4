	/*
	 * Guides the player through a level's waypoints. Each level uses three consecutive wayPoint
	 * entries, and one marker is spawned at a time. yongo is turned toward the current marker
	 * every frame. StartWayPoint spawns the first marker and enables that turning.
	 */
	using UnityEngine;

public class FollowPath : MonoBehaviour {
	public Transform[] wayPoint;
	private int currentWayPoint;
	private int currentLevel;
	public GameObject wpgo;
	public GameObject wpParkgo;
	private GameObject clonego;
	public GameObject yongo;
	public int pointerStop;
	private bool yonStart;

	public void StartWayPoint() {
		// Level 2 gives pointerStop 6 and a start index of 3, so indices 3, 4 and 5 are visited;
		// wayPoint needs at least level times three entries.
		pointerStop = GManager.instance.currentLevelNumber * 3;
		currentWayPoint = pointerStop - 3;
		if (clonego) {
			Destroy(clonego);
		}
		clonego = (GameObject)Instantiate (wpgo, wayPoint [currentWayPoint].position, wayPoint [currentWayPoint].rotation);
		yonStart = true;
	}
	
	void LateUpdate () {
		if (yonStart == true) {
			//yönelme düzeltmesi her frame de
			Quaternion newRotation = Quaternion.LookRotation (clonego.transform.position - yongo.transform.position);
			yongo.transform.rotation = Quaternion.Slerp (yongo.transform.rotation, newRotation, Time.deltaTime * 15);
		}
	}
	
	void OnTriggerEnter (Collider collider) {
		if (collider.tag == "WayPoint") {
			/// check point geçince ötenen ses
			GManager.checkpointAudioSource.Play();
			/// sonraki hedefe geç
			currentWayPoint++;
			Destroy(clonego);
			/// bitiş noktasına geldiyse
			if (currentWayPoint == pointerStop) {
				Debug.Log("hedefe ulastin");
				yonStart = false;
				GManager.instance.levelCompleted = true;
			}
			/// sonraki hedefe git
			else {
				// Each passed checkpoint except the last adds 60 to the remaining time.
				GManager.instance.timeRemaining += 60;
				// The level's third waypoint gets the park marker instead of the normal one.
				if (currentWayPoint == pointerStop - 1) {
					//park noktası tahtası
					clonego = (GameObject)Instantiate (wpParkgo, wayPoint [currentWayPoint].position, wayPoint [currentWayPoint].rotation);
				}
				else {
					clonego = (GameObject)Instantiate (wpgo, wayPoint [currentWayPoint].position, wayPoint [currentWayPoint].rotation);
				}
			}
		}
	}
}
