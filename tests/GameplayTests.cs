/*
 * Drives the gameplay scenes through the shared host and checks how they start up and how their
 * handlers respond. Each test opens a scene with Open or Load, which also runs one 0.02 s tick. It
 * then sets GameManager or PlayerPrefs values, sends handler names or ticks through Host.Run, and
 * reads objects back by name. Values set on GameManager.Instance before a Load carry into the
 * loaded scene, which is how a test picks the character, mode or level.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameplayTests : HostTest
{
    [Fact]
    public void OnlyTheSelectedCharacterStaysAndModeTwoGivesItsCompanion()
    {
        // Starting on the main menu before setting GameManager fields puts the choices in place
        // when scene 6 loads.
        Open(1);
        GameManager.Instance.selectedChractor = 3;
        GameManager.Instance.isMode2 = true;
        Load(6);
        // Player1 to Player4 follow characters 1 to 4, so with selectedChractor 3 only the third
        // stays active.
        Assert.Equal(new[] { false, false, true, false }, new[] { 1, 2, 3, 4 }.Select(i => Find("Player" + i).activeSelf));
        // The companion name does not follow the character number: character 3 expects Companion1
        // and character 2 expects Companion2.
        Assert.Equal("Companion1", Find<LevelManager>("LevelManager").playerCompanion.name);
        GameManager.Instance.selectedChractor = 2;
        Load(6);
        Assert.Equal("Companion2", Find<LevelManager>("LevelManager").playerCompanion.name);
    }

    [Fact]
    public void OwnedGunsAreGrantedToTheirWeaponsAndTheFirstWeaponIsTwo()
    {
        // Ownership is read from GunN keys set to 1 before the scene opens, and here only Gun3 is
        // owned.
        PlayerPrefs.SetInt("Gun3", 1);
        Open(4);
        Assert.Equal(new[] { false, false, true, false }, new[] { 1, 2, 3, 4 }.Select(i => Find<WeaponBehavior>("Gun" + i).haveWeapon));
        Assert.Equal(2, Find<PlayerWeapons>("PlayerWeapons").firstWeapon);
    }

    [Fact]
    public void EnemyGroupSpawnsItsCountAtItsOffsetsOnTheGround()
    {
        Open(4);
        // The group object named 3 holds its spawned enemies as children, and three are expected.
        Transform group = Find("3").transform;
        Assert.Equal(3, group.childCount);
        // The first child is at (55,3,55) and the third at (60,3,60), so x and z change across the
        // group while y stays at 3.
        Assert.Equal(new Vector3(55, 3, 55), group.GetChild(0).position);
        Assert.Equal(new Vector3(60, 3, 60), group.GetChild(2).position);
        Assert.True(group.GetChild(2).gameObject.activeSelf);
    }

    [Fact]
    public void RightHandFollowsItsTargetWhileIkIsActive()
    {
        Open(4);
        SetHandIk arms = Find<SetHandIk>("Arms");
        Animator animator = arms.GetComponent<Animator>();
        // After the right-hand target moves, one tick must copy its position and rotation to the
        // animator's right-hand goal with full weight.
        arms.rightHandObj.position = new Vector3(1, 2, 3);
        arms.rightHandObj.rotation = new Quaternion(0, 1, 0, 0);
        Host.Run("tick 0.02");
        Assert.Equal(new Vector3(1, 2, 3), animator.GetIKPosition(AvatarIKGoal.RightHand));
        Assert.Equal(new Quaternion(0, 1, 0, 0), animator.GetIKRotation(AvatarIKGoal.RightHand));
        Assert.Equal(1, animator.GetIKPositionWeight(AvatarIKGoal.RightHand));
        // With ikActive off, the next tick must drop both the position weight and the rotation
        // weight to 0.
        arms.ikActive = false;
        Host.Run("tick 0.02");
        Assert.Equal(0, animator.GetIKPositionWeight(AvatarIKGoal.RightHand));
        Assert.Equal(0, animator.GetIKRotationWeight(AvatarIKGoal.RightHand));
    }

    [Fact]
    public void LeavingTheTankShowsThisLevelsPlayerAfterTheFade()
    {
        Open(1);
        // CurrentLevel 2 makes LevelPlayer2 the player that is revealed.
        GameManager.Instance.CurrentLevel = 2;
        Load(4);
        // PlayerTransform shows the fade at once but keeps the level's player hidden until time
        // passes.
        Host.Run("PlayerTransform");
        Assert.True(Find("FadeOut").activeSelf);
        Assert.False(Find("LevelPlayer2").activeSelf);
        // After one second the player and its canvas are shown, and the tank UI and the fade are
        // hidden.
        Host.Run("tick 1");
        Assert.True(Find("LevelPlayer2").activeSelf);
        Assert.True(Find("PlayerCanvas").activeSelf);
        Assert.False(Find("TankUI").activeSelf);
        Assert.False(Find("FadeOut").activeSelf);
    }

    [Fact]
    public void HintShowsOnLevelOneAndSettingsChooseJoystickOrRun()
    {
        Open(4);
        Assert.True(Find("Hint").activeSelf);
        Host.Run("OnSettingBtn");
        Assert.True(Find("SettingPanel").activeSelf);
        // Choosing run closes the settings panel and shows the run button in place of the joystick
        // button, and OnActivejoyStick swaps them back.
        Host.Run("OnActiveRun");
        Assert.False(Find("SettingPanel").activeSelf);
        Assert.False(Find("JoystickButton").activeSelf);
        Assert.True(Find("RunButton").activeSelf);
        Host.Run("OnActivejoyStick");
        Assert.True(Find("JoystickButton").activeSelf);
        Assert.False(Find("RunButton").activeSelf);
        GameManager.Instance.CurrentLevel = 2;
        Load(4);
        Assert.False(Find("Hint").activeSelf);
    }

    [Fact]
    public void ShakeButtonShakesTheCamera()
    {
        Open(4);
        Host.Run("Camera_Shake");
        Assert.Contains("Camera shake: magnitude 50, roughness 50, fade in 2 s, fade out 2 s", printed.ToString());
    }

    [Fact]
    public void RewardedVideoIsAskedForAndCancelRestoresTime()
    {
        Open(4);
        // The ad request shows only as a printed line, and timeScale is set to 0 by hand so that
        // OnCancel's reset to 1 can be seen.
        Host.Run("ShowRewardedVideo");
        Assert.Contains("Ad: rewarded video", printed.ToString());
        Time.timeScale = 0;
        Host.Run("OnCancel");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Find("VideoDialog").activeSelf);
    }
}
