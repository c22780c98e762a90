/*
 * Base of the managers and panels that the scene holds once: Instance finds the object the first
 * time it is asked for, switched off or not.
 */
using UnityEngine;

namespace EvnoTra
{
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<T>(true);
                }
                return instance;
            }
        }
    }
}
