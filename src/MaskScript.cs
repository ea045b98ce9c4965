/*
 * Toggles a full-screen cover's GameObject while an ad shows. Each Awake overwrites _Instance, so
 * callers reach the latest mask without holding a reference.
 */
using UnityEngine;

namespace CarLockDino
{
    /// <summary>
    /// 显示广告时的遮罩
    /// </summary>
    public class MaskScript : MonoBehaviour
    {
        public static MaskScript _Instance;

        void Awake()
        {
            _Instance = this;
        }

        /// <summary>
        /// 显示遮罩
        /// </summary>
        public void Show()
        {
            gameObject.SetActive(true);
        }

        /// <summary>
        /// 隐藏遮罩
        /// </summary>
        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
