/*
 * Gives each component type one instance made on first use. The first read of Instance builds a
 * GameObject named after T and adds T. Later reads return that instance until the static field is
 * set back to null.
 */
using UnityEngine;

namespace CarLockDino
{
    /// <summary>
    /// 单例基类
    /// </summary>
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T instance;

        /// <summary>
        /// 唯一实例，第一次调用时创建并跨场景保留
        /// </summary>
        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    GameObject obj = new GameObject(typeof(T).Name);
                    instance = obj.AddComponent<T>();
                    DontDestroyOnLoad(obj);
                }
                return instance;
            }
        }
    }
}
