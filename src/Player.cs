using UnityEngine;

/// <summary>
/// One competitor: score, catches, whether still in the match and the chosen horse textures.
/// </summary>
public class Player
{
    public string name;
    public int playerScore;
    /// <summary>
    /// Grows with each cerrada in a row; a julgada brings it back to 1.
    /// </summary>
    public float playerScoreMultiplyer = 1;
    public int cerrada;
    public int julgada;
    public bool ativo = true;
    public bool lacoRompido;
    /// <summary>
    /// This round's result in multiplayer: whether the player roped the bull.
    /// </summary>
    public bool lacouNaRodada;
    public Texture2D texturaCavalo;
    public Texture2D texturaCrina;

    public Player(string name)
    {
        this.name = name;
    }

    public void Cerrada()
    {
        cerrada++;
        playerScore += (int)(Constants.LOOP_SCORE * playerScoreMultiplyer);
        playerScoreMultiplyer += Constants.LOOP_MULTIPLYER;
    }

    public void Julgada()
    {
        julgada++;
        playerScore += Constants.LOOP_SCORE;
        playerScoreMultiplyer = 1;
    }
}
