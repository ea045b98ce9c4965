// Stand-in for Unity's Java bridge and, behind it, the Android ad and billing SDK (the Java class
// com.obritra.sdk.U3dPlugin), which can't be had and is not rebuilt. It writes each static call to
// the console and keeps it in Calls; CallStatic<string> answers from Answers by the call's first
// argument (the id), "0" (no ad ready, nothing bought) where unset. It shows no ad and never
// completes a purchase: the SDK's messages ("7|0", ...) reach the game only from the host or a test.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaClass
    {
        /// <summary>
        /// Every static call, in order, as "method(arg1, arg2, ...)".
        /// </summary>
        public static readonly List<string> Calls = new List<string>();

        /// <summary>
        /// The SDK's answers by id, filled by the host or a test.
        /// </summary>
        public static readonly Dictionary<string, string> Answers = new Dictionary<string, string>();

        readonly string className;

        public AndroidJavaClass(string className)
        {
            this.className = className;
        }

        public void CallStatic(string methodName, params object[] args)
        {
            string call = methodName + "(" + string.Join(", ", args) + ")";
            Calls.Add(call);
            Debug.Log(className + "." + call);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            CallStatic(methodName, args);
            string answer;
            if (!Answers.TryGetValue(args[0].ToString(), out answer))
            {
                answer = "0";
            }
            return (T)(object)answer;
        }
    }
}
