// Stand-ins for the engine plugins the scripts call: the touch input plugin (ControlFreak2), the camera
// shake plugin (EZCameraShake), the tween plugin (iTween) and the FPS kit's weapon scripts. Only the
// members the scripts, the host and the tests use.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ControlFreak2
{
    public static class CF2Input
    {
        /// <summary>The keys the host holds down.</summary>
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }
    }
}

namespace EZCameraShake
{
    /// <summary>Prints each shake; no camera moves.</summary>
    public class CameraShaker : MonoBehaviour
    {
        public static CameraShaker Instance;

        void Awake()
        {
            Instance = this;
        }

        public void ShakeOnce(float magnitude, float roughness, float fadeInTime, float fadeOutTime)
        {
            Console.WriteLine("Camera shake: magnitude " + magnitude + ", roughness " + roughness + ", fade in " + fadeInTime + " s, fade out " + fadeOutTime + " s");
        }
    }
}

/// <summary>Moves and scales to the hash's values at once, with no easing over time.</summary>
public class iTween
{
    public enum EaseType { linear }

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
            hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        target.transform.position = To(target.transform.position, args);
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        target.transform.localScale = To(target.transform.localScale, args);
    }

    static Vector3 To(Vector3 v, Hashtable args)
    {
        if (args.ContainsKey("x")) v.x = (float)args["x"];
        if (args.ContainsKey("y")) v.y = (float)args["y"];
        if (args.ContainsKey("z")) v.z = (float)args["z"];
        return v;
    }
}

public class WeaponBehavior : MonoBehaviour
{
    public bool haveWeapon;
}

public class PlayerWeapons : MonoBehaviour
{
    public int firstWeapon;
}
