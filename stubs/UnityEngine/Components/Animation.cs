// Stand-in for UnityEngine animation (Unity engine): Animator keeps its parameters and current state (time runs 1 s per state),
// AnimationClip, RuntimeAnimatorController, AnimatorOverrideController, StateMachineBehaviour.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum AnimatorUpdateMode { Normal = 0, UnscaledTime = 2 }

    public class AnimationClip : Object
    {
        /// <summary>
        /// Every clip is 1 second long here; Unity gives the length of the clip's animation.
        /// </summary>
        internal float m_Length = 1f;
        public float length => m_Length;
    }

    public class RuntimeAnimatorController : Object { }

    public class AnimatorOverrideController : RuntimeAnimatorController { }

    public struct AnimatorStateInfo
    {
        internal int m_Name; internal float m_Time;
        public int shortNameHash => m_Name;
        public float normalizedTime => m_Time;
    }

    public class Animator : Behaviour
    {
        // Parameters, layer weights and states; a copy made by Instantiate gets its own set on first use.
        Dictionary<int, object> m_P = new Dictionary<int, object>();
        Dictionary<int, float> m_W = new Dictionary<int, float>();
        Dictionary<int, AnimatorStateInfo> m_S = new Dictionary<int, AnimatorStateInfo>();
        int m_Owner;
        void Own() { if (m_Owner != GetInstanceID()) { m_P = new Dictionary<int, object>(m_P); m_W = new Dictionary<int, float>(m_W); m_S = new Dictionary<int, AnimatorStateInfo>(m_S); m_Owner = GetInstanceID(); } }
        Dictionary<int, object> m_Params { get { Own(); return m_P; } }
        Dictionary<int, float> m_LayerWeights { get { Own(); return m_W; } }
        Dictionary<int, AnimatorStateInfo> m_States { get { Own(); return m_S; } }
        public float speed { get; set; } = 1f;
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public AnimatorUpdateMode updateMode { get; set; }
        public bool applyRootMotion { get; set; }

        public static int StringToHash(string name)
        {
            uint h = 2166136261;
            foreach (char c in name ?? "") h = (h ^ c) * 16777619;
            return (int)h;
        }

        T Get<T>(int id) => m_Params.TryGetValue(id, out var v) && v is T t ? t : default;
        public void SetBool(string name, bool value) => m_Params[StringToHash(name)] = value;
        public bool GetBool(string name) => Get<bool>(StringToHash(name));
        public void SetFloat(string name, float value) => m_Params[StringToHash(name)] = value;
        public float GetFloat(string name) => Get<float>(StringToHash(name));
        public void SetInteger(string name, int value) => m_Params[StringToHash(name)] = value;
        public int GetInteger(string name) => Get<int>(StringToHash(name));
        /// <summary>
        /// The trigger stays true until Rebind, since this Animator runs no transitions; in Unity a
        /// transition consumes it.
        /// </summary>
        public void SetTrigger(string name) => m_Params[StringToHash(name)] = true;

        public float GetLayerWeight(int layerIndex) => m_LayerWeights.TryGetValue(layerIndex, out float w) ? w : layerIndex == 0 ? 1f : 0f;
        public void SetLayerWeight(int layerIndex, float weight) => m_LayerWeights[layerIndex] = weight;

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) => Play(StringToHash(stateName), layer, normalizedTime);
        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            int l = Math.Max(0, layer);
            float t = float.IsNegativeInfinity(normalizedTime) ? (m_States.TryGetValue(l, out var s) && s.m_Name == stateNameHash ? s.m_Time : 0) : normalizedTime;
            m_States[l] = new AnimatorStateInfo { m_Name = stateNameHash, m_Time = t };
        }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => m_States.TryGetValue(layerIndex, out var s) ? s : new AnimatorStateInfo();
        public void Rebind() { m_Params.Clear(); m_States.Clear(); m_LayerWeights.Clear(); }
        /// <summary>
        /// Adds elapsed seconds times speed to normalizedTime whatever the clip length, and never
        /// changes state. Unity divides playing time by the clip length and moves between states
        /// through transitions.
        /// </summary>
        void Update()
        {
            float dt = updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime;
            foreach (int l in m_States.Keys.ToList())
            {
                var s = m_States[l];
                s.m_Time += dt * speed;
                m_States[l] = s;
            }
        }
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        /// <summary>
        /// This Animator never calls these; Unity calls them as states are entered and left.
        /// </summary>
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }
}
