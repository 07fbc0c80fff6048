/*
 * Runs the main menu. Start resets time and audio, hides the big banner and decides whether the
 * unlock-all offer shows, and it requests ads unless they were removed. Update opens the exit
 * dialog on the Android back key and enables the animators once IsMainMenuShow is set. The public
 * methods are button handlers.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using ControlFreak2;
public class MainMenu : MonoBehaviour {
    
    public static bool IsMainMenuShow=false;
    [Header("UI Panels")]
    public GameObject ExitDialog;
    public Animator ButtonsAnimator;
    public Animator TitleAnimator;

    public GameObject Unlockallbutton;
    public GameObject UnlockAllDilog;

    private bool isstartAnim=false;

	// Use this for initialization
	void Start () {

        // Restores normal speed and sound, because a timeScale of 0 or a paused listener would
        // freeze the menu animations and mute it.
        Time.timeScale = 1;
        AudioListener.pause = false;
        LevelManager.isfromStart = true;

        AdmobBigBannerAd.Instance.hideBigBanner();

		CheckUnlockAllButtonShow();

        // A RemoveAds value of 0 means no ad-removal purchase is recorded, so an interstitial and
        // a banner are requested.
        if (Preferences.Instance.RemoveAds == 0)
        {
            ConsoliAds.Instance.ShowInterstitial(0);
            ConsoliAds.Instance.ShowBanner(0);
        }
    }

    void CheckUnlockAllButtonShow()
    {
        // Grants unlock-all on its own when the level is at least 10 and both the gun and
        // character unlocks are stored as 1. For example, level 12 with both set writes UnlockAll
        // = 1 and hides the offer below.
        if (PlayerPrefs.GetInt("UnlockAll") != 1 && Preferences.Instance.Level >= 10 && PlayerPrefs.GetInt("UnlockAllGun", 0) == 1 && PlayerPrefs.GetInt("UnlockAllChractor", 0) == 1)
        {
            PlayerPrefs.SetInt("UnlockAll", 1);
        }

        if (PlayerPrefs.GetInt("UnlockAll") != 1)
        {
            Unlockallbutton.SetActive(true);
            UnlockAllDilog.SetActive(true);
        }
        else
        {
            Unlockallbutton.SetActive(false);
            UnlockAllDilog.SetActive(false);
            // Only this branch sets isstartAnim, so Update enables the menu animators only when
            // unlock-all is owned.
            isstartAnim = true;
        }
    }
    
 
	// Update is called once per frame
	void Update () {
        if (Application.platform == RuntimePlatform.Android && CF2Input.GetKey(KeyCode.Escape))
        {
            ExitDialog.SetActive(true);
        }

        if (IsMainMenuShow)
        {
            if (!ButtonsAnimator.enabled && isstartAnim)
            {
                ButtonsAnimator.enabled = true;
                TitleAnimator.enabled = true;
            }
        }
    }
    #region OnButton_Clicks
    public void PlayBtn()
    {
        SceneManager.LoadScene(2);
    }
    public void Exit()
    {
        Application.Quit();
    }
    public void MoreFunBtn()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
    }

    public void RemoveAdsUp()
    {
     
        Purchaser.Instance.BuyInapp(0);
    }
    public void RestorePurchases()
    {
        Purchaser.Instance.RestorePurchases();
    }

    public void PrivacyBtnUp()
    {
        Application.OpenURL("http://studio.example/privacypolicy.html");
    }

    #endregion
}
