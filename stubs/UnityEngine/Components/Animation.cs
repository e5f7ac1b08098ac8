// Stand-in for UnityEngine animation (Unity engine): Animator keeps its parameters and current state (time runs 1 s per state unless
// a clip of that name gives a length), AnimationClip, RuntimeAnimatorController, AnimatorOverrideController, Animation, StateMachineBehaviour.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum AnimatorUpdateMode { Normal = 0, AnimatePhysics = 1, UnscaledTime = 2 }
    public enum AnimatorCullingMode { AlwaysAnimate = 0, CullUpdateTransforms = 1, CullCompletely = 2 }
    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8 }

    public class AnimationClip : Object
    {
        internal float m_Length = 1f;
        public float length => m_Length;
        public float frameRate { get; set; } = 60f;
        public WrapMode wrapMode { get; set; }
        public bool isLooping => wrapMode == WrapMode.Loop;
    }

    public class RuntimeAnimatorController : Object
    {
        internal AnimationClip[] m_Clips = new AnimationClip[0];
        public AnimationClip[] animationClips => m_Clips;
    }

    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public AnimatorOverrideController() { }
        public AnimatorOverrideController(RuntimeAnimatorController controller) { runtimeAnimatorController = controller; if (controller != null) m_Clips = controller.m_Clips; }
    }

    public struct AnimatorStateInfo
    {
        internal int m_Name; internal float m_Time, m_Length, m_Speed; internal bool m_Loop;
        public int shortNameHash => m_Name;
        public int nameHash => m_Name;
        public int fullPathHash => Animator.StringToHash("Base Layer." + Animator.HashName(m_Name));
        public float normalizedTime => m_Time;
        public float length => m_Length;
        public float speed => m_Speed;
        public float speedMultiplier => 1f;
        public bool loop => m_Loop;
        public bool IsName(string name) { int h = Animator.StringToHash(name); return h == m_Name || h == fullPathHash; }
        public bool IsTag(string tag) => false;
    }

    public class Animator : Behaviour
    {
        static readonly Dictionary<int, string> s_Names = new Dictionary<int, string>();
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
        public AnimatorCullingMode cullingMode { get; set; }
        public bool applyRootMotion { get; set; }
        public bool isInitialized => runtimeAnimatorController != null;
        public int layerCount => 1;
        public bool hasBoundPlayables => runtimeAnimatorController != null;

        public static int StringToHash(string name)
        {
            uint h = 2166136261;
            foreach (char c in name ?? "") h = (h ^ c) * 16777619;
            lock (s_Names) s_Names[(int)h] = name;
            return (int)h;
        }
        internal static string HashName(int hash) { lock (s_Names) return s_Names.TryGetValue(hash, out var n) ? n : ""; }

        T Get<T>(int id) => m_Params.TryGetValue(id, out var v) && v is T t ? t : default;
        public void SetBool(string name, bool value) => m_Params[StringToHash(name)] = value;
        public void SetBool(int id, bool value) => m_Params[id] = value;
        public bool GetBool(string name) => Get<bool>(StringToHash(name));
        public bool GetBool(int id) => Get<bool>(id);
        public void SetFloat(string name, float value) => m_Params[StringToHash(name)] = value;
        public void SetFloat(int id, float value) => m_Params[id] = value;
        public void SetFloat(string name, float value, float dampTime, float deltaTime) => SetFloat(name, value);
        public float GetFloat(string name) => Get<float>(StringToHash(name));
        public float GetFloat(int id) => Get<float>(id);
        public void SetInteger(string name, int value) => m_Params[StringToHash(name)] = value;
        public void SetInteger(int id, int value) => m_Params[id] = value;
        public int GetInteger(string name) => Get<int>(StringToHash(name));
        public int GetInteger(int id) => Get<int>(id);
        public void SetTrigger(string name) => m_Params[StringToHash(name)] = true;
        public void SetTrigger(int id) => m_Params[id] = true;
        public void ResetTrigger(string name) => m_Params[StringToHash(name)] = false;
        public void ResetTrigger(int id) => m_Params[id] = false;

        public float GetLayerWeight(int layerIndex) => m_LayerWeights.TryGetValue(layerIndex, out float w) ? w : layerIndex == 0 ? 1f : 0f;
        public void SetLayerWeight(int layerIndex, float weight) => m_LayerWeights[layerIndex] = weight;

        float ClipLength(int hash)
        {
            var clip = runtimeAnimatorController?.animationClips.FirstOrDefault(c => c != null && StringToHash(c.name) == hash);
            return clip != null && clip.length > 0 ? clip.length : 1f;
        }
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) => Play(StringToHash(stateName), layer, normalizedTime);
        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            int l = Math.Max(0, layer);
            float t = float.IsNegativeInfinity(normalizedTime) ? (m_States.TryGetValue(l, out var s) && s.m_Name == stateNameHash ? s.m_Time : 0) : normalizedTime;
            m_States[l] = new AnimatorStateInfo { m_Name = stateNameHash, m_Time = t, m_Length = ClipLength(stateNameHash), m_Speed = 1 };
        }
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = float.NegativeInfinity) => Play(stateName, layer, normalizedTimeOffset);
        public void CrossFade(int stateHashName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = float.NegativeInfinity) => Play(stateHashName, layer, normalizedTimeOffset);
        public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration, int layer = -1, float fixedTimeOffset = 0f) => Play(stateName, layer, 0);
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => m_States.TryGetValue(layerIndex, out var s) ? s : new AnimatorStateInfo { m_Length = 1, m_Speed = 1 };
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) => default;
        public bool IsInTransition(int layerIndex) => false;
        public void Rebind() { m_Params.Clear(); m_States.Clear(); m_LayerWeights.Clear(); }
        void Update()
        {
            float dt = updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime;
            foreach (int l in m_States.Keys.ToList())
            {
                var s = m_States[l];
                s.m_Time += dt * speed / s.m_Length;
                m_States[l] = s;
            }
        }
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationClip> m_Clips = new Dictionary<string, AnimationClip>();
        string m_Playing; float m_Time;
        public AnimationClip clip { get; set; }
        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode { get; set; }
        public bool isPlaying => m_Playing != null;
        public bool IsPlaying(string name) => m_Playing == name;
        public void AddClip(AnimationClip c, string newName) => m_Clips[newName] = c;
        public AnimationClip GetClip(string name) => m_Clips.TryGetValue(name, out var c) ? c : null;
        public bool Play() => clip != null && Play(clip.name);
        public bool Play(string animation)
        {
            if (clip != null && clip.name == animation) m_Clips[animation] = clip;
            if (!m_Clips.ContainsKey(animation)) return false;
            m_Playing = animation; m_Time = 0; return true;
        }
        public void CrossFade(string animation, float fadeLength = 0.3f) => Play(animation);
        public void Stop() => m_Playing = null;
        public void Stop(string name) { if (m_Playing == name) m_Playing = null; }
        void Update()
        {
            if (m_Playing == null) return;
            var c = m_Clips[m_Playing];
            m_Time += Time.deltaTime;
            if (m_Time >= c.length && (c.wrapMode != WrapMode.Loop && wrapMode != WrapMode.Loop)) m_Playing = null;
        }
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }
}
