// Stand-in for UnityEngine.Animator and its controllers (Unity engine): a plain state/transition table, no clips or poses.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    [Serializable]
    public class AnimatorEventData
    {
        public float time;          // normalized time within the state
        public string function;     // method called on the GameObject's components
        public string parameter;    // optional argument, converted to the method's parameter type
    }

    [Serializable]
    public class AnimatorStateData
    {
        public string name;
        public float length = 1f;   // seconds
        public bool loop;
        public List<AnimatorEventData> events = new List<AnimatorEventData>();
    }

    // Met when the parameter (bool or trigger) equals value.
    [Serializable]
    public class AnimatorConditionData
    {
        public string parameter;
        public bool value = true;
        [NonSerialized] private int hash;

        public int Hash => hash != 0 ? hash : (hash = Animator.StringToHash(parameter));
    }

    // from: a state name or "Any"; exitTime > 0 also requires normalizedTime >= exitTime.
    [Serializable]
    public class AnimatorTransitionData
    {
        public string from = "Any";
        public string to;
        public float exitTime;
        public List<AnimatorConditionData> conditions = new List<AnimatorConditionData>();
    }

    // The first state is the entry state.
    public class RuntimeAnimatorController : Object
    {
        public List<AnimatorStateData> states = new List<AnimatorStateData>();
        public List<AnimatorTransitionData> transitions = new List<AnimatorTransitionData>();

        internal virtual AnimatorStateData FindState(int hash)
        {
            return states.Find(s => Animator.StringToHash(s.name) == hash);
        }

        internal virtual List<AnimatorTransitionData> Transitions => transitions;

        internal virtual AnimatorStateData EntryState => states.Count > 0 ? states[0] : null;
    }

    // Uses the base controller's table; its own states replace the base's states of the same name (other length, events).
    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        public RuntimeAnimatorController runtimeAnimatorController;

        internal override AnimatorStateData FindState(int hash)
        {
            return base.FindState(hash) ?? runtimeAnimatorController?.FindState(hash);
        }

        internal override List<AnimatorTransitionData> Transitions =>
            transitions.Count > 0 || runtimeAnimatorController == null ? transitions : runtimeAnimatorController.Transitions;

        internal override AnimatorStateData EntryState
        {
            get
            {
                var entry = runtimeAnimatorController?.EntryState;
                return entry == null ? base.EntryState : FindState(Animator.StringToHash(entry.name));
            }
        }
    }

    public struct AnimatorStateInfo
    {
        public int shortNameHash;
        public int fullPathHash;
        public float normalizedTime;
        public float length;
        public bool loop;

    }

    // Advances in its own Update with Time.deltaTime * speed; one transition at most per frame.
    // Enabling resets it to the entry state with cleared parameters (as Unity rebinds on enable).
    public class Animator : Behaviour
    {
        [SerializeField] private RuntimeAnimatorController controller;
        public float speed = 1f;

        private readonly Dictionary<int, bool> values = new Dictionary<int, bool>();
        private readonly HashSet<int> triggers = new HashSet<int>();
        private AnimatorStateData state;
        private float time;
        private float eventTime;
        private bool stopped;

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return controller; }
            set { controller = value; Rebind(); }
        }

        // FNV-1a over the UTF-16 code units: stable across runs; also used by Shader.PropertyToID.
        public static int StringToHash(string name)
        {
            uint h = 2166136261;
            foreach (char c in name ?? "")
            {
                h = (h ^ c) * 16777619;
            }
            return (int)h;
        }

        public void Rebind()
        {
            values.Clear();
            triggers.Clear();
            stopped = false;
            Enter(controller?.EntryState, 0f);
        }

        private void OnEnable() { Rebind(); }

        public void SetBool(int id, bool value) { values[id] = value; triggers.Remove(id); }
        public void SetBool(string name, bool value) { SetBool(StringToHash(name), value); }
        public bool GetBool(int id) => values.TryGetValue(id, out bool v) && v;
        public bool GetBool(string name) => GetBool(StringToHash(name));
        public void SetTrigger(int id) { values[id] = true; triggers.Add(id); }
        public void SetTrigger(string name) { SetTrigger(StringToHash(name)); }
        public void ResetTrigger(int id) { values[id] = false; triggers.Remove(id); }
        public void ResetTrigger(string name) { ResetTrigger(StringToHash(name)); }

        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            var target = controller?.FindState(stateNameHash);
            if (target == null)
            {
                Debug.LogWarning("Animator.Play: state not found " + stateNameHash);
                return;
            }
            stopped = false;
            Enter(target, float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime);
        }

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            Play(StringToHash(stateName), layer, normalizedTime);
        }

        // Freezes the state where it is until the next Play.
        public void Stop() { stopped = true; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            if (state == null)
            {
                return new AnimatorStateInfo();
            }
            return new AnimatorStateInfo
            {
                shortNameHash = StringToHash(state.name),
                fullPathHash = StringToHash("Base Layer." + state.name),
                normalizedTime = time,
                length = state.length,
                loop = state.loop,
            };
        }

        private void Enter(AnimatorStateData target, float normalizedTime)
        {
            state = target;
            time = normalizedTime;
            eventTime = normalizedTime - 0.0001f;
        }

        private void Update()
        {
            if (state == null || stopped)
            {
                return;
            }
            time += Time.deltaTime * speed / Mathf.Max(state.length, 0.0001f);
            FireEvents(state, eventTime, time);
            eventTime = time;
            var next = FindTransition(true) ?? FindTransition(false);
            if (next != null)
            {
                foreach (var c in next.conditions)
                {
                    if (triggers.Remove(c.Hash))
                    {
                        values[c.Hash] = false;
                    }
                }
                Enter(controller.FindState(StringToHash(next.to)), 0f);
            }
        }

        private AnimatorTransitionData FindTransition(bool fromAny)
        {
            foreach (var t in controller.Transitions)
            {
                bool any = t.from == "Any";
                if (any != fromAny || (any ? t.to == state.name : t.from != state.name) || (t.exitTime > 0f && time < t.exitTime))
                {
                    continue;
                }
                if (t.conditions.TrueForAll(c => GetBool(c.Hash) == c.value))
                {
                    return t;
                }
            }
            return null;
        }

        // Fires every event whose time lies in (from, to]; a looping state repeats its events each cycle.
        private void FireEvents(AnimatorStateData s, float from, float to)
        {
            foreach (var e in s.events.ToArray())
            {
                for (float k = s.loop ? Mathf.Floor(from - e.time) + 1f : 0f; k + e.time <= to; k++)
                {
                    if (k + e.time > from)
                    {
                        SendEvent(e);
                    }
                    if (!s.loop)
                    {
                        break;
                    }
                }
            }
        }

        private void SendEvent(AnimatorEventData e)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            foreach (var comp in GetComponents<MonoBehaviour>())
            {
                for (var type = comp.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    var method = Array.Find(type.GetMethods(flags | BindingFlags.DeclaredOnly), m => m.Name == e.function && m.GetParameters().Length <= 1);
                    if (method == null)
                    {
                        continue;
                    }
                    var ps = method.GetParameters();
                    method.Invoke(comp, ps.Length == 0 ? null : new[] { Convert.ChangeType(e.parameter ?? "0", ps[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture) });
                    break;
                }
            }
        }
    }
}
