// The frame loop that Unity would run, for the start and the tests: it holds the scene, sends
// Awake, Start, Update and LateUpdate, runs coroutines, copies objects and destroys them at the
// end of a frame. It is not part of Unity's names.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using Object = UnityEngine.Object;

namespace Stubs
{
    public static class Loop
    {
        private sealed class Coroutine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public float wait;
        }

        public static float FrameTime = 0.05f;
        internal static readonly List<GameObject> all = new List<GameObject>();
        private static readonly List<Object> toDestroy = new List<Object>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// Empties the scene, as loading a new one does.
        /// </summary>
        public static void Reset()
        {
            // Objects are only flagged as destroyed here and no OnDestroy is sent, while Unity
            // sends OnDestroy to the objects of a scene it unloads.
            all.ForEach(g => g.destroyed = true);
            all.Clear();
            toDestroy.Clear();
            coroutines.Clear();
        }

        /// <summary>
        /// A prefab: kept out of the scene, so it is neither found nor updated; copies of it are.
        /// </summary>
        public static GameObject Prefab(string name)
        {
            return new GameObject(name) { prefab = true };
        }

        public static void Run(float seconds)
        {
            // Time advances by the fixed FrameTime, not by a clock. For example, Run(0.1f) at 0.05
            // a frame runs two frames, since the 1e-4 margin stops the loop at 0.1.
            for (float time = 0f; time < seconds - 1e-4f; time += FrameTime)
            {
                Frame();
            }
        }

