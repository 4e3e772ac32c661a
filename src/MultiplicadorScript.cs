/*
 * Every frame, slides this element in when the current player's score multiplier rises above 1 and
 * out when it returns to 1. The label shows the extra points the multiplier adds per loop.
 */
using UnityEngine;

public class MultiplicadorScript : MonoBehaviour {
	public UILabel label;
	
	private Player currentPlayer;
	
	private bool show = false;
	
	// Update is called once per frame
	private void Update () {
		currentPlayer = GameManager.gameManagerInstance.currentPlayer;
		
		if(currentPlayer.playerScoreMultiplyer > 1 && !show){
			show = true;
			animation.Play("Multiplicador_In");
		}else if(currentPlayer.playerScoreMultiplyer == 1 && show){
			show = false;
			animation.Play("Multiplicador_Out");
		}
		// The extra points are the truncated product minus the base: if LOOP_SCORE were 100 and
		// the multiplier 1.5, the label would read "+50".
		label.text = "+" + ((int)(Constants.LOOP_SCORE * currentPlayer.playerScoreMultiplyer) - Constants.LOOP_SCORE);
	}
}
