// Stand-in for Unity's scene loading, over the build scenes that Engine holds.
using System;
using System.IO;

namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    public static AsyncOperation LoadSceneAsync(string sceneName)
    {
        return Load(Array.FindIndex(Engine.buildScenes, p => Path.GetFileNameWithoutExtension(p) == sceneName), sceneName);
    }

    public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return Load(sceneBuildIndex, "#" + sceneBuildIndex); }

    static AsyncOperation Load(int index, string scene)
    {
        if (SceneUtility.GetScenePathByBuildIndex(index) == "")
        {
            Debug.LogError("Scene " + scene + " is not in the build scenes");
            return null;
        }
        AsyncOperation load = new AsyncOperation { scene = index };
        // Progress then comes from Engine.Frame, one tenth per frame, rather than from real
        // loading.
        Engine.loads.Add(load);
        return load;
    }
}

public static class SceneUtility
{
    public static string GetScenePathByBuildIndex(int buildIndex)
    {
        return buildIndex >= 0 && buildIndex < Engine.buildScenes.Length ? Engine.buildScenes[buildIndex] : "";
    }
}
