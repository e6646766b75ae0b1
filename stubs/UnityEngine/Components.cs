// Stand-in for the engine components the game uses: Camera (orthographic maths), SpriteRenderer,
// Animator (parameters, speed, Play; there are no clips), StateMachineBehaviour, AudioSource and
// AudioListener. Nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Imitates the engine's camera, sprite, animator and audio components with bare state; nothing
    /// is drawn or played.
    /// </summary>
    public class Camera : Behaviour
    {
        [SerializeField] float m_OrthographicSize = 5f;

        public float orthographicSize { get { return m_OrthographicSize; } set { m_OrthographicSize = value; } }
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        /// <summary>The first enabled camera tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.objects)
                    if (!go.destroyed && go.activeInHierarchy && go.tag == "MainCamera")
                    {
                        Camera c = go.GetComponent<Camera>();
                        if (c != null && c.enabled) return c;
                    }
                return null;
            }
        }

        Vector3 Extent { get { return new Vector3(2 * orthographicSize * aspect, 2 * orthographicSize, 1); } }

        public Vector3 ViewportToWorldPoint(Vector3 p)
        {
            Vector3 e = Extent, c = transform.position;
            // This ignores the camera's rotation and projection, unlike Unity, which maps through
            // the full camera transform.
            return new Vector3(c.x + (p.x - 0.5f) * e.x, c.y + (p.y - 0.5f) * e.y, c.z + p.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 e = Extent, c = transform.position;
            return new Vector3((p.x - c.x) / e.x + 0.5f, (p.y - c.y) / e.y + 0.5f, p.z - c.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            return ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, p.z));
        }
    }

    public class SpriteRenderer : Component
    {
        [SerializeField] Sprite m_Sprite;
        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
    }

    public class AnimationClip : Object
    {
        public float length { get; set; }
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip { get; set; }
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) { return state == name; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        string state;

        public float speed { get; set; } = 1f;
        /// <summary>
        /// This is always 1 here, unlike Unity, which counts the controller's layers.
        /// </summary>
        public int layerCount { get { return 1; } }

        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
        public void Play(string stateName) { state = stateName; }
        /// <summary>Evaluates the state: here Play already takes effect at once and there are no clips.</summary>
        public void Update(float deltaTime) { }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { state = state }; }

        public int GetCurrentAnimatorClipInfoCount(int layerIndex) { return 0; }
        public int GetNextAnimatorClipInfoCount(int layerIndex) { return 0; }
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex) { return new AnimatorClipInfo[0]; }
        public AnimatorClipInfo[] GetNextAnimatorClipInfo(int layerIndex) { return new AnimatorClipInfo[0]; }
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true for good here, unlike Unity, where it clears when the clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
    }
}
