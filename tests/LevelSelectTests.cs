/*
 * Checks the level selection scene (build index 2): its start-up locks, offers and ads, the mode
 * switch, the carousel and the paid unlocks. Locks turns LevelSelect.LevelButtons into a string of
 * o and x in button order, so "oooxxxxxxx" means levels 1 to 3 are open.
 * Preferences.Instance.Level and Level2 hold the highest open level of the first and second mode.
 * Store.paysForTests decides whether a purchase goes through.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class LevelSelectTests : HostTest
{
    // o for an open level button, x for a locked one.
    static string Locks()
    {
        // The character at position n gives the state of level n+1, and ten buttons give ten
        // characters.
        return string.Concat(Find<LevelSelect>("LevelSelect").LevelButtons.Select(b => b.GetComponent<Button>().interactable ? "o" : "x"));
    }

    [Fact]
    public void StartShowsBannerOfferLocksAndInterstitial()
    {
        // With Level 3 the first three buttons are open, and the Mode2 button stays locked because
        // Mode2 is not bought.
        Preferences.Instance.Level = 3;
        Open(2);
        Assert.Equal("oooxxxxxxx", Locks());
        Assert.False(Find<Button>("Mode2").interactable);
        Assert.True(Find("UnlockAllButton").activeSelf);
        Assert.False(Find("UnlockAllDialog").activeSelf);
        Assert.Contains("Ad: big banner Left", printed.ToString());
        Assert.Contains("Ad: interstitial 1", printed.ToString());
    }

    [Fact]
    public void BoughtModeTwoAndAllLevelsHideTheirOffers()
    {
        // Mode2 set to 1 counts as mode two bought, and Level 10 opens every level, so both unlock
        // offers are hidden.
        Preferences.Instance.Mode2 = 1;
        Preferences.Instance.Level = 10;
        Open(2);
        Assert.True(Find<Button>("Mode2").interactable);
        Assert.False(Find("UnlockAllModes").activeSelf);
        Assert.False(Find("UnlockAllButton").activeSelf);
    }

    [Fact]
    public void UnlockAllDialogOpensByItselfWhenSceneNameIsLevelSelection()
    {
        Open(1);
        // SceneName set to LevelSelection before scene 2 loads makes the unlock-all dialog open on
        // its own.
        GameManager.Instance.SceneName = DailougeON.LevelSelection;
        Load(2);
        Assert.True(Find("UnlockAllDialog").activeSelf);
    }

    [Fact]
    public void ShowLevelsLocksByTheChosenModesLevel()
    {
        Preferences.Instance.Level = 4;
        Preferences.Instance.Level2 = 2;
        Open(2);
        // After ModeSelected true, ShowLevels uses Level2 (2) instead of Level (4), which gives
        // two open buttons, and it hides the big banner.
        Host.Run("ModeSelected true");
        Host.Run("ShowLevels");
        Assert.Equal("ooxxxxxxxx", Locks());
        Assert.Contains("Ad: big banner hidden", printed.ToString());
    }

    [Fact]
    public void PressingALevelSetsItOnlyWhenOpenInTheChosenMode()
    {
        Preferences.Instance.Level = 3;
        Open(2);
        // In mode one level 3 is open and level 4 locked, so only the first press sets
        // CurrentLevel. In mode two with Level2 unset, level 2 is locked and level 1 is open.
        Host.Run("ButtonPressed 3");
        Host.Run("ButtonPressed 4");
        Assert.Equal(3, GameManager.Instance.CurrentLevel);
        Host.Run("ModeSelected true");
        Host.Run("ButtonPressed 2");
        Assert.Equal(3, GameManager.Instance.CurrentLevel);
        Host.Run("ButtonPressed 1");
        Assert.Equal(1, GameManager.Instance.CurrentLevel);
    }

    [Fact]
    public void PlayLevelStartsTheSessionAndOpensCharacterSelection()
    {
        Open(2);
        // PlayLevel sets SessionStatus to 1 and loads scene 5.
        Host.Run("PlayLevel");
        Assert.Equal(1, GameManager.Instance.SessionStatus);
        Assert.Equal(5, Active);
    }

    [Fact]
    public void CarouselMovesALevelAStepAndStopsAtOneAndTen()
    {
        Open(2);
        // Each step moves the panel 650 on x. A left press at level 1 does nothing, and ten right
        // presses stop at level 10 (-5850) rather than -6500.
        Transform panel = Find("Panel").transform;
        Host.Run("LeftBtnUp");
        Assert.Equal(0, panel.position.x);
        Host.Run("RightBtnUp");
        Assert.Equal(-650, panel.position.x);
        Assert.Equal(1.3f, panel.GetChild(1).localScale.x);
        for (int i = 0; i < 9; i++)
            Host.Run("RightBtnUp");
        Assert.Equal(-5850, panel.position.x);
        // Stepping back to level 9 scales its child (index 8) to 1.3 and returns level 10's child
        // to scale 1.
        Host.Run("LeftBtnUp");
        Assert.Equal(-5200, panel.position.x);
        Assert.Equal(1.3f, panel.GetChild(8).localScale.x);
        Assert.Equal(1, panel.GetChild(9).localScale.x);
    }

    [Fact]
    public void BackAndTheBackKeyReturnToTheMainMenu()
    {
        Open(2);
        Host.Run("BackBtn");
        Assert.Equal(1, Active);
        Load(2);
        // Escape must act the same as BackBtn.
        Host.Run("escape");
        Assert.Equal(1, Active);
    }

    [Fact]
    public void PaidUnlocksOpenTheModesLevelsAndModeTwo()
    {
        Open(2);
        // Unpaid, UnlockAllLevels leaves only level 1 open. Paid, it opens all ten levels in mode
        // one, and in mode two it sets Level2 to 10.
        Host.Run("UnlockAllLevels");
        Assert.Equal("oxxxxxxxxx", Locks());
        Store.paysForTests = true;
        Host.Run("UnlockAllLevels");
        Assert.Equal("oooooooooo", Locks());
        Host.Run("UnlockAllModes");
        Assert.Equal(1, Preferences.Instance.Mode2);
        Assert.True(Find<Button>("Mode2").interactable);
        Host.Run("ModeSelected true");
        Host.Run("UnlockAllLevels");
        Assert.Equal(10, Preferences.Instance.Level2);
    }

    [Fact]
    public void LevelButtonsKeepTheirSprite()
    {
        Open(2);
        // The button's Image sprite must be the same object as the LevelImage held by its
        // LevelImageSet.
        Assert.Same(Find<Image>("Level1").sprite, Find<LevelImageSet>("Level1").LevelImage);
    }
}
