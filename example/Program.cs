// The host: does the engine's part for the scripts. It makes the persistent objects, builds each scene's
// objects in code when a scene loads (no scene files; sprites are blank), takes a player's clicks from
// standard input, a line each, and runs the frames.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using ControlFreak2;
using EZCameraShake;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Click and escape commands run one frame, tick runs as many frames as its seconds round to, and
/// show runs none; a scene load during a command adds one more frame.
/// </summary>
public static class Host
{
    /// <summary>
    /// The seconds of real time in every frame the host runs; for example, "tick 1" gives 1 / 0.02
    /// = 50 frames.
    /// </summary>
    public const float Frame = 0.02f;

    /// <summary>The objects of the current scene.</summary>
    public static readonly List<GameObject> Scene = new List<GameObject>();
    /// <summary>
    /// Build sets this flag when a scene loads during a command, and Run clears it after running
    /// one extra frame. That frame wakes and starts the new scene's objects and runs their first
    /// Update before the next command.
    /// </summary>
    static bool loaded;

    /// <summary>
    /// Reads commands until input ends. An exception from one line is printed as its type name and
    /// message, and the loop goes on with the next line, so a failing command does not end the run.
    /// </summary>
    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.GetType().Name + ": " + e.Message);
            }
        }
    }

    /// <summary>Makes the persistent objects, then loads the main menu and runs its first frame.</summary>
    public static void Start()
    {
        // Engine.Reset must run before the persistent objects are made, because it empties the
        // engine's list of objects. These objects are not put in Scene, so Build never deactivates
        // them and Click never calls their methods.
        Engine.Reset();
        new GameObject("GameManager").AddComponent<GameManager>();
        new GameObject("Purchaser").AddComponent<Purchaser>();
        new GameObject("Main Camera").AddComponent<Camera>();
        ConsoliAds.Instance.supportEmail = "support@studio.example";
        Application.identifier = "com.studio.example";
        // Removing the handler before adding it keeps exactly one subscription when Start runs
        // more than once.
        SceneManager.sceneLoaded -= Build;
        SceneManager.sceneLoaded += Build;
        // LoadScene raises sceneLoaded before it returns, so Build makes the main menu objects and
        // sets loaded here, before any frame runs.
        SceneManager.LoadScene(1);
        // "tick 0" rounds to zero frames, so the only frame run is the extra one for the loaded
        // flag: the menu's first frame.
        Run("tick 0");
    }

    /// <summary>`Method [argument]` clicks, then runs a frame; `tick seconds`, `escape`, `show`.</summary>
    public static void Run(string line)
    {
        // Runs of spaces are dropped, so "tick   1" works the same as "tick 1", and a blank line
        // does nothing.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        switch (words[0])
        {
            case "tick":
                // Seconds are parsed with the invariant culture and rounded to whole frames. A
                // missing number throws, and Main prints the exception.
                int frames = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Frame);
                for (int i = 0; i < frames; i++)
                    Engine.Tick(Frame);
                break;
            case "escape":
                // Escape is held for exactly one frame, so CF2Input.GetKey(KeyCode.Escape) is true
                // only during that frame's updates.
                CF2Input.held.Add(KeyCode.Escape);
                Engine.Tick(Frame);
                CF2Input.held.Remove(KeyCode.Escape);
                break;
            case "show":
                // Only root objects are printed from here. Parented objects are also in Scene, but
                // they are reached through Show's recursion, so each is printed once.
                foreach (GameObject o in Scene)
                    if (o.transform.parent == null)
                        Show(o.transform, "");
                GameManager game = GameManager.Instance;
                // Coins and the open-level counts come from PlayerPrefs, so they include values
                // saved by earlier runs.
                Console.WriteLine("Coins " + Preferences.Instance.Coins + ", levels open " + Preferences.Instance.Level + " (mode 2: " + Preferences.Instance.Level2 + "), current level " + game.CurrentLevel + ", character " + game.selectedChractor + ", mode " + (game.isMode2 ? 2 : 1));
                break;
            default:
                // The first word names a method and the optional second word is its argument. The
                // frame after the call lets Update and any coroutine the call started show their
                // effect.
                Click(words[0], words.Length > 1 ? words[1] : null);
                Engine.Tick(Frame);
                break;
        }
        // A player sees a new scene's first frame before clicking in it.
        if (loaded)
        {
            loaded = false;
            Engine.Tick(Frame);
        }
    }

    // Calls the method on the first active script of the scene that has it.
    static void Click(string method, string argument)
    {
        // Objects are searched in the order they were made. Objects whose own activeSelf is false
        // are skipped, but a child of an inactive parent is still searched.
        foreach (GameObject o in Scene.Where(o => o.activeSelf).ToArray())
            foreach (MonoBehaviour script in o.GetComponents<MonoBehaviour>())
            {
                // DeclaredOnly leaves out inherited members such as StartCoroutine, so only a
                // script's own public methods can be clicked. If a script has overloads of the
                // name, GetMethod throws AmbiguousMatchException, which Main prints.
                MethodInfo m = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (m == null)
                    continue;
                // Every parameter gets the same text converted to its own type; for example, "2"
                // becomes 2 for an int parameter. A parameterless method ignores the argument. A
                // value-type parameter with no argument throws InvalidCastException, because null
                // cannot convert to a value type.
                object[] args = m.GetParameters().Select(p => Convert.ChangeType(argument, p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
                // DoNotWrapExceptions lets the script's own exception type reach Main's printout
                // instead of a TargetInvocationException.
                m.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
                return;
            }
        // This is printed only when no script matched. Run still ticks a frame afterwards.
        Console.WriteLine("No active script here has " + method);
    }

    /// <summary>
    /// Indents two spaces per level of depth. The printed position is the world position, the sum
    /// of the local positions up the parent chain, and inactive objects are listed with their
    /// children.
    /// </summary>
    static void Show(Transform t, string indent)
    {
        GameObject o = t.gameObject;
        string line = indent + o.name + (o.activeSelf ? "" : " (inactive)") + " at " + t.position;
        Text text = o.GetComponent<Text>();
        Image image = o.GetComponent<Image>();
        Button button = o.GetComponent<Button>();
        if (text != null) line += ", text \"" + text.text + "\"";
        if (image != null) line += ", fill " + image.fillAmount;
        if (button != null) line += button.interactable ? ", interactable" : ", not interactable";
        Console.WriteLine(line);
        for (int i = 0; i < t.childCount; i++)
            Show(t.GetChild(i), indent + "  ");
    }

    // The scene that a script loads by build index, in place of the last one.
    static void Build(Scene scene)
    {
        // Old objects are deactivated rather than removed: their scripts get OnDisable and their
        // coroutines are dropped. They stay inactive in the engine's object list, while Scene
        // holds only the new scene.
        foreach (GameObject o in Scene)
            o.SetActive(false);
        Scene.Clear();
        loaded = true;
        // Build index 1 is the main menu, 2 is level selection, 3 is the gun choice and 5 is the
        // character choice. Any other index, 4 and 6 included, gets the gameplay scene.
        if (scene.buildIndex == 1) MainMenuScene();
        else if (scene.buildIndex == 2) LevelSelectionScene();
        else if (scene.buildIndex == 3) SelectionScene(false, "Gun");
        else if (scene.buildIndex == 5) SelectionScene(true, "Chractor");
        else GameplayScene();
    }

    /// <summary>
    /// Every scene object goes into Scene. An object made inactive is switched off before any frame
    /// runs, so its scripts get no Awake until something activates it.
    /// </summary>
    static GameObject Make(string name, bool active = true, Transform parent = null)
    {
        GameObject o = new GameObject(name);
        o.transform.SetParent(parent);
        if (!active) o.SetActive(false);
        Scene.Add(o);
        return o;
    }

    static T Make<T>(string name, bool active = true) where T : Component, new()
    {
        return Make(name, active).AddComponent<T>();
    }

    // An animator the screen enables itself.
    static Animator Stopped(string name)
    {
        // With the animator disabled, the frame loop skips OnAnimatorIK on this object until a
        // script sets enabled.
        Animator animator = Make<Animator>(name);
        animator.enabled = false;
        return animator;
    }

    static void MainMenuScene()
    {
        MainMenu menu = Make<MainMenu>("MainMenu");
        menu.ButtonsAnimator = Stopped("Buttons");
        menu.TitleAnimator = Stopped("Title");
        menu.Unlockallbutton = Make("UnlockAllButton");
        menu.UnlockAllDilog = Make("UnlockAllDialog", false);
        ExitDialog exit = Make<ExitDialog>("ExitDialog", false);
        exit._adsImage = exit.gameObject.AddComponent<Image>();
        // Two ad entries, each with a blank sprite, and both entries are held by the exit dialog's
        // own Image.
        exit.adsArray = new[] { 1, 2 }.Select(i => new Ads { _image = new Sprite(), _url = "https://studio.example/game" + i, BundleId = "com.studio.game" + i }).ToArray();
        menu.ExitDialog = exit.gameObject;
        Make<RatingDialog>("RatingDialog").RateUsDilog = Make("RateUsDialog", false);
    }

    static void LevelSelectionScene()
    {
        LevelSelect select = Make<LevelSelect>("LevelSelect");
        select.Panel = Make("Panel");
        // Ten level buttons under Panel, 650 units apart on x. LevelButtons holds them in level
        // order, so index 0 is Level1.
        for (int i = 1; i <= 10; i++)
        {
            GameObject button = Make("Level" + i, true, select.Panel.transform);
            button.transform.localPosition = new Vector3(650 * (i - 1), 0, 0);
            Image image = button.AddComponent<Image>();
            image.sprite = new Sprite();
            button.AddComponent<Button>();
            button.AddComponent<LevelImageSet>();
            select.LevelButtons.Add(image);
        }
        select.Load_Screen = Make("LoadScreen", false);
        select.Locked = true;
        select.FillBar = Make<Image>("FillBar");
        select.LockImage = new Sprite();
        select.ButtonsAnimator = Stopped("Buttons");
        select.Unlockallbutton = Make("UnlockAllButton");
        select.UnlockAllDilog = Make("UnlockAllDialog", false);
        select.unlockallmode = Make("UnlockAllModes");
        select.mode2 = Make<Button>("Mode2");
        select.mode2.interactable = false;
    }

    // Guns (scene 3) or characters (scene 5): four items 20 apart, the first free.
    static void SelectionScene(bool characters, string itemName)
    {
        BusSelection selection = Make<BusSelection>(characters ? "CharacterSelection" : "GunSelection");
        selection.isCharactorSelection = characters;
        selection.itemName = itemName;
        selection.buses = new GameObject[4];
        selection.specs = new GameObject[4];
        // Item i+1 sits at x = 20 * i (0, 20, 40 and 60), and only the first item's specs start
        // active.
        for (int i = 0; i < 4; i++)
        {
            selection.buses[i] = Make(itemName + (i + 1));
            selection.buses[i].transform.position = new Vector3(20 * i, 0, 0);
            selection.specs[i] = Make(itemName + (i + 1) + "Specs", i == 0);
        }
        // Prices are indexed like buses, so the first item costs 0.
        selection.prices = new[] { 0, 1000, 2000, 3000 };
        selection.lockImage = Make("Lock");
        selection.buyButton = Make("BuyButton");
        selection.select = Make("SelectButton");
        selection.totalEarning = Make<Text>("Coins");
        selection.price = Make<Text>("Price");
        selection.cameraOffset = new Vector3(0, 2, 0);
        selection.Loading = Make("Loading", false);
        selection.ButtonsAnimator = Stopped("Buttons");
        selection.Unlockallbutton = Make("UnlockAllButton");
        selection.UnlockAllDilog = Make("UnlockAllDialog", false);
        selection.fillbar = Make<Image>("FillBar");
    }

    // Mode 1 (scene 4) and mode 2 (scene 6) play on the same level.
    static void GameplayScene()
    {
        LevelManager manager = Make<LevelManager>("LevelManager");
        // Five enemies, two companions and ten level players are made inactive, so none wakes
        // until a script activates it.
        manager.EnemiesPrefab = Enumerable.Range(1, 5).Select(i => Make("Enemy" + i, false)).ToArray();
        SetPlayer players = manager.gameObject.AddComponent<SetPlayer>();
        players.Players = Enumerable.Range(1, 4).Select(i => Make("Player" + i)).ToArray();
        players.Companion = new[] { Make("Companion1", false), Make("Companion2", false) };
        SetWeapon weapons = Make<SetWeapon>("Weapons");
        weapons.maxWeapon = 4;
        weapons.wB = Enumerable.Range(1, 4).Select(i => Make<WeaponBehavior>("Gun" + i)).ToArray();
        // Physics.Raycast here treats this collider as a flat plane at height 3. For example, a
        // ray from (0, 10, 0) pointing straight down with unit length hits at distance 7, at point
        // (0, 3, 0).
        Make<Collider>("Ground").transform.position = new Vector3(0, 3, 0);
        Make<SetEnemyGroup>("3").transform.position = new Vector3(50, 0, 50);
        Make<gunchanger>("GunChanger").playerweapon = Make<PlayerWeapons>("PlayerWeapons").gameObject;

        SetHandIk arms = Make<SetHandIk>("Arms");
        // This animator stays enabled, so every frame calls OnAnimatorIK on the Arms scripts. The
        // two hand targets mirror each other at x = 0.3 and x = -0.3.
        arms.gameObject.AddComponent<Animator>();
        arms.ikActive = true;
        arms.rightHandObj = Make("RightHandTarget").transform;
        arms.rightHandObj.position = new Vector3(0.3f, 1.4f, 0.5f);
        arms.leftHandObj = Make("LeftHandTarget").transform;
        arms.leftHandObj.position = new Vector3(-0.3f, 1.4f, 0.5f);

        tankButtonsScript tank = Make<tankButtonsScript>("TankButtons");
        tank.palyerCanvas = Make("PlayerCanvas", false);
        tank.TankUI = Make("TankUI");
        tank.Playertank = Make("PlayerTank");
        tank.fadeout = Make("FadeOut", false);
        tank.crossHair = Make("CrossHair", false);
        tank.Dialogue = Make("Dialogue");
        tank.levelObjectives = Make<LevelObjectives>("LevelObjectives");
        tank.levelObjectives.conan = Enumerable.Range(1, 10).Select(i => Make("LevelPlayer" + i, false)).ToArray();

        SettingBtnScript settings = Make<SettingBtnScript>("SettingButton");
        settings.settingPanel = Make("SettingPanel", false);
        settings.joystickBtn = Make("JoystickButton");
        settings.runBtn = Make("RunButton", false);
        settings.Text = Make("Hint", false);

        // CameraShaker sets its static Instance when it wakes on the scene's first frame.
        Make<CameraShaker>("CameraShaker");
        Make<StartShake>("ShakeButton");
        Make<WatchVideoScript>("WatchVideo").VideoDilog = Make("VideoDialog");
    }
}
