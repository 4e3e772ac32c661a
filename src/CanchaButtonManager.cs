/*
 * Drives the pop-up windows of the match scene. Each Show method pauses the game through
 * GameManager, sets hasWindowOppened, activates its window and plays its UITweener forward. The
 * matching Hide method starts a coroutine that resumes the game, plays the tween in reverse and
 * waits out the tween's duration. Most of these coroutines then set gameState back to Playing, and
 * the round-end one also moves CanchaManager to the next round. The scene-changing methods resume
 * the game before loading a scene.
 */
using UnityEngine;
using System.Collections;

public class CanchaButtonManager : MonoBehaviour {

	public GameObject configWindow;
	public GameObject iniciarLacadaWindow;
	public GameObject gameOverSingleWindow;
	public GameObject gameOverMultiWindow;
	public GameObject submeterWindow;
	public GameObject roundEndMultiWindow;
	
	/// <summary>
	/// Set by every Show method and cleared by most Hide methods; EnableDisableConfig polls it each
	/// frame to lock its button while a window is up.
	/// </summary>
	public bool hasWindowOppened = false;
    public GameObject cavaloSound;

    #region CONFIG_WINDOW
    public void EnableDisableSound(){
		// Toggling the global AudioListener.pause lets the same button both mute and restore all
		// audio.
		AudioListener.pause = !AudioListener.pause;
	}
	#endregion
	
	#region GENERAL_WINDOWS
	public void LoadMenuPrincipal () {
        GameManager.gameManagerInstance.ResumeGame();
        // The CanchaManager instance is destroyed at once, after resuming and ahead of the menu
        // scene load.
        DestroyImmediate(CanchaManager.canchaManagerInstance);
		Application.LoadLevel(Constants.SN_MENU_INICIAL);
	}
	
	public void ReloadCancha () {
        GameManager.gameManagerInstance.ResumeGame();
        Application.LoadLevel(Constants.SN_CANCHA);
	}
	
	public void StartNewGame () {
        // NewGame runs on the current CanchaManager first; ReloadCancha then resumes the game and
        // reloads the match scene.
        CanchaManager.canchaManagerInstance.NewGame();
        ReloadCancha();
	}
	#endregion
	
	#region INICIAR_LACADA_WINDOW
	public void ShowIniciarLacadaWindow () {
		AdvertisementHandler.ShowAds();
		hasWindowOppened = true;
		GameManager.gameManagerInstance.PauseGame();
		iniciarLacadaWindow.SetActive(true);
		iniciarLacadaWindow.GetComponent<UITweener>().PlayForward();
	}
	
	public void HideIniciarLacadaWindow () {
		AdvertisementHandler.HideAds();
		hasWindowOppened = false;
		// The flag is cleared immediately, before the reverse tween has finished playing.
		StartCoroutine(HideIniciarLacadaWindowCoroutine());
	}
	
	private IEnumerator HideIniciarLacadaWindowCoroutine () {
		GameManager.gameManagerInstance.ResumeGame();
		iniciarLacadaWindow.GetComponent<UITweener>().PlayReverse();
		// This coroutine only waits out the tween; unlike the other hide coroutines, it assigns no
		// gameState afterwards.
		yield return new WaitForSeconds(iniciarLacadaWindow.GetComponent<UITweener>().duration);
	}
	#endregion
	
	#region CONFIG_WINDOW
	public void ShowConfigWindow () {
		AdvertisementHandler.ShowAds();
        // The horse sound object's audio is stopped while settings are open and played again by
        // HideConfigWindow.
        cavaloSound.transform.audio.Stop();
		hasWindowOppened = true;
		GameManager.gameManagerInstance.PauseGame();
		configWindow.SetActive(true);
		configWindow.GetComponent<UITweener>().PlayForward();
	}
	
	public void HideConfigWindow () {
		AdvertisementHandler.HideAds();
        cavaloSound.transform.audio.Play();
		hasWindowOppened = false;
		StartCoroutine(HideConfigWindowCoroutine());
	}
	
	private IEnumerator HideConfigWindowCoroutine () {
		GameManager.gameManagerInstance.ResumeGame();
		configWindow.GetComponent<UITweener>().PlayReverse();
		yield return new WaitForSeconds(configWindow.GetComponent<UITweener>().duration);
		// ThrowLasso accepts throws only while gameState is Playing; here that state is assigned
		// only after the reverse tween's duration has passed.
		GameManager.gameManagerInstance.gameState = GameState.Playing;
	}
	#endregion
	
