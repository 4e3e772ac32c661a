/*
 * Each frame, disables this object's UIButton while CanchaButtonManager reports an open window,
 * and enables it otherwise.
 */
using UnityEngine;

public class EnableDisableConfig : MonoBehaviour {
	private UIButton uiButton;
	
	private void Start () {
		uiButton = this.GetComponent<UIButton>();
	}
	
	private void Update () {
		if(CanchaManager.canchaManagerInstance.canchaButtonManagerRef.hasWindowOppened){
			uiButton.isEnabled = false;
		}else{
			uiButton.isEnabled = true;
		}
	}
}
