using UnityEngine;

namespace PRINOFEN
{
    /// <summary>
    /// Base of the game's one-of-a-kind components. Instance is the live one in the scene, found
    /// when first asked for (some subclasses hide Awake); none is ever created here.
    /// </summary>
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                    instance = (T)FindObjectOfType(typeof(T));
                return instance;
            }
        }

        // True only while a live instance is in the scene.
        public static bool Exists
        {
            get { return Instance != null; }
        }

        protected virtual void Awake()
        {
            if (instance == null)
                instance = this as T;
        }
    }
}
