/*
 * Checks the gun selection screen (scene 3) and the character selection screen (scene 5), which
 * use the same handler names. LeftFun and RightFun browse, BuyButton spends coins, SelectVehicle
 * chooses, BackButton goes back, and UnlockAllGuns buys every item on the current screen.
 * Ownership is stored in GunN and ChractorN keys and coins in Preferences.Coins. Choosing a gun
 * shows a loading screen and an interstitial, then loads scene 4, or scene 6 in mode two.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class SelectionTests : HostTest
{
    [Fact]
    public void StartOwnsTheFirstItemAndOffersUnlockAll()
    {
        Preferences.Instance.Coins = 1500;
        Open(3);
        // Start marks the first gun as owned even on empty PlayerPrefs and shows its price as
        // Owned.
        Assert.Equal(1, PlayerPrefs.GetInt("Gun1"));
        Assert.Equal("Owned", Find<Text>("Price").text);
        Assert.Equal("1500", Find<Text>("Coins").text);
        Assert.True(Find("UnlockAllButton").activeSelf);
        Assert.True(Find("UnlockAllDialog").activeSelf);
    }

    [Fact]
    public void UnlockAllDialogOpensByItselfOnlyOnTheScreenSceneNameNames()
    {
        // On scene 5 the dialog stays closed unless SceneName names CharactorSelection.
        Open(5);
        Assert.False(Find("UnlockAllDialog").activeSelf);
        GameManager.Instance.SceneName = DailougeON.CharactorSelection;
        Load(5);
        Assert.True(Find("UnlockAllDialog").activeSelf);
    }

    [Fact]
    public void LeftAndRightWrapShowTheItemAndTheCameraEasesToIt()
    {
        Open(3);
        // Left from the first item wraps to the fourth gun, locked at 3000. After two seconds the
        // camera x matches 60 to one decimal place.
        Host.Run("LeftFun");
        Assert.Equal("3000", Find<Text>("Price").text);
        Assert.True(Find("Lock").activeSelf);
        Assert.True(Find("Gun4Specs").activeSelf);
        Assert.False(Find("Gun1Specs").activeSelf);
        Host.Run("tick 2");
        Assert.Equal(60, Camera.main.transform.position.x, 1);
        // Right from the fourth item wraps back to the first.
        Host.Run("RightFun");
        Assert.Equal("Owned", Find<Text>("Price").text);
        Assert.True(Find("Gun1Specs").activeSelf);
    }

    [Fact]
    public void BuyingNeedsEnoughCoinsAndTheLastItemHidesTheOffer()
    {
        PlayerPrefs.SetInt("Gun2", 1);
        PlayerPrefs.SetInt("Gun3", 1);
        Preferences.Instance.Coins = 2999;
        Open(3);
        Host.Run("LeftFun");
        // 2999 is one coin short of 3000, so nothing changes, and 3500 leaves 500 after the buy.
        // Gun4 is the last unowned gun here, so the buy also sets UnlockAllGun and hides the
        // offer.
        Host.Run("BuyButton");
        Assert.Equal(2999, Preferences.Instance.Coins);
        Assert.Equal(0, PlayerPrefs.GetInt("Gun4"));
        Preferences.Instance.Coins = 3500;
        Host.Run("BuyButton");
        Assert.Equal(500, Preferences.Instance.Coins);
        Assert.Equal("Owned", Find<Text>("Price").text);
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockAllGun"));
        Assert.False(Find("UnlockAllButton").activeSelf);
    }

    [Fact]
    public void SelectingACharacterOpensGunSelection()
    {
        Open(5);
        // One step right picks character 2, and gun selection loads only after the 0.2 s tick.
        Host.Run("RightFun");
        Host.Run("SelectVehicle");
        Assert.Equal(2, GameManager.Instance.selectedChractor);
        Host.Run("tick 0.2");
        Assert.Equal(3, Active);
    }

    [Theory]
    [InlineData(false, 4)]
    [InlineData(true, 6)]
    public void SelectingAGunLoadsTheModesGameplayAfterTheInterstitial(bool mode2, int scene)
    {
        Open(3);
        GameManager.Instance.isMode2 = mode2;
        Image fillbar = Find<Image>("FillBar");
        // Scene 3 is still active after 4 s, and the next 0.2 s tick loads the mode's scene with
        // the fill bar full.
        Host.Run("SelectVehicle");
        Assert.True(Find("Loading").activeSelf);
        Assert.Contains("Ad: interstitial 5", printed.ToString());
        Host.Run("tick 4");
        Assert.Equal(3, Active);
        Host.Run("tick 0.2");
        Assert.Equal(scene, Active);
        Assert.Equal(1, fillbar.fillAmount);
    }

    [Fact]
    public void BackGoesFromGunsToCharactersAndFromCharactersToLevels()
    {
        Open(3);
        Host.Run("BackButton");
        Assert.Equal(5, Active);
        Host.Run("BackButton");
        Assert.Equal(2, Active);
    }

    [Fact]
    public void PaidUnlockAllOwnsEveryItemOfTheScreen()
    {
        // With the store paying, UnlockAllGuns sets Gun4 on the gun screen and Chractor4 on the
        // character screen, and both purchases are printed, as products 6 and 7.
        Store.paysForTests = true;
        Open(3);
        Host.Run("UnlockAllGuns");
        Assert.Equal(1, PlayerPrefs.GetInt("Gun4"));
        Assert.False(Find("UnlockAllDialog").activeSelf);
        Load(5);
        Host.Run("UnlockAllGuns");
        Assert.Equal(1, PlayerPrefs.GetInt("Chractor4"));
        Assert.Contains("Store: product 6 paid", printed.ToString());
        Assert.Contains("Store: product 7 paid", printed.ToString());
    }
}
