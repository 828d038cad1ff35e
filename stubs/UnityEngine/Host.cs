// Stand-in for the Unity engine: the engine loop (messages, frames, coroutines, scenes) and the small host
// surface that the player program drives. This surface is not Unity's API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
    public static class Engine
    {
        /// <summary>
        /// Seconds of one frame and of one fixed step.
        /// </summary>
        public const float Step = 0.02f;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public double until;
        }

        static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<AsyncOperation> operations = new List<AsyncOperation>();
        static readonly List<UnityEngine.Object> doomed = new List<UnityEngine.Object>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static readonly List<Scene> loaded = new List<Scene>();
        internal static Scene active, loading;
        internal static int pendingScene = -1;
        static int frame;
        static double time, fixedTime;

        /// <summary>
        /// Set by Application.Quit.
        /// </summary>
        public static bool Quit { get; internal set; }

        /// <summary>
        /// The root objects of the loaded scenes, scene by scene in load order.
        /// </summary>
        public static IEnumerable<GameObject> Roots
        {
            get { return loaded.SelectMany(scene => objects.Where(o => o.scene == scene && o.transform.parent is null)); }
        }

        /// <summary>
        /// Ends every object and scene and starts over with the given screen size.
        /// </summary>
        public static void Reset(int screenWidth, int screenHeight)
        {
            objects.ToList().ForEach(Kill);
            scenes.Clear();
            routines.Clear();
            operations.Clear();
            doomed.Clear();
            keys.Clear();
            loaded.Clear();
            active = loading = null;
            pendingScene = -1;
            time = fixedTime = 0;
            Quit = false;
            Time.timeScale = 1;
            Screen.width = screenWidth;
            Screen.height = screenHeight;
        }

        /// <summary>
        /// What a build index holds; build makes the scene's objects and sets their fields.
        /// </summary>
        public static void RegisterScene(int buildIndex, string name, Action build)
        {
            scenes[buildIndex] = (name, build);
        }

        /// <summary>
        /// Sets a field, private ones too, as the scene loader does.
        /// </summary>
        public static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        }

        /// <summary>
        /// The key counts as pressed during the next frame.
        /// </summary>
        public static void PressKey(KeyCode key)
        {
            keys.Add(key);
        }

        /// <summary>
        /// A Button's onClick; a Toggle switched on after its sibling toggles are switched off; else OnMouseDown.
        /// </summary>
        public static void Click(GameObject target)
        {
            var button = target.GetComponent<Button>();
            var toggle = target.GetComponent<Toggle>();
            if (button != null)
                Guard(button.onClick.Invoke);
            else if (toggle != null)
                Guard(() =>
                {
                    // Every sibling toggle is switched off here, whereas Unity does this only for
                    // toggles that share a ToggleGroup.
                    foreach (Transform sibling in target.transform.parent)
                        if (sibling != target.transform && sibling.GetComponent<Toggle>() is Toggle other)
                            other.isOn = false;
                    toggle.isOn = true;
                });
            else
                target.components.ForEach(c => Send(c, "OnMouseDown"));
        }

        public static void Hover(GameObject target)
        {
            // OnMouseOver is sent once per hover, whereas Unity sends it every frame while the
            // pointer stays over the collider.
            target.components.ForEach(c => Send(c, "OnMouseOver"));
        }

        /// <summary>
        /// Runs frames of Step seconds until that much real time has passed or the player quits.
        /// </summary>
        public static void Run(float seconds)
        {
            // Every frame here lasts exactly Step seconds, so wait 0.1 runs 5 frames. Unity's
            // frame time varies from frame to frame.
            for (int i = 0; i < Math.Round(seconds / Step) && !Quit; i++)
                Frame();
        }

        static void Frame()
        {
            frame++;
            time += Step * Time.timeScale;
            if (pendingScene >= 0)
            {
                int buildIndex = pendingScene;
                pendingScene = -1;
                loaded.ToList().ForEach(Unload);
                operations.Clear();
                Load(buildIndex);
            }
            foreach (var operation in operations.ToList())
            {
                // Each load or unload here finishes on its second frame, whatever the work, which
                // is unlike Unity's timing and progress values.
                operation.progress += 0.5f;
                if (operation.progress < 1)
                    continue;
                operations.Remove(operation);
                operation.finish();
                operation.isDone = true;
            }
            for (int i = 0; i < objects.Count; i++)
                for (int j = 0; j < objects[i].components.Count; j++)
                    if (objects[i].components[j] is MonoBehaviour behaviour && !behaviour.started && Running(behaviour))
                    {
                        behaviour.started = true;
                        Send(behaviour, "Start");
                    }
            Time.deltaTime = Step;
            for (fixedTime += Step * Time.timeScale; fixedTime >= Step - 1e-6; fixedTime -= Step)
                Each("FixedUpdate");
            Time.deltaTime = Step * Time.timeScale;
            Each("Update");
            foreach (var routine in routines.ToList())
                if (routine.owner.destroyed || Ready(routine) && !Advance(routine))
                    routines.Remove(routine);
            keys.Clear();
            doomed.ForEach(Kill);
            doomed.Clear();
        }

        static bool Running(Behaviour behaviour)
        {
            return !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        static void Each(string message)
        {
            foreach (var behaviour in objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList())
                if (behaviour.started && Running(behaviour))
                    Send(behaviour, message);
        }

        /// <summary>
        /// Calls the named message, private or public, if the component has one; an exception is logged.
        /// </summary>
        static void Send(Component component, string message)
        {
            var key = (component.GetType(), message);
            if (!methods.TryGetValue(key, out var method))
                methods[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            if (method != null && !component.destroyed)
                Guard(() => method.Invoke(component, null));
        }

        static bool Guard(Action action)
        {
            try
            {
                action();
                return true;
            }
            catch (Exception e)
            {
                Debug.LogError((e.InnerException ?? e).ToString());
                return false;
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            if (Advance(routine))
                routines.Add(routine);
        }

        /// <summary>
        /// Runs the routine to its next yield; false once it has ended.
        /// </summary>
        static bool Advance(Routine routine)
        {
            bool more = false;
            if (!Guard(() => more = routine.body.MoveNext()) || !more)
                return false;
            routine.frame = frame;
            if (routine.body.Current is WaitForSeconds wait)
                routine.until = time + wait.seconds;
            return true;
        }

        static bool Ready(Routine routine)
        {
            if (routine.body.Current is WaitForSeconds)
                return time >= routine.until - 1e-5;
            if (routine.body.Current is AsyncOperation operation)
                return operation.isDone;
            return frame > routine.frame;
        }

        internal static AsyncOperation Queue(Action finish)
        {
            var operation = new AsyncOperation { finish = finish };
            operations.Add(operation);
            return operation;
        }

        /// <summary>
        /// Builds the scene, then sends Awake to its components and OnValidate with children before parents.
        /// </summary>
        internal static void Load(int buildIndex)
        {
            var scene = new Scene { buildIndex = buildIndex, name = scenes[buildIndex].name };
            loaded.Add(scene);
            active = active ?? scene;
            loading = scene;
            scenes[buildIndex].build();
            loading = null;
            var built = objects.Where(o => o.scene == scene).ToList();
            // Awake goes to the components of inactive objects too, which Unity skips. OnValidate
            // is sent on every load, whereas Unity calls it only in the editor.
            built.ForEach(o => o.components.ToList().ForEach(c => Send(c, "Awake")));
            built.Where(o => o.transform.parent is null).ToList().ForEach(Validate);
        }

        static void Validate(GameObject target)
        {
            foreach (Transform child in target.transform)
                Validate(child.gameObject);
            target.components.ToList().ForEach(c => Send(c, "OnValidate"));
        }

        internal static void Unload(Scene scene)
        {
            loaded.Remove(scene);
            objects.Where(o => o.scene == scene).ToList().ForEach(Kill);
            if (active == scene)
                active = loaded.FirstOrDefault();
        }

        internal static void Created(GameObject created)
        {
            created.scene = loading ?? active;
            objects.Add(created);
        }

        internal static void Added(Component component)
        {
            if (loading is null || component.gameObject.scene != loading)
                Send(component, "Awake");
        }

        internal static void Destroy(UnityEngine.Object target)
        {
            doomed.Add(target);
        }

        static void Kill(UnityEngine.Object target)
        {
            target.destroyed = true;
            if (target is Component component)
                component.gameObject.components.Remove(component);
            if (target is GameObject dead)
            {
                objects.Remove(dead);
                dead.components.ForEach(c => c.destroyed = true);
                foreach (Transform child in dead.transform)
                    Kill(child.gameObject);
            }
        }
    }
}
