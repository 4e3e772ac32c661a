using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Match state kept across scene loads: the players, whose turn it is, the game state and the player's UF.
/// </summary>
public class GameManager : MonoBehaviour {

    /** single instance of the game manager */
    public static GameManager gameManagerInstance;

    public List<Player> players = new List<Player>();
    public Player currentPlayer;
    public bool singlePlayer;
    public GameState gameState = GameState.Playing;
    /// <summary>
    /// Set by NewGame and cleared by IniciarLacada, so a reload already under way is not doubled.
    /// </summary>
    public bool reinicioDoJogo;
    public List<string> competindo = new List<string>();
    public List<string> eliminados = new List<string>();

    public string UF
    {
        get { return PlayerPrefs.GetString(Constants.UF_KEY, "RS"); }
    }

    void Awake()
    {
        // The first instance survives, and any later copy destroys its own object.
        if (gameManagerInstance == null)
        {
            gameManagerInstance = this;
            DontDestroyOnLoad(gameObject);
            SinglePlayerGameSetup();
        }
        else if (gameManagerInstance != this)
        {
            DestroyImmediate(gameObject);
        }
    }

    public void SetUF(string uf)
    {
        PlayerPrefs.SetString(Constants.UF_KEY, uf);
    }

    public void ReloadAds()
    {
        foreach (LoadAdvertise advertise in FindObjectsOfType<LoadAdvertise>())
        {
            advertise.LoadImage();
        }
    }

    public IEnumerator LoadLevel(string sceneName, float delay)
    {
        yield return new WaitForSeconds(delay);
        Application.LoadLevel(sceneName);
    }

    public void PauseGame()
    {
        Time.timeScale = 0;
        gameState = GameState.NotPlaying;
    }

    public void ResumeGame()
    {
        Time.timeScale = 1;
        gameState = GameState.Playing;
    }

    public void SinglePlayerGameSetup()
    {
        SetupPlayers(1);
        singlePlayer = true;
    }

    public void MultiPlayerGameSetup(int playersCount)
    {
        SetupPlayers(playersCount);
        singlePlayer = false;
    }

    void SetupPlayers(int playersCount)
    {
        players = new List<Player>();
        for (int i = 1; i <= playersCount; i++)
        {
            players.Add(new Player("Jogador " + i));
        }
        currentPlayer = players[0];
    }

    public void NewGame()
    {
        competindo = new List<string>();
        eliminados = new List<string>();
        foreach (Player player in players)
        {
            player.playerScore = 0;
            player.playerScoreMultiplyer = 1;
            player.cerrada = 0;
            player.julgada = 0;
            player.ativo = true;
            player.lacoRompido = false;
            player.lacouNaRodada = false;
            competindo.Add(player.name);
        }
        currentPlayer = players[0];
        reinicioDoJogo = true;
    }

    public void SetCurrentLacada(bool lacou)
    {
        currentPlayer.lacouNaRodada = lacou;
    }

    /// <summary>
    /// True when no active player comes after this one, so the round ends with their turn.
    /// </summary>
    public bool VerifyLastActive(Player player)
    {
        for (int i = players.IndexOf(player) + 1; i < players.Count; i++)
        {
            if (players[i].ativo)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Eliminates the active players who failed this round, unless all of them failed, then clears the results.
    /// </summary>
    public void MultiPlayerEndRound()
    {
        List<Player> falharam = players.FindAll(player => player.ativo && !player.lacouNaRodada);
        if (falharam.Count < GetActivePlayersCount())
        {
            foreach (Player player in falharam)
            {
                player.ativo = false;
                competindo.Remove(player.name);
                eliminados.Add(player.name);
            }
        }
        foreach (Player player in players)
        {
            player.lacouNaRodada = false;
        }
    }

    /// <summary>
    /// The next active player after the current one, wrapping to the first.
    /// </summary>
    public void NextPlayer()
    {
        int current = players.IndexOf(currentPlayer);
        for (int i = 1; i <= players.Count; i++)
        {
            Player player = players[(current + i) % players.Count];
            if (player.ativo)
            {
                currentPlayer = player;
                return;
            }
        }
    }

    public int GetActivePlayersCount()
    {
        return players.FindAll(player => player.ativo).Count;
    }
}
