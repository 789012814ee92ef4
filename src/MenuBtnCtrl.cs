/*
 * Animates menu buttons: all three slide in at start, Play swaps the Play and Exit buttons for the
 * loading window, and closing hides the more-games button.
 */
using UnityEngine;

public class MenuBtnCtrl : MonoBehaviour
{

	public GEAnim loadwin;
	public GEAnim playButton;
	public GEAnim exitButton;
	public GEAnim moreGamesButton;

	public GoogleNative googleNative;

	void Start ()
	{
		playButton.MoveIn (eGUIMove.SelfAndChildren);
		exitButton.MoveIn (eGUIMove.SelfAndChildren);
		moreGamesButton.MoveIn (eGUIMove.SelfAndChildren);
	}

	public void PlayBtnClicked ()
	{
		playButton.MoveOut (eGUIMove.SelfAndChildren);
		exitButton.MoveOut (eGUIMove.SelfAndChildren);

		// The loading window is activated before its MoveIn call, so it is active while it
		// animates in.
		loadwin.gameObject.SetActive (true);

		loadwin.MoveIn (eGUIMove.SelfAndChildren);
	}

	public void MoreCloseClicked ()
	{
		moreGamesButton.MoveOut (eGUIMove.SelfAndChildren);
	}
}
