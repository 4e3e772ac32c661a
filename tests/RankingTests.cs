/*
 * Checks the local and web rankings and the state choice, using an HTTP server started by
 * GameServer on loopback. Scores go in through SubmeterScoreScript.SaveRanking. They are read back
 * from the menu's ranking window as "position name score" strings. The Server helper points
 * Constants.SERVER_BASE_URL at that server only inside its using block and restores the previous
 * address when disposed.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;
using static Game;

public class RankingTests
{
    static SubmeterScoreScript OpenSubmeterWindow()
    {
        Windows.ShowSubmeterWindow();
        Run(0.1f);
        return Find<SubmeterScoreScript>();
    }

    static string[] RankingRows()
    {
        Find<MainMenuButtonManager>().ShowJanelaRanking();
        Run(0.1f);
        // Each child of the ranking object is one row, and its Posicao, Nome and Pontuacao labels
        // are joined with spaces.
        return Find<RankingScript>().transform.Cast<Transform>()
            .Select(row => string.Join(" ", new[] { "Posicao", "Nome", "Pontuacao" }.Select(c => row.FindChild(c).GetComponent<UILabel>().text)))
            .ToArray();
    }

    /// <summary>The server stand-in on a free loopback port, with the game pointed at it until disposed.</summary>
    sealed class Server : IDisposable
    {
        readonly HttpListener listener;
        readonly string before = Constants.SERVER_BASE_URL;

        public Server(string folder)
        {
            // Binding to port 0 lets the system choose a free port, and the probe is stopped to
            // release that port for GameServer.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            listener = GameServer.Start(port, folder);
            Constants.SERVER_BASE_URL = "http://127.0.0.1:" + port + "/app/";
        }

        public void Dispose()
        {
            // Restored before the listener closes, so later tests use the previous address.
            Constants.SERVER_BASE_URL = before;
            listener.Close();
        }
    }

    [Fact]
    public void TheLocalRankingKeepsTheTopTenInScoreOrder()
    {
        Open(Constants.SN_CANCHA);
        SubmeterScoreScript submeter = OpenSubmeterWindow();
        // Twelve saves cover eleven names: Ana's lower second score adds no second row, and of the
        // eleven rows left the lowest, Onze with 0, falls out of the top ten.
        submeter.SaveRanking("Ana", "ana@example.com", 30);
        submeter.SaveRanking("Bia", "", 50);
        submeter.SaveRanking("Ana", "", 20);
        for (int i = 1; i <= 7; i++) submeter.SaveRanking("P" + i, "", 30 - i);
        submeter.SaveRanking("Dez", "", 1);
        submeter.SaveRanking("Onze", "", 0);
        Assert.True(Cancha.scoreSent);

        Open(Constants.SN_MENU_INICIAL, keepPrefs: true);
        Assert.Equal(new[] { "1 Bia 50", "2 Ana 30", "3 P1 29", "4 P2 28", "5 P3 27", "6 P4 26", "7 P5 25", "8 P6 24", "9 P7 23", "10 Dez 1" }, RankingRows());

        Open(Constants.SN_CANCHA, keepPrefs: true);
        // A later 10 beats Dez's 1, which drops out to make room.
        OpenSubmeterWindow().SaveRanking("Novo", "", 10);
        Open(Constants.SN_MENU_INICIAL, keepPrefs: true);
        Assert.Equal(new[] { "1 Bia 50", "2 Ana 30", "3 P1 29", "4 P2 28", "5 P3 27", "6 P4 26", "7 P5 25", "8 P6 24", "9 P7 23", "10 Novo 10" }, RankingRows());
        Assert.Equal(Localization.instance.Get("Pontuação Local"), Text("Titulo"));
    }

    [Fact]
    public void SentScoresComeBackInTheWebTable()
    {
        using (new Server(Path.GetTempPath()))
        {
            Open(Constants.SN_CANCHA);
            SubmeterScoreScript submeter = OpenSubmeterWindow();
            // Each save here also goes to the server, which hands the scores back sorted from
            // highest to lowest.
            submeter.SaveRanking("Gaúcho", "g@example.com", 12);
            submeter.SaveRanking("Bia", "", 40);

            Open(Constants.SN_MENU_INICIAL);
            // Open cleared the preferences, so the local table stays empty until the web table is
            // loaded.
            Assert.Empty(RankingRows());
            Find<RankingScript>().LoadRemoteRanking();
            Run(0.1f);
            Assert.Equal(new[] { "1 Bia 40", "2 Gaúcho 12" }, RankingRows());
            Assert.Equal(Localization.instance.Get("Pontuacao_Web"), Text("Titulo"));
        }
    }

    static byte[] Png(int width) => new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R', 0, 0, 0, (byte)width, 0, 0, 0, 1 };

    [Fact]
    public void ChoosingAStateSavesItAndReloadsTheBoards()
    {
        // Each state's folder gets its own board image with a distinct width, so the loaded width
        // shows which state's image is in use.
        string folder = Directory.CreateTempSubdirectory().FullName;
        foreach ((string uf, int width) in new[] { ("RS", 1), ("SC", 2) })
        {
            Directory.CreateDirectory(Path.Combine(folder, "imagens", uf));
            File.WriteAllBytes(Path.Combine(folder, "imagens", uf, "placa_17.png"), Png(width));
        }
        using (new Server(folder))
        {
            Open(Constants.SN_CANCHA);
            // The board's second material holds the picture, and width 1 shows that RS, the
            // default state, is loaded.
            Material board = GameObject.Find("ad_17").renderer.materials[1];
            Assert.Equal(1, board.mainTexture.width);

            Windows.HideIniciarLacadaWindow();
            Windows.ShowConfigWindow();
            Run(0.1f);
            UIPopupList estado = Find<EstadoScript>().GetComponent<UIPopupList>();
            Assert.Equal("Rio Grande do Sul", estado.value);
            estado.value = "Santa Catarina";
            // SetUF saves the chosen state's code and reloads the boards, which then show SC's
            // image.
            Find<EstadoScript>().SetUF();
            Run(0.1f);
            Assert.Equal("SC", PlayerPrefs.GetString(Constants.UF_KEY));
            Assert.Equal(2, board.mainTexture.width);
        }
    }

    [Fact]
    public void TheSendButtonIsOffWithNoPointsOrOnceSent()
    {
        Open(Constants.SN_CANCHA);
        Cancha.GameOver();
        Run(0.1f);
        // With no points, the send button starts off.
        Assert.False(Find<SendScoreButtonScript>().GetComponent<UIButton>().isEnabled);

        Open(Constants.SN_CANCHA);
        Current.Cerrada();
        Cancha.GameOver();
        Run(0.1f);
        UIButton send = Find<SendScoreButtonScript>().GetComponent<UIButton>();
        Assert.True(send.isEnabled);
        SubmeterScoreScript submeter = OpenSubmeterWindow();
        submeter.nomeLabel.text = "Ana";
        // Submitting through OnClick turns the send button off and writes the entry to the local
        // save.
        submeter.gameObject.SendMessage("OnClick");
        Run(0.1f);
        Assert.False(send.isEnabled);
        Assert.Equal("1;Ana;;10", PlayerPrefs.GetString(Constants.LOCAL_SAVE_KEY));
    }
}
