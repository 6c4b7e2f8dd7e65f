// Stand-in for the Unity engine's legacy Animation and particle components. The art is not here: a
// test or host gives the named clips a script asks for. Clips advance each frame, apply their curves
// to the transform and send their events as messages; particles move and run out of energy.
using System.Collections.Generic;

namespace UnityEngine {

    public enum WrapMode { Default, Once, Loop, ClampForever }

    public class AnimationEvent {
        public float time;
        public string functionName;
    }

    public class AnimationClip : Object {
        public float length;
        internal readonly List<AnimationEvent> events = new List<AnimationEvent>();
        internal readonly Dictionary<string, AnimationCurve> curves = new Dictionary<string, AnimationCurve>();

        /// <summary>Curves of the transform only ("localPosition.x", "localScale.y", "localRotation.w").</summary>
        public void SetCurve(string relativePath, System.Type type, string property, AnimationCurve curve) {
            // relativePath and type are ignored here, so every curve drives this object's own
            // transform. Unity applies the curve to the child found by relativePath and to the
            // component of that type.
            curves[property] = curve;
            foreach (Keyframe k in curve.keys) length = Mathf.Max(length, k.time);
        }
        public void AddEvent(AnimationEvent e) { events.Add(e); }
    }

    public class AnimationState {
        public string name;
        public AnimationClip clip;
        public float speed = 1, time;
        public WrapMode wrapMode;
        public bool enabled;
        public float length { get { return clip.length; } }
        public float normalizedTime {
            get { return length > 0 ? time / length : 0; }
            set { time = value * length; }
        }
    }

    public class Animation : Behaviour {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        readonly List<string> queue = new List<string>();
        AnimationClip defaultClip;
        bool begun;
        public bool playAutomatically = true;

        public AnimationClip clip {
            get { return defaultClip; }
            set { defaultClip = value; if (this[value.name] == null) AddClip(value, value.name); }
        }
        public AnimationState this[string name] {
            get { AnimationState s; return states.TryGetValue(name, out s) ? s : null; }
        }

        public void AddClip(AnimationClip clip, string name) {
            clip.name = name;
            states[name] = new AnimationState { name = name, clip = clip };
        }

        /// <summary>Stops the other clips; one that is already playing goes on from where it is.</summary>
        public bool Play(string name) {
            AnimationState s = this[name];
            if (s == null) { Debug.LogError("The animation state " + name + " could not be played because it couldn't be found!"); return false; }
            foreach (AnimationState o in states.Values) if (o != s) o.enabled = false;
            s.enabled = true;
            return true;
        }
        /// <summary>
        /// There is no blending: the switch is immediate and fadeLength is ignored, where Unity
        /// fades in over fadeLength seconds (0.3 by default).
        /// </summary>
        public void CrossFade(string name) { Play(name); }
        public void CrossFade(string name, float fadeLength) { Play(name); }
        /// <summary>Plays the clip once every clip now playing has ended.</summary>
        public void CrossFadeQueued(string name) { queue.Add(name); }
        public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }
        public bool isPlaying { get { foreach (AnimationState s in states.Values) if (s.enabled) return true; return false; } }

        internal void Advance(float dt) {
            if (!begun) {
                begun = true;
                if (playAutomatically && defaultClip != null) Play(defaultClip.name);
            }
            foreach (AnimationState s in new List<AnimationState>(states.Values)) {
                if (!s.enabled) continue;
                float from = s.time, to = s.time + dt * s.speed;
                bool ended = false;
                if (s.wrapMode == WrapMode.Loop && s.length > 0) {
                    Fire(s, from, to);
                    to = Mathf.Repeat(to, s.length);
                } else if (to >= s.length || to <= 0) {
                    to = Mathf.Clamp(to, 0, s.length);
                    ended = s.wrapMode != WrapMode.ClampForever;
                    Fire(s, from, to);
                } else Fire(s, from, to);
                s.time = to;
                Apply(s);
                if (ended) { s.enabled = false; s.time = 0; }
            }
            if (!isPlaying && queue.Count > 0) {
                Play(queue[0]);
                this[queue[0]].time = 0;
                queue.RemoveAt(0);
            }
        }

        void Fire(AnimationState s, float from, float to) {
            foreach (AnimationEvent e in s.clip.events) {
                float t = e.time;
                bool passed = to >= from ? (t > from || (from == 0 && t == 0)) && t <= to
                                         : t < from && t >= to;
                if (!passed && s.wrapMode == WrapMode.Loop && to > s.length) passed = t <= to - s.length;
                if (passed) Engine.SendToObject(gameObject, e.functionName);
            }
        }

        void Apply(AnimationState s) {
            if (s.clip.curves.Count == 0) return;
            Vector3 p = transform.localPosition, sc = transform.localScale;
            Quaternion r = transform.localRotation;
            foreach (KeyValuePair<string, AnimationCurve> c in s.clip.curves) {
                float v = c.Value.Evaluate(s.time);
                switch (c.Key) {
                    case "localPosition.x": p.x = v; break;
                    case "localPosition.y": p.y = v; break;
                    case "localPosition.z": p.z = v; break;
                    case "localScale.x": sc.x = v; break;
                    case "localScale.y": sc.y = v; break;
                    case "localScale.z": sc.z = v; break;
                    case "localRotation.x": r.x = v; break;
                    case "localRotation.y": r.y = v; break;
                    case "localRotation.z": r.z = v; break;
                    case "localRotation.w": r.w = v; break;
                }
            }
            transform.localPosition = p;
            transform.localScale = sc;
            // The rotation is applied normalised, as the engine does.
            float n = Mathf.Sqrt(r.x * r.x + r.y * r.y + r.z * r.z + r.w * r.w);
            transform.localRotation = new Quaternion(r.x / n, r.y / n, r.z / n, r.w / n);
        }
    }

    public struct Particle {
        public Vector3 position, velocity;
        public float size, energy;
    }

    /// <summary>Emits particles that move by their velocity and die when their energy runs out; emit adds them all the time.</summary>
    public class ParticleEmitter : Behaviour {
        public bool emit = true;
        public float minEmission = 10, maxEmission = 10, minEnergy = 3, maxEnergy = 3, minSize = 0.1f, maxSize = 0.1f;
        List<Particle> alive = new List<Particle>();
        float owed;

        public Particle[] particles {
            get { return alive.ToArray(); }
            set { alive = new List<Particle>(value); }
        }
        public int particleCount { get { return alive.Count; } }

        public void Emit() { Emit((int)Random.Range(minEmission, maxEmission + 1 - 1e-4f)); }
        public void Emit(int count) {
            // New particles sit at the emitter with zero velocity, where Unity's emitter gives
            // them velocity from its settings.
            for (int i = 0; i < count; i++)
                alive.Add(new Particle { position = transform.position, energy = Random.Range(minEnergy, maxEnergy),
                                         size = Random.Range(minSize, maxSize) });
        }

        internal void Advance(float dt) {
            for (int i = alive.Count - 1; i >= 0; i--) {
                Particle p = alive[i];
                p.energy -= dt;
                p.position += p.velocity * dt;
                if (p.energy <= 0) alive.RemoveAt(i); else alive[i] = p;
            }
            if (!emit) return;
            owed += Random.Range(minEmission, maxEmission) * dt;
            Emit((int)owed);
            owed -= (int)owed;
        }
    }
}
