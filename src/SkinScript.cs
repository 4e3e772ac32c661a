/*
 * Clicking stores targetTexture and targetTexture2 on players[0] as texturaCavalo and texturaCrina
 * and assigns them to the two materials. Hovering tints the sprite yellow, and leaving restores
 * white.
 */
using UnityEngine;

public class SkinScript : MonoBehaviour {
	public Texture2D targetTexture;
	public Material targetMaterial;
	
	public Texture2D targetTexture2;
	public Material targetMaterial2;
	
	private UISprite uiSprite;

	private void Start () {
		uiSprite = this.GetComponent<UISprite>();
	}

	private void OnClick () {
		GameManager.gameManagerInstance.players[0].texturaCavalo = targetTexture;
		targetMaterial.mainTexture = targetTexture;
		
		GameManager.gameManagerInstance.players[0].texturaCrina = targetTexture2;
		targetMaterial2.mainTexture = targetTexture2;
	}

	private void OnHover (bool isOver) {
		if(isOver){
			uiSprite.color = Color.yellow;
		}else{
			uiSprite.color = Color.white;
		}
	}
}
