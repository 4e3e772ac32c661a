/*
 * On start, cross-fades to the "open" animation and sets CanchaManager's portaoAberto once that
 * clip's length has passed. Three seconds later, it cross-fades to "close" and queues "idle".
 */
using UnityEngine;
using System.Collections;

public class OpenGate : MonoBehaviour {
	
	private void Start () {
		StartCoroutine(Open());
	}
	
	private IEnumerator Open () {
		animation.CrossFade("open");
		yield return new WaitForSeconds(animation["open"].length);
		// The flag is set only when a CanchaManager instance exists.
		if(CanchaManager.canchaManagerInstance != null){
			CanchaManager.canchaManagerInstance.portaoAberto = true;
		}
		yield return new WaitForSeconds(3f);
    
		Idle();
	}
	private void Idle () {
		if(!animation.IsPlaying("idle")){
			animation.CrossFade("close");
			animation.CrossFadeQueued("idle");
		}
	}
}
