// Stand-in for the Unity engine, which is not here: the host's frame loop, written for this
// project. Engine.Step does for one frame what the engine's loop does; Engine.Prefab makes a
// GameObject kept out of the scene, to be cloned with Instantiate.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        private static readonly List<PendingCall> calls = new List<PendingCall>();
        // Each touching pair of colliders, lower id first, and whether the contact is a trigger.
        private static readonly Dictionary<(Collider2D, Collider2D), bool> contacts = new Dictionary<(Collider2D, Collider2D), bool>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        private class PendingCall
        {
            public MonoBehaviour target;
            public string method;
            public float due, repeat;
        }

        /// <summary>A GameObject that is not in the scene: Instantiate copies it into the scene.</summary>
        public static GameObject Prefab(string name) => new GameObject(name, false);

        /// <summary>
        /// One frame: Start for behaviours not yet started, FixedUpdate and the 2D contact messages
        /// unless Time.timeScale is 0, Update, the Invoke calls that are due, then the destroys.
        /// </summary>
        public static void Step(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;
            foreach (var behaviour in Behaviours().Where(b => !b.started))
            {
                if (!behaviour.enabled || !Running(behaviour)) continue;
                behaviour.started = true;
                Call(behaviour, "Start", null);
            }
            if (Time.timeScale > 0)
            {
                Message("FixedUpdate");
                Contacts();
            }
            Message("Update");
            RunCalls();
            foreach (var obj in toDestroy.ToList()) Remove(obj);
            toDestroy.Clear();
            calls.RemoveAll(c => c.target.destroyed);
        }

        private static List<MonoBehaviour> Behaviours() =>
            scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        private static bool Running(MonoBehaviour b) => !b.destroyed && b.gameObject.activeInHierarchy;

        private static void Message(string method)
        {
            foreach (var behaviour in Behaviours())
            {
                if (behaviour.started && behaviour.enabled && Running(behaviour)) Call(behaviour, method, null);
            }
        }

        /// <summary>
        /// Calls a message by name, looked up on the script's class and its base classes, private
        /// ones included. An exception is written to the log and the frame goes on.
        /// </summary>
        internal static bool Call(MonoBehaviour target, string method, object value)
        {
            var key = (target.GetType(), method);
            if (!methods.TryGetValue(key, out MethodInfo info))
            {
                for (Type t = key.Item1; info == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    info = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == method && m.GetParameters().Length <= 1);
                }
                methods[key] = info;
            }
            if (info == null) return false;
            try
            {
                info.Invoke(target, info.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError($"{target.GetType().Name}.{method}: {e.InnerException}");
            }
            return true;
        }

        internal static void AddCall(MonoBehaviour target, string method, float time, float repeat)
        {
            calls.Add(new PendingCall { target = target, method = method, due = Time.time + time, repeat = repeat });
        }

        // Calls that are due, in the order they fall due; a repeating call fires once for each
        // interval the frame covered.
        private static void RunCalls()
        {
            foreach (var call in calls.Where(c => c.due <= Time.time).OrderBy(c => c.due).ToList())
            {
                do
                {
                    if (call.repeat < 0) calls.Remove(call);
                    else call.due += Math.Max(call.repeat, Time.deltaTime);
                    if (!call.target.destroyed) Call(call.target, call.method, null);
                } while (call.repeat > 0 && call.due <= Time.time && calls.Contains(call));
            }
        }

        // Two active boxes touch while they overlap, when at least one of them has a Rigidbody2D.
        private static void Contacts()
        {
            var boxes = scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<BoxCollider2D>()).Where(c => c.enabled).ToList();
            var touching = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider2D a = boxes[i], b = boxes[j];
                    if (a.gameObject == b.gameObject || a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null) continue;
                    Vector3 d = a.transform.position - b.transform.position, ea = a.Extent, eb = b.Extent;
                    if (Mathf.Abs(d.x) <= ea.x + eb.x && Mathf.Abs(d.y) <= ea.y + eb.y)
                    {
                        touching.Add(a.id < b.id ? (a, b) : (b, a));
                    }
                }
            }
            foreach (var pair in contacts.Keys.Where(p => !touching.Contains(p)).ToList())
            {
                bool trigger = contacts[pair];
                contacts.Remove(pair);
                Touch(pair, trigger, "Exit");
            }
            foreach (var pair in touching)
            {
                if (contacts.TryGetValue(pair, out bool trigger))
                {
                    if (trigger) Touch(pair, true, "Stay");
                    continue;
                }
                trigger = pair.Item1.isTrigger || pair.Item2.isTrigger;
                contacts[pair] = trigger;
                Touch(pair, trigger, "Enter");
            }
        }

        private static void Touch((Collider2D a, Collider2D b) pair, bool trigger, string phase)
        {
            Tell(pair.a, pair.b, trigger, phase);
            Tell(pair.b, pair.a, trigger, phase);
        }

        private static void Tell(Collider2D self, Collider2D other, bool trigger, string phase)
        {
            if (!self.gameObject.activeInHierarchy) return;
            object value = trigger ? other : new Collision2D { collider = other };
            foreach (var behaviour in self.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                Call(behaviour, (trigger ? "OnTrigger" : "OnCollision") + phase + "2D", value);
            }
        }

        private static void Remove(Object obj)
        {
            if (obj.destroyed) return;
            obj.destroyed = true;
            if (obj is GameObject go)
            {
                scene.Remove(go);
                foreach (var component in go.components) component.destroyed = true;
                foreach (var child in go.transform.children.ToList()) Remove(child.gameObject);
                go.transform.parent = null;
            }
            else if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
            }
        }

        /// <summary>Empties the scene: every object goes at once, with its pending calls.</summary>
        internal static void Clear()
        {
            foreach (var go in scene.ToList()) Remove(go);
            toDestroy.Clear();
            calls.Clear();
            contacts.Clear();
            Time.timeSinceLevelLoad = 0;
        }

        /// <summary>
        /// Copies the object and its children with every component and the values of their fields
        /// into the scene. References to parts of the original point at the copy's parts.
        /// </summary>
        internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation, Transform parent) where T : Object
        {
            GameObject source = original is Component c ? c.gameObject : original as GameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(source, map);
            foreach (var pair in map.Where(p => p.Key is MonoBehaviour))
            {
                for (Type t = pair.Key.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(pair.Key);
                        field.SetValue(pair.Value, value is Object o && map.TryGetValue(o, out Object mapped) ? mapped : value);
                    }
                }
                ((MonoBehaviour)pair.Value).enabled = ((MonoBehaviour)pair.Key).enabled;
            }
            copy.name = source.name + "(Clone)";
            copy.transform.parent = parent;
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            return (T)map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag };
            copy.SetActive(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.position = source.transform.position;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.angle = source.transform.angle;
            foreach (var component in source.components.Skip(1))
            {
                var made = component is MonoBehaviour ? (Component)Activator.CreateInstance(component.GetType()) : component.Copy();
                made.id = Object.NextId();
                made.destroyed = false;
                map[component] = copy.Add(made);
            }
            foreach (var child in source.transform.children)
            {
                CopyTree(child.gameObject, map).transform.parent = copy.transform;
            }
            return copy;
        }
    }
}
