/*
 * Spins its object around the Y axis at minus 15 degrees per second.
 */
using UnityEngine;

public class rotateplayercar : MonoBehaviour {

	void Update () {
	
	transform.Rotate(0,-15*Time.deltaTime,0);
	}
}
