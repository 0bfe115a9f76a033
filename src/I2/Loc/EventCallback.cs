/*
 * Holds a serialized target component and method name, and calls that method by message with an
 * optional Unity object argument.
 */
using UnityEngine;

namespace I2.Loc
{
    [System.Serializable]
    public class EventCallback
    {
        public MonoBehaviour Target;
        public string MethodName = string.Empty;

        public bool HasCallback()
        {
            return Target != null && !string.IsNullOrEmpty(MethodName);
        }

        public void Execute(Object A = null)
        {
            if (HasCallback() && LocalizationManager.IsPlaying())
            {
                // DontRequireReceiver makes a missing method a silent no-op.
                Target.gameObject.SendMessage(MethodName, A, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
