/*
 * Holds one SDK state message, filled by JsonUtility from JSON by field name.
 */
using System;

namespace CarLockDino
{
    /// <summary>
    /// SDK异步返回的状态
    /// </summary>
    [Serializable]
    public class Data
    {
        public string id;
        public string state;
        public string timeInterval;
        public string act;
    }
}
