/*
 * On start, sets this UIPopupList to the language saved under "Language". When nothing is saved,
 * it picks English or Español from the system language and falls back to Português otherwise.
 */
using UnityEngine;

public class LangPopupScript : MonoBehaviour {

	private void Start () {
		string os = Application.systemLanguage.ToString();
		string lang = PlayerPrefs.GetString("Language");
		if(string.IsNullOrEmpty(lang)){
			if(os.Equals("English")){
				this.GetComponent<UIPopupList>().value = "English";
			}else if(os.Equals("Spanish")){
				this.GetComponent<UIPopupList>().value = "Español";
			}else{
				this.GetComponent<UIPopupList>().value = "Português";
			}
		}else{
			this.GetComponent<UIPopupList>().value = lang;
		}
	}
}
