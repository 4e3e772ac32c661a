// The engine's scenes, built in code: each one holds the objects, names, tags and clips its scripts reference.
using System;
using System.Linq;
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// This name is used only for the first scene. All other scene names come from Constants.
    /// </summary>
    public const string Intro = "Intro";

    /// <summary>The horse's shared materials, which the horse choice paints and the arena's horse wears.</summary>
    public static readonly Material cavaloMaterial = new Material { name = "Cavalo" };
    public static readonly Material crinaMaterial = new Material { name = "Crina" };

    /// <summary>
    /// Each scene name is paired with the method that builds it.
    /// </summary>
    public static void Register()
    {
        Host.AddScene(Intro, BuildIntro);
        Host.AddScene(Constants.SN_MENU_INICIAL, BuildMenuInicial);
        Host.AddScene(Constants.SN_ESCOLHA_CAVALO, BuildEscolhaCavalo);
        Host.AddScene(Constants.SN_ESCOLHA_GAUDERIO, BuildEscolhaGauderio);
        Host.AddScene(Constants.SN_CANCHA, BuildCancha);
        Host.AddScene(Constants.SN_HELP, BuildHelp);
    }

    public static void BuildIntro()
    {
        Console.WriteLine("[scene] " + Intro);
        GameObject logo = Obj("Logo");
        logo.AddComponent<PribeRelLogoIntro>();
        // The clip lasts 2 seconds and has an event named LoadScene at its end. PribeRelLogoIntro
        // sits on the same object, so it is there to receive the event.
        AnimationClip clip = new AnimationClip { length = 2 };
        clip.AddEvent(new AnimationEvent { functionName = "LoadScene", time = 2 });
        Animation animation = logo.AddComponent<Animation>();
        animation.AddClip(clip, "Logo");
        animation.Play("Logo");
    }

    public static void BuildMenuInicial()
    {
        Console.WriteLine("[scene] " + Constants.SN_MENU_INICIAL);
        // Each scene builds its own GameManager. GameManager.Awake keeps the first one, with
        // DontDestroyOnLoad, and destroys every later copy, so match state carries from scene to
        // scene.
        Obj(Constants.OBJ_NAME_GAME_MANAGER).AddComponent<GameManager>();
        Obj("GoogleAnalytics").AddComponent<GoogleAnalyticsLogEvent>();
        MainMenuButtonManager menu = Obj("MainMenuButtonManager").AddComponent<MainMenuButtonManager>();
        // Every clip here lasts 0.5 s and carries the name the menu plays.
        menu.LogoGameObject = Clips(Obj("Logo"), 0.5f, "Logo_Intro", "Logo_Outro");
        menu.JogarButtonGameObject = Clips(Obj("BotaoJogar"), 0.5f, "MainMenu_Button_Up", "MainMenu_Button_Down");
        menu.RakingButtonGameObject = Clips(Obj("BotaoRanking"), 0.5f, "MainMenu_Button_Up", "MainMenu_Button_Down");
        menu.SairButtonGameObject = Clips(Obj("BotaoSair"), 0.5f, "MainMenu_Button_Up", "MainMenu_Button_Down");
        // The windows start inactive and stay closed until the menu shows them.
        menu.JanelaJogarGameObject = Hidden(Clips(Obj("JanelaJogar"), 0.5f, "Jogar_Up", "Jogar_Down"));
        menu.JanelaRankingGameObject = Hidden(Clips(Obj("JanelaRanking"), 0.5f, "Ranking_Up", "Ranking_Down"));
        menu.JanelaSairGameObject = Hidden(Clips(Obj("JanelaSair"), 0.5f, "Sair_Up", "Sair_Down"));
        // The multiplayer window reuses the exit window's clip names.
        menu.JanelaMultiplayerGameObject = Hidden(Clips(Obj("JanelaMultiplayer"), 0.5f, "Sair_Up", "Sair_Down"));
        // The players label starts at "2", which Program's two increments move on from.
        menu.MultiPlayerLabel = Label("Jogadores", menu.JanelaMultiplayerGameObject, "2");
        menu.uiPopupList = Obj("Idioma").AddComponent<UIPopupList>();
        menu.uiPopupList.gameObject.AddComponent<LangPopupScript>();

        // The table sits inside the ranking window, and its children are the rows that Program's
        // PrintRanking reads.
        GameObject tabela = Obj("Tabela", menu.JanelaRankingGameObject);
        tabela.AddComponent<UITable>();
        RankingScript ranking = tabela.AddComponent<RankingScript>();
        ranking.TituloPontuacaoLabel = Label("Titulo", menu.JanelaRankingGameObject);
        // The row prefab is a scene object outside the table, so it is not listed as a row itself.
        // Its three labels give each row the column names that PrintRanking looks up.
        ranking.LinhaRankingPrefab = Obj("LinhaRanking");
        foreach (string coluna in new[] { "Posicao", "Nome", "Pontuacao" }) Label(coluna, ranking.LinhaRankingPrefab);
    }

    public static void BuildEscolhaCavalo()
    {
        Console.WriteLine("[scene] " + Constants.SN_ESCOLHA_CAVALO);
        Obj(Constants.OBJ_NAME_GAME_MANAGER).AddComponent<GameManager>();
        Obj("EscolhaCavaloButtonManager").AddComponent<EscolhaCavaloButtonManager>();
        // Three horses, of which Program picks the second one found.
        foreach (string pelagem in new[] { "Tordilho", "Zaino", "Gateado" })
        {
            GameObject cavalo = Obj("Cavalo " + pelagem);
            cavalo.AddComponent<UISprite>();
            SkinScript skin = cavalo.AddComponent<SkinScript>();
            // Each 1×1 texture is named after its coat, which is the name Program prints once the
            // coat is painted onto the shared material.
            skin.targetTexture = new Texture2D(1, 1) { name = pelagem };
            skin.targetMaterial = cavaloMaterial;
            skin.targetTexture2 = new Texture2D(1, 1) { name = "Crina " + pelagem };
            // Every horse paints the same two static materials, so the chosen textures reach the
            // cancha's horse without any copying.
            skin.targetMaterial2 = crinaMaterial;
        }
    }

    public static void BuildEscolhaGauderio()
    {
        Console.WriteLine("[scene] " + Constants.SN_ESCOLHA_GAUDERIO);
        Obj(Constants.OBJ_NAME_GAME_MANAGER).AddComponent<GameManager>();
        EscolhaGauchoButtonManager buttons = Obj("EscolhaGauchoButtonManager").AddComponent<EscolhaGauchoButtonManager>();
        buttons.selectButtom = Obj("BotaoSelecionar").AddComponent<UIButton>();
    }

    public static void BuildHelp()
    {
        Console.WriteLine("[scene] " + Constants.SN_HELP);
        SlideShow slides = Obj("SlideShow").AddComponent<SlideShow>();
        // Three help images named "Ajuda 1" to "Ajuda 3", all built inactive. The web list is left
        // empty.
        slides.imagesMobile = Enumerable.Range(1, 3).Select(i => Hidden(Obj("Ajuda " + i))).ToArray();
        slides.imagesWeb = new GameObject[0];
    }

    /// <summary>
    /// The track runs along z, in metres from the gate: markers every 10, the line at 100 and the waypoint beyond it.
    /// The rider starts behind the bull, with the rope in hand and the camera over the shoulder.
    /// </summary>
    public static void BuildCancha()
    {
        Console.WriteLine("[scene] " + Constants.SN_CANCHA);
        Obj(Constants.OBJ_NAME_GAME_MANAGER).AddComponent<GameManager>();
        Obj(Constants.OBJ_NAME_CANCHA_MANAGER).AddComponent<CanchaManager>();
        CanchaButtonManager buttons = Obj(Constants.OBJ_NAME_CANCHA_BTN_MANAGER).AddComponent<CanchaButtonManager>();

        // The ground is a solid 400 × 400 box centred at z = 50. Its top face is at y = 0, since
        // the centre is 0.5 below and the box is 1 high.
        Box(Obj("Chao", null, 0, -0.5f, 50), new Vector3(400, 1, 400), Constants.TAG_NAME_CHAO, false);
        // The gate stands 2 metres behind the start, with open, close and idle clips.
        Clips(Obj("Portao", null, 0, 0, -2), 1, "open", "close", "idle").AddComponent<OpenGate>();
        DistanceTriggerScript inicial = Marker("00 inicio", 0);
        // Markers at 10 to 90 metres go to the bull as its distance markers. The 0 marker is
        // handed over separately as the starting one.
        GameObject[] marcadores = Enumerable.Range(1, 9).Select(i => Marker(i * 10 + "m", i * 10).gameObject).ToArray();
        // This marker's currentDistance of 100 makes DistanceTriggerScript set chegouNos100Metros
        // when the bull enters it. If the bull was not roped, that also ends the game.
        Marker("100m", 100);
        // The waypoint lies 18 metres past the line, where ThirdPersonController sends the rider
        // after the 100 metre mark.
        GameObject waypoint = Obj("Waypoint", null, 0, 1, 118);

        // The bull starts 2 metres in, 12 metres ahead of the rider, with an idle clip and four
        // running clips.
        GameObject boi = Clips(Obj("Boi", null, 0, 1, 2), 1, "idleBoi", "corridaBoi Cabeca Baixa", "corridaBoi Cabeca Baixa Media", "corridaBoi Cabeca Alta", "corridaBoi");
        BullMovementScript bull = boi.AddComponent<BullMovementScript>();
        Obj("low", boi).AddComponent<Renderer>();
        // Six horn boxes share one local spot, each tagged as a cerrada. Program aims at whichever
        // AspasScript it finds first.
        for (int i = 1; i <= 6; i++)
        {
            Box(Obj("aspas_" + i, boi, 0, 0.9f, 1.2f), new Vector3(0.6f, 0.3f, 0.3f), Constants.TAG_NAME_CERRADA, false).gameObject.AddComponent<AspasScript>();
        }
        // The neck box is tagged as a julgada. By Player, a julgada scores without the multiplier
        // and resets the multiplier to 1.
        Box(Obj("Pescoco", boi, 0, 0.35f, 0.6f), new Vector3(1, 0.6f, 0.6f), Constants.TAG_NAME_JULGADA, false);

        // The 0.5 s "lacar" clip is the one ThirdPersonController.lacar plays.
        GameObject gaucho = Clips(Obj("Gaucho", null, 0, 1, -10), 0.5f, "lacar");
        ThirdPersonController rider = gaucho.AddComponent<ThirdPersonController>();
        gaucho.AddComponent<AudioSource>().Play();
        // The rider's renderer wears the two shared horse materials, so the coat picked earlier
        // shows here.
        gaucho.AddComponent<Renderer>().materials = new[] { cavaloMaterial, crinaMaterial };
        // The rope hangs off the rider, half a metre to the side and one metre up. Distances to
        // the target are measured from here.
        ExtendRopeScript rope = Obj("Laco", gaucho, 0.5f, 1, 0.5f).AddComponent<ExtendRopeScript>();
        ThrowLasso lasso = gaucho.AddComponent<ThrowLasso>();
        lasso.ropeGO = rope.gameObject;
        lasso.lacoWin = Obj("LacoWin", gaucho).AddComponent<AudioSource>().transform;
        lasso.lacoSpot = Obj("LacoSpot", gaucho).AddComponent<AudioSource>().transform;
        lasso.lacoSound = new AudioClip();
        // The lasso label is created hidden and is not parented.
        lasso.lacadaLabelGo = Hidden(Label("LacadaLabel", null).gameObject);
        GameObject camera = Obj("Main Camera", gaucho, 0, 3, -6);
        // The "MainCamera" tag is what lets Camera.main find this camera when Program turns aim
        // points into screen taps.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        // The camera sits 3 up and 6 behind the rider and looks forward and a little down.
        camera.transform.localRotation = Quaternion.LookRotation(new Vector3(0, -0.2f, 1));

        // Bull, rider and rope all get their references here, after every object exists.
        bull.targetTransformRef = gaucho.transform;
        bull.waypointTransformRef = waypoint.transform;
        bull.marcadoresDeDistancia = marcadores;
        bull.marcadorInicial = inicial.gameObject;
        rider.boiTransformRef = boi.transform;
        rider.waypointTransformRef = waypoint.transform;
        rope.boiTransformRef = boi.transform;

        // These HUD label names are the ones Program reads each frame: Nome, Pontos, Cerradas,
        // Julgadas and MultiplicadorLabel.
        Info("Nome", null).playerName = true;
        Info("Pontos", null).playerScore = true;
        PlayerInfoScript cerradas = Info("Cerradas", null);
        cerradas.cerrada = true;
        cerradas.sufixo = "txtPt3";
        Info("Julgadas", null).julgada = true;
        MultiplicadorScript multiplicador = Clips(Obj("Multiplicador"), 0.3f, "Multiplicador_In", "Multiplicador_Out").AddComponent<MultiplicadorScript>();
        multiplicador.label = Label("MultiplicadorLabel", multiplicador.gameObject);
        GameObject circulo = Obj("Circulo", boi);
        circulo.AddComponent<Renderer>();
        // The circle is a child of the bull, with the rope as its source and the bull as its
        // target.
        CirculoScript circuloScript = circulo.AddComponent<CirculoScript>();
        circuloScript.source = rope.gameObject;
        circuloScript.target = boi;
        GameObject config = Obj("BotaoConfig");
        config.AddComponent<UIButton>();
        config.AddComponent<EnableDisableConfig>();
        GameObject torcida = Obj("Torcida");
        torcida.AddComponent<AudioSource>();
        torcida.AddComponent<PlaySound>().sound = new[] { new AudioClip(), new AudioClip() };
        Obj("QR").AddComponent<SinMovement_QR2>();
        // Two boards stand 3 up at z = 50, at x = −8 and x = 8. Each has two materials, and
        // Program checks the second one on ad_17.
        Placa("ad_17", "placa_17.png", -8);
        Placa("ad_05", "placa_05.png", 8);

        buttons.cavaloSound = gaucho;
        // Windows come from Window, so each starts hidden with a 0.3 s tweener. Program lists as
        // open the windows whose tweener plays forward.
        buttons.iniciarLacadaWindow = Window("JanelaIniciarLacada");
        buttons.configWindow = Window("JanelaConfig");
        // The state popup lives inside the config window, where Program's ChooseState finds it.
        Obj("Estado", buttons.configWindow).AddComponent<UIPopupList>().gameObject.AddComponent<EstadoScript>();
        buttons.gameOverSingleWindow = Window("JanelaGameOver");
        // These two labels are what Program prints as the game-over message and score.
        Info("MensagemGameOver", buttons.gameOverSingleWindow).gameOverMessage = true;
        Info("PontuacaoTexto", buttons.gameOverSingleWindow).playerScoreText = true;
        GameObject enviar = Obj("BotaoEnviarPontuacao", buttons.gameOverSingleWindow);
        enviar.AddComponent<UIButton>();
        enviar.AddComponent<SendScoreButtonScript>();
        buttons.submeterWindow = Window("JanelaSubmeter");
        // The nickname and email labels are the ones Program fills before clicking this button.
        SubmeterScoreScript submeter = Obj("BotaoSubmeter", buttons.submeterWindow).AddComponent<SubmeterScoreScript>();
        submeter.nomeLabel = Label("Apelido", buttons.submeterWindow);
        submeter.emailLabel = Label("Email", buttons.submeterWindow);
        // The multiplayer round-end and winner windows are built as well, though Program plays
        // only single player.
        buttons.roundEndMultiWindow = Window("JanelaFimDaRodada");
        Label("Eliminados", buttons.roundEndMultiWindow).gameObject.AddComponent<RoundInfoScript>().eliminados = true;
        Label("Competindo", buttons.roundEndMultiWindow).gameObject.AddComponent<RoundInfoScript>().competindo = true;
        buttons.gameOverMultiWindow = Window("JanelaVencedor");
        Info("Vencedor", buttons.gameOverMultiWindow).playerName = true;
    }

    /// <summary>
    /// The position is set after parenting, so x, y and z are relative to the parent when one is
    /// given and world coordinates otherwise.
    /// </summary>
    private static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    private static GameObject Hidden(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// All clips on one object get the same length, and each is added under the name a script
    /// plays.
    /// </summary>
    private static GameObject Clips(GameObject go, float length, params string[] names)
    {
        Animation animation = go.AddComponent<Animation>();
        foreach (string name in names) animation.AddClip(new AnimationClip { length = length }, name);
        return go;
    }

    private static UILabel Label(string name, GameObject parent, string text = "")
    {
        UILabel label = Obj(name, parent).AddComponent<UILabel>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// Adds a label with PlayerInfoScript on it. The caller sets the flag that says which value it
    /// shows.
    /// </summary>
    private static PlayerInfoScript Info(string name, GameObject parent) => Label(name, parent).gameObject.AddComponent<PlayerInfoScript>();

    private static GameObject Window(string name)
    {
        GameObject window = Obj(name);
        window.AddComponent<UITweener>().duration = 0.3f;
        return Hidden(window);
    }

    /// <summary>
    /// The tag goes on the object, not the collider. Triggers only report overlap, while solid
    /// boxes block.
    /// </summary>
    private static BoxCollider Box(GameObject go, Vector3 size, string tag, bool trigger)
    {
        go.tag = tag;
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        return box;
    }

    private static DistanceTriggerScript Marker(string name, int distance)
    {
        // A trigger 400 wide, 4 high and 1.5 deep, so anything crossing this z line passes through
        // it.
        DistanceTriggerScript marker = Box(Obj(name, null, 0, 1, distance), new Vector3(400, 4, 1.5f), "Untagged", true).gameObject.AddComponent<DistanceTriggerScript>();
        marker.currentDistance = distance;
        // The next distance is capped at 100: the 0 marker gives 10, the 90 marker 100 and the 100
        // marker stays at 100.
        marker.nextDistance = Math.Min(distance + 10, 100);
        return marker;
    }

    private static void Placa(string name, string image, float x)
    {
        GameObject placa = Obj(name, null, x, 3, 50);
        // Two empty materials. LoadAdvertise is given the remote image name to fetch for this
        // board.
        placa.AddComponent<Renderer>().materials = new[] { new Material(), new Material() };
        placa.AddComponent<LoadAdvertise>().remoteImageName = image;
    }
}
