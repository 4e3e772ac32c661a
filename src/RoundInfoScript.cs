/*
 * Each LateUpdate fills this UILabel with GameManager's eliminados or competindo list, one entry
 * per line. When both flags are set, eliminados takes precedence.
 */
using UnityEngine;

public class RoundInfoScript : MonoBehaviour {
	private UILabel uiLabel;
	
	public bool eliminados = false;
	public bool competindo = false;

	// Use this for initialization
	void Start () {
		uiLabel = this.GetComponent<UILabel>();
	}
	
	// Update is called once per frame
	void LateUpdate () {
		if(eliminados){
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			for(int i=0; i<GameManager.gameManagerInstance.eliminados.Count; i++){
				sb.Append(GameManager.gameManagerInstance.eliminados[i]);
				// Line breaks go only between entries, so three entries A, B and C give "A\nB\nC"
				// with no trailing break, and an empty list gives an empty label.
				if(i != (GameManager.gameManagerInstance.eliminados.Count-1)){
					sb.Append("\n");
				}
			}
			uiLabel.text = sb.ToString();
		}else if(competindo){
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			for(int i=0; i<GameManager.gameManagerInstance.competindo.Count; i++){
				sb.Append(GameManager.gameManagerInstance.competindo[i]);
				if(i != (GameManager.gameManagerInstance.competindo.Count-1)){
					sb.Append("\n");
				}
			}
			uiLabel.text = sb.ToString();
		}
	}
}
