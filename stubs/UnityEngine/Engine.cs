// Stand-in for the Unity engine's frame loop, time, input, screen, application and log. A test or a
// host builds the objects a scene would hold and calls Engine.Frame, Run or Click; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

    public class YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class Coroutine : YieldInstruction {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal Coroutine parent;
        internal object wait;
        internal int frame;
        internal float time;
        internal bool done;
    }

    public static class Time {
        public static float time { get; internal set; }
        /// <summary>The fixed step of every frame; time never follows the wall clock.</summary>
        public static float deltaTime { get; set; } = 1 / 60f;
        /// <summary>
        /// Unlike Unity, where smoothDeltaTime is a smoothed average of recent frame times, this
        /// stub returns deltaTime unchanged.
        /// </summary>
        public static float smoothDeltaTime { get { return deltaTime; } }
    }

    public static class Input {
        internal static bool[] held = new bool[3], down = new bool[3];
        public static Vector3 mousePosition { get; set; }
        public static bool GetMouseButton(int button) { return held[button]; }
        public static bool GetMouseButtonDown(int button) { return down[button]; }
    }

    public static class Screen {
        /// <summary>
        /// In Unity these are read-only properties that report the current window size; here they
        /// are fields that start at 1024 by 576 and any code may assign them.
        /// </summary>
        public static int width = 1024, height = 576;
        public static bool showCursor = true, fullScreen;
    }

    public static class Application {
        public static string loadedLevelName = "";
        public static bool quitRequested;
        /// <summary>
        /// This stub always gives false here, whereas Unity gives true while playing in the editor.
        /// </summary>
        public static bool isEditor { get { return false; } }
        public static bool isWebPlayer { get { return false; } }
        /// <summary>Scenes are not written: the load destroys what the old scene held, at the end of the frame.</summary>
        public static void LoadLevel(string name) { Engine.levelToLoad = name; }
        public static void Quit() { quitRequested = true; }
    }

    public static class Debug {
        public static readonly List<string> messages = new List<string>();
        public static void Log(object message) { Write(message == null ? "Null" : message.ToString()); }
        public static void LogError(object message) { Write("Error: " + message); }
        /// <summary>
        /// Unity draws this line in the Scene view, but this stub ignores every argument and draws
        /// nothing.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        static void Write(string line) { messages.Add(line); Console.WriteLine(line); }
    }

    public static class Engine {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static string levelToLoad;
        static int frame;
        static bool endOfFrame;

        /// <summary>What OnGUI drew in the last frame: buttons (label or texture name) and textures, in screen pixels from the bottom left.</summary>
        public static readonly List<GUI.Drawn> drawn = new List<GUI.Drawn>();

        /// <summary>Leaves no object, coroutine, log line or setting of an earlier scene.</summary>
        public static void Reset() {
            foreach (GameObject go in objects.ToArray()) go.keepOnLoad = false;
            destroyQueue.Clear();
            destroyQueue.AddRange(objects);
            DestroyQueued();
            coroutines.Clear();
            Debug.messages.Clear();
            drawn.Clear();
            Time.time = 0;
            Screen.showCursor = true;
            Screen.fullScreen = false;
            Application.loadedLevelName = "";
            Application.quitRequested = false;
            AudioListener.volume = 1;
            levelToLoad = null;
            GUI.clickUsed = false;
            Input.mousePosition = Vector3.zero;
            Random.seed = 0;
        }

        public static void Run(float seconds) {
            for (float t = 0; t < seconds - Time.deltaTime / 2; t += Time.deltaTime) Frame();
        }

        /// <summary>Presses a mouse button at a screen point for one frame and releases it in the next.</summary>
        public static void Click(float x, float y, int button = 0) {
            Input.mousePosition = new Vector3(x, y, 0);
            Input.down[button] = Input.held[button] = true;
            Frame();
            Input.held[button] = false;
            Frame();
        }

        public static void Frame() {
            frame++;
            endOfFrame = false;
            foreach (MonoBehaviour b in Behaviours())
                if (!b.started && b.enabled && b.gameObject.active) { b.started = true; Send(b, "Start"); }
            // This stub sends FixedUpdate exactly once per Frame call. Unity instead runs it on
            // its own fixed timestep, which can mean zero, one or several calls in a rendered
            // frame.
            Broadcast("FixedUpdate");
            Broadcast("Update");
            Resume(false);
            foreach (Animation a in Active<Animation>()) a.Advance(Time.deltaTime);
            foreach (ParticleEmitter p in Active<ParticleEmitter>()) p.Advance(Time.deltaTime);
            Broadcast("LateUpdate");
            foreach (Camera cam in Active<Camera>()) {
                SendToObject(cam.gameObject, "OnPreCull");
                SendToObject(cam.gameObject, "OnRenderImage",
                    RenderTexture.GetTemporary(Screen.width, Screen.height, 24, RenderTextureFormat.Default), null);
            }
            drawn.Clear();
            GUI.clickUsed = !Input.down[0];
            foreach (MonoBehaviour b in Behaviours()) { GUI.Reset(); Send(b, "OnGUI"); }
            if (Input.down[0]) MouseDown();
            endOfFrame = true;
            Resume(true);
            DestroyQueued();
            if (levelToLoad != null) {
                foreach (GameObject go in objects) if (!go.keepOnLoad && go.transform.parent == null) destroyQueue.Add(go);
                DestroyQueued();
                Application.loadedLevelName = levelToLoad;
                levelToLoad = null;
            }
            for (int i = 0; i < 3; i++) Input.down[i] = false;
            Time.time += Time.deltaTime;
        }

        /// <summary>OnMouseDown goes to the topmost GUITexture under the mouse, else to the nearest collider the main camera's ray hits.</summary>
        static void MouseDown() {
            GUITexture top = null;
            foreach (GUITexture g in Active<GUITexture>())
                if (g.GetScreenRect().Contains(Input.mousePosition) && (top == null || g.transform.position.z > top.transform.position.z)) top = g;
            if (top != null) { SendToObject(top.gameObject, "OnMouseDown"); return; }
            RaycastHit hit;
            if (Camera.main != null && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
                SendToObject(hit.collider.gameObject, "OnMouseDown");
        }

        internal static List<T> Active<T>() where T : Behaviour {
            List<T> list = new List<T>();
            foreach (GameObject go in objects.ToArray())
                if (go.active && !go.destroyed)
                    foreach (Component c in go.components.ToArray())
                        if (c is T && ((T)c).enabled && !c.destroyed) list.Add((T)c);
            return list;
        }
        static List<MonoBehaviour> Behaviours() { return Active<MonoBehaviour>(); }

        static void Broadcast(string method) {
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && b.enabled && b.gameObject.active && !b.destroyed) Send(b, method);
        }

        /// <summary>The method declared nearest the script's own class, public or not.</summary>
        internal static MethodInfo FindMethod(Type type, string name, int parameters) {
            string key = type.FullName + "." + name + "/" + parameters;
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; found == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == parameters) { found = m; break; }
            methods[key] = found;
            return found;
        }

        /// <summary>Calls a message on one script; an exception is logged and the frame goes on, as in the engine.</summary>
        internal static bool Send(MonoBehaviour b, string method, params object[] args) {
            MethodInfo m = FindMethod(b.GetType(), method, args.Length);
            if (m == null) return false;
            try {
                object result = m.Invoke(b, args);
                if (result is IEnumerator) b.StartCoroutine((IEnumerator)result);
            } catch (TargetInvocationException e) {
                Debug.LogError(e.InnerException);
            }
            return true;
        }

        internal static bool SendToObject(GameObject go, string method, params object[] args) {
            bool received = false;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour && !c.destroyed) received |= Send((MonoBehaviour)c, method, args);
            return received;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
            Coroutine c = new Coroutine { routine = routine, owner = owner };
            if (!owner.gameObject.active) {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                c.done = true;
                return c;
            }
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(GameObject go) {
            foreach (Coroutine c in coroutines.ToArray())
                if (c.owner.gameObject == go) { c.done = true; coroutines.Remove(c); }
        }

        static void Step(Coroutine c) {
            while (true) {
                if (!c.routine.MoveNext()) {
                    if (c.done) return;
                    c.done = true;
                    coroutines.Remove(c);
                    if (c.parent != null && !c.parent.done) Step(c.parent);
                    return;
                }
                if (c.done) return;
                object y = c.routine.Current;
                Coroutine child = y as Coroutine;
                if (child != null && child.done) continue;
                if (child != null) child.parent = c;
                WaitForSeconds seconds = y as WaitForSeconds;
                c.wait = y;
                c.time = Time.time + (seconds != null ? seconds.seconds : 0);
                c.frame = y is WaitForEndOfFrame && !endOfFrame ? frame : frame + 1;
                return;
            }
        }

        static void Resume(bool atEndOfFrame) {
            foreach (Coroutine c in coroutines.ToArray()) {
                if (c.done || c.wait is Coroutine || (c.wait is WaitForEndOfFrame) != atEndOfFrame) continue;
                if (c.wait is WaitForSeconds ? Time.time >= c.time - 1e-4f : c.frame <= frame) Step(c);
            }
        }

        static void DestroyQueued() {
            while (destroyQueue.Count > 0) {
                Object o = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                if (o.destroyed) continue;
                GameObject go = o as GameObject;
                if (go != null) {
                    foreach (Transform child in go.transform.children.ToArray()) destroyQueue.Insert(0, child.gameObject);
                    SendToObject(go, "OnDestroy");
                    StopCoroutines(go);
                    foreach (Component c in go.components) c.destroyed = true;
                    objects.Remove(go);
                    if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                } else if (o is Component) {
                    Component c = (Component)o;
                    if (c is MonoBehaviour) Send((MonoBehaviour)c, "OnDestroy");
                    c.gameObject.components.Remove(c);
                }
                o.destroyed = true;
            }
        }
    }
}
