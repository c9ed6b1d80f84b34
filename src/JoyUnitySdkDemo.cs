/*
 * Drives the payment and ad kits from one Unity component. Awake starts the payment wrapper,
 * registers a handle name and reads the music flag, and Start then shows the "gamestart"
 * interstitial. On_GUI lays out buttons that forward to PaymentSDK and Adunion4Unity, and shows
 * isMusic and resultStr. handleResult fills resultStr when a purchase result arrives as a
 * comma-separated string, and Update tears down the ad kit and quits on Escape or Home.
 */
using UnityEngine;
using System;

public class JoyUnitySdkDemo : MonoBehaviour {
    /// <summary>
    /// Read from the kit once in Awake and not refreshed anywhere else in this class.
    /// </summary>
    private bool isMusic = true;
    /// <summary>
    /// The last purchase result as formatted by handleResult; empty until the first callback
    /// arrives.
    /// </summary>
    private string resultStr = string.Empty;

    /// <summary>
    /// initPaymentSDK must come first because it is the only place that sets the Java class used by
    /// every other PaymentSDK call, so setHandleName or isMusic would hit a null reference without
    /// it.
    /// </summary>
    private void Awake() {
        PaymentSDK.getInstance.initPaymentSDK();
        PaymentSDK.getInstance.setHandleName("Pay_HFF");
        isMusic = PaymentSDK.getInstance.isMusic();
    }

    private void Start() {
        Adunion4Unity.Instance.showInterstitialAd("gamestart");
    }

    private void Pause() {
        PaymentSDK.getInstance.pause();
    }

    void Update() {
        // Escape is the Android back key. Either key destroys the ad kit first and only then asks
        // Unity to quit.
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home)) {
            Adunion4Unity.Instance.destroy();
            Application.Quit();
        }
    }

    /// <summary>
    /// Each row holds two half-screen-width buttons, while the exit button spans the full width.
    /// </summary>
    private void On_GUI() {

        GUILayout.Label("joy-sdk-unity-3.0.1******Payment",GUILayout.Height(30));
        GUILayout.BeginHorizontal();
        if (GUILayout.Button("do ChargeIndex 1", GUILayout.Height(80), GUILayout.Width(Screen.width / 2))) {
            PaymentSDK.getInstance.doCharge(1);
        }
        if (GUILayout.Button("do ChargeIndex 2", GUILayout.Height(80), GUILayout.Width(Screen.width / 2))) {
            PaymentSDK.getInstance.doCharge(2);
        }
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        if (GUILayout.Button("start moregame", GUILayout.Height(80), GUILayout.Width(Screen.width / 2))) {
            // The more-games screen opens only when the kit reports that one is available;
            // otherwise the click does nothing.
            if (PaymentSDK.getInstance.haveMoreGame()) {
                PaymentSDK.getInstance.startMoreGame();
            }
        }
        if (GUILayout.Button("start share", GUILayout.Height(80), GUILayout.Width(Screen.width / 2))) {
            PaymentSDK.getInstance.startShare("this your title", "this is your content", string.Empty);
        }
        GUILayout.EndHorizontal();

        if (GUILayout.Button("exit game", GUILayout.Height(80),GUILayout.Width(Screen.width))) {
            PaymentSDK.getInstance.exitGame();
        }
        GUILayout.Label("isMusic : " + isMusic);
        GUILayout.Label("result : " + resultStr);

        //**********************Ad***********************
        GUILayout.Label("joy-sdk-unity-3.0.1******AD", GUILayout.Height(30));

        GUILayout.Label("Interstitial Ad", GUILayout.Height(30));
        GUILayout.BeginHorizontal();
        if (GUILayout.Button("Show 'gamestart' Ad", GUILayout.Height(80), GUILayout.Width(Screen.width / 2))) {
            Adunion4Unity.Instance.showInterstitialAd("gamestart");
        }
        if (GUILayout.Button("Show 'gamepause' Ad", GUILayout.Height(80), GUILayout.Width(Screen.width / 2))) {
            Adunion4Unity.Instance.showInterstitialAd("gamepause");
        }
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        if (GUILayout.Button("Show game gift", GUILayout.Height(80), GUILayout.Width(Screen.width / 2))) {
            Adunion4Unity.Instance.showInterstitialAd("gamegift");
        }
        if (GUILayout.Button("Show 'gameexit' Ad", GUILayout.Height(80), GUILayout.Width(Screen.width / 2))) {
            Adunion4Unity.Instance.showInterstitialAd("gameexit");
        }

        GUILayout.EndHorizontal();

        GUILayout.Label("Banner Ad", GUILayout.Height(30));
        GUILayout.BeginHorizontal();
        if (GUILayout.Button("Show Banner Ad", GUILayout.Height(80), GUILayout.Width(Screen.width / 2))) {
            Adunion4Unity.Instance.showBannerAd(7);
        }
        if (GUILayout.Button("Close Banner Ad", GUILayout.Height(80), GUILayout.Width(Screen.width / 2))) {
            Adunion4Unity.Instance.closeBannerAd();
        }
        GUILayout.EndHorizontal();

        GUILayout.Label("Link To", GUILayout.Height(30));
        GUILayout.BeginHorizontal();
        if (GUILayout.Button("Link to 'moregame'", GUILayout.Height(80), GUILayout.Width(Screen.width / 2))) {
            Adunion4Unity.Instance.linkTo("moregame");
        }
        if (GUILayout.Button("Link to 'gamescore'", GUILayout.Height(80), GUILayout.Width(Screen.width / 2))) {
            Adunion4Unity.Instance.linkTo("gamescore");
        }
        GUILayout.EndHorizontal(); 

    }

    /// <summary>
    /// Expects at least three comma-separated fields. With fewer, results[1] or results[2] is out
    /// of range and throws, and extra fields are ignored.
    /// </summary>
    public void handleResult(string result) { //java callback func
        Debug.Log(result);
        string[] results = result.Split(',');
        // Example: "1,2,5" becomes "  charge_result:1  charge_index:2  point_num:5".
        resultStr = "  charge_result:" + results[0] + "  charge_index:" + results[1] + "  point_num:" + results[2];
    }

}
