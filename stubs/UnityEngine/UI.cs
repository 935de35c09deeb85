// Stand-in for the Unity engine: the UI widgets (UnityEngine.UI), the event system
// (UnityEngine.EventSystems) and TextMesh Pro's text (TMPro), plainly.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>Listeners of a UI event. One whose target is a component or object is remapped when
    /// the widget is cloned, as the engine's persistent calls are.</summary>
    public abstract class UnityEventBase
    {
        internal List<Delegate> calls = new List<Delegate>();

        public void RemoveAllListeners() => calls.Clear();

        protected void Call(params object[] args)
        {
            foreach (Delegate d in calls.ToList())
            {
                try { d.DynamicInvoke(args); }
                catch (TargetInvocationException e) { Debug.LogError("Exception in a UI listener: " + e.InnerException); }
            }
        }

        internal UnityEventBase CloneWith(Func<Object, Object> remap)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType());
            copy.calls = calls.Select(d => d.Target is Object o ? Delegate.CreateDelegate(d.GetType(), remap(o), d.Method) : d).ToList();
            return copy;
        }
    }

    public class CanvasRenderer
    {
        readonly Graphic graphic;
        internal CanvasRenderer(Graphic graphic) { this.graphic = graphic; }
        public void SetAlpha(float alpha) => graphic.alpha = alpha;
        public float GetAlpha() => graphic.alpha;
    }

    public class Graphic : MonoBehaviour
    {
        internal float alpha = 1;
        public CanvasRenderer canvasRenderer => new CanvasRenderer(this);
        /// <summary>Sets the target alpha at once.</summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => this.alpha = alpha;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
        public void Select() => EventSystem.current?.SetSelectedGameObject(gameObject);
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEventBase
        {
            public void AddListener(Action call) => calls.Add(call);
            public void Invoke() => Call();
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class InputField : Selectable
    {
        public class SubmitEvent : UnityEventBase
        {
            public void AddListener(Action<string> call) => calls.Add(call);
            public void Invoke(string value) => Call(value);
        }

        public Text textComponent;
        public SubmitEvent onEndEdit = new SubmitEvent();
        string value = "";

        /// <summary>The text, shown in textComponent.</summary>
        public string text
        {
            get => value;
            set
            {
                this.value = value ?? "";
                if (textComponent != null) textComponent.text = this.value;
            }
        }

        /// <summary>
        /// Does nothing in this stub, unlike Unity, whose DeactivateInputField ends the field's
        /// editing.
        /// </summary>
        public void DeactivateInputField() { }
    }

    public class Slider : Selectable
    {
        public float minValue;
        public float maxValue = 1;
        float current;
        /// <summary>
        /// Clamps only when value is set, so a later change to minValue or maxValue can leave it
        /// out of range, unlike Unity, which re-clamps on those changes; no onValueChanged event is
        /// raised either, unlike Unity's Slider.
        /// </summary>
        public float value { get => current; set => current = Math.Clamp(value, minValue, maxValue); }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        static EventSystem last;
        GameObject selected;

        internal override void Attach(GameObject go)
        {
            base.Attach(go);
            last = this;
        }

        public static EventSystem current => last != null ? last : null;
        public GameObject currentSelectedGameObject => selected;
        public void SetSelectedGameObject(GameObject selected) => this.selected = selected;
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.UI.Graphic
    {
        public string text = "";
        public void SetText(string sourceText, bool syncTextInputBox) => text = sourceText;
    }

    public class TextMeshProUGUI : TMP_Text { }
}
