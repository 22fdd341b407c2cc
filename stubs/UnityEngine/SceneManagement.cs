// Stand-in for Unity, not the engine: a scene loads at the start of the next frame.
using System;

namespace UnityEngine.SceneManagement;

public struct Scene
{
    public int buildIndex { get; internal set; }
}

public enum LoadSceneMode { Single }

public static class SceneManager
{
    static int? pending;
    static Scene active;
    public static event Action<Scene, LoadSceneMode> sceneLoaded;

    public static Scene GetActiveScene() => active;
    public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;
    /// <summary>
    /// An unknown name becomes index -1 and throws at the next frame; Unity logs an error instead.
    /// </summary>
    public static void LoadScene(string sceneName) => LoadScene(Engine.scenes.FindIndex(s => s.name == sceneName));

    internal static void Load()
    {
        if (pending is not int index)
        {
            return;
        }
        pending = null;
        active = new() { buildIndex = index };
        Engine.Build(Engine.scenes[index].build);
        sceneLoaded?.Invoke(active, LoadSceneMode.Single);
    }
}
