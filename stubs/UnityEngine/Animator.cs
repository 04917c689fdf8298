// Stand-in for Unity's UnityEngine.Animator, AnimatorStateInfo and StateMachineBehaviour (the engine is not rebuilt): states entered by Play, stored parameters, a 1 s clip per state, back to the default state when enabled again; an int parameter <X>I enters the state its owner's enum <X>Enum names (the transitions are missing); the game's StateMachineBehaviours are bound to states by their names, <State><Owner> (any case; or a class that only names the owner's base), with the Inspector values Frames.RegisterBehaviour gives.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal string m_Name;
        internal float m_NormalizedTime;
        internal float m_Length;

        // "Attack" or the full path "Base Layer.Attack"
        public bool IsName(string name)
        {
            if (string.IsNullOrEmpty(m_Name) || name == null) return false;
            return name == m_Name || name.EndsWith("." + m_Name, StringComparison.Ordinal);
        }

        public float normalizedTime
        {
            get { return m_NormalizedTime; }
        }

        public float length
        {
            get { return m_Length; }
        }
    }

    // Unity's is a ScriptableObject; src declares only the three callbacks
    public abstract class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }

    public class Animator : Behaviour
    {
        const float ClipLength = 1f; // the clips are missing: every state lasts 1 s

        float m_Speed = 1f;

        // parameters, kept general (a later rule may let them pick states)
        [NonSerialized] internal Dictionary<string, float> m_Floats = new Dictionary<string, float>();
        [NonSerialized] internal Dictionary<string, int> m_Ints = new Dictionary<string, int>();
        [NonSerialized] internal Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();
        [NonSerialized] internal HashSet<string> m_Triggers = new HashSet<string>();
        [NonSerialized] Dictionary<int, LayerState> m_Layers = new Dictionary<int, LayerState>();
        [NonSerialized] Dictionary<string, StateMachineBehaviour> m_Behaviours = new Dictionary<string, StateMachineBehaviour>();

        class LayerState
        {
            public string state;
            public float time;
            public StateMachineBehaviour behaviour;
            public bool hasPending;
            public string pending;
            public float pendingTime;
        }

        public float speed
        {
            get { return m_Speed; }
            set { m_Speed = value; }
        }

        public void SetBool(string name, bool value)
        {
            m_Bools[name] = value;
        }

        public bool GetBool(string name)
        {
            bool v;
            return m_Bools.TryGetValue(name, out v) && v;
        }

        public void SetFloat(string name, float value)
        {
            m_Floats[name] = value;
        }

        public float GetFloat(string name)
        {
            float v;
            return m_Floats.TryGetValue(name, out v) ? v : 0f;
        }

        // the controllers' transitions are missing: an int parameter "<X>I" whose value the owner's nested enum "<X>Enum" names
        // enters the state of that name (StateI = (int)StateEnum.Walk plays "Walk"), as the transitions from Any State did
        public void SetInteger(string name, int value)
        {
            m_Ints[name] = value;
            string state = StateNamed(name, value);
            if (state != null) Play(state);
        }

        string StateNamed(string parameter, int value)
        {
            if (parameter.Length < 2 || !parameter.EndsWith("I", StringComparison.Ordinal)) return null;
            string enumName = parameter.Substring(0, parameter.Length - 1) + "Enum";
            for (Transform t = transform; t != null; t = t.m_Parent)
            {
                foreach (Component c in t.m_GameObject.m_Components)
                {
                    if (!(c is MonoBehaviour) || Object.IsNull(c)) continue;
                    for (Type ot = c.GetType(); ot != null && ot != typeof(MonoBehaviour); ot = ot.BaseType)
                    {
                        Type e = ot.GetNestedType(enumName, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
                        if (e != null && e.IsEnum) return Enum.GetName(e, value);
                    }
                }
            }
            return null;
        }

        public void SetTrigger(string name)
        {
            m_Triggers.Add(name);
        }

        public void Play(string stateName)
        {
            Play(stateName, -1, float.NegativeInfinity);
        }

        public void Play(string stateName, int layer)
        {
            Play(stateName, layer, float.NegativeInfinity);
        }

        // takes effect at the animator's next update, as in Unity; without a normalizedTime a playing state goes on
        public void Play(string stateName, int layer, float normalizedTime)
        {
            LayerState ls = Layer(layer < 0 ? 0 : layer);
            bool keep = float.IsNegativeInfinity(normalizedTime);
            if (keep && !ls.hasPending && ls.state == stateName) return;
            ls.hasPending = true;
            ls.pending = stateName;
            ls.pendingTime = keep ? 0f : normalizedTime * ClipLength;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return Info(Layer(layerIndex));
        }

        LayerState Layer(int index)
        {
            LayerState ls;
            if (!m_Layers.TryGetValue(index, out ls))
            {
                ls = new LayerState();
                m_Layers[index] = ls;
            }
            return ls;
        }

        static AnimatorStateInfo Info(LayerState ls)
        {
            AnimatorStateInfo info = new AnimatorStateInfo();
            info.m_Name = ls.state;
            info.m_NormalizedTime = ls.time / ClipLength;
            info.m_Length = ClipLength;
            return info;
        }

        // enabled again (its object shown again): back to the default state from the clip's start, as Unity's Animator does; a Play
        // made meanwhile still takes effect
        internal void Restart()
        {
            foreach (LayerState ls in m_Layers.Values)
            {
                ls.state = null;
                ls.time = 0f;
                ls.behaviour = null;
            }
        }

        // the frame's animator pass: every active and enabled Animator
        internal static void TickAll(float dt)
        {
            foreach (Component c in Engine.s_Components.ToArray())
            {
                Animator a = c as Animator;
                if (a != null && a.m_EnableCalled && !a.m_Destroyed) a.Tick(dt);
            }
        }

        void Tick(float dt)
        {
            Layer(0); // an animator nobody has played runs its (unnamed) default state
            foreach (KeyValuePair<int, LayerState> kv in new List<KeyValuePair<int, LayerState>>(m_Layers))
            {
                if (m_Destroyed) return;
                LayerState ls = kv.Value;
                if (ls.hasPending)
                {
                    ls.hasPending = false;
                    StateMachineBehaviour old = ls.behaviour;
                    if (old != null) Callback(old, "exit", Info(ls), kv.Key);
                    ls.state = ls.pending;
                    ls.time = ls.pendingTime + dt * m_Speed;
                    ls.behaviour = Bind(ls.state);
                    if (ls.behaviour != null) Callback(ls.behaviour, "enter", Info(ls), kv.Key);
                    continue;
                }
                ls.time += dt * m_Speed;
                if (ls.behaviour != null) Callback(ls.behaviour, "update", Info(ls), kv.Key);
            }
        }

        void Callback(StateMachineBehaviour b, string which, AnimatorStateInfo info, int layer)
        {
            try
            {
                if (which == "enter") b.OnStateEnter(this, info, layer);
                else if (which == "update") b.OnStateUpdate(this, info, layer);
                else b.OnStateExit(this, info, layer);
            }
            catch (Exception e)
            {
                Engine.Report(e);
            }
        }

        // the StateMachineBehaviour named <State><Owner>, Owner a MonoBehaviour (or one of its base classes) on this object or a parent, closest first
        StateMachineBehaviour Bind(string state)
        {
            StateMachineBehaviour b;
            if (m_Behaviours.TryGetValue(state, out b)) return b;
            for (Transform t = transform; t != null; t = t.m_Parent)
            {
                foreach (Component c in t.m_GameObject.m_Components)
                {
                    if (!(c is MonoBehaviour) || Object.IsNull(c)) continue;
                    for (Type ot = c.GetType(); ot != null && ot != typeof(MonoBehaviour); ot = ot.BaseType)
                    {
                        Type bt = BehaviourType(state + ot.Name) ?? BehaviourTypeIgnoreCase(state + ot.Name) ?? GenericBehaviourType(state, ot);
                        if (bt == null) continue;
                        b = (StateMachineBehaviour)Activator.CreateInstance(bt, true);
                        b.m_Name = bt.Name;
                        Action<StateMachineBehaviour> values;
                        if (s_BehaviourValues.TryGetValue(bt.Name, out values)) values(b); // the controller asset's Inspector values
                        m_Behaviours[state] = b;
                        return b;
                    }
                }
            }
            return null;
        }

        // the behaviours' Inspector values (set in the controller assets, which are missing), by class name: Frames.RegisterBehaviour
        internal static readonly Dictionary<string, Action<StateMachineBehaviour>> s_BehaviourValues = new Dictionary<string, Action<StateMachineBehaviour>>();

        // a behaviour spelled with another case of its owner's name (AttackBoss_lpz for BOSS_lpz)
        static Type BehaviourTypeIgnoreCase(string name)
        {
            foreach (Type t in BehaviourTypes())
                if (string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase)) return t;
            return null;
        }

        // a behaviour of a class that only names its base (PigNormal : Enemy {}): the base's behaviour for that state
        // (DeadPigNormal for any Enemy's "Dead")
        static Type GenericBehaviourType(string state, Type owner)
        {
            foreach (Type t in BehaviourTypes())
            {
                if (!t.Name.StartsWith(state, StringComparison.Ordinal)) continue;
                Type g = Engine.FindType(t.Name.Substring(state.Length), typeof(MonoBehaviour));
                if (g != null && g.BaseType == owner && g.GetMembers(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static
                    | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly).Length <= 1)
                    return t; // only its constructor
            }
            return null;
        }

        static List<Type> s_BehaviourTypes;

        static List<Type> BehaviourTypes()
        {
            if (s_BehaviourTypes == null) s_BehaviourTypes = Engine.FindTypes(typeof(StateMachineBehaviour));
            return s_BehaviourTypes;
        }

        static Type BehaviourType(string name)
        {
            return Engine.FindType(name, typeof(StateMachineBehaviour));
        }
    }
}
