/*
 * Keeps a UIPopupList in step with GameManager's UF. It treats Constants.UFS and Constants.ESTADOS
 * as parallel arrays matched by index.
 */
using UnityEngine;

public class EstadoScript : MonoBehaviour {
	private UIPopupList popup;

	private void Start () {
		popup = this.GetComponent<UIPopupList>();
		// With no matching UF, the popup keeps its own starting value.
		for(int i=0; i<Constants.UFS.Length; i++){
			if(GameManager.gameManagerInstance.UF.Equals(Constants.UFS[i])){
				popup.value = Constants.ESTADOS[i];
                break;
			}
		}
	}
	
	public void SetUF () {
		if(popup != null){
			string popupValue = popup.value;
			// Carriage returns and line feeds are stripped from the popup text before it is
			// compared against ESTADOS.
			popupValue = popupValue.Replace("\r", string.Empty);
			popupValue = popupValue.Replace("\n", string.Empty);
			for(int i=0; i<Constants.ESTADOS.Length; i++){
				if(popupValue.Equals(Constants.ESTADOS[i])){
					// The UF is stored and ads are reloaded only when the selection actually
					// changes.
					if(!GameManager.gameManagerInstance.UF.Equals(Constants.UFS[i])){
						GameManager.gameManagerInstance.SetUF(Constants.UFS[i]);
						GameManager.gameManagerInstance.ReloadAds();
					}
					break;
				}
			}
		}
	}
}
