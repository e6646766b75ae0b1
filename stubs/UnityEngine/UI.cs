// Stand-in for Unity's UI: UnityEvent, the pointer event types, and the UI components
// (Graphic, Image, Text, Button). Nothing is drawn; colours, sprites, texts and cross-fades
// are kept as the game sets them.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    [Serializable]
    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void RemoveListener(UnityAction call) { calls.Remove(call); }
        public void Invoke() { foreach (UnityAction call in calls.ToArray()) call(); }
    }

    [Serializable]
    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { calls.Remove(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in calls.ToArray()) call(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }

    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void OnEnable() { }
        protected virtual void OnDisable() { }
    }
}

namespace UnityEngine.UI
{
    public class CanvasRenderer : Component
    {
        Color color = Color.white;
        public Color GetColor() { return color; }
        public void SetColor(Color c) { color = c; }
        public float GetAlpha() { return color.a; }
    }

    public class VertexHelper
    {
        readonly List<Vector3> positions = new List<Vector3>();
        public int currentVertCount { get { return positions.Count; } }
        /// <summary>
        /// Only the position is kept; the colour and UV arguments are dropped.
        /// </summary>
        public void AddVert(Vector3 position, Color32 color, Vector2 uv0) { positions.Add(position); }
        public void Clear() { positions.Clear(); }
    }

    [RequireComponent(typeof(RectTransform))]
    [RequireComponent(typeof(CanvasRenderer))]
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] Color m_Color = Color.white;

        public virtual Color color { get { return m_Color; } set { m_Color = value; } }
        public CanvasRenderer canvasRenderer { get { return GetComponent<CanvasRenderer>(); } }

        public virtual void SetMaterialDirty() { }
        public virtual void SetVerticesDirty() { }
        protected virtual void OnPopulateMesh(VertexHelper vh) { }

        /// <summary>Tweens the renderer's colour (not the graphic's own) over the duration.</summary>
        public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
        {
            Color from = canvasRenderer.GetColor();
            if (!useAlpha) targetColor.a = from.a;
            Fade(from, targetColor, duration);
        }

        public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            Color from = canvasRenderer.GetColor(), to = from;
            to.a = alpha;
            Fade(from, to, duration);
        }

        void Fade(Color from, Color to, float duration)
        {
            // Always steps by Time.deltaTime, whatever ignoreTimeScale says. A fade started while
            // another runs on the same graphic does not stop the earlier one, so both set the
            // colour each frame, where Unity stops the earlier tween.
            if (duration <= 0 || !gameObject.activeInHierarchy) canvasRenderer.SetColor(to);
            else StartCoroutine(Tween(from, to, duration));
        }

        IEnumerator Tween(Color from, Color to, float duration)
        {
            for (float t = 0; t < duration; t += Time.deltaTime)
            {
                canvasRenderer.SetColor(Color.Lerp(from, to, t / duration));
                yield return null;
            }
            canvasRenderer.SetColor(to);
        }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        [SerializeField] Sprite m_Sprite;
        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
    }

    public class Text : MaskableGraphic
    {
        [SerializeField] string m_Text = "";
        public virtual string text { get { return m_Text; } set { m_Text = value; } }
    }

    public class Selectable : UIBehaviour
    {
        [SerializeField] bool m_Interactable = true;
        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
    }

    public class Button : Selectable { }
}
