/*
 * Lets code that is not a MonoBehaviour run Unity coroutines by starting them on one lazily
 * created, hidden host object that survives scene loads.
 */
using System.Collections;
using UnityEngine;

namespace I2
{
    public class CoroutineManager : MonoBehaviour
    {
        static CoroutineManager mInstance;

        public static CoroutineManager pInstance
        {
            get
            {
                // Unity's overloaded null check is also true for a destroyed host, so a fresh one
                // is built on the next access.
                if (mInstance == null)
                {
                    GameObject gameObject = new GameObject("_Coroutiner");
                    gameObject.hideFlags = HideFlags.HideAndDontSave;
                    mInstance = gameObject.AddComponent<CoroutineManager>();
                }
                return mInstance;
            }
        }

        private void Awake()
        {
            DontDestroyOnLoad(gameObject);
        }

        public static Coroutine Start(IEnumerator coroutine)
        {
            return pInstance.StartCoroutine(coroutine);
        }
    }
}