        /// <summary>
        /// OnEnable and OnDisable are never sent by this loop, while Unity sends them.
        /// </summary>
        public static void Frame()
        {
            Time.deltaTime = FrameTime;
            var behaviours = Scene().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
            foreach (var behaviour in behaviours.Where(Running).Where(b => !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            behaviours.Where(Running).ToList().ForEach(b => Send(b, "Update"));
            // The coroutine list is copied after Update. So a coroutine started in Update that
            // yields null, or a wait of up to one FrameTime, resumes in this same frame, while
            // Unity resumes it a frame later.
            foreach (var coroutine in coroutines.ToList())
            {
                coroutine.wait -= FrameTime;
                if (!coroutine.owner.gameObject.InScene || !coroutine.owner.gameObject.activeInHierarchy)
                {
                    coroutines.Remove(coroutine);
                }
                else if (coroutine.wait <= 1e-4f)
                {
                    Step(coroutine);
                }
            }
            behaviours.Where(Running).ToList().ForEach(b => Send(b, "LateUpdate"));
            while (toDestroy.Count > 0)
            {
                var batch = toDestroy.ToList();
                toDestroy.Clear();
                batch.ForEach(DestroyNow);
            }
        }

        /// <summary>
        /// Handlers are called directly on the target, without a raycast, even on an inactive
        /// object or a disabled component, and its parents are not tried, unlike Unity's event
        /// system.
        /// </summary>
        public static void Click(GameObject target)
        {
            target.components.OfType<IPointerClickHandler>().ToList().ForEach(h => h.OnPointerClick(new PointerEventData()));
        }

        public static void Enter(GameObject target)
        {
            target.components.OfType<IPointerEnterHandler>().ToList().ForEach(h => h.OnPointerEnter(new PointerEventData()));
        }

        public static void Exit(GameObject target)
        {
            target.components.OfType<IPointerExitHandler>().ToList().ForEach(h => h.OnPointerExit(new PointerEventData()));
        }

        internal static IEnumerable<GameObject> Scene()
        {
            return all.Where(g => g.InScene && g.activeInHierarchy).ToList();
        }

        internal static IEnumerable<GameObject> Hierarchy(GameObject root)
        {
            return new[] { root }.Concat(root.transform.children.SelectMany(c => Hierarchy(c.gameObject)));
        }

        private static bool Running(MonoBehaviour behaviour)
        {
            return behaviour.enabled && !behaviour.destroyed && behaviour.gameObject.InScene && behaviour.gameObject.activeInHierarchy;
        }

        /// <summary>
        /// Calls a message such as Update by name, private ones of base classes too.
        /// </summary>
        internal static void Send(Component component, string message)
        {
            var type = component.GetType();
            if (!messages.TryGetValue((type, message), out var method))
            {
                for (var t = type; t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                }
                messages[(type, message)] = method;
            }
            method?.Invoke(component, null);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(coroutine);
            Step(coroutine);
        }

        private static void Step(Coroutine coroutine)
        {
            if (coroutine.routine.MoveNext())
            {
                coroutine.wait = coroutine.routine.Current is WaitForSeconds wait ? wait.seconds : 0f;
            }
            else
            {
                coroutines.Remove(coroutine);
            }
        }

        internal static void Destroy(Object obj)
        {
            toDestroy.Add(obj);
        }

        private static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            if (obj is Component component)
            {
                Send(component, "OnDestroy");
                component.destroyed = true;
                component.gameObject.components.Remove(component);
                return;
            }
            var gameObject = (GameObject)obj;
            gameObject.transform.children.ToList().ForEach(c => DestroyNow(c.gameObject));
            gameObject.components.ForEach(c => Send(c, "OnDestroy"));
            gameObject.components.ForEach(c => c.destroyed = true);
            gameObject.destroyed = true;
            gameObject.transform.SetParent(null);
            all.Remove(gameObject);
        }

        /// <summary>
        /// Copies the original's hierarchy with its components' public fields; references into the
        /// original point at their copies. The copy is named name(Clone) and woken as it is added.
        /// </summary>
        internal static T Instantiate<T>(T original, Vector3? position, Quaternion? rotation, Transform parent) where T : Object
        {
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var copies = new Dictionary<Object, Object>();
            var copy = Copy(source, copies);
            copy.name = source.name + "(Clone)";
            foreach (var pair in copies.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                CopyFields(pair.Key, pair.Value, copies);
            }
            if (parent != null)
            {
                copy.transform.SetParent(parent);
            }
            copy.transform.position = position ?? copy.transform.position;
            copy.transform.rotation = rotation ?? copy.transform.rotation;
            if (copy.InScene)
            {
                Hierarchy(copy).Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToList().ForEach(c => Send(c, "Awake"));
            }
            return (T)copies[original];
        }

        private static GameObject Copy(GameObject source, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(source.name) { layer = source.layer };
            copy.SetActive(source.activeSelf);
            copy.transform.position = source.transform.position;
            copy.transform.rotation = source.transform.rotation;
            copy.transform.localScale = source.transform.localScale;
            copies[source] = copy;
            copies[source.transform] = copy.transform;
            foreach (var component in source.components.Where(c => !(c is Transform)))
            {
                var copied = (Component)Activator.CreateInstance(component.GetType(), true);
                copied.gameObject = copy;
                copy.components.Add(copied);
                copies[component] = copied;
            }
            foreach (var child in source.transform.children)
            {
                Copy(child.gameObject, copies).transform.SetParent(copy.transform);
            }
            return copy;
        }

        private static void CopyFields(object source, object copy, Dictionary<Object, Object> copies)
        {
            // Only public fields are copied here, while Unity's Instantiate also copies private
            // fields marked SerializeField.
            foreach (var field in source.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                field.SetValue(copy, CopyValue(field.GetValue(source), copies));
            }
        }

        private static object CopyValue(object value, Dictionary<Object, Object> copies)
        {
            switch (value)
            {
                case null:
                case string _:
                    return value;
                case Object obj:
                    return copies.TryGetValue(obj, out var copied) ? copied : obj;
                case Array array:
                    var arrayCopy = (Array)array.Clone();
                    for (int i = 0; i < array.Length; i++)
                    {
                        arrayCopy.SetValue(CopyValue(array.GetValue(i), copies), i);
                    }
                    return arrayCopy;
                case IList list when list.GetType().IsGenericType:
                    var listCopy = (IList)Activator.CreateInstance(list.GetType());
                    foreach (var item in list)
                    {
                        listCopy.Add(CopyValue(item, copies));
                    }
                    return listCopy;
            }
            if (value.GetType().IsClass && value.GetType().IsDefined(typeof(SerializableAttribute), false))
            {
                var copy = Activator.CreateInstance(value.GetType(), true);
                CopyFields(value, copy, copies);
                return copy;
            }
            return value;
        }
    }
}
