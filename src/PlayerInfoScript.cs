/*
 * Every LateUpdate, writes one field of GameManager's current player into this UILabel. The field
 * is chosen by the first set flag, in the order name, cerrada, julgada, score, score text,
 * game-over message. The score text joins three localized fragments with the score and the sum of
 * cerrada and julgada, for example a score of 300 with 2 and 1 gives "txtPt1 300 txtPt2 3 txtPt3"
 * in the localized wording.
 */
using UnityEngine;

public class PlayerInfoScript : MonoBehaviour {
	private UILabel uiLabel;
	
	public bool playerName = false;
	public bool cerrada = false;
	public bool julgada = false;
	public bool playerScore = false;
	public bool playerScoreText = false;
	public string sufixo;
	public bool gameOverMessage = false;

	private void Start () {
		uiLabel = this.GetComponent<UILabel>();
	}
	
	private void LateUpdate () {
		Player player = GameManager.gameManagerInstance.currentPlayer;
		
		if(playerName){
			uiLabel.text = player.name;
		}else if(cerrada){
			uiLabel.text = player.cerrada.ToString();
		}else if(julgada){
			uiLabel.text = player.julgada.ToString();
		}else if(playerScore){
			uiLabel.text = player.playerScore.ToString();
		}else if(playerScoreText){
			uiLabel.text = Localization.instance.Get("txtPt1") + " " + player.playerScore + " " + Localization.instance.Get("txtPt2") + " " + (player.cerrada + player.julgada) + " " + Localization.instance.Get("txtPt3");
		}else if(gameOverMessage){
			// MSG_GAME_OVER_1 is shown when lacoRompido is false, and MSG_GAME_OVER_2 otherwise.
			if(!player.lacoRompido){
				uiLabel.text = Localization.instance.Get(Constants.MSG_GAME_OVER_1);
			}else{
				uiLabel.text = Localization.instance.Get(Constants.MSG_GAME_OVER_2);
			}
		}

		// A non-empty sufixo follows the label text, after a space, as the localized sufixo.
		if(!string.IsNullOrEmpty(sufixo)){
			uiLabel.text += " " + Localization.instance.Get(sufixo);
		}
	}
}
