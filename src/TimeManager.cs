/*
 * Persistent singleton that sets a flag on every 20th frame. Init must run before ShouldPass,
 * because ShouldPass reads the instance directly.
 */
using UnityEngine;

public class TimeManager : MonoBehaviour
{
    private static TimeManager _instance;

    public static void Init()
    {
        if (_instance != null)
            return;
        var go = new GameObject();

        go.name = "TimeManager";
        _instance = go.AddComponent<TimeManager>();

        DontDestroyOnLoad(go);
    }

    private bool _lastCalculatedPass;

    // Update is called once per frame
    public void Update()
    {
        // Frames 20, 40 and 60 set the flag to true; every other frame sets it to false.
        _lastCalculatedPass = Time.frameCount % 20 == 0;
    }

    public static bool ShouldPass()
    {
        return _instance._lastCalculatedPass;
    }
}
