/*
 * Steps through the mobile images one click at a time, then loads the menu scene once past the
 * last.
 */
using UnityEngine;

public class SlideShow : MonoBehaviour 
{
	public GameObject[] imagesMobile;
	public GameObject[] imagesWeb;

	private GameObject[] images;
	private int currentIndex;

	private void Start () 
	{
		images = imagesMobile;		
		// currentIndex defaults to 0, showing the first image.
		images[currentIndex].SetActive(true);
	}
	
	private void OnClick()
	{
		currentIndex++;

		if(currentIndex < images.Length)
		{
			images[currentIndex-1].SetActive(false);
			images[currentIndex].SetActive(true);
		}
		else
		{
			LoadScene();
		}
	}

	public void LoadScene()
	{
		Application.LoadLevel(Constants.SN_MENU_INICIAL);
	}
}
