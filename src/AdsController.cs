/*
 * Persistent ad router. On first Awake it creates named placements and downloads a JSON config
 * that fills each placement with networks, show counts, priorities and frequencies. If the
 * download fails or times out, fixed defaults are used instead, and either path then loads scene
 * 1. Interstitial, video and banner requests pick a network from the placement and dispatch to
 * that network's controller. Videos can fall through to the next network in priority order,
 * bounded by the placement's network count.
 */
using UnityEngine;
using System.Collections;

public class AdsController : MonoBehaviour {

	/// <summary>
	/// Interstitial placements. Their names double as the top-level JSON keys that are looked up in
	/// decodeInterstitial.
	/// </summary>
	public static AdPlacement main_menu;
	public static AdPlacement pause_menu;
	public static AdPlacement become_active;
	public static AdPlacement game_over;
	public static AdPlacement currentInterstitial;
	private AdPlacement videoPlacement;
	private AdPlacement currentVideo;


    //banners
    public static AdPlacement main_menu_banner;
    public static AdPlacement pause_menu_banner;
    public static AdPlacement become_active_banner;
    public static AdPlacement game_over_banner;
    public static AdPlacement currentBanner;

    
    static readonly string url = "http://api.adconfig.example/ads/com_game_app/android.json";

    public static AdsController instance;
    /// <summary>
    /// The first instance persists across scenes, builds every placement and starts the download.
    /// Any later copy destroys itself, so the static placements are created only once.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(this.gameObject);
            instance = this;
            main_menu = new AdPlacement();
            main_menu.name = "main_menu";
            pause_menu = new AdPlacement();
            pause_menu.name = "pause_menu";
            game_over = new AdPlacement();
            game_over.name = "game_over";
            become_active = new AdPlacement();
            become_active.name = "become_active";
            videoPlacement = new AdPlacement();
            videoPlacement.name = "video";

            main_menu_banner = new AdPlacement();
            main_menu_banner.name = "main_menu";
            pause_menu_banner = new AdPlacement();
            pause_menu_banner.name = "pause_menu";
            become_active_banner = new AdPlacement();
            become_active_banner.name = "become_active";
            game_over_banner = new AdPlacement();
            game_over_banner.name = "game_over";

            StartCoroutine("DownloadJson");
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ShowAd(AdPlacement placement){
        if (RemoveAds())
        {
            return;
        }
		// Checked before currentInterstitial is set, so a skipped placement leaves the previous
		// one current for ShowNextAd.
		if(!placement.IsFrequencyToShow()){
			return;
		}
		currentInterstitial = placement;
		string ad = currentInterstitial.GetAd();
		ShowAd(ad);
	}

	/// <summary>
	/// An empty name shows nothing, and names not listed here are ignored silently.
	/// </summary>
	void ShowAd(string ad){
		if(ad == string.Empty){
           return;
		}
		if(ad == "chartboost"){
			Prime31.Chartboost.cacheInterstitial("Startup");
		}
		else if(ad == "admob"){
			AdMobController.instance.ShowAd();
		}
		else if(ad == "heyzap"){
			HeyZapController.instance.ShowAd();
		}
		else if(ad == "playhaven"){
			PlayHavenController.instance.ShowAd();
		}

	}

	/// <summary>
	/// Works on currentInterstitial, so a ShowAd(placement) call must have set it first. The next
	/// network is chosen by the placement, relative to the one that failed.
	/// </summary>
	public void ShowNextAd(string ad){
		string newAd = currentInterstitial.getNextAd(ad);
		MonoBehaviour.print("AdManager: " + ad + " Not available. Getting next ad: " + newAd);
		ShowAd(newAd);
	}


	public bool ShowVideo(){
		currentVideo = videoPlacement;
		// The counter is reset here, so each top-level video request gets a fresh budget of
		// fallbacks.
		videoTries = 0;
		string ad = currentVideo.GetAd();
		return ShowVideo(ad);
	}
	
