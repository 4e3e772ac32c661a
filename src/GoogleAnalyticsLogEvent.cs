/*
 * Configures GoogleAnalyticsHelper in Start and sends one event, skipped when no network is
 * reachable. The category enum is sent as the event action and the action enum as its label.
 */
using UnityEngine;

public class GoogleAnalyticsLogEvent : MonoBehaviour {
    public GaCategory category;
    public GaAction action;
    public int gaValue = 1;

    void Start () {
        GoogleAnalyticsHelper.Settings(Constants.GA_ACCOUNT_ID, Constants.GA_DOMAIN);
        logEvent(category.ToString(), action.ToString(), gaValue);
    }

    private void logEvent(string category, string action, int value) {
        if (Application.internetReachability != NetworkReachability.NotReachable) {
            GoogleAnalyticsHelper.LogEvent(Constants.GA_PAGE, Constants.GA_CATEGORY, category, action, value);
        }
    }
}
