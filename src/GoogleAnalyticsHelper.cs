using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Builds analytics hits and sends them as a GET request for a tracking image. Settings are static,
/// so every caller shares one account and domain.
/// </summary>
public sealed class GoogleAnalyticsHelper : MonoBehaviour {

    private static string domain = string.Empty;
    private static string accountid;
    private static Hashtable requestParams = new Hashtable();

    public static GoogleAnalyticsHelper instance;
    public void Awake()
    {
        instance = this;
    }

    public static GoogleAnalyticsHelper Instance
    {
        get
        {
            return instance;
        }
    }

    //Berichten of events naar analytics.google.com worden verstuurd naar bovenstaande Domain en AccountId
    public static void Settings(string p_accountid, string p_domain) {
        domain = p_domain;
        accountid = p_accountid;
    }

    //Een pagina versturen
    public static void LogPage(string page) {
        LogEvent(page, string.Empty, string.Empty, string.Empty, 0);
    }

    //Een pagina versturen
    public static void LogEvent(string page, string category, string action, string opt_label, int opt_value) {
        // Until Settings has run with a non-empty domain, every call returns here and nothing is
        // sent.
        if (domain.Length == 0) {
            return;
        }

        // Range with int bounds excludes the upper bound, so rnd runs from 10000000 to 99999998.
        long rnd = UnityEngine.Random.Range(10000000,99999999);
        long random = UnityEngine.Random.Range(1000000000,2000000000);
        long date = GetEpochTime();
        string equal = "%3D";
        string pipe = "%7C";

        // Cookie values are rebuilt on each call from fresh random numbers, so no visitor identity
        // carries over between hits.
        string cookie = rnd + "." + random+ "." + date + "." + date + "." + date+ ".2" + WWW.EscapeURL(";") + WWW.EscapeURL("+");
        string utmccn = "utmcsr" + equal + "(direct)" + pipe + "utmccn" + equal + "(direct)" + pipe + "utmcmd" + equal + "(none)" + WWW.EscapeURL(";");
        string cookie2 = rnd + "." + date + "2.2.2." + utmccn;

        // Last part before page uri is 1 of 4 things
        //-: This is used for an analytics request from a native app
        //0: This is used for an analytics request from a flash app
        //1: This is used for an analytics request from a javascript page
        //5: This is used when analytics.js sends a request

        if (page.Length == 0) {
            // An empty page falls back to the current scene name.
            page = Application.loadedLevelName;
        }

        // The table is static and still holds the previous hit's parameters. It must be cleared
        // because Add throws on a repeated key.
        requestParams.Clear();
        requestParams.Add("utmwv","4.6.5");
        requestParams.Add("utmn",random);
        requestParams.Add("utmhn",WWW.EscapeURL(domain));
        requestParams.Add("utmcs","ISO-8859-1");
        requestParams.Add("utmsr", Screen.currentResolution.width + "x" + Screen.currentResolution.height);
        requestParams.Add("utmsc", "24-bit");
        requestParams.Add("utmul","nl");
        requestParams.Add("utmje","0");
        requestParams.Add("utmfl","-");
        requestParams.Add("utmdt",WWW.EscapeURL(page));
        requestParams.Add("utmhid",random);
        requestParams.Add("utmr", "-");
        requestParams.Add("utmp", page);
        requestParams.Add("utmac",accountid);
        requestParams.Add("utmcc", "__utma" + equal + cookie + "__utmz" + equal + cookie2);

        //https://developers.google.com/analytics/devguides/collection/analyticsjs/events
        if (category.Length > 0 && action.Length > 0) {
            // With category Game, action Start, label L and value 3 this gives 5(Game*Start*L)(3).
            // Without a label it gives 5(Game*Start) and the value is dropped.
            string strEvent = "5(" + category + "*" + action;
            //If there is an opt label we'll also add it...
            if (opt_label.Length > 0) {
                strEvent = strEvent + "*" + opt_label  + ")(" + opt_value.ToString() + ")";
            } else {
                strEvent = strEvent + ")";
            }
            requestParams.Add("utme",strEvent);
            requestParams.Add("utmt","event");
        }

        ArrayList arrayParams = new ArrayList();
        // Hashtable key order is unspecified, so the parameter order in the query can differ
        // between calls.
        foreach (string key in requestParams.Keys) {
            arrayParams.Add(key + "=" + requestParams[key]);
        }

        string strUri = "http://www.google-analytics.com/__utm.gif?" + String.Join("&",(string[])arrayParams.ToArray(typeof(string)));
        // Nothing here waits for the request to finish.
        WWW www = new WWW(strUri);
        if (www.error != null) {
            Debug.Log(www.error);
        }
    }

    //Get the epoch time seconds
    private static long GetEpochTime() {
        DateTime dtn = DateTime.Now;
        DateTime dte = Convert.ToDateTime("1/1/1970 0:00:00 AM");
        TimeSpan ts = dtn.Subtract(dte);
        // Whole seconds since 1970 by the local clock. For example, 1 day 2 h 3 min 4 s gives
        // ((26*60)+3)*60+4 = 93784.
        long result = (((((ts.Days * 24) + ts.Hours) * 60) + ts.Minutes) * 60) + ts.Seconds;
        return result;
    }
}