	#region GAME_OVER_WINDOW
	public void ShowGameOverWindow () {
		AdvertisementHandler.ShowAds();
		hasWindowOppened = true;
		GameManager.gameManagerInstance.PauseGame();
		gameOverSingleWindow.SetActive(true);
		gameOverSingleWindow.GetComponent<UITweener>().PlayForward();
	}
	
	/// <summary>
	/// Unlike its Show counterpart, this leaves the ads as they are.
	/// </summary>
	public void HideGameOverWindow () {
		hasWindowOppened = false;
		StartCoroutine(HideGameOverWindowCoroutine());
	}
	
	private IEnumerator HideGameOverWindowCoroutine () {
		GameManager.gameManagerInstance.ResumeGame();
		gameOverSingleWindow.GetComponent<UITweener>().PlayReverse();
		yield return new WaitForSeconds(gameOverSingleWindow.GetComponent<UITweener>().duration);
		GameManager.gameManagerInstance.gameState = GameState.Playing;
	}
	#endregion
	
	#region MULTIPLAYER_GAME_OVER_WINDOW
	public void ShowMultiplayerGameOverWindow () {
		AdvertisementHandler.ShowAds();
		hasWindowOppened = true;
		GameManager.gameManagerInstance.PauseGame();
		gameOverMultiWindow.SetActive(true);
		gameOverMultiWindow.GetComponent<UITweener>().PlayForward();
	}
	
	public void HideMultiplayerGameOverWindow () {
		hasWindowOppened = false;
		StartCoroutine(HideMultiplayerGameOverWindowCoroutine());
	}
	
	private IEnumerator HideMultiplayerGameOverWindowCoroutine () {
		GameManager.gameManagerInstance.ResumeGame();
		gameOverMultiWindow.GetComponent<UITweener>().PlayReverse();
		yield return new WaitForSeconds(gameOverMultiWindow.GetComponent<UITweener>().duration);
		GameManager.gameManagerInstance.gameState = GameState.Playing;
	}
	#endregion

	#region MULTIPLAYER_ROUND_END_WINDOW
	public void ShowMultiplayerRoundEndWindow () {
		AdvertisementHandler.ShowAds();
		hasWindowOppened = true;
		GameManager.gameManagerInstance.PauseGame();
		roundEndMultiWindow.SetActive(true);
		roundEndMultiWindow.GetComponent<UITweener>().PlayForward();
	}
	
	public void HideMultiplayerRoundEndWindow () {
		hasWindowOppened = false;
		StartCoroutine(HideMultiplayerRoundEndWindowCoroutine());
	}

	private IEnumerator HideMultiplayerRoundEndWindowCoroutine () {
		GameManager.gameManagerInstance.ResumeGame();
		roundEndMultiWindow.GetComponent<UITweener>().PlayReverse();
		yield return new WaitForSeconds(roundEndMultiWindow.GetComponent<UITweener>().duration);
		GameManager.gameManagerInstance.gameState = GameState.Playing;
		// After the window has closed and play has resumed, CanchaManager advances to the next
		// round.
		CanchaManager.canchaManagerInstance.NextRound();
	}
	#endregion

	#region SUBMETER_PONTUAÇÃO_WINDOW
	/// <summary>
	/// This is the only Show method here that does not show ads.
	/// </summary>
	public void ShowSubmeterWindow () {
		hasWindowOppened = true;
		GameManager.gameManagerInstance.PauseGame();
		submeterWindow.SetActive(true);
		submeterWindow.GetComponent<UITweener>().PlayForward();
	}
	
	public void HideSubmeterWindow () {
		StartCoroutine(HideSubmeterWindowCoroutine());
	}
	
	private IEnumerator HideSubmeterWindowCoroutine () {
		GameManager.gameManagerInstance.ResumeGame();
		submeterWindow.GetComponent<UITweener>().PlayReverse();
		yield return new WaitForSeconds(submeterWindow.GetComponent<UITweener>().duration);
		GameManager.gameManagerInstance.gameState = GameState.Playing;
	}
	#endregion
}
