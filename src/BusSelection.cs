/*
 * A shop screen for browsing a row of items, buying them with coins and choosing one before a new
 * scene loads. Ownership is kept in PlayerPrefs under itemName plus a 1-based item number, and
 * after LeftFun or RightFun the static vehcileNumber equals activeObjectIdx + 1. Each browse step
 * wraps the index, then SetLock refreshes the lock, buy, select and price UI and SetSpecsAndGUn
 * shows the matching spec panel, while Update glides the main camera to the active item.
 * SelectVehicle leads through ADwait to LevelStart's async load, and the Purchaser event unlocks
 * every item at once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using UnityEngine.UI;

public class BusSelection : MonoBehaviour
{

    public GameObject[] buses;
    public GameObject[] specs;
    /// <summary>
    /// Price per item, indexed by vehcileNumber - 1, so prices[0] belongs to item 1.
    /// </summary>
    public int[] prices;
    public GameObject lockImage;
    public GameObject buyButton;
    public GameObject select;

    public Text totalEarning;
    public Text price;

    /// <summary>
    /// 1-based number of the item on show; being static, it is shared by every instance and
    /// outlives scene loads.
    /// </summary>
    public static int vehcileNumber;
    public int activeObjectIdx;

    public Vector3 cameraOffset;
    public GameObject Loading;
    public Animator ButtonsAnimator;
    public GameObject Unlockallbutton;
    public GameObject UnlockAllDilog;
    AsyncOperation async;

    public bool isCharactorSelection;
    public string itemName;
    /// <summary>
    /// Set by CheckUnlockAllButtonShow; Update enables ButtonsAnimator once it is true.
    /// </summary>
    bool isstartAnim;

    public Image fillbar;

    /// <summary>
    /// The loop breaks at the first unowned item, so allOwned ends true only if items 1 to
    /// buses.Length are all owned. In that case the UnlockAll flag is saved, and later checks skip the
    /// loop.
    /// </summary>
    void CheckUnlockAllButtonShow()
    {
        bool allOwned = false;

        if (PlayerPrefs.GetInt("UnlockAll" + itemName, 0) != 1)
        {
            for (int i = 1; i <= buses.Length; i++)
            {
                if (PlayerPrefs.GetInt(itemName+i, 0) == 1)
                {
                    allOwned = true;
                }
                else
                {
                    allOwned = false;
                    break;
                }
            }

            if(allOwned)
            {
                PlayerPrefs.SetInt("UnlockAll" + itemName, 1);
            }
        }

        // The dialog opens only when GameManager's SceneName matches this screen's mode (gun
        // screen or character screen); otherwise the buttons animate straight away.
        if (PlayerPrefs.GetInt("UnlockAll" + itemName, 0) != 1)
        {
            Unlockallbutton.SetActive(true);
            if ((GameManager.Instance.SceneName == DailougeON.GunSelection && !isCharactorSelection) || (GameManager.Instance.SceneName == DailougeON.CharactorSelection && isCharactorSelection))
            {
                UnlockAllDilog.SetActive(true);
            }
            else
            {
                isstartAnim = true;
            }
        }
        else
        {
            Unlockallbutton.SetActive(false);
            UnlockAllDilog.SetActive(false);
            isstartAnim = true;
        }
    }
    void Update()
    {
        // The target is the item's position moved 15 units back along the camera's view, plus
        // cameraOffset; lerping by deltaTime * 5 closes about 8% of the gap per frame at 60 fps,
        // so the camera eases in. Rotation is copied directly.
        Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, (buses[activeObjectIdx].transform.position + (-Camera.main.transform.forward * 15f)) 
        + cameraOffset, Time.deltaTime * 5);
        Camera.main.transform.rotation = buses[activeObjectIdx].transform.rotation;

        if(!ButtonsAnimator.enabled && isstartAnim)
        ButtonsAnimator.enabled = true;

        if (async != null)
        {
            // Unity's async load reports 0.9 once loading is done and it is waiting to activate,
            // so the bar is forced full at that point.
            if (async.progress >= 0.9f)
            {
                fillbar.fillAmount = 1;
            }
        }

    }

    void Start()
    {
        // Browsing restarts at item 1, which is marked owned so the first item is always free.
        vehcileNumber = 1;
        PlayerPrefs.SetInt(itemName + "1", 1);
        CheckUnlockAllButtonShow();
        SetLock();

        fillbar.fillAmount = 0;

        if (Preferences.Instance.RemoveAds != 1 && isCharactorSelection)
        {
            AdmobBigBannerAd.Instance.showBigBanner(BigBannerPosition.Left);
        }
    }

    void SetLock()
    {
        // The key is itemName followed by the number, so item 3 reads itemName + "3"; a missing
        // key reads 0, and the item then shows as locked with price prices[2].
        if (PlayerPrefs.GetInt(itemName + vehcileNumber) == 1)
        {
            lockImage.SetActive(false);
            buyButton.SetActive(false);
            select.SetActive(true);
            price.text = "Owned";
        }
        else if (PlayerPrefs.GetInt(itemName + vehcileNumber) == 0)
        {
            price.text = prices[vehcileNumber - 1].ToString();
            lockImage.SetActive(true);
            buyButton.SetActive(true);
            select.SetActive(false);
        }


        totalEarning.text = Preferences.Instance.Coins.ToString();
    }

    void SetSpecsAndGUn()
    {
        // The loop bound is buses.Length, so specs must hold at least that many panels; all are
        // hidden, then only the current item's panel is shown.
        for (int i = 0; i < buses.Length; i++)
        {
            specs[i].SetActive(false);
        }

        specs[vehcileNumber - 1].SetActive(true);

    }

    public void BackButton()
    {
        if (!isCharactorSelection)
            SceneManager.LoadScene(5);
        else
            SceneManager.LoadScene(2);
    }
    //Method for Buying Vehciles from Main Menu Showroom
    public void BuyButton()
    {

        // Buying needs enough coins and an unowned item; otherwise only a log line is written.
        // CheckUnlockAllButtonShow runs after saving because buying the last locked item makes
        // every item owned.
        if (Preferences.Instance.Coins >= prices[vehcileNumber - 1] && PlayerPrefs.GetInt(itemName + vehcileNumber) == 0)
        { //Checking avaiability of cash
            buyButton.SetActive(false);
            Preferences.Instance.Coins -= prices[vehcileNumber - 1];
            PlayerPrefs.SetInt(itemName + vehcileNumber, 1);
            SetLock();
            CheckUnlockAllButtonShow();
        }
        else
        {
            Debug.Log("yOU DON HAVE ENOUGH  CASH");
        }

    }
    public void SelectVehicle()
    {
        if (isCharactorSelection)
        {
            // Character mode records the choice in GameManager; the other mode shows the loading
            // screen instead.
            GameManager.Instance.selectedChractor = vehcileNumber;
        }
        if(!isCharactorSelection)
        {
            Loading.SetActive(true);
        }
        StartCoroutine(ADwait());
    }

    void ShowAds(int sequence)
    {
        if (Preferences.Instance.RemoveAds == 0)
        {
            ConsoliAds.Instance.ShowInterstitial(sequence);
        }
    }

    /// <summary>
    /// Each run waits 0.05 s, adds 0.01 and starts a new copy of itself while the fill is at most
    /// 1, so going from 0 to 1 takes about 100 steps, or 5 seconds.
    /// </summary>
    IEnumerator FillBarProccess()
    {
        yield return new WaitForSeconds(0.05f);
        fillbar.fillAmount += 0.01f;
        if (fillbar.fillAmount <= 1)
        {
            StartCoroutine(FillBarProccess());
        }
    }
    IEnumerator ADwait()
    {
        // Only the non-character path starts the bar, shows interstitial 5 and waits 4 s; both
        // paths then wait 0.1 s before loading.
        if (!isCharactorSelection)
        {
            StartCoroutine(FillBarProccess());
            ShowAds(5);
            yield return new WaitForSeconds(4f);
        }
        yield return new WaitForSeconds(0.1f);
        StartCoroutine(LevelStart());
    }


    /// <summary>
    /// Build index 3 in character mode, 6 when GameManager.isMode2 is set, 4 otherwise; async is
    /// kept so Update can watch its progress.
    /// </summary>
    IEnumerator LevelStart()
    {
        if (isCharactorSelection)
        {
            async = Application.LoadLevelAsync(3);
        }
        else if (GameManager.Instance.isMode2)
        {
            async = Application.LoadLevelAsync(6);
        }
        else
        {
            async = Application.LoadLevelAsync(4);
        }
        yield return async;
    }


    public void LeftFun()
    {
        // Wraps from the first item to the last: with 4 items, index 0 becomes -1, then 3, giving
        // vehcileNumber 4.
        activeObjectIdx--;
        if (activeObjectIdx == -1)
        {
            activeObjectIdx = buses.Length - 1;
        }
        vehcileNumber = activeObjectIdx + 1;
        SetLock();
        SetSpecsAndGUn();
    }

    public void RightFun()
    {
        // Wraps past the last item back to index 0.
        activeObjectIdx++;
        if (activeObjectIdx == buses.Length)
        {
            activeObjectIdx = 0;
        }
        vehcileNumber = activeObjectIdx + 1;
        SetLock();
        SetSpecsAndGUn();
    }

    void OnEnable()
    {
        // Subscribed only while enabled and removed in OnDisable.
        Purchaser.onPurchasedComplete += InappPurchased;
    }

    
    void OnDisable()
    {
        Purchaser.onPurchasedComplete -= InappPurchased;  //Unsubscribing the Inapp event purchase
    }
    public void UnlockAllGuns()
    {
        // Product 6 for the non-character set, 7 for the character set.
        if(!isCharactorSelection)
        Purchaser.Instance.BuyInapp(6);
        else Purchaser.Instance.BuyInapp(7);
    }
    public void InappPurchased()
    {

        // Marks items 1 to buses.Length owned, then refreshes the item on show and hides both
        // unlock-all controls.
        for (int i = 1; i <= buses.Length; i++)
        {
            PlayerPrefs.SetInt(itemName + i, 1);
        }

        SetLock();
        SetSpecsAndGUn();

        Unlockallbutton.SetActive(false);
        UnlockAllDilog.SetActive(false);

    }

}
