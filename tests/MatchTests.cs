/*
 * Plays whole turns without aiming. A roped turn scores a cerrada, marks the bull as past the line
 * and calls FinalizarLacada; a lost turn calls GameOver. A few frames follow each turn so the
 * windows can catch up. The tests check who is eliminated at each round's end, and that a new game
 * starts from zero.
 */
using UnityEngine;
using Xunit;
using static Game;

public class MatchTests
{
    static void StartMultiplayer(int players)
    {
        Open(Constants.SN_MENU_INICIAL);
        MainMenuButtonManager menu = Find<MainMenuButtonManager>();
        // Setting the label's text chooses the number of players, as the buttons would.
        menu.MultiPlayerLabel.text = players.ToString();
        menu.LoadMultiPlayerScene();
        Run(1);
    }

    /// <summary>One player's turn: the bull roped past the line and brought to the end, or the round lost.</summary>
    static void Turn(bool roped)
    {
        Windows.HideIniciarLacadaWindow();
        Run(0.1f);
        if (roped)
        {
            // The bull is marked as past the line before FinalizarLacada is called, as it would be
            // after a played turn.
            Cancha.Cerrada();
            Cancha.chegouNos100Metros = true;
            Cancha.FinalizarLacada();
        }
        else
        {
            Cancha.GameOver();
        }
        Run(0.1f);
    }

    static void NextRound()
    {
        Windows.HideMultiplayerRoundEndWindow();
        Run(0.5f);
    }

    [Fact]
    public void MultiplayerEliminatesWhoFailsUntilOneRemains()
    {
        StartMultiplayer(3);
        // In the first round of three players only the first fails, so only the first is
        // eliminated.
        Turn(false);
        Turn(true);
        Turn(true);
        Assert.True(Shown(Windows.roundEndMultiWindow));
        Assert.Equal(new[] { "Jogador 1" }, GameManager.gameManagerInstance.eliminados);
        Assert.Equal(new[] { "Jogador 2", "Jogador 3" }, GameManager.gameManagerInstance.competindo);
        Assert.Equal("Jogador 1", Text("Eliminados"));

        NextRound();
        Assert.Equal("Jogador 2", Current.name);
        // Player 2 fails and player 3 succeeds, leaving one competitor, so the next round end
        // shows player 3 as the winner.
        Turn(false);
        Turn(true);
        Assert.True(Shown(Windows.roundEndMultiWindow));
        Assert.Equal(new[] { "Jogador 1", "Jogador 2" }, GameManager.gameManagerInstance.eliminados);
        Assert.Equal(new[] { "Jogador 3" }, GameManager.gameManagerInstance.competindo);

        NextRound();
        Assert.True(Shown(Windows.gameOverMultiWindow));
        Assert.Equal("Jogador 3", Text("Vencedor"));
    }

    [Fact]
    public void ARoundWhereAllFailEliminatesNobody()
    {
        StartMultiplayer(2);
        // When every player fails, nobody is eliminated and the next round starts again with the
        // first player.
        Turn(false);
        Turn(false);
        Assert.True(Shown(Windows.roundEndMultiWindow));
        Assert.Empty(GameManager.gameManagerInstance.eliminados);
        Assert.Equal(new[] { "Jogador 1", "Jogador 2" }, GameManager.gameManagerInstance.competindo);

        NextRound();
        Assert.True(Shown(Windows.iniciarLacadaWindow));
        Assert.Equal("Jogador 1", Current.name);
    }

    [Fact]
    public void SinglePlayerGameOverThenANewGameStartsAtZero()
    {
        Open(Constants.SN_CANCHA);
        Turn(false);
        Assert.True(Shown(Windows.gameOverSingleWindow));
        Assert.False(Current.ativo);
        // Game over stops time by setting timeScale to 0.
        Assert.Equal(0f, Time.timeScale);

        // A point scored after game over must not carry into the new game.
        Current.Cerrada();
        Windows.StartNewGame();
        Run(0.1f);
        Assert.True(Shown(Windows.iniciarLacadaWindow));
        Assert.True(Current.ativo);
        Assert.Equal(0, Current.playerScore);
        Assert.Equal(1f, Current.playerScoreMultiplyer);
    }

    [Fact]
    public void BackToTheMenuThenTheArenaStartsANewGame()
    {
        Open(Constants.SN_CANCHA);
        Current.Cerrada();
        Windows.LoadMenuPrincipal();
        Run(0.1f);
        Assert.Equal(Constants.SN_MENU_INICIAL, Application.loadedLevelName);
        // The destroyed Cancha is not a null reference, so only the engine's overloaded == reports
        // it as null; Assert.Null would fail here.
        Assert.True(Cancha == null);

        // Loaded without Open, so the objects and preferences left by the menu carry over into the
        // arena.
        Application.LoadLevel(Constants.SN_CANCHA);
        Run(0.2f);
        Assert.True(Shown(Windows.iniciarLacadaWindow));
        Assert.Equal(0, Current.playerScore);
    }
}
