/*
 * Holds the shared settings read by the other scripts: object, tag and scene names, server paths,
 * save keys, analytics settings, message keys, the native resolution and gameplay limits. The
 * fields are static but not readonly, so assigning one at runtime changes it for every reader.
 */
using UnityEngine;

/**
 * Classe contendo todas as constantes
 */
public class Constants : MonoBehaviour
{
    public static string OBJ_NAME_GAME_MANAGER = "GameManager";
    public static string OBJ_NAME_CANCHA_MANAGER = "CanchaManager";
    public static string OBJ_NAME_CANCHA_BTN_MANAGER = "CanchaButtonManager";

    /// <summary>
    /// CirculoScript switches its fade direction at this distance.
    /// </summary>
    public static float MAX_THROW_DISTANCE = 15;
    public static int LOOP_SCORE = 10;
    public static float LOOP_MULTIPLYER = 0.1f;

    public static string TAG_NAME_JOYSTICK = "Joystick";
    public static string TAG_NAME_CERRADA = "Cerrada";
    public static string TAG_NAME_JULGADA = "Julgada";
    public static string TAG_NAME_CHAO = "Chao";

    public static string SERVER_BASE_URL = "http://game-server.example/app/";
    public static string SERVER_IMAGE_FOLDER = "imagens/";
    public static string SERVER_LOAD_RANKING_SCRIPT = "ranking_csv.php";
    public static string SERVER_SEND_RANKING_SCRIPT = "ranking_send.php";

    public static string SN_MENU_INICIAL = "MenuInicial";
    public static string SN_ESCOLHA_CAVALO = "escolhaCavalo";
    public static string SN_ESCOLHA_GAUDERIO = "escolhaGauderio";
    public static string SN_CANCHA = "cancha";
    public static string SN_HELP = "Help";

    public static string LOCAL_SAVE_KEY = "MACANUDO_GAUCHO_SAVE";
    public static string UF_KEY = "MACANUDO_UF";
    /// <summary>
    /// UFS and ESTADOS are parallel by index: UFS[3] is "RS" and ESTADOS[3] is "Rio Grande do Sul".
    /// </summary>
    public static string[] UFS = { "MT", "MS", "PR", "RS", "SC" };
    public static string[] ESTADOS = { "Mato Grosso", "Mato Grosso do Sul", "Paraná", "Rio Grande do Sul", "Santa Catarina" };

    public static string GA_PAGE = "Macanudo";
    public static string GA_CATEGORY = "LacoMacanudo";
    public static string GA_ACCOUNT_ID = "UA-XXXXXXX-X";
    public static string GA_DOMAIN = "game-site.example";

    public static string MSG_GAME_OVER_1 = "txtGameOver1";
    public static string MSG_GAME_OVER_2 = "txtGameOver2";
    public static string MSG_CERRADA = "txtLacadaCerrada";
    public static string MSG_JULGADA = "txtLacadaJulgada!";
   

    /// <summary>
    /// AspasScript divides these by the screen's long and short sides, so a 2000 by 1000 screen
    /// gives a factor of 1.
    /// </summary>
    public static float NATIVE_WIDTH = 2000;
    public static float NATIVE_HEIGHT = 1000;

    public static int MAX_ROPE_LENGTH = 15;

}
