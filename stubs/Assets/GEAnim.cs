// Stand-in for the GUI animation asset: an element starts off the screen, MoveIn slides it on and MoveOut off.
using UnityEngine;

public enum eGUIMove { Self, SelfAndChildren }

public class GEAnim : MonoBehaviour
{
	public bool movedIn;

	public void MoveIn(eGUIMove move = eGUIMove.Self) { Move(true, move); }

	public void MoveOut(eGUIMove move = eGUIMove.Self) { Move(false, move); }

	void Move(bool into, eGUIMove move)
	{
		movedIn = into;
		if (move == eGUIMove.SelfAndChildren)
			foreach (Transform child in transform)
				if (child.GetComponent<GEAnim>()) child.GetComponent<GEAnim>().Move(into, move);
	}
}
