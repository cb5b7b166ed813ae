// Stand-in for the Unity engine: the host's loop, which Unity runs by itself. It is the stand-in's
// one addition: tests and the example build objects, press keys and call Step to run frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>The physics step, in seconds of scaled time.</summary>
        public const float fixedStep = 0.02f;
        const BindingFlags AllInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static HashSet<object> down = new HashSet<object>();
        static HashSet<object> pressed = new HashSet<object>();
        static readonly List<(GameObject target, float due)> destroys = new List<(GameObject, float)>();
        static readonly List<Routine> routines = new List<Routine>();
        static float time, unsimulated;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public float until;

            /// <summary>Runs to the next yield; false once the routine has ended.</summary>
            public bool Advance()
            {
                if (!steps.MoveNext()) return false;
                until = steps.Current is WaitForSecondsRealtime wait ? Time.realtimeSinceStartup + wait.time : 0;
                return true;
            }
        }

        /// <summary>The key is down in the next frame.</summary>
        public static void Press(KeyCode key) => pressed.Add(key);
        public static void Press(string key) => pressed.Add(key);

        /// <summary>An empty scene, with time and input as new.</summary>
        public static void Reset()
        {
            objects.Clear();
            destroys.Clear();
            routines.Clear();
            pressed.Clear();
            down.Clear();
            Physics2D.Reset();
            time = unsimulated = Time.realtimeSinceStartup = Time.deltaTime = 0;
            Time.timeScale = 1;
            SceneManager.active = "";
        }

        /// <summary>One frame of the given real length.</summary>
        public static void Step(float seconds)
        {
            (down, pressed) = (pressed, down);
            Time.realtimeSinceStartup += seconds;
            float scaled = seconds * Time.timeScale;
            for (unsimulated += scaled; unsimulated >= fixedStep; unsimulated -= fixedStep)
            {
                Time.deltaTime = fixedStep;
                Broadcast("FixedUpdate");
                StartNew();
                Physics2D.Step(fixedStep);
            }
            Time.deltaTime = scaled;
            List<Routine> waiting = routines.ToList();
            Broadcast("Update");
            foreach (Routine r in waiting)
                if (!r.owner || r.until <= Time.realtimeSinceStartup && !r.Advance()) routines.Remove(r);
            time += scaled;
            foreach (var d in destroys.Where(d => d.due <= time).ToList())
            {
                destroys.Remove(d);
                d.target.destroyed = true;
                d.target.components.ForEach(c => c.destroyed = true);
                objects.Remove(d.target);
            }
            down.Clear();
        }

        /// <summary>Sends Start to the enabled behaviours that have not started.</summary>
        static void StartNew()
        {
            foreach (MonoBehaviour b in Live<MonoBehaviour>().Where(b => b.enabled && !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
        }

        /// <summary>Starts new behaviours, then sends the message to the enabled ones.</summary>
        static void Broadcast(string message)
        {
            StartNew();
            foreach (MonoBehaviour b in Live<MonoBehaviour>())
                if (b.enabled) Send(b, message);
        }

        /// <summary>The components of type T on the active objects of the scene.</summary>
        internal static List<T> Live<T>() => objects.Where(o => o.active).SelectMany(o => o.components.OfType<T>()).ToList();

        /// <summary>Calls the method of that name, private ones included, as Unity does.</summary>
        internal static void Send(Component target, string message, params object[] args)
            => target.GetType().GetMethod(message, AllInstance)?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);

        internal static void SendAll(GameObject target, string message, params object[] args)
        {
            foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToList()) Send(b, message, args);
        }

        internal static void Destroy(GameObject target, float delay) => destroys.Add((target, time + delay));

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            var routine = new Routine { owner = owner, steps = steps };
            if (routine.Advance()) routines.Add(routine);
        }

        /// <summary>
        /// Copies the object and its components. Fields that point at the original or at its own
        /// components point at the copy's.
        /// </summary>
        internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            var copies = new Dictionary<object, object>(ReferenceEqualityComparer.Instance) { [original] = copy, [original.transform] = copy.transform };
            foreach (Component c in original.components.Skip(1))
                copies[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType()));
            foreach (Component c in original.components.Skip(1))
                for (Type type = c.GetType(); type != typeof(Component); type = type.BaseType)
                    foreach (FieldInfo field in type.GetFields(AllInstance | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(c);
                        field.SetValue(copies[c], value != null && copies.TryGetValue(value, out object mapped) ? mapped : value);
                    }
            SendAll(copy, "Awake");
            return copy;
        }
    }
}
