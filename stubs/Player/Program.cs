// Host example: stands in for the Unity player. It does Unity's part only: builds the loading scene's root as the scene holds it,
// steps frames, and exits once the game's own code has made the next scene active. The game's log goes to the console (Debug.Log).
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using ZombieKiller;

public static class Program
{
    /// <summary>
    /// The Unity player runs on, but this host gives up after 1800 frames of 1/30 s each, which is
    /// one minute of game time.
    /// </summary>
    private const int FrameLimit = 30 * 60;

    public static int Main()
    {
        string loadingScene = SceneManager.GetActiveScene().name;
        Debug.Log("Player: data folder " + Application.persistentDataPath + (File.Exists(Path.Combine(Application.persistentDataPath, "save.dat")) ? " (save found)" : " (no save yet)"));

        GameObject root = new GameObject("GameLoading");
        root.SetActive(false);
        CGameLoading loading = root.AddComponent<CGameLoading>();
        Text progress = new GameObject("ProgressInfo", typeof(RectTransform)).AddComponent<Text>();
        progress.transform.SetParent(root.transform, false);
        GameObject newVersion = new GameObject("NewVersionDowndload", typeof(RectTransform));
        newVersion.transform.SetParent(root.transform, false);
        newVersion.SetActive(false);
        SetField(loading, "progressInfo", progress);
        SetField(loading, "newVersionDowndload", newVersion);
        root.SetActive(true);

        for (int frame = 0; frame < FrameLimit; frame++)
        {
            Engine.Step(1f / 30f);
            if (SceneManager.GetActiveScene().name != loadingScene)
            {
                Debug.Log("Player: scene " + SceneManager.GetActiveScene().name + " active after " + (frame + 1) + " frames, progress " + progress.text);
                Quit();
                return 0;
            }
        }

        Debug.LogError("Player: still in scene " + loadingScene + " after " + FrameLimit + " frames" + (newVersion.activeSelf ? " (new version panel shown)" : ""));
        Quit();
        return 1;
    }

    // As the player does on exit: OnApplicationQuit to every live object.
    private static void Quit()
    {
        foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>())
            if (go != null && go.transform.parent == null) go.BroadcastMessage("OnApplicationQuit", SendMessageOptions.DontRequireReceiver);
    }

    private static void SetField(object target, string name, object value)
    {
        target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }
}
