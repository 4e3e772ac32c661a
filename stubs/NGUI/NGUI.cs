// Stand-in for the NGUI interface library: the widgets, tween, table, helpers and localization that the game's scripts call.
using System.Collections.Generic;
using AnimationOrTween;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget
{
}

public class UIButton : MonoBehaviour
{
    public bool isEnabled = true;
}

public class UIPopupList : MonoBehaviour
{
    public string value;
}

/// <summary>Plays its window in or out over duration seconds.</summary>
public class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public Direction direction = Direction.Reverse;
    public void PlayForward() { direction = Direction.Forward; }
    public void PlayReverse() { direction = Direction.Reverse; }
}

/// <summary>Lays its children out in rows, in their order, when asked to.</summary>
public class UITable : MonoBehaviour
{
    public bool repositionNow;

    void LateUpdate()
    {
        if (!repositionNow) return;
        repositionNow = false;
        int row = 0;
        foreach (Transform child in transform) child.localPosition = new Vector3(0, -40 * row++, 0);
    }
}

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab);
        go.transform.parent = parent.transform;
        go.transform.localPosition = Vector3.zero;
        return go;
    }
}

/// <summary>
/// Texts by key, from the language file (Resources/&lt;language&gt;.txt, "key = value" lines) named by currentLanguage,
/// which starts from the saved "Language" preference.
/// </summary>
public class Localization : MonoBehaviour
{
    private static Localization mInstance;
    private Dictionary<string, string> mDictionary = new Dictionary<string, string>();
    private string mLanguage;

    public static Localization instance
    {
        get
        {
            if (mInstance == null)
            {
                GameObject go = new GameObject("Localization");
                DontDestroyOnLoad(go);
                mInstance = go.AddComponent<Localization>();
                mInstance.currentLanguage = PlayerPrefs.GetString("Language", "Português");
            }
            return mInstance;
        }
    }

    public string currentLanguage
    {
        get { return mLanguage; }
        set
        {
            TextAsset asset = Resources.Load(value) as TextAsset;
            if (asset == null) return;
            mLanguage = value;
            mDictionary.Clear();
            foreach (string line in asset.text.Split('\n'))
            {
                int equals = line.IndexOf('=');
                if (equals > 0) mDictionary[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
            }
        }
    }

    /// <summary>An unknown key gives the key itself.</summary>
    public string Get(string key)
    {
        string value;
        return mDictionary.TryGetValue(key, out value) ? value : key;
    }
}
