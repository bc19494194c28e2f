// Stand-in for the engine's Java bridge (AndroidJavaClass, AndroidJavaObject): this is not an Android player, so each
// call is logged and answers a blank value.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Nothing reaches Java: each call is only logged, where Unity invokes the Java method through
    /// JNI on an Android player.
    /// </summary>
    public class AndroidJavaObject : IDisposable
    {
        protected string m_ClassName;

        public AndroidJavaObject(string className, params object[] args)
        {
            m_ClassName = className;
        }

        public void Call(string methodName, params object[] args)
        {
            Debug.Log("AndroidJava " + m_ClassName + "." + methodName + " (not an Android player)");
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return Blank<T>(methodName);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Call(methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return Call<T>(methodName, args);
        }

        public T Get<T>(string fieldName)
        {
            return Blank<T>(fieldName);
        }

        public void Set<T>(string fieldName, T val)
        {
        }

        public T GetStatic<T>(string fieldName)
        {
            return Blank<T>(fieldName);
        }

        public void SetStatic<T>(string fieldName, T val)
        {
        }

        T Blank<T>(string name)
        {
            // Results are made up here, not read from Java: an empty string, a new stub object
            // named after the member, or the type's default value.
            if (typeof(T) == typeof(string))
            {
                return (T)(object)"";
            }
            if (typeof(T) == typeof(AndroidJavaObject))
            {
                return (T)(object)new AndroidJavaObject(m_ClassName + "." + name);
            }
            return default(T);
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
