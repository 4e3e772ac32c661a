/*
 * Downloads an image from the game server and puts it on the renderer's second material. LoadImage
 * builds the path from the player's UF and remoteImageName, while LoadImageFromUrl takes a path
 * relative to the server base.
 */
using UnityEngine;
using System.Collections;

public class LoadAdvertise : MonoBehaviour {

    public string remoteImageName;
	// Use this for initialization
	void Start () {
        LoadImage();
	}

    public void LoadImage() {
        StartCoroutine(LoadImage(Constants.SERVER_BASE_URL + Constants.SERVER_IMAGE_FOLDER + GameManager.gameManagerInstance.UF + "/" + remoteImageName));
    }

    public void LoadImageFromUrl(string relativeUrl)
    {
        StartCoroutine(LoadImage(Constants.SERVER_BASE_URL + relativeUrl));
    }

    IEnumerator LoadImage(string url)
    {
        WWW www = new WWW(url);
        // Wait for download to complete
        yield return www;

        // A failed download leaves the material unchanged; only the object named ad_17 gets the
        // image as its main texture, and every other object gets it as _DecalTex.
        if (www.error == null)
        {
            if (gameObject.name == "ad_17")
            {
                renderer.materials[1].mainTexture = www.texture;
            }
            else
            {
                renderer.materials[1].SetTexture("_DecalTex", www.texture);
            }
        }
    }
}
