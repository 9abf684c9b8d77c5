/*
 * Runs rewarded video ads and a GDPR consent flow. Startup initializes the ads SDK, subscribes the
 * video event handlers and loads a first ad. The consent path looks up the player's country and
 * shows a panel only for a listed country; the answer sets whether later requests are
 * personalized. isPersonalAds is read at every request, and typeRewardVideo is set at show time
 * and read in the reward callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using GoogleMobileAds.Api;

using UnityEngine.UI;

public class AdsManager : MonoBehaviour {
    /// <summary>
    /// Set once the user has answered the consent panel; initGdpr then skips the panel and requests
    /// an ad at once.
    /// </summary>
    bool wasAsk=false;
    bool isEEA=false;

    public GameObject GdprPanelGo;
    public GameObject GdprPanelAskGo;
    public GameObject GdprPanelYesGo;

    public GameObject infoPanelGO;

    public TextDataSO textData;

    public static AdsManager Instance;

    private RewardBasedVideoAd rewardBasedVideo;

    private InterstitialAd interstitial;

    private string applicationID = "YOUR_ADMOB_APP_ID";

    private string rewardId = "YOUR_ADMOB_REWARD_UNIT_ID";
    
    /// <summary>
    /// Read in RequestRewardBasedVideo: true builds a plain request, false adds the
    /// non-personalized extra.
    /// </summary>
    bool isPersonalAds=true;
    string isPersonalAdsKey="adsManagerisPersonalAdsKey";
    string wasAskKey="adsManagerwasAskKey";
    

    /// <summary>
    /// Country codes in both two- and three-letter form, so either form returned by the lookup
    /// matches by exact, case-sensitive comparison.
    /// </summary>
    private string[] countryCodes={
    "AT","AUT",
    "BE","BEL",
    "BG","BGR",
    "HR",
    "CY","CYP",
    "CZ","CZE",
    "DK","DNK",
    "EE","EST",
    "FI","FIN",
    "FR","FRA",
    "DE","DEU",
    "GR","GRC",
    "HU","HUN",
    "IS",
    "IE","IRL",
    "IT","ITA",
    "LV","LVA",
    "LI","LIE",
    "LT","LTU",
    "LU","LUX",
    "MT","MLT",
    "NL","NLD",
    "NO","NOR",
    "PL","POL",
    "PT","PRT",
    "RO","ROU",
    "SK","SVK",
    "SI","SVN",
    "ES","ESP",
    "SE","SWE",
    "CH","CHE",
    "GB","GBR"        
    };

    /// <summary>
    /// Selects the reward for the current video: set by showRewardVideo and read by
    /// rewardVideoComplete after the video pays out.
    /// </summary>
    int typeRewardVideo=1;
    
	void Awake()
	{
        // Unity objects convert to bool, so a null Instance reads as false and the first
        // AdsManager claims it; a later one stays alive, but Start skips its ad setup.
        if(Instance==false)
        {
            Instance=this;      
        }
        else
        {
            return;
        }
	}
	
	void Start()
    {
       GdprPanelGo.SetActive(false); 
       GdprPanelAskGo.SetActive(false); 
       GdprPanelYesGo.SetActive(false); 
       if (Instance == this) initAdsManger();
    }

    public void initAdsManger()
    {
        PlayFabManager.Instance.addOutText4("initAdsManger1");
        // Forces non-personalized requests on this startup path; initAds must run before
        // requestAds, because the load uses the rewardBasedVideo that initAds sets.
        isPersonalAds=false;
        initAds();
        requestAds();
        hideGdprBtnInfoPanel();
        PlayFabManager.Instance.addOutText4("initAdsManger2");
    }

    IEnumerator isEEANumerator()
    {
        UnityEngine.Networking.UnityWebRequest www = UnityEngine.Networking.UnityWebRequest.Get("http://www.geoplugin.net/xml.gp");
        yield return www.SendWebRequest();
        // On a network or HTTP error isEEA keeps its current value, false unless set earlier, so
        // the player is treated as outside the list.
        if(www.isNetworkError || www.isHttpError) 
        {
            initGdpr();
        }
        else 
        {
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.XmlResolver = null;
            doc.Load(new System.IO.StringReader(www.downloadHandler.text));
            string query = "//geoPlugin/geoplugin_countryCode";

            System.Xml.XmlNode countryCodeNode = doc.SelectSingleNode(query);
            string countryCode=countryCodeNode.FirstChild.InnerText;
            
            foreach(string eeaCode  in countryCodes)
            {
               if(eeaCode==countryCode)
               {
                    isEEA=true;
                    break;
               }
            }
            initGdpr();
        }
    }

    void initGdpr()
    {
        // Players outside the list get no panel, and those who already answered reuse the stored
        // choice. Only the rest see the panel, and no ad is requested until they answer.
        if(isEEA==false)
        {
            hideGdprBtnInfoPanel();
            requestAds();
            return;
        }
        if(wasAsk==true)
        {
            requestAds();
            return;
        }
        showGdprPanel();
    }

    public void showGdprInfoPanelPressed()
    {
        // Lets listed players reopen the consent panel to change their choice; for anyone else the
        // button is just hidden.
        if(isEEA==true)
        {
           showGdprPanel();
           return;
        }
        hideGdprBtnInfoPanel();
    }

    public void hideGdprBtnInfoPanel()
    {
        infoPanelGO.GetComponent<MenuInfoScript>().hideGdprBtn();
        
    }

    void showGdprPanel()
    {
        GdprPanelGo.SetActive(true);
        GdprPanelAskGo.SetActive(true);
        GdprPanelYesGo.SetActive(false);
    }

    public void gdprAskYesPressed()
    {
        // Yes swaps the question for the confirmation sub-panel, which stays open until
        // gdprYesClozePressed; No closes every panel at once.
        GdprPanelGo.SetActive(true);
        GdprPanelAskGo.SetActive(false);
        GdprPanelYesGo.SetActive(true);
        userAnswerPersonalAds();
    }

    public void gdprAskNoPressed()
    {
        GdprPanelGo.SetActive(false);
        GdprPanelAskGo.SetActive(false);
        GdprPanelYesGo.SetActive(false);
        userAnswerNonPersonalAds();
    }

    public void gdprAskLinkPressed()
    {
        Application.OpenURL("https://docs.example/privacy-policy");
    }

    public void gdprYesClozePressed()
    {
        GdprPanelGo.SetActive(false);
        GdprPanelAskGo.SetActive(false);
        GdprPanelYesGo.SetActive(false);
    }

    void userAnswerPersonalAds()
    {
        isPersonalAds=true;
        // Both keys are written and flushed with Save, and wasAsk is set for either answer, so
        // initGdpr skips the panel afterwards.
        PlayerPrefs.SetInt(isPersonalAdsKey, 1);
        
        wasAsk=true;
        PlayerPrefs.SetInt(wasAskKey, 1);
        
        PlayerPrefs.Save();
        requestAds();
    }

    void userAnswerNonPersonalAds()
    {
        isPersonalAds=false;
        PlayerPrefs.SetInt(isPersonalAdsKey, 0);
        
        wasAsk=true;
        PlayerPrefs.SetInt(wasAskKey, 1);
        
        PlayerPrefs.Save();
        requestAds();
    }

    void initAds()
    {
        PlayFabManager.Instance.addOutText4("initAds1");
        // The SDK is initialized before any handler is subscribed or ad is loaded. Each call adds
        // another set of handlers to the shared RewardBasedVideoAd instance, so calling this twice
        // would run every handler twice per event.
        MobileAds.Initialize( applicationID );

        this.rewardBasedVideo = RewardBasedVideoAd.Instance;

        // Called when an ad request has successfully loaded.
        this.rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
        // Called when an ad request failed to load.
        this.rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        // Called when an ad is shown.
        this.rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
        // Called when the ad starts to play.
        this.rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
        // Called when the user should be rewarded for watching a video.
        this.rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        // Called when the ad is closed.
        this.rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        // Called when the ad click caused the user to leave the application.
        this.rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;
        PlayFabManager.Instance.addOutText4("initAds2");
    }

    void requestAds()
    {
        RequestRewardBasedVideo();
    }

    void RequestRewardBasedVideo()
    {
        PlayFabManager.Instance.addOutText4("RequestRewardBasedVideo1");
        AdRequest request;
        if(isPersonalAds==true)
        {
            request = new AdRequest.Builder().Build();
        }
        else
        {
            // The "npa" extra set to "1" asks AdMob for non-personalized ads.
            request = new AdRequest.Builder().AddExtra("npa", "1").Build();
        }

        this.rewardBasedVideo.LoadAd(request, rewardId);
        PlayFabManager.Instance.addOutText4("RequestRewardBasedVideo2");
    }

    public void HandleRewardBasedVideoLoaded(object sender, System.EventArgs args)
    {
        PlayFabManager.Instance.addOutText4("HandleRewardBasedVideoLoaded event received");
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        PlayFabManager.Instance.addOutText4("HandleRewardBasedVideoFailedToLoad event received with message: "+ args.Message);
    }

    public void HandleRewardBasedVideoOpened(object sender, System.EventArgs args)
    {
        PlayFabManager.Instance.addOutText4("HandleRewardBasedVideoOpened event received");
    }

    public void HandleRewardBasedVideoStarted(object sender, System.EventArgs args)
    {
        PlayFabManager.Instance.addOutText4("HandleRewardBasedVideoStarted event received");
    }

    public void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
    {
        PlayFabManager.Instance.addOutText4("HandleRewardBasedVideoClosed event received");
        // Loads the next video as soon as one closes, so a later showRewardVideo can find it
        // ready.
        RequestRewardBasedVideo();
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;
        PlayFabManager.Instance.addOutText4(
                            "HandleRewardBasedVideoRewarded event received for "
                            + amount.ToString() + " " + type);
        
        rewardVideoComplete();
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, System.EventArgs args)
    {
    }
    
	void Update () {
		
	}

    public void showRewardVideo(int type=1)
    {
        // Stored before Show because the reward arrives later, through an event that carries no
        // type of its own.
        typeRewardVideo=type;
        if (this.rewardBasedVideo.IsLoaded()) 
        {
           this.rewardBasedVideo.Show();
        }
        else 
        {
                    // With no ad loaded, shows a localized notice from the text data, picked by
                    // the current language, instead of a video.
                    MenuMain.Instance.showMenuMsg(textData.textItems[44].textItems[MenuMain.Instance.getCurrLang()]);
        }
    }

    void rewardVideoComplete()
    {
        // Type 1 hands off to PlayFabManager.rewardVideoComplete, type 2 adds addCoinsRewardCount
        // coins, and any other value grants nothing; for example, showRewardVideo(2) followed by a
        // completed video adds coins.
        if(typeRewardVideo==1)
        {
            PlayFabManager.Instance.rewardVideoComplete();
        }
        else
                 if(typeRewardVideo==2)
                {
                    PlayFabManager.Instance.addCoins(PlayFabManager.Instance.addCoinsRewardCount);
                }  
    }
}
