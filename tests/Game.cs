using System;
using System.Linq;
using AnimationOrTween;
using UnityEngine;
using Object = UnityEngine.Object;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Opens the start's scenes in the engine stand-in and plays frames and taps, as the start does.</summary>
static class Game
{
    static Game() { Scenes.Register(); }

    public static CanchaManager Cancha => CanchaManager.canchaManagerInstance;
    public static CanchaButtonManager Windows => CanchaManager.canchaManagerInstance.canchaButtonManagerRef;
    public static Player Current => GameManager.gameManagerInstance.currentPlayer;

    /// <summary>A new start: no objects left, preferences cleared unless kept, then the scene with its scripts started.</summary>
    public static void Open(string scene, bool keepPrefs = false)
    {
        foreach (GameObject go in Object.FindObjectsOfType<GameObject>()) Object.DestroyImmediate(go);
        if (!keepPrefs) PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Application.LoadLevel(scene);
        Run(0.1f);
    }

    public static void Run(float seconds)
    {
        for (float t = 0; t < seconds; t += 1 / 30f) Host.Frame(1 / 30f);
    }

    public static bool RunUntil(Func<bool> done, float seconds = 60)
    {
        for (float t = 0; t < seconds && !done(); t += 1 / 30f) Host.Frame(1 / 30f);
        return done();
    }

    public static T Find<T>() where T : Object => Object.FindObjectsOfType<T>().First();

    public static string Text(string label) => GameObject.Find(label).GetComponent<UILabel>().text;

    /// <summary>Open and played forward: a hidden window keeps its object active.</summary>
    public static bool Shown(GameObject window) => window.activeSelf && window.GetComponent<UITweener>().direction == Direction.Forward;

    /// <summary>Closes the arena's start window and plays until the gate has opened and the chase is on.</summary>
    public static void StartRound()
    {
        Windows.HideIniciarLacadaWindow();
        Run(1.5f);
    }

    public static Vector3 Horns => Find<AspasScript>().transform.position;

    /// <summary>Releases on the point's place on screen during one frame.</summary>
    public static void Tap(Vector3 point)
    {
        Host.Release(Camera.main.WorldToScreenPoint(point));
        Host.Frame(1 / 30f);
    }
}
