// Stand-in for Unity's audio mixer, scenes, navigation, UI and TextMeshPro, not Unity's code: nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine.Audio
{
    // Keeps each exposed value set.
    public class AudioMixer : Object
    {
        public readonly Dictionary<string, float> values = new Dictionary<string, float>();

        public void SetFloat(string name, float value) => values[name] = value;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.scene = sceneBuildIndex;
    }
}

namespace UnityEngine.AI
{
    // Moves straight toward its destination at its speed; no navigation mesh.
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public bool updateUpAxis = true;
        public bool updateRotation = true;
        public Vector3 velocity;
        Vector3? destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        internal override void Tick()
        {
            if (enabled && destination is Vector3 target)
            {
                var way = target - transform.position;
                float left = way.magnitude, step = speed * Time.deltaTime;
                velocity = left > step ? way * (speed / left) : new Vector3();
                transform.position = left > step ? transform.position + velocity * Time.deltaTime : target;
            }
        }
    }
}

namespace UnityEngine.UI
{
    // The host clicks and moves only an interactable control; a value that changes fires onValueChanged.
    public class Selectable : Behaviour
    {
        public bool interactable = true;
        /// <summary>
        /// Unity's passes the new value; this one passes none.
        /// </summary>
        public Action onValueChanged;
    }

    public class Button : Selectable
    {
        public Action onClick;
    }

    public class Selectable<T> : Selectable
    {
        protected T current;

        protected void Change(T value)
        {
            if (!Equals(current, value))
            {
                current = value;
                onValueChanged?.Invoke();
            }
        }
    }

    public class Toggle : Selectable<bool>
    {
        public Toggle()
        {
            current = true;
        }

        public bool isOn { get => current; set => Change(value); }
    }

    public class Slider : Selectable<float>
    {
        /// <summary>
        /// Unclamped; Unity keeps a slider's value within minValue and maxValue, 0 to 1 by default.
        /// </summary>
        public float value { get => current; set => Change(value); }
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Behaviour
    {
        public string text = "";
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}
