/*
 * Keeps one persistent manager for the arena scene, whose flags (gate open, bull roped, reached
 * 100 metres, finished, game over) are read by other scripts such as the bull. It also turns round
 * outcomes into GameManager calls and button-manager windows. Start makes it survive scene loads
 * and begins a new game. Every load, including the first, reruns Setup and IniciarLacada to clear
 * the flags and show the start window. A round ends by advancing to the next player and reloading
 * the cancha scene, unless a multiplayer round ends or reinicioDoJogo is set.
 */
using UnityEngine;

public class CanchaManager : MonoBehaviour {

    /** single instance of the cancha manager */
    public static CanchaManager canchaManagerInstance;

    public CanchaButtonManager canchaButtonManagerRef;

    public bool boiLacado;
    public bool portaoAberto;
    public bool chegouNos100Metros;
    public bool scoreSent;
    public bool finalizou;
    public bool gameOver;

    /// <summary>
    /// The first instance becomes the shared one; a later copy arriving with a reloaded scene
    /// destroys itself at once, so it never reaches Start.
    /// </summary>
    void Awake()
    {
        if (canchaManagerInstance == null)
        {
            canchaManagerInstance = this;
            Setup();
        }
        else if (canchaManagerInstance != this) 
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            Setup();
        }    
    }

    /// <summary>
    /// Looks the button manager up by name on every load, so the reference points at the one in the
    /// scene just loaded.
    /// </summary>
    void Setup()
    {
        scoreSent = false;
        canchaButtonManagerRef = GameObject.Find(Constants.OBJ_NAME_CANCHA_BTN_MANAGER).GetComponent<CanchaButtonManager>();        
    }

    void Start()
    {
        DontDestroyOnLoad(this);
        NewGame();
        // Runs the per-scene reset by hand for the scene that was already loaded when this object
        // started.
        OnLevelWasLoaded(0);
        
    }

    public void NewGame() 
    {
        GameManager.gameManagerInstance.NewGame();
    }
   
    void OnLevelWasLoaded(int i)
    {
        Setup();
        IniciarLacada();
    }

    /// <summary>
    /// Cerrada and Julgada both mark the bull as roped before passing the result on to the current
    /// player.
    /// </summary>
    public void Cerrada()
    {
        boiLacado = true;
        GameManager.gameManagerInstance.currentPlayer.Cerrada();
    }

    public void Julgada()
    {
        boiLacado = true;
        GameManager.gameManagerInstance.currentPlayer.Julgada();
    }

    public void GameOver()
    {
        // Repeated calls in one round do nothing until IniciarLacada clears gameOver.
        if (!gameOver)
        {
            gameOver = true;
            if (GameManager.gameManagerInstance.singlePlayer)
            {
                GameManager.gameManagerInstance.currentPlayer.ativo = false;
                canchaButtonManagerRef.ShowGameOverWindow();
            }
            else
            {
                GameManager.gameManagerInstance.SetCurrentLacada(false);

                // In multiplayer the lacada is recorded as failed; if VerifyLastActive is true the
                // round ends with its window, otherwise FinalizarLacada passes play to the next
                // player.
                if (GameManager.gameManagerInstance.VerifyLastActive(GameManager.gameManagerInstance.currentPlayer))
                {
                    GameManager.gameManagerInstance.MultiPlayerEndRound();
                    canchaButtonManagerRef.ShowMultiplayerRoundEndWindow();
                }
                else
                {
                    FinalizarLacada();
                }
            }
        }
    }

    public void FinalizarLacada()
    {
        bool shouldReloadLevel = true;
        // Only a multiplayer lacada that roped the bull and reached 100 metres can stop the
        // reload; in single player the scene always reloads unless reinicioDoJogo is set.
        if (boiLacado && chegouNos100Metros && !GameManager.gameManagerInstance.singlePlayer)
        {
            GameManager.gameManagerInstance.SetCurrentLacada(true);
            if (GameManager.gameManagerInstance.VerifyLastActive(GameManager.gameManagerInstance.currentPlayer))
            {
                finalizou = true;
                shouldReloadLevel = false;
                GameManager.gameManagerInstance.MultiPlayerEndRound();
                canchaButtonManagerRef.ShowMultiplayerRoundEndWindow();
            }
        }

        if (shouldReloadLevel && !GameManager.gameManagerInstance.reinicioDoJogo)
        {
            GameManager.gameManagerInstance.NextPlayer();
            GameManager.gameManagerInstance.ResumeGame();
            Application.LoadLevel(Constants.SN_CANCHA);
        }
    }

    public void NextRound()
    {
        // With one active player left the game ends instead of reloading, and finalizou stops the
        // bull's Update.
        if (GameManager.gameManagerInstance.GetActivePlayersCount() == 1)
        {
            GameManager.gameManagerInstance.NextPlayer();
            canchaButtonManagerRef.ShowMultiplayerGameOverWindow();
            finalizou = true;
        }
        else if (!GameManager.gameManagerInstance.reinicioDoJogo)
        {
            GameManager.gameManagerInstance.NextPlayer();
            GameManager.gameManagerInstance.ResumeGame();
            Application.LoadLevel(Constants.SN_CANCHA);
        } 
    }

    /// <summary>
    /// Clears every round flag except scoreSent, which Setup resets.
    /// </summary>
    public void IniciarLacada()
    {
        gameOver = false;
        finalizou = false;
        GameManager.gameManagerInstance.reinicioDoJogo = false;
        boiLacado = false;
        portaoAberto = false;
        chegouNos100Metros = false;
        canchaButtonManagerRef.ShowIniciarLacadaWindow();
    }
}
