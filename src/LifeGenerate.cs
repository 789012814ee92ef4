using UnityEngine;

/// <summary>
/// Holds only a prefab reference, and Start and Update do nothing.
/// </summary>
public class LifeGenerate : MonoBehaviour {
    public GameObject lifeprefab;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        
	}
}
