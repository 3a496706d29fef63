/*
 * Forwards grab and release to the bookcase: a start shows the hand and picks up the set below,
 * and an end pushes the held set and hides the hand.
 */
using UnityEngine;

public class HandControl : MonoBehaviour {
	public float DrawRange = .2f;
	public float Speed = 50;

	[HideInInspector]
	public BookcaseControl BookcaseControl;

	private bool IsGetBook;

	private void Start () {
	}

	public void Operator(bool inIsStart){
		if (inIsStart) {
			gameObject.SetActive(true);
			ProcessGetBook();
		} else {
			ProcessBookPush();
			gameObject.SetActive(false);
		}
	}

	private void ProcessBookPush(){
		BookcaseControl.OnPushBook();
		gameObject.SetActive(false);
	}

	private void ProcessGetBook(){
		IsGetBook = true;
		BookcaseControl.OnGetBook();
	}
}
