/*
 * Resets saved prefs, the ad payment flag and the time scale, loads a scene, then sends text
 * commands to Commands, whose Find also backs the lookup helpers.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts a scene of the example afresh and drives it with the start's commands.
/// </summary>
static class Play
{
    public static void Start(string scene, params string[] prefs)
    {
        PlayerPrefs.DeleteAll();
        // Prefs come as key, value pairs, so an odd count throws on the last key.
        for (int i = 0; i < prefs.Length; i += 2)
        {
            PlayerPrefs.SetString(prefs[i], prefs[i + 1]);
        }
        AdsManager.paid = false;
        Time.timeScale = 1;
        Scenes.Register();
        Host.Load(scene);
        Commands.Run("wait 0.1");
    }

    public static void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Commands.Run(line);
        }
    }

    public static GameObject Find(string name) => Commands.Find(name);

    /// <summary>
    /// Uses activeSelf, so an object under an inactive parent still counts as shown.
    /// </summary>
    public static bool Shown(string name) => Commands.Find(name).activeSelf;

    public static T Get<T>(string name) => Commands.Find(name).GetComponent<T>();
}
