/*
 * A private LoadScene method loads the Constants.SN_MENU_INICIAL scene.
 */
using UnityEngine;

public class PribeRelLogoIntro : MonoBehaviour {
    #region UNITERY FUNCTIONS
    private void LoadScene (int levelNumber) {
        Application.LoadLevel(Constants.SN_MENU_INICIAL);
    }
    #endregion
}
