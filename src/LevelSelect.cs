/*
 * A level-select screen for two game modes. Start shows ads, enables the mode-2 button if
 * Preferences.Mode2 is 1, and makes level buttons interactable up to the saved progress of the
 * active mode. ButtonPressed stores an allowed level in GameManager, and PlayLevel then loads
 * build index 5 asynchronously. The arrow buttons slide a panel of cards 650 units per step with
 * iTween. Purchases go through Purchaser, and inapp remembers which product was requested so that
 * InappPurchased knows what to unlock.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class LevelSelect : MonoBehaviour {
	//Script for Showing Level Selection in Scene
	[HideInInspector]
	public int currentLevel;	//Representation of the current level
	
	[Header("Level Buttons")]
	public List<Image>LevelButtons=new List<Image>();	//List For Buttons in Scene
	[HideInInspector]
	public float translateValue;
	public GameObject Panel;
	public GameObject Load_Screen;
	public bool Locked;		//Bool to check if levels need to be Locked or Not
	AsyncOperation async;
	public Image FillBar;
	public Sprite LockImage;
	public Animator ButtonsAnimator;
	public GameObject Unlockallbutton;
	public GameObject UnlockAllDilog;
    public GameObject unlockallmode;
    public Button mode2;

    /// <summary>
    /// Product id of the last purchase request (5, 9 or 10), read by InappPurchased.
    /// </summary>
    int inapp;

    bool isstartAnim;

    void OnEnable()
    {
        Purchaser.onPurchasedComplete += InappPurchased;
    }

    void OnDisable()
    {
        Purchaser.onPurchasedComplete -= InappPurchased;  //Unsubscribing the Inapp event purchase
    }



    void Start () {
		print("level2: "+Preferences.Instance.Level2);

        AdmobBigBannerAd.Instance.showBigBanner(BigBannerPosition.Left);
        // Mode 2 stays locked unless it was bought earlier.
        if(Preferences.Instance.Mode2 ==1)
        {
            mode2.interactable = true;
            unlockallmode.SetActive(false);
        }
        currentLevel = 1;

		FillBar.fillAmount = 0;

		CheckUnlockAllButtonShow ();

		LevelStatus();

		// Interstitial 1 is shown only when ads have not been removed.
		if(Preferences.Instance.RemoveAds==0)
		{
            GameManager.Instance.isAdmobAdshow = true;

            ConsoliAds.Instance.ShowInterstitial(1);

        }
	}

	void CheckUnlockAllButtonShow()
	{
		// Checks only the first mode's Level, where below 10 means some levels are still locked.
		// The dialog opens only when GameManager's SceneName points at this screen; otherwise the
		// buttons animate at once.
		if (Preferences.Instance.Level < 10) {
			Unlockallbutton.SetActive (true);

            if (GameManager.Instance.SceneName == DailougeON.LevelSelection)
            {
				UnlockAllDilog.SetActive (true);
			} else
				isstartAnim = true;
		} else {
			UnlockAllDilog.SetActive (false);
			Unlockallbutton.SetActive (false);

			isstartAnim = true;
		}
	}
	void Update()
	{
		if(Application.platform == RuntimePlatform.Android)													//Back Btn Functionality
		{
			// On Android the Escape key, read through ControlFreak2, loads build index 1.
			if(ControlFreak2.CF2Input.GetKey(KeyCode.Escape))
			{
				Application.LoadLevel(1);
			}
			
		}
		
		if(!ButtonsAnimator.enabled && isstartAnim)
			ButtonsAnimator.enabled = true;
	}

	void LevelStatus ()
	{

		// All buttons are enabled first; then, if Locked, buttons at index Level (Level2 in mode
		// 2) and above are disabled. With Level 3, buttons 0 to 2 stay usable and buttons 3 onward
		// do not.
		for (int i = 0; i < LevelButtons.Count; i++) {
			LevelButtons[i].GetComponent<Button>().interactable=true;
		}
        if (GameManager.Instance.isMode2)
        {
            for (int i = 0; i < LevelButtons.Count; i++)
            {
                if (i >= Preferences.Instance.Level2 && Locked)
                {
                    LevelButtons[i].GetComponent<Button>().interactable = false;
                }

            }
        }
        else
        {
            for (int i = 0; i < LevelButtons.Count; i++)
            {
                if (i >= Preferences.Instance.Level && Locked)
                {
                    LevelButtons[i].GetComponent<Button>().interactable = false;
                }

            }
        }
        
	}

	
	/// <summary>
	/// i is a 1-based level number, accepted only up to the active mode's saved progress, so with
	/// Level 3 pressing 4 leaves CurrentLevel unchanged.
	/// </summary>
	public void ButtonPressed(int i)
	{
        if (!GameManager.Instance.isMode2)
        {
            if (i <= Preferences.Instance.Level)
                GameManager.Instance.CurrentLevel = i;
        }
        else if (GameManager.Instance.isMode2)
        {
            if (i <= Preferences.Instance.Level2)
                GameManager.Instance.CurrentLevel = i;
        }
        print("level pressed: "+GameManager.Instance.CurrentLevel);
    }
	public void PlayLevel()
	{
        print("level select: " + GameManager.Instance.CurrentLevel);
		// SessionStatus is set to 1 before build index 5 loads.
		GameManager.Instance.SessionStatus = 1;
        StartCoroutine(LevelStart());
    }
	IEnumerator LevelStart()
	{
		async=Application.LoadLevelAsync(5);
		yield return async;
	}
    public void BackBtn()
    {
            // Goes to the previous scene in build order.
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);
    }
	public void GameQuit()
	{
		Application.Quit();
	}

	public void LeftBtnUp()
	{
		// Stops at the first card. Moving from card 3 to card 2 shifts the panel by +650 and
		// scales child 1 up to 1.3 and child 2 back to 1, since children are 0-based.
		if (currentLevel == 1)
			return;
		currentLevel--;
		translateValue = translateValue + 650f;
		
		iTween.MoveTo(Panel, iTween.Hash("x", translateValue, "time", 0.5f, "easetype", iTween.EaseType.linear));
		iTween.ScaleTo(Panel.transform.GetChild(currentLevel - 1).gameObject, iTween.Hash("x", 1.3f, "y", 1.3f, "time", 0.5f, "easetype", iTween.EaseType.linear));
		iTween.ScaleTo(Panel.transform.GetChild(currentLevel).gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.5f, "easetype", iTween.EaseType.linear));
	}
	
	public void RightBtnUp()
	{
		// Stops at card 10. Moving from card 2 to card 3 shifts the panel by -650, grows child 2
		// and shrinks child 1.
		if (currentLevel == 10)
			return;
		currentLevel++;
		translateValue = translateValue - 650f;
		iTween.MoveTo(Panel, iTween.Hash("x", translateValue, "time", 0.5f, "easetype", iTween.EaseType.linear));
		iTween.ScaleTo(Panel.transform.GetChild(currentLevel-1).gameObject, iTween.Hash("x", 1.3f, "y", 1.3f, "time", 0.5f, "easetype", iTween.EaseType.linear));
		iTween.ScaleTo(Panel.transform.GetChild(currentLevel-2).gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.5f, "easetype", iTween.EaseType.linear));
	}
	public void UnlockAllLevels()
    {
        // Mode 2 requests product 10, the first mode product 5.
        if (GameManager.Instance.isMode2)
        {
              inapp = 10;
            Purchaser.Instance.BuyInapp(10);
        }
        else
        {
            inapp = 5;
            Purchaser.Instance.BuyInapp(5);
        }
    }
    public void UnlockAllModes()
    {
        inapp = 9;
        Purchaser.Instance.BuyInapp(9);
    }
    public void ModeSelected(bool mode)
    {
        GameManager.Instance.isMode2 = mode;
    }
	public void ShowLevels()
	{
        AdmobBigBannerAd.Instance.hideBigBanner();
        LevelStatus();
	}
    public void InappPurchased()
    {
        // Product 5 sets Level to 10, product 9 unlocks mode 2, and product 10 sets Level2 to 10;
        // any other inapp value changes nothing.
        if (inapp == 5)                                                   //Check for Inapp Items
        {
            Preferences.Instance.Level = 10;
            LevelStatus();
        }
        if(inapp==9)
        {
            Preferences.Instance.Mode2 = 1;
            mode2.interactable = true;
            unlockallmode.SetActive(false);
        }
        if (inapp == 10)
        {
            Preferences.Instance.Level2 = 10;
            LevelStatus();
        }
    }

}
