// Stand-in for the Android bridge (AndroidJavaClass, AndroidJavaObject): the plain stand-in of the Android host
// app. Each call is recorded, so the host's side can be seen; no Java runs here.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        /// <summary>The calls made on the host's objects, as "Class.method(args)".</summary>
        public static readonly List<string> HostCalls = new List<string>();
        readonly string m_ClassName;

        public AndroidJavaObject(string className, params object[] args) { m_ClassName = className; }
        public void Call(string methodName, params object[] args) { Record(methodName, args); }
        public T Call<T>(string methodName, params object[] args) { Record(methodName, args); return Result<T>(methodName); }
        public T CallStatic<T>(string methodName, params object[] args) { Record(methodName, args); return Result<T>(methodName); }
        public T Get<T>(string fieldName) { return Result<T>(fieldName); }
        public T GetStatic<T>(string fieldName) { return Result<T>(fieldName); }

        void Record(string methodName, object[] args)
        {
            HostCalls.Add(m_ClassName + "." + methodName + "(" + string.Join(",", Array.ConvertAll(args ?? new object[0], a => Convert.ToString(a))) + ")");
        }
        // What the host gives back: a new object of the host's for an object, else the type's default.
        static T Result<T>(string name)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(name);
            return default(T);
        }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
