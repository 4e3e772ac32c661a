/*
 * Runs the main menu: language and sound toggles, scene loads through GameManager, a player
 * counter kept between 2 and 9, and slide-in windows for play, ranking and exit. The static
 * LastButtonClickGameObject records which menu button is raised. Showing a window hides the
 * others, lowers the previous button, raises the new one and plays the window's down animation.
 * Each Hide method acts only when its own button is the raised one. It then clears that record
 * and, after a 0.2 second up animation, asks for the logo intro. The logo animates only while no
 * button is raised.
 */
using UnityEngine;
using System;
using System.Collections;

public class MainMenuButtonManager : MonoBehaviour {
    #region GAME_OBJECTS
    public GameObject LogoGameObject;
    public GameObject JanelaRankingGameObject;
    public GameObject JanelaJogarGameObject;
    public GameObject JanelaSairGameObject;
    public GameObject JanelaMultiplayerGameObject;
    public GameObject JogarButtonGameObject;
    public GameObject RakingButtonGameObject;
    public GameObject SairButtonGameObject;
    public UIPopupList uiPopupList;
    public UILabel MultiPlayerLabel;
    /// <summary>
    /// Static, so it is shared by every instance of this component; null means no menu button is
    /// raised, which is the only case in which ShowLogo animates.
    /// </summary>
    private static GameObject LastButtonClickGameObject;
    #endregion

    #region ANIMATION_HASH
    private static string ANIM_BUTTON_UP = "MainMenu_Button_Up";
    private static string ANIM_BUTTON_DOWN = "MainMenu_Button_Down";
    private static string ANIM_JOGAR_UP = "Jogar_Up";
    private static string ANIM_JOGAR_DOWN = "Jogar_Down";
    private static string ANIM_RANK_UP = "Ranking_Up";
    private static string ANIM_RANK_DOWN = "Ranking_Down";
    private static string ANIM_SAIR_UP = "Sair_Up";
    private static string ANIM_SAIR_DOWN = "Sair_Down";
    private static string ANIM_LOGO_INTRO = "Logo_Intro";
    private static string ANIM_LOGO_OUTRO = "Logo_Outro";
    #endregion

    private void Start () {
        // With no saved language, the popup starts on Português.
        string savedLanguage = PlayerPrefs.GetString("Language", "Português");
        uiPopupList.value = savedLanguage;
    }
    
    #region ACTION_BUTTON
    public void ChangeLanguage () {
		Localization.instance.currentLanguage = uiPopupList.value;
		// Saves under the same "Language" key that Start and LangPopupScript read back.
		PlayerPrefs.SetString("Language", uiPopupList.value);
	}

    public void EnableDisableSound () {
        AudioListener.pause = !AudioListener.pause;
    }

	public void LoadSinglePlayerScene () {
		AdvertisementHandler.ShowAds();
		GameManager.gameManagerInstance.SinglePlayerGameSetup();
		StartCoroutine(GameManager.gameManagerInstance.LoadLevel(Constants.SN_ESCOLHA_CAVALO, 0.5f));
	}
	
	public void LoadMultiPlayerScene () {
		AdvertisementHandler.ShowAds();
		// The label text is parsed as the player count; the label methods below keep it between 2
		// and 9.
		GameManager.gameManagerInstance.MultiPlayerGameSetup(Convert.ToInt32(MultiPlayerLabel.text));
		StartCoroutine(GameManager.gameManagerInstance.LoadLevel(Constants.SN_CANCHA, 0.5f));
	}
	
	public void LoadHelpScene () {
		AdvertisementHandler.ShowAds();
        StartCoroutine(GameManager.gameManagerInstance.LoadLevel(Constants.SN_HELP, 0.5f));
	}
    #endregion

    #region MULTIPLAYER_LABEL
    public void ValidateMultiplayerLabel () {
        // Clamps out-of-range text: "1" becomes "2" and "12" becomes "9".
        if(Convert.ToInt32(MultiPlayerLabel.text) < 2){
            MultiPlayerLabel.text = "2";
        }else if(Convert.ToInt32(MultiPlayerLabel.text) > 9){
            MultiPlayerLabel.text = "9";
        }
    }

    public void IncrementMultiPlayerLabel () {
        int multiPlayerCount = Convert.ToInt32(MultiPlayerLabel.text);
        // At 9, a press leaves the text unchanged.
        if(multiPlayerCount < 9){
            multiPlayerCount++;
            MultiPlayerLabel.text = multiPlayerCount.ToString();
        }
    }
    
    public void DecrementMultiPlayerLabel () {
        int multiPlayerCount = Convert.ToInt32(MultiPlayerLabel.text);
        // At 2, a press leaves the text unchanged.
        if(multiPlayerCount > 2){
            multiPlayerCount--;
            MultiPlayerLabel.text = multiPlayerCount.ToString();
        }
    }
    #endregion

