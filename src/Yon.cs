using UnityEngine;
using iTS;

/// <summary>
/// Start and Update are both empty.
/// </summary>
public class Yon : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
