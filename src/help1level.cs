/*
 * A component whose empty Start gives it no behaviour when attached.
 */
using UnityEngine;

public class help1level : MonoBehaviour {

	void Start () {
	
	}
}
