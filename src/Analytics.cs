/*
 * Persistent analytics singleton. On Awake it builds a user-agent string from Android device info,
 * restores the cached placement values, country and cohort from PlayerPrefs, counts the session,
 * records the install date and registers the session with the tracking server. For the first few
 * sessions it fetches the advertising id before registering. The server reply can update country,
 * cohort and the placement value table, and each is written back to PlayerPrefs for the next
 * launch. SendClick, called by AdManager, drops repeated clicks, logs click milestones and
 * purchase-value events, and queues a click report to the server one at a time. Retention-day
 * events are sent a few seconds after the first InitializePlugins call.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using SimpleJSON;
using UnityEngine;
using Firebase.Analytics;
using Facebook.Unity;

public class Analytics : MonoBehaviour {
    public static Analytics instance = null;

    [HideInInspector]
    public GoogleAnalyticsV4 googleAnalytics;
    public GoogleAnalyticsV4 ga_Prefab;

    bool pluginInitiated = false;

    private string install_date;
    private int sessionCount;
    private string last_clicked_placement = string.Empty;
    private float last_time_clicked;
    bool uploadingData = false;
    /// <summary>
    /// Value per ad placement, keyed by the part of the unit id after the slash. It is filled from
    /// the cached "cperc" JSON or the server's "p" field, where each entry is a [placement, value]
    /// array.
    /// </summary>
    private Dictionary <string, double> CPCs = new Dictionary<string, double>();
    private string country = string.Empty;
    private string game;
    private string cohortid = string.Empty;
    bool applovinInitiated = false;

    private string adwords_user_agent;
    private string idfa = "0000-00000-00000-00000";
    private bool idfa_limitad;
    public bool firstOpenEver;

    public static Analytics Instance {
        get {
            return instance;
        }
    }

    void Awake () {
        if(instance != null && instance != this) {
            Destroy(gameObject);
            return;
        }

        adwords_user_agent = Application.identifier + "/" + Application.version;
        AndroidJavaClass ajc = new AndroidJavaClass("games.loop.androidinfos.GetAndroidInfos");
        // The result reads "identifier/version (Android os; locale; device; build)", built from a
        // native helper class through AndroidJavaClass, which only works on Android.
        adwords_user_agent += " (Android " + ajc.CallStatic<string>("os_version") + "; " + ajc.CallStatic<string>("locale") + "; " + ajc.CallStatic<string>("device") + "; " + ajc.CallStatic<string>("build") + ")";

        instance = this;
        // Uses the third dot-separated segment of the application identifier, lowercased. The
        // identifier must have at least three segments, or the index throws.
        game = Application.identifier.Split('.')[2].ToLower();
        if(PlayerPrefs.HasKey("cperc")) {
            JSONNode perCPC = JSON.Parse(PlayerPrefs.GetString("cperc"));
            int i = 0, len = perCPC.Count;
            for(; i < len; i++) {
                // Entries missing either element are skipped; if a placement repeats, its last
                // value wins.
                if(perCPC[i][0] != null && perCPC[i][1] != null) {
                    if(CPCs.ContainsKey(perCPC[i][0].Value)) {
                        CPCs[perCPC[i][0].Value] = perCPC[i][1].AsDouble;
                    }
                    else {
                        CPCs.Add(perCPC[i][0].Value, perCPC[i][1].AsDouble);
                    }
                }
            }
        }
        country = "FR";
        if(PlayerPrefs.HasKey("countrycode")) {
            country = PlayerPrefs.GetString("countrycode");
        }
        if(PlayerPrefs.HasKey("cohortid")) {
            cohortid = PlayerPrefs.GetString("cohortid");
        }

        firstOpenEver = false;
        SetInstallDate();
        // sessionCount has already been incremented, so only sessions 1 to 4 fetch the advertising
        // id. If the async request isn't supported it returns false and the session registers
        // without the id. Otherwise registration waits for the callback.
        if(sessionCount < 5) {
            if(!Application.RequestAdvertisingIdentifierAsync(
                   (string advertisingId, bool trackingEnabled, string error) => {
                idfa = advertisingId;
                idfa_limitad = !trackingEnabled;
                RegisterSession();
            })) {
                RegisterSession();
            }
        }
        else {
            RegisterSession();
        }
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Reads the persisted session counter and stores it plus one (a stored 2 becomes 3), along
    /// with today's UTC date as the last session. On a first launch, where no install date is
    /// stored, it saves today as the install date and sets firstOpenEver, which holds back ads and
    /// retention events for this run.
    /// </summary>
    void SetInstallDate () {
        var now = System.DateTime.UtcNow;
        string dateString = now.ToString("yyyy-MM-dd");

        sessionCount = 0;
        if(PlayerPrefs.HasKey("session_count")) {
            sessionCount = PlayerPrefs.GetInt("session_count");
        }

        if(PlayerPrefs.HasKey("install_date")) {
            install_date = PlayerPrefs.GetString("install_date");
        }
        else {
            install_date = dateString;
            PlayerPrefs.SetString("install_date", dateString);
            firstOpenEver = true;
        }
        sessionCount++;
        PlayerPrefs.SetInt("session_count", sessionCount);
        PlayerPrefs.SetString("last_session", dateString);
    }

    // Use this for initialization
    void Start () {
        FB.Init(() => {
            FB.ActivateApp();
        });

        FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventLogin);
        // Retention reporting is scheduled with the session; the ad SDK starts with the ads.
        InitializePlugins();
        // Ads start here only from the second launch onward.
        if(!firstOpenEver && AdManager.instance != null) {
            AdManager.instance.InitiateAdvertising();
            InitializePlugins();
        }
    }

    void RegisterSession () {
        StartCoroutine(RegisteringSession());
    }

    IEnumerator RegisteringSession () {
        // The query carries game, version and install date, plus country and cohort when known.
        // The advertising id and user-agent are added only for early sessions.
        string url = "https://track.studio.example/analytics/newsession.php?g=" + game + "&v=" + Application.version + "&i=" + install_date;
        if(PlayerPrefs.HasKey("countrycode")) {
            url += "&cc=" + PlayerPrefs.GetString("countrycode");
        }
        if(PlayerPrefs.HasKey("cohortid")) {
            url += "&cid=" + PlayerPrefs.GetString("cohortid");
        }
        if(sessionCount < 5) {
            url += "&idfa=" + idfa + "&la=" + (idfa_limitad ? "1": "0") + "&ua=" + WWW.EscapeURL(adwords_user_agent);
        }
        WWW www = new WWW(url);
        yield return www;
        if(!string.IsNullOrEmpty(www.error)) {
            // On a network error the whole registration is retried after 30 seconds, and again
            // after every further error.
            Invoke("RegisterSession", 30);
        }
        else {
            if(string.IsNullOrEmpty(www.error) && !string.IsNullOrEmpty(www.text)) {
                JSONNode ns = JSON.Parse(www.text);
                // Replies that fail to parse, or aren't JSON objects, are ignored and nothing is
                // stored.
                if(ns.IsNull || !ns.IsObject) {
                    yield break;
                }

                if(ns["cc"] != null) {
                    country = ns["cc"].Value;
                    PlayerPrefs.SetString("countrycode", country);
                }
                if(ns["cid"] != null) {
                    cohortid = ns["cid"].Value;
                    PlayerPrefs.SetString("cohortid", cohortid);
                };
                if(ns["p"] != null) {
                    // The server table replaces the cached one entirely and is saved as "cperc"
                    // for the next Awake.
                    CPCs.Clear();
                    JSONNode perCPC = ns["p"];
                    int i = 0, len = perCPC.Count;
                    for(; i < len; i++) {
                        if(perCPC[i][0] != null && perCPC[i][1] != null) {
                            if(CPCs.ContainsKey(perCPC[i][0].Value)) {
                                CPCs[perCPC[i][0].Value] = perCPC[i][1].AsDouble;
                            }
                            else {
                                CPCs.Add(perCPC[i][0].Value, perCPC[i][1].AsDouble);
                            }
                        }
                    }
                    PlayerPrefs.SetString("cperc", perCPC.ToString());
                }
            }
        }
    }

    public void InitializePlugins () {
        // The first call schedules retention reporting. The second and later calls run the SDK
        // initialization guarded by applovinInitiated, exactly once.
        if(pluginInitiated) {
            if(!applovinInitiated) {
                applovinInitiated = true;
                AppLovin.InitializeSdk();
            }
            return;
        }
        pluginInitiated = true;
        StartCoroutine(InitializingPlugins());
    }

    IEnumerator InitializingPlugins () {
        yield return new WaitForSeconds(4f);

        SetRetentionInfo();
    }

    void SetRetentionInfo () {
        if(firstOpenEver || !PlayerPrefs.HasKey("install_date")) {
            return;
        }

        // The date is parsed with the same format it was stored in.
        System.DateTime ins_date = System.DateTime.ParseExact(PlayerPrefs.GetString("install_date"), "yyyy-MM-dd", CultureInfo.InvariantCulture);

        for(int i = 3; i < 8; i++) { // from D+3 to D+7 we send the events
            // Each milestone is keyed in PlayerPrefs, so it is sent once ever. Several can fire
            // together: a first check 6 days after install sends D3 through D6.
            if((System.DateTime.Now - ins_date).TotalDays >= i && !PlayerPrefs.HasKey("D" + i.ToString())) {
                string eventName = "D" + i.ToString();
                PlayerPrefs.SetInt(eventName, 0);
                FirebaseAnalytics.LogEvent(eventName, "reached", 0d);
            }
        }
    }

    public void GA (string page, string category = "", string action = "", int amount = 0) {
        // Reuses the existing GoogleAnalyticsV4 instance or spawns the prefab stamped with the app
        // version. An empty category logs a screen view; otherwise it logs an event.
        googleAnalytics = GoogleAnalyticsV4.getInstance();
        if(googleAnalytics == null) {
            ga_Prefab.bundleVersion = Application.version;
            googleAnalytics = Instantiate(ga_Prefab, Vector3.zero, Quaternion.identity);
        }
        if(category == string.Empty) {
            googleAnalytics.LogScreen(page);
        }
        else {
            googleAnalytics.LogEvent(page, category, action, amount);
        }
    }

    public void SendClick (string network, string placement) {
        // A click on the same placement within 10 s of real time is dropped entirely, with no
        // Firebase event and no server report. A click on a different placement starts a new
        // window.
        if(last_clicked_placement == placement && (last_time_clicked + 10) > Time.realtimeSinceStartup) {
            return;
        }
        last_clicked_placement = placement;
        last_time_clicked = Time.realtimeSinceStartup;

        // A unit id "a/b" is reduced to "b", the form used as the CPC key and in the server
        // report.
        if(placement.IndexOf("/") > -1) {
            placement = placement.Substring(placement.IndexOf("/") + 1);
        }

        // acicount steps from 1 to 4, and each click logs the next milestone event once. Once the
        // count reaches 4, further clicks log no milestone.
        if(PlayerPrefs.HasKey("acicount")) {
            if(PlayerPrefs.GetInt("acicount") == 3) {
                FirebaseAnalytics.LogEvent("ad_click_loop_4", "clicked", 0d);
                PlayerPrefs.SetInt("acicount", 4);
            }
            else if(PlayerPrefs.GetInt("acicount") == 2) {
                FirebaseAnalytics.LogEvent("ad_click_loop_3", "clicked", 0d);
                PlayerPrefs.SetInt("acicount", 3);
            }
            else if(PlayerPrefs.GetInt("acicount") == 1) {
                FirebaseAnalytics.LogEvent("ad_click_loop_2", "clicked", 0d);
                PlayerPrefs.SetInt("acicount", 2);
            }
        }
        else {
            FirebaseAnalytics.LogEvent("ad_click_loop", "clicked", 0d);
            PlayerPrefs.SetInt("acicount", 1);
        }

        // Only placements present in CPCs produce a purchase event, valued in EUR. The Facebook
        // purchase also needs FB to be initialized.
        if(CPCs.ContainsKey(placement)) {
            FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventEcommercePurchase, new Parameter[]{
                new Parameter(FirebaseAnalytics.ParameterCurrency, "EUR"),
                new Parameter(FirebaseAnalytics.ParameterValue, CPCs[placement])
            });
            if(FB.IsInitialized) {
                Dictionary <string, object> parameter = new Dictionary <string, object>();
                parameter.Add("network", network);
                parameter.Add("placement", placement);
                FB.LogPurchase((float)CPCs[placement], "EUR", parameter);
            }
        }
        StartCoroutine(SendingClick(network, placement));
    }

    IEnumerator SendingClick (string network, string placement) {
        // Reports go out one at a time: a waiting report checks every 2 s until the one in flight
        // finishes. The reply is not read, and the flag is cleared whether the request succeeded
        // or not.
        while(uploadingData) {
            yield return new WaitForSeconds(2f);
        }
        uploadingData = true;

        string url = "https://track.studio.example/analytics/adclick.php?n=" + network + "&p=" + placement + "&c=" + cohortid;

        WWW www = new WWW(url);
        yield return www;
        uploadingData = false;
    }
}
