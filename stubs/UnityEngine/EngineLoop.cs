/*
 * Stand-in for the engine's player loop (the engine is not rebuilt). The host calls Frame to run
 * one frame and EndScene to unload the scene. Objects made before the first frame wake in it as a
 * scene loads: Awake with OnEnable for each, in the order made, then Start, then Update. Later
 * objects wake as soon as they are active in the hierarchy; switching one off calls OnDisable and
 * stops its coroutines.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using DG.Tweening;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static readonly List<GameObject> GameObjects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        private static bool loaded;

        /// <summary>Set by the host: builds the scene of a build index again, for SceneManager.LoadScene.</summary>
        public static Action<int> BuildScene;

        /// <summary>Set once Application.Quit has run.</summary>
        public static bool QuitRequested { get; internal set; }

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            if (!loaded)
            {
                loaded = true;
                foreach (MonoBehaviour behaviour in Behaviours.ToArray())
                    Enable(behaviour);
            }
            MonoBehaviour[] running = Behaviours.ToArray();
            foreach (MonoBehaviour behaviour in running)
            {
                if (Runs(behaviour) && !behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.start?.Invoke();
                }
            }
            foreach (MonoBehaviour behaviour in running)
            {
                if (Runs(behaviour) && behaviour.started)
                    behaviour.update?.Invoke();
            }
            foreach (MonoBehaviour behaviour in running)
            {
                if (!Runs(behaviour))
                    continue;
                foreach (Coroutine coroutine in behaviour.coroutines.ToArray())
                {
                    if (behaviour.coroutines.Contains(coroutine) && !coroutine.Step(deltaTime))
                        behaviour.coroutines.Remove(coroutine);
                }
            }
            DOTween.Step(deltaTime);
            Input.KeysDown.Clear();
        }

        /// <summary>Unloads the scene: every object is destroyed, so a new scene can be built.</summary>
        public static void EndScene()
        {
            foreach (GameObject gameObject in GameObjects.ToArray())
            {
                if (gameObject.transform.parent == null)
                    DestroyTree(gameObject);
            }
            GameObjects.Clear();
            Behaviours.Clear();
            DOTween.Clear();
            loaded = false;
            QuitRequested = false;
        }

        internal static void Quit()
        {
            foreach (MonoBehaviour behaviour in Behaviours.ToArray())
                behaviour.onApplicationQuit?.Invoke();
            QuitRequested = true;
        }

        internal static void Register(MonoBehaviour behaviour)
        {
            Behaviours.Add(behaviour);
            behaviour.awake = Find(behaviour, "Awake");
            behaviour.onEnable = Find(behaviour, "OnEnable");
            behaviour.start = Find(behaviour, "Start");
            behaviour.update = Find(behaviour, "Update");
            behaviour.onDisable = Find(behaviour, "OnDisable");
            behaviour.onDestroy = Find(behaviour, "OnDestroy");
            behaviour.onApplicationQuit = Find(behaviour, "OnApplicationQuit");
        }

        private static Action Find(MonoBehaviour behaviour, string message)
        {
            for (Type type = behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                if (method != null)
                    return (Action)Delegate.CreateDelegate(typeof(Action), behaviour, method);
            }
            return null;
        }

        private static bool Runs(MonoBehaviour behaviour)
        {
            return !behaviour.destroyed && behaviour.enabledState;
        }

        /// <summary>Wakes or switches off the behaviours under an object after a change of state.</summary>
        internal static void Refresh(GameObject gameObject)
        {
            if (!loaded)
                return;
            foreach (MonoBehaviour behaviour in gameObject.GetComponentsInChildren<MonoBehaviour>(true))
            {
                if (behaviour.gameObject.activeInHierarchy)
                    Enable(behaviour);
                else
                    Disable(behaviour);
            }
        }

        private static void Enable(MonoBehaviour behaviour)
        {
            if (behaviour.enabledState || behaviour.destroyed || !behaviour.gameObject.activeInHierarchy)
                return;
            behaviour.enabledState = true;
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                behaviour.awake?.Invoke();
            }
            behaviour.onEnable?.Invoke();
        }

        private static void Disable(MonoBehaviour behaviour)
        {
            if (!behaviour.enabledState)
                return;
            behaviour.enabledState = false;
            behaviour.coroutines.Clear();
            behaviour.onDisable?.Invoke();
        }

        internal static void DestroyBehaviour(MonoBehaviour behaviour)
        {
            if (behaviour.destroyed)
                return;
            Disable(behaviour);
            if (behaviour.awoken)
                behaviour.onDestroy?.Invoke();
            behaviour.destroyed = true;
            Behaviours.Remove(behaviour);
        }

        internal static void DestroyTree(GameObject gameObject)
        {
            foreach (MonoBehaviour behaviour in gameObject.GetComponentsInChildren<MonoBehaviour>(true))
                DestroyBehaviour(behaviour);
            foreach (Component component in gameObject.GetComponentsInChildren<Component>(true))
            {
                component.destroyed = true;
                component.gameObject.destroyed = true;
                GameObjects.Remove(component.gameObject);
            }
            gameObject.transform.SetParent(null);
        }
    }
}
