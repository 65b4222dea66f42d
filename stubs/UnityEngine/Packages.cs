// Stand-in for the Unity engine's packages that the scripts use: UI, TextMesh Pro, AI navigation,
// scene management and the Input System.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        float current;

        public float minValue;
        public float maxValue = 1;

        // Kept between 0 and maxValue
        public float value
        {
            get => current;
            set => current = Mathf.Clamp(value, minValue, maxValue);
        }

        public float normalizedValue => maxValue == minValue ? 0 : (value - minValue) / (maxValue - minValue);
    }

    public class Image : MonoBehaviour
    {
        public Color color = Color.white;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.MonoBehaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.AI
{
    // Walks its object over x and z toward the destination, facing where it goes; the height is kept
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        Vector3? destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        internal void move(float dt)
        {
            if (!destination.HasValue) return;
            Vector3 d = destination.Value - transform.position;
            d.y = 0;
            float distance = d.magnitude;
            if (distance <= stoppingDistance || distance < 1e-4f) return;
            transform.rotation = Quaternion.LookRotation(d);
            transform.position += d / distance * Math.Min(speed * dt, distance);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene the host registered under that index is built at the end of the frame
        public static void LoadScene(int sceneBuildIndex) => Engine.loadLater(sceneBuildIndex);
    }
}

namespace UnityEngine.InputSystem
{
    public class InputAction
    {
        static readonly List<InputAction> enabledActions = new List<InputAction>();

        public string name { get; }
        public event Action<CallbackContext> performed;
        public event Action<CallbackContext> canceled;

        public InputAction(string name) { this.name = name; }

        public void Enable()
        {
            if (!enabledActions.Contains(this)) enabledActions.Add(this);
        }

        public void Disable() => enabledActions.Remove(this);

        internal static void play(string name, object value, bool perform)
        {
            foreach (InputAction action in enabledActions.Where(a => a.name == name).ToList())
            {
                try
                {
                    (perform ? action.performed : action.canceled)?.Invoke(new CallbackContext { value = value });
                }
                catch (Exception e)
                {
                    Engine.log.WriteLine("[log] " + e.GetType().Name + ": " + e.Message);
                }
            }
        }

        public struct CallbackContext
        {
            internal object value;

            /// <summary>
            /// A value of another type gives default here, unlike the Input System, which throws
            /// when the requested type does not match the value the action carries.
            /// </summary>
            public T ReadValue<T>() => value is T t ? t : default;
        }
    }
}
