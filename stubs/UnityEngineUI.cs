/*
 * Stand-in for Unity UI and UnityEngine.Events: toggles whose clicks raise an event, and texts.
 * Nothing is drawn.
 */
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        private UnityAction<T0> m_listeners;
        public void AddListener(UnityAction<T0> call) { m_listeners += call; }
        public void Invoke(T0 arg0) { m_listeners?.Invoke(arg0); }
    }
}

namespace UnityEngine.UI
{
    /// <summary>An on/off box; a change of isOn raises onValueChanged.</summary>
    public class Toggle : MonoBehaviour
    {
        private bool m_isOn;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        public bool isOn
        {
            get { return m_isOn; }
            set { if (m_isOn != value) { m_isOn = value; onValueChanged.Invoke(value); } }
        }
    }

    public class Text : MonoBehaviour
    {
        public string text;
    }

    public static class DefaultControls
    {
        public struct Resources { }

        /// <summary>A "Toggle" with a Toggle and a child "Label" holding a Text.</summary>
        public static GameObject CreateToggle(Resources resources)
        {
            GameObject toggle = new GameObject("Toggle");
            toggle.AddComponent<Toggle>();
            GameObject label = CreateText(resources);
            label.name = "Label";
            label.transform.SetParent(toggle.transform);
            return toggle;
        }

        public static GameObject CreateText(Resources resources)
        {
            GameObject text = new GameObject("Text");
            text.AddComponent<Text>();
            return text;
        }
    }
}
