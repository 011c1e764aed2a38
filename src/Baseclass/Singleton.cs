using UnityEngine;

namespace com.Veltavex
{
    /// <summary>
    /// The scene's one T, set when it wakes.
    /// </summary>
    public class Singleton<T> : MonoBehaviour where T : Singleton<T>
    {
        public static T instance { get; private set; }

        void Awake()
        {
            instance = (T)this;
        }
    }
}
