/*
 * Checks the main menu (scene 1) and, in RatingDialogTests, how often its rating prompt appears.
 * Tests reload scene 1 to rerun its start-up. On start the menu resets the time scale and audio
 * pause, sets LevelManager.isfromStart, shows ads unless they were removed, and saves the
 * UnlockAll flag. Purchases depend on Store.paysForTests. Quitting, opening a link and showing an
 * ad are all read from printed lines.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class MainMenuTests : HostTest
{
    [Fact]
    public void StartResetsTimeAndAudioOffersUnlockAllAndShowsAds()
    {
        Open(1);
        Time.timeScale = 0;
        AudioListener.pause = true;
        // These three values are changed before the reload to show that menu start-up sets them
        // back.
        LevelManager.isfromStart = false;
        Load(1);
        Assert.Equal(1, Time.timeScale);
        Assert.False(AudioListener.pause);
        Assert.True(LevelManager.isfromStart);
        Assert.True(Find("UnlockAllDialog").activeSelf);
        Assert.Contains("Ad: interstitial 0", printed.ToString());
        Assert.Contains("Ad: banner 0", printed.ToString());
    }

    [Fact]
    public void UnlockAllIsSavedFromLevelTenWithAllGunsAndCharacters()
    {
        // UnlockAll is saved only once all guns and characters are unlocked and Level reaches 10.
        // Level 9 leaves it at 0, while level 10 sets it to 1 and hides the unlock-all button.
        PlayerPrefs.SetInt("UnlockAllGun", 1);
        PlayerPrefs.SetInt("UnlockAllChractor", 1);
        Preferences.Instance.Level = 9;
        Open(1);
        Assert.Equal(0, PlayerPrefs.GetInt("UnlockAll"));
        Preferences.Instance.Level = 10;
        Load(1);
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockAll"));
        Assert.False(Find("UnlockAllButton").activeSelf);
    }

    [Fact]
    public void PlayOpensLevelSelection()
    {
        Open(1);
        Host.Run("PlayBtn");
        Assert.Equal(2, Active);
    }

    [Fact]
    public void ExitQuitsAndLinksOpen()
    {
        Open(1);
        Host.Run("Exit");
        Host.Run("MoreFunBtn");
        Host.Run("PrivacyBtnUp");
        Assert.Contains("Quit", printed.ToString());
        Assert.Contains("Open URL: https://play.google.com/store/apps/developer?id=Sample+Studio", printed.ToString());
        Assert.Contains("Open URL: http://studio.example/privacypolicy.html", printed.ToString());
    }

    [Fact]
    public void RemoveAdsTakesEffectOnlyWhenPaidAndStopsAdsFromNextStart()
    {
        Open(1);
        // An unpaid press changes nothing, and a paid one sets RemoveAds to 1. Clearing printed
        // before the reload keeps only the next start's output, which must then contain no
        // interstitial and no banner.
        Host.Run("RemoveAdsUp");
        Assert.Equal(0, Preferences.Instance.RemoveAds);
        Store.paysForTests = true;
        Host.Run("RemoveAdsUp");
        Assert.Equal(1, Preferences.Instance.RemoveAds);
        printed.GetStringBuilder().Clear();
        Load(1);
        Assert.DoesNotContain("Ad: interstitial", printed.ToString());
        Assert.DoesNotContain("Ad: banner", printed.ToString());
    }

    [Fact]
    public void RestorePurchasesReappliesOwnedRemoveAds()
    {
        // Remove-ads is bought on the first start. PlayerPrefs are then wiped and the store stops
        // paying, so the RemoveAds value of 1 checked later comes from RestorePurchases.
        Store.paysForTests = true;
        Open(1);
        Host.Run("RemoveAdsUp");
        Store.paysForTests = false;
        PlayerPrefs.DeleteAll();
        Open(1);
        Host.Run("RestorePurchases");
        Assert.Equal(1, Preferences.Instance.RemoveAds);
    }

    [Fact]
    public void BackKeyOpensExitDialogWhoseAdOpensItsOwnLink()
    {
        Open(1);
        // The exit dialog shows exactly one adsArray entry, found by its displayed image, and that
        // entry's URL is the link the ad button must open.
        Host.Run("escape");
        ExitDialog exit = Find<ExitDialog>("ExitDialog");
        Assert.True(exit.gameObject.activeSelf);
        Ads shown = exit.adsArray.Single(a => a._image == exit._adsImage.sprite);
        Host.Run("OnAdsButtonClick");
        Assert.Contains("Open URL: " + shown._url, printed.ToString());
    }
}

public class RatingDialogTests : HostTest
{
    // Opens the main menu again until the rating prompt shows, and tells how many times that took.
    static int StartsUntilPrompt()
    {
        // Stops after ten loads and returns 0 if the prompt never showed.
        for (int starts = 1; starts <= 10; starts++)
        {
            Load(1);
            if (Find("RateUsDialog").activeSelf)
                return starts;
        }
        return 0;
    }

    [Fact]
    public void PromptComesOnTheThirdStartThenAfterTheAnswersIntervalYesRatesNoMails()
    {
        Open(1);
        // Open counted as the first start, so 2 means the prompt comes on the third. After yes the
        // prompt returns ten loads later, after no six loads later and after later three loads
        // later. Yes opens the store page and no opens a mail link.
        Assert.Equal(2, StartsUntilPrompt());
        Host.Run("eventHandler yes");
        Assert.Equal(10, StartsUntilPrompt());
        Host.Run("eventHandler no");
        Assert.Equal(6, StartsUntilPrompt());
        Host.Run("eventHandler later");
        Assert.Equal(3, StartsUntilPrompt());
        Assert.Contains("Open URL: https://play.google.com/store/apps/details?id=com.studio.example", printed.ToString());
        Assert.Contains("Open URL: mailto:support@studio.example?subject=&body=", printed.ToString());
    }
}
