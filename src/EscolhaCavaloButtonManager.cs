/*
 * Button handlers that start GameManager.LoadLevel coroutines, each passing 0.5f, to switch to the
 * SN_MENU_INICIAL or SN_ESCOLHA_GAUDERIO scene.
 */
using UnityEngine;

public class EscolhaCavaloButtonManager : MonoBehaviour {

	public void LoadMainMenuScene () {
		StartCoroutine(GameManager.gameManagerInstance.LoadLevel(Constants.SN_MENU_INICIAL, 0.5f));
	}
	
	public void LoadEscolhaGauderioScene () {
		StartCoroutine(GameManager.gameManagerInstance.LoadLevel(Constants.SN_ESCOLHA_GAUDERIO, 0.5f));
	}
}
