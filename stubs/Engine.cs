// Stand-in for the part of the engine that runs the game: the player loop, messages, coroutines,
// Instantiate and Destroy, assets, scenes and input. A host (example/) registers the assets and
// scenes and asks for the frames; nothing waits on the clock.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        internal const BindingFlags AllFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static bool sceneLoaded;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> destroying = new List<Object>();
        internal static HashSet<string> buttonsDown = new HashSet<string>();
        internal static string nextScene;
        internal static AsyncOperation sceneOperation;

        private static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static List<MonoBehaviour> starting = new List<MonoBehaviour>();
        private static List<Routine> routines = new List<Routine>();
        private static HashSet<string> buttonsPressed = new HashSet<string>();
        private static Dictionary<string, Object> assets = new Dictionary<string, Object>();
        private static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        private static float scaledTime, realTime;

        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public float scaledAt, realAt;
        }

        // host: assets, scenes, frames and input

        public static void Reset()
        {
            foreach (GameObject gameObject in objects)
            {
                gameObject.destroyed = true;
                gameObject.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear(); destroying.Clear(); behaviours.Clear(); starting.Clear(); routines.Clear();
            assets.Clear(); scenes.Clear(); buttonsDown.Clear(); buttonsPressed.Clear();
            sceneLoaded = false;
            nextScene = null;
            scaledTime = realTime = 0;
            Time.frameCount = 0;
            Time.timeScale = 1;
            Application.targetFrameRate = -1;
        }

        public static void Register(string path, Object asset)
        {
            assets[path] = asset;
        }

        internal static T Load<T>(string path) where T : Object
        {
            return assets.TryGetValue(path, out Object asset) ? asset as T : null;
        }

        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        public static void LoadScene(string name)
        {
            nextScene = null;
            sceneLoaded = true;
            scenes[name]();
        }

        public static void Press(string button)
        {
            buttonsPressed.Add(button);
        }

        public static void Focus(bool hasFocus)
        {
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                if (behaviour) { Send(behaviour, "OnApplicationFocus", hasFocus); }
            }
        }

        public static void Frame()
        {
            // 30 frames a second, as a phone runs while no rate is set
            Time.unscaledDeltaTime = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30);
            Time.deltaTime = Time.unscaledDeltaTime * Time.timeScale;
            Time.frameCount++;
            realTime += Time.unscaledDeltaTime;
            scaledTime += Time.deltaTime;
            buttonsDown = buttonsPressed;
            buttonsPressed = new HashSet<string>();

            while (starting.Count > 0)
            {
                MonoBehaviour behaviour = starting[0];
                starting.RemoveAt(0);
                if (behaviour) { behaviour.started = true; Send(behaviour, "Start"); }
            }
            foreach (MonoBehaviour behaviour in Started()) { Send(behaviour, "Update"); }
            foreach (Routine routine in routines.ToArray())
            {
                if (!routine.owner) { routines.Remove(routine); }
                else if (Ready(routine)) { Advance(routine); }
            }
            foreach (MonoBehaviour behaviour in Started()) { Send(behaviour, "LateUpdate"); }

            while (destroying.Count > 0)
            {
                Object target = destroying[0];
                destroying.RemoveAt(0);
                Remove(target);
            }
            if (nextScene != null && sceneOperation.allowSceneActivation)
            {
                objects.ToList().ForEach(Remove);
                LoadScene(nextScene);
                sceneOperation.isDone = true;
            }
            behaviours.RemoveAll(b => !b);
        }

        private static MonoBehaviour[] Started()
        {
            return behaviours.Where(b => b && b.started).ToArray();
        }

        // messages, found by name on the most derived class that declares them

        internal static void Send(MonoBehaviour behaviour, string message, params object[] args)
        {
            Type type = behaviour.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type declaring = type; method == null && declaring != typeof(MonoBehaviour); declaring = declaring.BaseType)
                {
                    method = declaring.GetMethod(message, AllFields | BindingFlags.DeclaredOnly);
                }
                messages[(type, message)] = method;
            }
            method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        internal static void Awake(MonoBehaviour behaviour)
        {
            behaviours.Add(behaviour);
            starting.Add(behaviour);
            Send(behaviour, "Awake");
        }

        // coroutines

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Advance(routine);
        }

        private static void Advance(Routine routine)
        {
            if (!routine.body.MoveNext()) { routines.Remove(routine); return; }
            routine.frame = Time.frameCount;
            routine.scaledAt = scaledTime + ((routine.body.Current as WaitForSeconds)?.seconds ?? 0);
            routine.realAt = realTime + ((routine.body.Current as WaitForSecondsRealtime)?.seconds ?? 0);
        }

        private static bool Ready(Routine routine)
        {
            // Any yielded value other than an unfinished AsyncOperation or a wait only costs one
            // frame. A yielded IEnumerator is not run as a nested coroutine here, unlike the
            // engine, which runs it to its end before resuming.
            bool loaded = !(routine.body.Current is AsyncOperation operation) || operation.isDone;
            return loaded && Time.frameCount > routine.frame && scaledTime >= routine.scaledAt && realTime >= routine.realAt;
        }

        // destroy: the children go too, OnDestroy runs, the coroutines stop

        private static void Remove(Object target)
        {
            if (!target) { return; }
            if (target is GameObject gameObject)
            {
                foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>())
                {
                    if (behaviours.Contains(behaviour)) { Send(behaviour, "OnDestroy"); }
                }
                foreach (Transform child in gameObject.transform) { Remove(child.gameObject); }
                gameObject.components.ForEach(c => c.destroyed = true);
                gameObject.transform.parentNode?.children.Remove(gameObject.transform);
                objects.Remove(gameObject);
            }
            target.destroyed = true;
        }

        // instantiate: the whole hierarchy, fields copied, inner references pointing at the copies

        internal static GameObject Instantiate(GameObject original, Transform parent)
        {
            Dictionary<object, object> copies = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            Shell(original, copies);
            foreach (KeyValuePair<object, object> pair in copies.Where(p => p.Key is Component).ToList())
            {
                CopyFields(pair.Key, pair.Value, copies);
            }

            GameObject clone = (GameObject)copies[original];
            clone.name = original.name + "(Clone)";
            clone.transform.parentNode = parent;
            parent?.children.Add(clone.transform);

            // Before any scene has loaded, the copies are neither added to the scene nor sent
            // Awake, unlike the engine, where a copy of an active object wakes at once.
            if (sceneLoaded)
            {
                List<GameObject> made = copies.Values.OfType<GameObject>().ToList();
                objects.AddRange(made);
                made.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList().ForEach(Awake);
            }
            return clone;
        }

        private static void Shell(GameObject original, Dictionary<object, object> copies)
        {
            GameObject copy = new GameObject { name = original.name };
            copies[original] = copy;
            foreach (Component component in original.components)
            {
                copies[component] = copy.Attach((Component)Activator.CreateInstance(component.GetType(), true));
            }
            foreach (Transform child in original.transform) { Shell(child.gameObject, copies); }
        }

        // the engine's own types keep all their state; the game's keep their public fields
        private static void CopyFields(object from, object to, Dictionary<object, object> copies)
        {
            for (Type type = from.GetType(); type != null; type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(AllFields | BindingFlags.DeclaredOnly))
                {
                    // A private field of a game type marked SerializeField is not copied and keeps
                    // its initial value, whereas the engine's serializer copies it.
                    if (!field.IsDefined(typeof(NonSerializedAttribute)) && (field.IsPublic || type.Assembly == typeof(Engine).Assembly))
                    {
                        field.SetValue(to, CopyValue(field.GetValue(from), copies));
                    }
                }
            }
        }

        private static object CopyValue(object value, Dictionary<object, object> copies)
        {
            if (value is Object) { return copies.TryGetValue(value, out object copy) ? copy : value; }
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) { copy.SetValue(CopyValue(array.GetValue(i), copies), i); }
                return copy;
            }
            if (value is IList list)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) { copy.Add(CopyValue(item, copies)); }
                return copy;
            }
            if (IsSerializableClass(value?.GetType()))
            {
                object copy = Activator.CreateInstance(value.GetType());
                CopyFields(value, copy, copies);
                return copy;
            }
            // A value of a type the serializer skips, such as a Dictionary or a plain class
            // without [Serializable], ends up shared by the original and the copy. In the engine
            // such a field is not copied, and the clone keeps what its own constructor gives.
            return value;
        }

        private static bool IsSerializableClass(Type type)
        {
            return type != null && type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && type.GetConstructor(Type.EmptyTypes) != null;
        }

        // as the serializer does: no public array or [Serializable] class field is left null
        internal static void Fill(Component component)
        {
            foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (field.GetValue(component) != null || typeof(Object).IsAssignableFrom(field.FieldType)) { continue; }
                if (field.FieldType.IsArray) { field.SetValue(component, Array.CreateInstance(field.FieldType.GetElementType(), 0)); }
                else if (IsSerializableClass(field.FieldType)) { field.SetValue(component, Activator.CreateInstance(field.FieldType)); }
            }
        }

        // pointer click, submit and selection, as the event system sends them

        public static void Click(GameObject target)
        {
            Raise(target, EventTriggerType.PointerClick);
        }

        // with nothing selected, submit and move do nothing

        public static void Submit()
        {
            GameObject selected = EventSystem.current?.currentSelectedGameObject;
            if (selected) { Raise(selected, EventTriggerType.Submit); }
        }

        public static void Move(string direction)
        {
            Selectable selected = EventSystem.current?.currentSelectedGameObject?.GetComponent<Selectable>();
            if (!selected) { return; }
            Navigation navigation = selected.navigation;
            // Only the explicit neighbour fields are read, whatever the navigation mode, unlike
            // the engine's automatic navigation, which picks a neighbour by position. Any word
            // other than left, right or up moves down.
            Selectable next = direction switch
            {
                "left" => navigation.selectOnLeft,
                "right" => navigation.selectOnRight,
                "up" => navigation.selectOnUp,
                _ => navigation.selectOnDown,
            };
            if (next) { EventSystem.current.SetSelectedGameObject(next.gameObject); }
        }

        internal static void Raise(GameObject target, EventTriggerType type)
        {
            foreach (Component component in target.components.ToArray())
            {
                if (component is Button button && type != EventTriggerType.Select) { button.onClick.Invoke(); }
                if (component is EventTrigger trigger)
                {
                    trigger.triggers.Where(e => e.eventID == type).ToList().ForEach(e => e.callback.Invoke(new BaseEventData()));
                }
            }
        }
    }
}
