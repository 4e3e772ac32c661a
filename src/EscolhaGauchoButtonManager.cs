/*
 * Button handlers for a selection scene. The select button starts disabled and becomes usable only
 * after EnableSelectButtom is called. The load methods start GameManager.LoadLevel coroutines with
 * 0.5f.
 */
using UnityEngine;

public class EscolhaGauchoButtonManager : MonoBehaviour {

	public UIButton selectButtom;
	
	private void Start () {
		selectButtom.isEnabled = false;
	}
	
	public void LoadEscolhaCavaloScene () {
		StartCoroutine(GameManager.gameManagerInstance.LoadLevel(Constants.SN_ESCOLHA_CAVALO, 0.5f));
	}
	
	public void LoadCanchaScene () {
		StartCoroutine(GameManager.gameManagerInstance.LoadLevel(Constants.SN_CANCHA, 0.5f));
	}
	
	public void EnableSelectButtom () {
		selectButtom.isEnabled = true;
	}
}
