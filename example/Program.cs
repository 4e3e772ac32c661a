// The start: does Unity's part (scenes, frames, the screen) and plays as a player would, printing what happens.
// Arguments: [nickname] [rounds to win before missing] [language]. GAME_SERVER_URL points the game at its server.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program
{
    private static readonly Dictionary<string, string> shown = new Dictionary<string, string>();

    public static void Main(string[] args)
    {
        // The nickname goes into the name and email fields of the score form near the end of the
        // run.
        string apelido = args.Length > 0 ? args[0] : "Gaucho";
        // int.Parse throws on a non-numeric second argument. Rounds numbered up to this value are
        // aimed at the bull; later rounds are aimed at the ground so they miss.
        int vitorias = args.Length > 1 ? int.Parse(args[1]) : 2;
        string server = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
        // An empty value counts as unset, so Constants.SERVER_BASE_URL keeps its existing value.
        if (string.IsNullOrEmpty(server)) Console.WriteLine("GAME_SERVER_URL is not set: the game's server is not reachable, the game goes on without it.");
        else Constants.SERVER_BASE_URL = server;
        // Scenes are registered before the first load so that loading the Intro name has something
        // to build.
        Scenes.Register();
        Application.LoadLevel(Scenes.Intro);
        Reach(Constants.SN_MENU_INICIAL);

        MainMenuButtonManager menu = Find<MainMenuButtonManager>();
        if (args.Length > 2)
        {
            // The third argument is set as the popup's value before ChangeLanguage, the same as a
            // player choosing from the language list.
            menu.uiPopupList.value = args[2];
            menu.ChangeLanguage();
        }
        Console.WriteLine("Language: " + Localization.instance.currentLanguage);
        // EnableDisableSound is called twice, and the pause flag is printed after each call so
        // both states appear in the output.
        menu.EnableDisableSound();
        Console.WriteLine("Sound paused: " + AudioListener.pause);
        menu.EnableDisableSound();
        Console.WriteLine("Sound paused: " + AudioListener.pause);

        Console.WriteLine("Menu: Help");
        menu.LoadHelpScene();
        Reach(Constants.SN_HELP);
        // Each pass clicks the slideshow and then plays 0.1 s. The loop ends on the first frame
        // the loaded level is no longer the help scene.
        for (; Application.loadedLevelName == Constants.SN_HELP; Run(0.1f))
        {
            // Prints the name of the first GameObject found whose name starts with "Ajuda".
            Console.WriteLine("Help image: " + Object.FindObjectsOfType<GameObject>().First(g => g.name.StartsWith("Ajuda")).name);
            Find<SlideShow>().gameObject.SendMessage("OnClick");
        }

        // The menu is looked up again because the earlier reference belonged to the menu scene
        // that was left for help.
        menu = Find<MainMenuButtonManager>();
        Console.WriteLine("Menu: Jogar, players for multiplayer");
        menu.ShowJanelaJogar();
        menu.ShowJanelaMultiplayer();
        // The players label is built with "2", so two increments move it on from that start.
        menu.IncrementMultiPlayerLabel();
        menu.IncrementMultiPlayerLabel();
        Console.WriteLine("Players: " + menu.MultiPlayerLabel.text);
        menu.HideJanelaMultiplayer();
        Console.WriteLine("Menu: single player");
        menu.LoadSinglePlayerScene();
        Reach(Constants.SN_ESCOLHA_CAVALO);

        // Takes the second SkinScript that FindObjectsOfType returns. Hovering and then clicking
        // it paints the shared horse materials.
        SkinScript skin = Object.FindObjectsOfType<SkinScript>()[1];
        skin.gameObject.SendMessage("OnHover", true);
        skin.gameObject.SendMessage("OnClick");
        // Reads the texture names from the shared materials, which the arena's horse renderer also
        // wears.
        Console.WriteLine("Horse: " + skin.name + ", coat " + Scenes.cavaloMaterial.mainTexture.name + ", mane " + Scenes.crinaMaterial.mainTexture.name);
        Find<EscolhaCavaloButtonManager>().LoadEscolhaGauderioScene();
        Reach(Constants.SN_ESCOLHA_GAUDERIO);

        EscolhaGauchoButtonManager gauchos = Find<EscolhaGauchoButtonManager>();
        Console.WriteLine("Gaucho select enabled: " + gauchos.selectButtom.isEnabled + "; a gaucho is picked");
        // The select button's state is printed first, then it is enabled so the cancha can be
        // loaded.
        gauchos.EnableSelectButtom();
        gauchos.LoadCanchaScene();
        Reach(Constants.SN_CANCHA);

        CanchaButtonManager buttons = null;
        // buttons is null before the first round, so the loop always runs at least once. It stops
        // after a round that leaves the single-player game-over window open.
        for (int rodada = 1; buttons == null || !buttons.gameOverSingleWindow.activeSelf; rodada++)
        {
            // Each round waits until the cancha manager exists and its start window is showing,
            // which covers a freshly reloaded scene.
            RunUntil(() => CanchaManager.canchaManagerInstance != null && CanchaManager.canchaManagerInstance.canchaButtonManagerRef.iniciarLacadaWindow.activeSelf);
            buttons = CanchaManager.canchaManagerInstance.canchaButtonManagerRef;
            Console.WriteLine("Round " + rodada + ": the player starts it");
            buttons.HideIniciarLacadaWindow();
            Run(0.5f);
            // The state is chosen only in round 1.
            if (rodada == 1) ChooseState(buttons, "Santa Catarina");
            // Chooses the round's target. With vitorias = 2, rounds 1 and 2 aim at the first horn
            // found and round 3 aims at "Chao". With vitorias = 4, round 3 aims at "Pescoco", then
            // round 4 at a horn, then round 5 at the ground.
            PlayRound(rodada <= vitorias ? (rodada % 3 == 0 ? "Pescoco" : Find<AspasScript>().name) : "Chao");
            // The current manager is kept so the wait below can tell when the next round has
            // loaded a new cancha and brought in a different button manager.
            CanchaButtonManager before = buttons;
            RunUntil(() => buttons.gameOverSingleWindow.activeSelf || CanchaManager.canchaManagerInstance.canchaButtonManagerRef != before);
        }
        // One more 0.1 s of play lets the game-over labels take their text before they are read.
        Run(0.1f);
        Console.WriteLine("Game over: " + Text("MensagemGameOver") + " " + Text("PontuacaoTexto"));

        buttons.ShowSubmeterWindow();
        Run(0.1f);
        Find<SubmeterScoreScript>().nomeLabel.text = apelido;
        Find<SubmeterScoreScript>().emailLabel.text = apelido.ToLowerInvariant() + "@example.com";
        Console.WriteLine("Sending the score as " + apelido);
        Find<SubmeterScoreScript>().gameObject.SendMessage("OnClick");
        buttons.HideSubmeterWindow();
        Run(0.5f);
        // Shows whether the game-over send button is still enabled after the score was submitted.
        Console.WriteLine("Send button enabled: " + Find<SendScoreButtonScript>().GetComponent<UIButton>().isEnabled);
        buttons.LoadMenuPrincipal();
        Reach(Constants.SN_MENU_INICIAL);

        menu = Find<MainMenuButtonManager>();
        menu.ShowJanelaRanking();
        Run(0.5f);
        // The ranking is printed once as first shown, and again after LoadRemoteRanking plus half
        // a second of play.
        PrintRanking();
        Find<RankingScript>().LoadRemoteRanking();
        Run(0.5f);
        PrintRanking();
        menu.ShowWebRanking();
        menu.ShowJanelaSair();
        Run(0.5f);
        menu.Sair();
    }

    /// <summary>Opens the config window and picks a state, as the player does with the popup.</summary>
    private static void ChooseState(CanchaButtonManager buttons, string estado)
    {
        buttons.ShowConfigWindow();
        Run(0.1f);
        // The popup's value is set first, so SetUF below runs with the chosen state.
        Find<EstadoScript>().GetComponent<UIPopupList>().value = estado;
        Find<EstadoScript>().SetUF();
        // The address printed is base URL + image folder + UF + "/". GameManager.UF falls back to
        // "RS" when nothing has been stored.
        Console.WriteLine("State: " + estado + ", UF " + GameManager.gameManagerInstance.UF + ", boards load " + Constants.SERVER_BASE_URL + Constants.SERVER_IMAGE_FOLDER + GameManager.gameManagerInstance.UF + "/");
        buttons.HideConfigWindow();
        Run(0.5f);
    }

    /// <summary>Taps the target once it is within the lasso's reach; the ground means a miss beside the bull.</summary>
    private static void PlayRound(string alvo)
    {
        ExtendRopeScript rope = Find<ExtendRopeScript>();
        // Keeps aiming until the rope has been thrown or the bull has crossed the 100 metre line,
        // which ends the round without a throw.
        while (!rope.startThrow && !CanchaManager.canchaManagerInstance.chegouNos100Metros)
        {
            // For the ground, the point is offset from the rope by 4 sideways, 2 down and 6 ahead.
            // The point moves with the rider, so it stays in reach and lands beside the bull.
            Vector3 ponto = alvo == "Chao" ? rope.transform.position + new Vector3(4, -2, 6) : GameObject.Find(alvo).transform.position;
            // A release happens only inside MAX_THROW_DISTANCE less 3 units. The margin leaves
            // room for the target to move before the throw lands.
            if (Vector3.Distance(rope.transform.position, ponto) < Constants.MAX_THROW_DISTANCE - 3)
            {
                Console.WriteLine("Throw at " + alvo + ", " + Vector3.Distance(rope.transform.position, ponto).ToString("0.0") + " m from the rope");
                // The world point is turned into screen coordinates through Camera.main, which
                // finds the cancha camera by its "MainCamera" tag.
                Host.Release(Camera.main.WorldToScreenPoint(ponto));
            }
            // One frame of play per check, so the distance is measured again after everything has
            // moved.
            Run(1 / 30f);
        }
    }

    private static void PrintRanking()
    {
        Console.WriteLine(Text("Titulo") + ":");
        // Only children of the ranking object are listed. Each must have the three labels Posicao,
        // Nome and Pontuacao, or FindChild returns null and the lookup fails.
        foreach (Transform linha in Find<RankingScript>().transform)
            Console.WriteLine("  " + string.Join(" ", new[] { "Posicao", "Nome", "Pontuacao" }.Select(c => linha.FindChild(c).GetComponent<UILabel>().text)));
    }

    /// <summary>
    /// First throws InvalidOperationException when no object of type T exists.
    /// </summary>
    private static T Find<T>() where T : Object => Object.FindObjectsOfType<T>().First();

    /// <summary>
    /// GameObject.Find returns null for an inactive or missing object, so a hidden label here ends
    /// in a NullReferenceException.
    /// </summary>
    private static string Text(string label) => GameObject.Find(label).GetComponent<UILabel>().text;

    /// <summary>Plays until the scene is loaded and its scripts have started.</summary>
    private static void Reach(string scene)
    {
        RunUntil(() => Application.loadedLevelName == scene);
        // The extra 0.1 s is three frames, which lets the new scene's scripts start before they
        // are used.
        Run(0.1f);
    }

    private static void RunUntil(Func<bool> done)
    {
        // The limit is 30 × 120 = 3600 frames of 1/30 s, that is two minutes of game time, not
        // wall time.
        for (int frame = 0; !done(); frame++)
        {
            // The throw ends the whole run, because Main catches nothing.
            if (frame > 30 * 120) throw new TimeoutException("Nothing happened in two minutes of play");
            Run(1 / 30f);
        }
    }

    /// <summary>Frames of a thirtieth of a second; after each, prints what changed on screen.</summary>
    private static void Run(float seconds)
    {
        // The 0.001 tolerance stops float sums from adding a frame. Run(0.1f) steps at t = 0,
        // 0.033 and 0.067 and then stops even if the sum lands just under 0.1. Run(1/30f) gives
        // one frame.
        for (float t = 0; t < seconds - 0.001f; t += 1 / 30f)
        {
            Host.Frame(1 / 30f);
            // Tweeners playing forward are treated as the open windows.
            Show("windows", string.Join(", ", Object.FindObjectsOfType<UITweener>().Where(w => w.direction == AnimationOrTween.Direction.Forward).Select(w => w.name)));
            // Score, lasso and board are read only in the cancha, and only once the Nome label has
            // text.
            if (Application.loadedLevelName != Constants.SN_CANCHA || Text("Nome") == "") continue;
            Show("score", Text("Nome") + ": " + Text("Pontos") + " points, cerradas " + Text("Cerradas") + ", julgadas " + Text("Julgadas") + ", bonus " + Text("MultiplicadorLabel"));
            GameObject lacada = GameObject.Find("LacadaLabel");
            // LacadaLabel is built hidden, and GameObject.Find does not see it then, so the null
            // case is shown as empty.
            Show("lasso", lacada == null ? "" : lacada.GetComponent<UILabel>().text);
            // The board's second material is the one checked. Its texture is null until an image
            // has been put on it.
            Texture placa = GameObject.Find("ad_17").renderer.materials[1].mainTexture;
            Show("board", placa == null ? "" : "board ad_17 shows a " + placa.width + "x" + placa.height + " image");
        }
    }

    private static void Show(string what, string value)
    {
        // A value is printed only when it differs from the last one stored under the same key.
        if (shown.TryGetValue(what, out string before) && before == value) return;
        shown[what] = value;
        // Empty values are stored but not printed. A label that empties stays silent, and its next
        // text is printed again.
        if (value.Length > 0) Console.WriteLine("  " + what + ": " + value);
    }
}
