// Stand-in for Unity's bridge to Java: AndroidJavaClass(name) is the stand-ins' C# class of that
// full name, reached by reflection; AndroidJavaObject wraps an object.
using System;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        internal object value;
        /// <summary>
        /// Dispose does nothing in this stub, unlike Unity, where it releases the Java object the
        /// wrapper refers to.
        /// </summary>
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        Type type;

        public AndroidJavaClass(string className) { type = Type.GetType(className, true); }

        public void CallStatic(string methodName, params object[] args) { Call(methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { return (T)Call(methodName, args); }
        public T GetStatic<T>(string fieldName)
        {
            object v = type.GetField(fieldName).GetValue(null);
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject { value = v } : (T)v;
        }

        object Call(string methodName, object[] args)
        {
            args = args ?? new object[] { null };
            for (int i = 0; i < args.Length; i++)
                if (args[i] is AndroidJavaObject) args[i] = ((AndroidJavaObject)args[i]).value;
            MethodInfo m = type.GetMethod(methodName, BindingFlags.Static | BindingFlags.Public);
            return m.Invoke(null, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }
}