	/// <summary>
	/// Each network that has nothing ready hands over to the next one in priority order. An unknown
	/// or empty name ends the chain with false, and so does having tried each network of the
	/// placement.
	/// </summary>
	bool ShowVideo(string ad){
		if(ad == "chartboost"){
			if(ChartboostController.instance.ShowVideo()){
				return true;
			}
			else{
				return ShowNextVideoAd("chartboost");
			}
		}

		if(ad == "heyzap"){
			if(HeyZapController.instance.ShowVideo()){
				return true;
			}
			else{
				return ShowNextVideoAd("heyzap");
			}
		}
		
		if(ad == "tapjoy"){
			if(TapJoyController.instance.ShowVideoAd()){
				return true;
			}
			else{
				return ShowNextVideoAd("tapjoy");
			}
		}
		
		if(ad == "unityads"){
			if(UnityAdsController.instance.ShowVideoAd()){
				return true;
			}
			else{
				return ShowNextVideoAd("unityads");
			}
		}
		
		if(ad == "vungle"){
			if(VungleController.instance.ShowVideoAd()){
				return true;
			}
			else{
				return ShowNextVideoAd("vungle");
			}
		}
		
		if(ad == "adcolony"){
			if(AdColonyController.instance.ShowVideoAd()){
				return true;
			}
			else{
				return ShowNextVideoAd("adcolony");
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Counts failed networks in the current video chain and is compared against the placement's
	/// network count.
	/// </summary>
	private int videoTries;

	/// <summary>
	/// The pre-increment bounds the chain at Count networks. With Count 3, the first failure makes
	/// it 1 and moves on, the second makes it 2 and moves on, and the third makes it 3 and returns
	/// false.
	/// </summary>
	public bool ShowNextVideoAd(string ad){
		if(++videoTries >= currentVideo.Count){
			return false;
		}
		string newAd = currentVideo.getNextAd(ad);
		MonoBehaviour.print("AdManager Video: " + ad + " Not available. Getting next ad: " + newAd);
		return ShowVideo(newAd);
	}

    


    public void ShowBanner(AdPlacement placement)
    {
        // There is no RemoveAds check here, but the AdMob controller's ShowBanner performs its
        // own.
        if (!placement.IsFrequencyToShow())
        {
            return;
        }
        currentBanner = placement;
        string ad = currentBanner.GetAd();
        ShowBanner(ad);
    }

    void ShowBanner(string ad)
    {
        // Only admob has a banner path; any other name chosen by the placement shows nothing.
        if (ad == "admob")
        {
            AdMobController.instance.ShowBanner();
        }
    }

	IEnumerator DownloadJson(){
        WWW wwwJson = new WWW(url);
		
		// After 10 seconds of accumulated frame time the backup config is applied and the wait
		// stops.
		float elapsedTime = 0.0f;
		while (!wwwJson.isDone){
			elapsedTime += Time.deltaTime;
			if (elapsedTime >= 10.0f){
				SetBackupAds();
				break;
			}
			yield return wwwJson;
		}
		jsonString = wwwJson.text;
		// An error also falls back to the backup config. Otherwise the text is decoded and the
		// downloaded flag releases loadGame.
		if(!string.IsNullOrEmpty(wwwJson.error)){
			Debug.Log(wwwJson.error);
			SetBackupAds();
		}
		else{
			print("Downloading json Done");
			print(jsonString);
			decodeJson();
			downloaded = true;
		}
	}
	
	bool downloaded = false;
	string jsonString;
	
	/// <summary>
	/// Decoding order is interstitials, then the six video networks read from the "video" object,
	/// then banners. Each placement is sorted after its networks are set.
	/// </summary>
	void decodeJson(){
		JSONObject j = new JSONObject(jsonString);
		
		decodeInterstitial(j, main_menu);
		decodeInterstitial(j, pause_menu);
		decodeInterstitial(j, become_active);
		decodeInterstitial(j, game_over);
		
		
		JSONObject j2 = j.GetField("video");
		decodeAd("tapjoy", j2, videoPlacement);
		decodeAd("adcolony", j2, videoPlacement);
		decodeAd("vungle", j2, videoPlacement);
		decodeAd("unityads", j2, videoPlacement);
		decodeAd("chartboost", j2, videoPlacement);
		decodeAd("heyzap", j2, videoPlacement);
		videoPlacement.SortAds();

        decodeBanner(j, main_menu_banner);
        decodeBanner(j, pause_menu_banner);
        decodeBanner(j, become_active_banner);
        decodeBanner(j, game_over_banner);

		// loadGame starts here before downloaded is set by the caller, so its first pass yields
		// and it proceeds on a later frame.
		StartCoroutine("loadGame");
	}
	
	
	void decodeInterstitial(JSONObject j, AdPlacement placement){
		// A missing screen object or a missing "interstitials" section gives the placement the
		// default admob with showtimes 2 and priority 0.
		if(!j.HasField(placement.name)){
			placement.SetAd("admob", 2, 0);
			placement.SortAds();
			return;
		}
		
		if(!j.GetField(placement.name).HasField("interstitials")){
			placement.SetAd("admob", 2, 0);
			placement.SortAds();
			return;
		}
		// An example shape is
		// {"game_over":{"interstitials":{"admob":{"showtimes":2,"priority":1},"frequency":3}}},
		// which gives admob 2 shows at priority 1 with frequency 3.
		JSONObject j2 = j.GetField(placement.name).GetField("interstitials");
		
		decodeAd("chartboost", j2, placement);
		decodeAd("admob", j2, placement);
		decodeAd("heyzap", j2, placement);
		decodeAd("playhaven", j2, placement);
		placement.frequency = (int)(j2.GetField("frequency").n);
		placement.SortAds();
	}

    void decodeBanner(JSONObject j, AdPlacement placement)
    {
        if (!j.HasField(placement.name))
        {
            placement.SetAd("admob", 2, 0);
            placement.SortAds();
            return;
        }

        if (!j.GetField(placement.name).HasField("banners"))
        {
            placement.SetAd("admob", 2, 0);
            placement.SortAds();
            return;
        }
        JSONObject j2 = j.GetField(placement.name).GetField("banners");

        decodeAd("admob", j2, placement);
        placement.frequency = (int)(j2.GetField("frequency").n);
        placement.SortAds();
        
    }
	
	/// <summary>
	/// Absent or JSON-null network entries are skipped, so the placement keeps only the listed
	/// networks. Numbers are truncated to int, so 2.9 becomes 2.
	/// </summary>
	void decodeAd(string adname, JSONObject json, AdPlacement place){
		if(json.HasField(adname) && !json.GetField(adname).IsNull){
			int showtimes = (int)(json.GetField(adname).GetField("showtimes").n);
			int priority =  (int)(json.GetField(adname).GetField("priority").n);
			place.SetAd(adname, showtimes, priority);
		}
	}
	
	/// <summary>
	/// Recursively walks a JSONObject and logs every key and every leaf value, printing "NULL" for
	/// null entries.
	/// </summary>
	void accessData(JSONObject obj){
		switch (obj.type) {
		case JSONObject.Type.OBJECT:
			for (int i = 0; i < obj.list.Count; i++) {
				string key = obj.keys[i];
				JSONObject j = obj.list[i];
				Debug.Log(key);
				accessData(j);
			}
			break;
		case JSONObject.Type.ARRAY:
			foreach(JSONObject j in obj.list){
				accessData(j);
			}
			break;
		case JSONObject.Type.STRING:
			Debug.Log(obj.str);
			break;
		case JSONObject.Type.NUMBER:
			Debug.Log(obj.n);
			break;
		case JSONObject.Type.BOOL:
			Debug.Log(obj.b);
			break;
		case JSONObject.Type.NULL:
			Debug.Log("NULL");
			break;
		}
	}
	
	/// <summary>
	/// Polls once per frame until the config is ready, then loads build scene index 1.
	/// </summary>
	IEnumerator loadGame(){
		while(downloaded == false){
			yield return null;
		}

        Application.LoadLevel(1);
	}


    /// <summary>
    /// Backup config: admob for interstitials and banners and chartboost for video. It also lets
    /// loadGame go on.
    /// </summary>
    void SetBackupAds(){
        main_menu.SetAd("admob", 2, 0);
        main_menu.SortAds();
        pause_menu.SetAd("admob", 2, 0);
        pause_menu.SortAds();
        become_active.SetAd("admob", 2, 0);
        become_active.SortAds();
        game_over.SetAd("admob", 2, 0);
        game_over.SortAds();
        main_menu_banner.SetAd("admob", 2, 0);
        main_menu_banner.SortAds();
        pause_menu_banner.SetAd("admob", 2, 0);
        pause_menu_banner.SortAds();
        become_active_banner.SetAd("admob", 2, 0);
        become_active_banner.SortAds();
        game_over_banner.SetAd("admob", 2, 0);
        game_over_banner.SortAds();

        videoPlacement.SetAd("chartboost", 2, 0);
        videoPlacement.SortAds();
        downloaded = true;
        StartCoroutine("loadGame");
    }


    /// <summary>
    /// Ads count as removed only when the stored "ra" value is exactly 1; a missing key defaults to
    /// 0.
    /// </summary>
    public static bool RemoveAds() { return PlayerPrefs.GetInt("ra", 0) == 1; }
}
