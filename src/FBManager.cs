/*
 * Starts the Facebook SDK on Awake, or signals app activation if the SDK is already initialized,
 * and logs each step through PlayFabManager. It also shares the game's link and forwards purchase
 * amounts to the SDK's purchase logging.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Facebook.Unity;

public class FBManager : MonoBehaviour
{
  public static FBManager Instance;
  string callbackStr="callbackStr";
  void Awake()
  {
    // The first instance becomes Instance, but every instance still runs the SDK setup below;
    // PlayFabManager.Instance must already exist here, or these log calls fail.
    if (!Instance)
    {
      Instance = this;
    }

    PlayFabManager.Instance.addOutText3("FBAwake");

    if (!FB.IsInitialized)
    {
      // Initialize the Facebook SDK
            PlayFabManager.Instance.addOutText3("!FB.IsInitialized1");
			FB.Init(this.InitCallback, this.OnHideUnity, callbackStr);
            PlayFabManager.Instance.addOutText3("!FB.IsInitialized2");
    }
    else
    {
          PlayFabManager.Instance.addOutText3("FB.IsInitialized1");
      // Already initialized, signal an app activation App Event
      FB.ActivateApp();
      PlayFabManager.Instance.addOutText3("FB.IsInitialized1");
    }
  }

  private void InitCallback()
  {
          PlayFabManager.Instance.addOutText3("FBInitCallback");
		  PlayFabManager.Instance.addOutText3(callbackStr);
    // Activation is signalled only after Init succeeds; a failure is only logged.
    if (FB.IsInitialized)
    {
          PlayFabManager.Instance.addOutText3("FB.ActivateApp();1");

      // Signal an app activation App Event
      FB.ActivateApp();
      PlayFabManager.Instance.addOutText3("FB.ActivateApp();1");
    }
    else
    {
      Debug.Log("Failed to Initialize the Facebook SDK");

      PlayFabManager.Instance.addOutText3("Failed to Initialize the Facebook SDK");
    }
  }

  private void OnHideUnity(bool isGameShown)
  {
  }

    // Use this for initialization
    void Start () {

    }

    public void sharePressed()
  {
     FB.LogAppEvent("testevent");
    // The link comes from PlayFabManager.fbShareLink and must parse as an absolute URI, or the Uri
    // constructor throws.
    FB.ShareLink(new Uri(PlayFabManager.Instance.fbShareLink), "Can you escape 3D", "Look I'm playing it", new Uri("http://game-studio.example/3descape/180x120.png"), this.AuthCallback);
  }

  public void logPurch(float logPurchase, string currency=null, Dictionary<string, object> parameters=null)
  {
      FB.LogPurchase( logPurchase, currency, parameters);
  }

  // Callback after calling the FB.Share method.
  private void AuthCallback(IResult result)
  {
  }

  // Update is called once per frame
    void Update () {

    }
}
