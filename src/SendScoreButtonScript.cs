/*
 * Disables this UIButton once a score has been sent or the current player's score is zero or less;
 * nothing here enables it again.
 */
using UnityEngine;

public class SendScoreButtonScript : MonoBehaviour {
	
	private UIButton button;
	
	private void Start () {
		button = this.GetComponent<UIButton>();
	}
	
	private void LateUpdate () {
		if(CanchaManager.canchaManagerInstance.scoreSent || GameManager.gameManagerInstance.currentPlayer.playerScore <= 0f){
			button.isEnabled = false;
		}
	}
}