    #region WINDOW_MANAGER
    private void ShowLogo (bool show) {
        // While a button is raised, no logo animation plays, so moving straight from one window to
        // another does not replay the logo.
        if(LastButtonClickGameObject == null){
            if(show){
                LogoGameObject.animation.Play(ANIM_LOGO_INTRO);
            }else{
                LogoGameObject.animation.Play(ANIM_LOGO_OUTRO);
            }
        }
    }

    private void DownLastButtonUp () {
        if(LastButtonClickGameObject != null){
            LastButtonClickGameObject.animation.Play(ANIM_BUTTON_DOWN);
        }
    }

    private void ButtonUp (GameObject buttonGameObject){
        DownLastButtonUp();
        buttonGameObject.animation.Play(ANIM_BUTTON_UP);
        // Recorded only after the old button is lowered, so at most one button is up at a time.
        LastButtonClickGameObject = buttonGameObject;
    }

    private void HideAllWindows () {
        // Each Hide call returns early unless its own button is raised, so only the open window
        // actually closes.
        AdvertisementHandler.HideAds();
        HideJanelaJogar();
        HideJanelaRanking();
        HideJanelaSair();
    }

    #region MODAL_SAIR
    public void ShowJanelaSair () {
        ShowLogo(false);
        HideAllWindows();
        // Ads are shown after HideAllWindows, because HideAllWindows calls HideAds.
        AdvertisementHandler.ShowAds();
        ButtonUp(SairButtonGameObject);
        JanelaSairGameObject.SetActive(true);
        JanelaSairGameObject.animation.Play(ANIM_SAIR_DOWN);
    }
    
    public void Sair () {
        Application.Quit();
    }
    
    public void HideJanelaSair () {
		AdvertisementHandler.HideAds();
        // Nothing happens unless the exit button is the one currently raised.
        if(SairButtonGameObject.Equals(LastButtonClickGameObject)){
            DownLastButtonUp();
            // Cleared before the coroutine runs so that its later ShowLogo(true) can play the
            // intro. If another window is opened during the 0.2 second wait, the record is set
            // again and the logo stays hidden.
            LastButtonClickGameObject = null;
            StartCoroutine(HideJanelaSairCoroutine());
        }
    }

    private IEnumerator HideJanelaSairCoroutine () {
        JanelaSairGameObject.animation.Play(ANIM_SAIR_UP);
        yield return new WaitForSeconds(.2f);
        ShowLogo(true);
    }
    #endregion

    #region MODAL_RANKING
    public void ShowJanelaRanking () {
		// The ranking window hides ads rather than showing them.
		AdvertisementHandler.HideAds();
        ShowLogo(false);
        HideAllWindows();
        ButtonUp(RakingButtonGameObject);
        JanelaRankingGameObject.SetActive(true);
        JanelaRankingGameObject.animation.Play(ANIM_RANK_DOWN);
    }

    public void HideJanelaRanking () {
        if(RakingButtonGameObject.Equals(LastButtonClickGameObject)){
            DownLastButtonUp();
            LastButtonClickGameObject = null;
            StartCoroutine(HideJanelaRankingCoroutine());
        }
    }
    
    private IEnumerator HideJanelaRankingCoroutine () {
        JanelaRankingGameObject.animation.Play(ANIM_RANK_UP);
        yield return new WaitForSeconds(.2f);
        ShowLogo(true);
    }

    public void ShowWebRanking () {
        // Appends "ranking.php" to Constants.SERVER_BASE_URL and opens the result with
        // Application.OpenURL.
        Application.OpenURL(Constants.SERVER_BASE_URL + "ranking.php");
    }
    #endregion

    #region MODAL_JOGAR
    public void ShowJanelaJogar () {
        ShowLogo(false);
        HideAllWindows();
        ButtonUp(JogarButtonGameObject);
        JanelaJogarGameObject.SetActive(true);
        JanelaJogarGameObject.animation.Play(ANIM_JOGAR_DOWN);
    }
    
    public void HideJanelaJogar () {
        if(JogarButtonGameObject.Equals(LastButtonClickGameObject)){
            DownLastButtonUp();
            LastButtonClickGameObject = null;
            StartCoroutine(HideJanelaJogarCoroutine());
        }
    }

    private IEnumerator HideJanelaJogarCoroutine () {
        JanelaJogarGameObject.animation.Play(ANIM_JOGAR_UP);
        yield return new WaitForSeconds(.2f);
        ShowLogo(true);
    }
    #endregion
                                               
    #region MULTIPLAYER_PLAYERS
    public void ShowJanelaMultiplayer () {
        JanelaMultiplayerGameObject.SetActive(true);
        // The multiplayer window reuses the exit window's animation names and does not touch
        // LastButtonClickGameObject or the logo.
        JanelaMultiplayerGameObject.animation.Play(ANIM_SAIR_DOWN);
    }
    
    public void HideJanelaMultiplayer () {
        StartCoroutine(HideJanelaMultiplayerCoroutine());
    }
    
    private IEnumerator HideJanelaMultiplayerCoroutine () {
        JanelaMultiplayerGameObject.animation.Play(ANIM_SAIR_UP);
        yield return new WaitForSeconds(.2f);
    }
    #endregion
    #endregion
}
