// A stand-in for the Unity engine, not the engine: scene loading by the host's build list. A scene
// is built by the host's code, as the engine's loader would read it from a file.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Scenes are lists of game objects filled by the host's build action during LoadScene.
    /// </summary>
    public enum LoadSceneMode
    {
        Single,
        Additive,
    }

    internal class SceneData
    {
        public string name;
        public int buildIndex;
        public bool loaded = true;
        public readonly List<GameObject> objects = new List<GameObject>();
    }

    public struct Scene
    {
        private readonly SceneData data;

        internal Scene(SceneData data)
        {
            this.data = data;
        }

        public string name { get { return data?.name; } }

        /// <summary>
        /// True while that scene is loaded.
        /// </summary>
        public bool IsValid()
        {
            return data != null && data.loaded;
        }

        public GameObject[] GetRootGameObjects()
        {
            return data.objects.Where(go => go.transform.parent == null).ToArray();
        }
    }

    public static class SceneManager
    {
        private static readonly List<(string name, Action build)> buildList = new List<(string name, Action build)>();
        private static readonly List<SceneData> scenes = new List<SceneData>();
        internal static SceneData building;

        public static int sceneCount { get { return scenes.Count; } }

        internal static void AddScene(string name, Action build)
        {
            buildList.Add((name, build));
        }

        internal static IEnumerable<GameObject> Live()
        {
            return scenes.SelectMany(s => s.objects).Where(go => go.activeInHierarchy && !go.destroyed);
        }

        public static Scene GetSceneAt(int index)
        {
            return new Scene(scenes[index]);
        }

        public static Scene GetSceneByName(string name)
        {
            return new Scene(scenes.Find(s => s.name == name));
        }

        public static void LoadScene(string sceneName)
        {
            LoadScene(sceneName, LoadSceneMode.Single);
        }

        /// <summary>
        /// Single unloads every loaded scene first; a name not in the build list loads nothing.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            int index = buildList.FindIndex(s => s.name == sceneName);
            if(index < 0)
            {
                Debug.Log("Scene '" + sceneName + "' couldn't be loaded: it is not in the build list.");
                return;
            }
            if(mode == LoadSceneMode.Single)
            {
                foreach(var s in scenes.ToArray()) Unload(s);
            }
            // Unity finishes LoadScene in the next frame; here the build runs before the call
            // returns, so its objects exist at once.
            var scene = new SceneData { name = sceneName, buildIndex = index };
            scenes.Add(scene);
            building = scene;
            try
            {
                buildList[index].build();
            }
            finally
            {
                building = null;
            }
        }

        /// <summary>
        /// Unity's UnloadSceneAsync returns an AsyncOperation and finishes later; here nothing is
        /// returned and the scene is removed at once.
        /// </summary>
        public static void UnloadSceneAsync(string sceneName)
        {
            Unload(scenes.Find(s => s.name == sceneName));
        }

        public static void UnloadSceneAsync(int sceneBuildIndex)
        {
            Unload(scenes.Find(s => s.buildIndex == sceneBuildIndex));
        }

        private static void Unload(SceneData scene)
        {
            if(scene == null) return;
            scenes.Remove(scene);
            scene.loaded = false;
            foreach(var go in scene.objects) go.destroyed = true;
        }
    }
}
