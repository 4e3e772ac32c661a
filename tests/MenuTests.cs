/*
 * Covers the menus and the small scenes around them. Opening with keepPrefs acts as a restart:
 * every object is destroyed, so only values saved in PlayerPrefs, such as the language, can
 * survive. The analytics hit and the web ranking call are checked only through what they write to
 * the console.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using static Game;

public class MenuTests
{
    [Fact]
    public void TheLanguageChoiceTranslatesAndSurvivesARestart()
    {
        Open(Constants.SN_MENU_INICIAL);
        MainMenuButtonManager menu = Find<MainMenuButtonManager>();
        Assert.Equal("Português", menu.uiPopupList.value);
        menu.uiPopupList.value = "English";
        // ChangeLanguage reads the popup's value, so the value is set first.
        menu.ChangeLanguage();

        Open(Constants.SN_MENU_INICIAL, keepPrefs: true);
        Assert.Equal("English", Find<LangPopupScript>().GetComponent<UIPopupList>().value);
        Find<MainMenuButtonManager>().ShowJanelaRanking();
        Run(0.1f);
        Assert.Equal("Local ranking", Text("Titulo"));

        Open(Constants.SN_CANCHA, keepPrefs: true);
        StartRound();
        Tap(Horns);
        Run(0.6f);
        Assert.Equal("Horns caught!", Text("LacadaLabel"));
    }

    [Fact]
    public void ThePlayerCountStaysBetweenTwoAndNine()
    {
        Open(Constants.SN_MENU_INICIAL);
        MainMenuButtonManager menu = Find<MainMenuButtonManager>();
        // Decrementing leaves 2, the lower limit; from 2, eight increments would reach 10, so the
        // last one is held at 9.
        menu.DecrementMultiPlayerLabel();
        Assert.Equal("2", menu.MultiPlayerLabel.text);
        for (int i = 0; i < 8; i++) menu.IncrementMultiPlayerLabel();
        Assert.Equal("9", menu.MultiPlayerLabel.text);
        // ValidateMultiplayerLabel clamps typed values: 12 becomes 9 and 0 becomes 2.
        menu.MultiPlayerLabel.text = "12";
        menu.ValidateMultiplayerLabel();
        Assert.Equal("9", menu.MultiPlayerLabel.text);
        menu.MultiPlayerLabel.text = "0";
        menu.ValidateMultiplayerLabel();
        Assert.Equal("2", menu.MultiPlayerLabel.text);
    }

    [Fact]
    public void OneMenuButtonIsRaisedAtATime()
    {
        Open(Constants.SN_MENU_INICIAL);
        MainMenuButtonManager menu = Find<MainMenuButtonManager>();
        menu.ShowJanelaJogar();
        Assert.True(menu.LogoGameObject.animation.IsPlaying("Logo_Outro"));
        // Switching straight to the ranking plays Jogar's leaving animations and Ranking's
        // entering ones together, with no logo intro in between.
        menu.ShowJanelaRanking();
        Assert.True(menu.JogarButtonGameObject.animation.IsPlaying("MainMenu_Button_Down"));
        Assert.True(menu.JanelaJogarGameObject.animation.IsPlaying("Jogar_Up"));
        Assert.True(menu.RakingButtonGameObject.animation.IsPlaying("MainMenu_Button_Up"));
        Assert.True(menu.JanelaRankingGameObject.animation.IsPlaying("Ranking_Down"));
        Run(0.3f);
        Assert.False(menu.LogoGameObject.animation.IsPlaying("Logo_Intro"));

        // Closing the last open window brings the logo intro back.
        menu.HideJanelaRanking();
        Run(0.3f);
        Assert.True(menu.LogoGameObject.animation.IsPlaying("Logo_Intro"));
    }

    [Fact]
    public void HelpShowsEachImageThenTheMenu()
    {
        Open(Constants.SN_HELP);
        SlideShow slides = Find<SlideShow>();
        Assert.True(slides.imagesMobile[0].activeSelf);
        // The message calls OnClick as a UI click would, hiding the current image and showing the
        // next.
        slides.gameObject.SendMessage("OnClick");
        Assert.False(slides.imagesMobile[0].activeSelf);
        Assert.True(slides.imagesMobile[1].activeSelf);
        slides.gameObject.SendMessage("OnClick");
        Run(0.1f);
        // The second click still leaves the help scene loaded; only the third goes back to the
        // menu.
        Assert.Equal(Constants.SN_HELP, Application.loadedLevelName);
        slides.gameObject.SendMessage("OnClick");
        Run(0.1f);
        Assert.Equal(Constants.SN_MENU_INICIAL, Application.loadedLevelName);
    }

    [Fact]
    public void TheIntroLogoEndsInTheMenu()
    {
        Open(Scenes.Intro);
        // The intro is still shown after 1.5 s and has moved on to the menu by 2.5 s.
        Run(1.5f);
        Assert.Equal(Scenes.Intro, Application.loadedLevelName);
        Run(1);
        Assert.Equal(Constants.SN_MENU_INICIAL, Application.loadedLevelName);
    }

    [Fact]
    public void TheGauchoSelectIsEnabledOnlyAfterAPick()
    {
        Open(Constants.SN_ESCOLHA_GAUDERIO);
        EscolhaGauchoButtonManager buttons = Find<EscolhaGauchoButtonManager>();
        Assert.False(buttons.selectButtom.isEnabled);
        buttons.EnableSelectButtom();
        Assert.True(buttons.selectButtom.isEnabled);
    }

    [Fact]
    public void AHorseSkinPaintsTheFirstPlayersHorse()
    {
        Open(Constants.SN_ESCOLHA_CAVALO);
        SkinScript skin = Find<SkinScript>();
        // Hovering tints the skin yellow; clicking gives its textures to player 0's horse and to
        // Scenes' cavaloMaterial and crinaMaterial.
        skin.gameObject.SendMessage("OnHover", true);
        Assert.Equal(Color.yellow, skin.GetComponent<UISprite>().color);
        skin.gameObject.SendMessage("OnClick");
        Assert.Same(skin.targetTexture, GameManager.gameManagerInstance.players[0].texturaCavalo);
        Assert.Same(skin.targetTexture, Scenes.cavaloMaterial.mainTexture);
        Assert.Same(skin.targetTexture2, Scenes.crinaMaterial.mainTexture);
    }

    [Fact]
    public void TheSoundSwitchHoldsAcrossScenes()
    {
        Open(Constants.SN_MENU_INICIAL);
        // AudioListener.pause is static, so it stays set across Open, and the arena's own switch
        // clears it again.
        Find<MainMenuButtonManager>().EnableDisableSound();
        Assert.True(AudioListener.pause);
        Open(Constants.SN_CANCHA);
        Assert.True(AudioListener.pause);
        Windows.EnableDisableSound();
        Assert.False(AudioListener.pause);
    }

    [Fact]
    public void TheAnalyticsHitAndTheWebRankingPageAreLogged()
    {
        // Console output is captured so the logged calls can be searched; the finally block
        // restores it even if Open throws, so later tests still write to the real console.
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            Open(Constants.SN_MENU_INICIAL);
            Find<MainMenuButtonManager>().ShowWebRanking();
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Contains("www.google-analytics.com", log.ToString());
        Assert.Contains(Constants.SERVER_BASE_URL + "ranking.php", log.ToString());
    }
}
