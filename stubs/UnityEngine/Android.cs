// Stand-in for Unity's bridge to Java on Android (UnityEngine.AndroidJavaObject/Class): each call is logged with its arguments.
using System;
using System.Linq;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject
    {
        readonly string className;
        readonly object[] args;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            this.args = args;
        }

        // runOnUiThread and any other call given a runnable run it at once.
        public void Call(string methodName, params object[] args)
        {
            Log(methodName, args);
            foreach (var run in args.OfType<AndroidJavaRunnable>()) run();
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Log(methodName, args);
            return Result<T>(methodName);
        }

        public void CallStatic(string methodName, params object[] args) => Call(methodName, args);

        public T CallStatic<T>(string methodName, params object[] args) => Call<T>(methodName, args);

        public T GetStatic<T>(string fieldName)
        {
            Log(fieldName, null);
            return Result<T>(fieldName);
        }

        static T Result<T>(string name) => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(name) : default;

        void Log(string member, object[] args) =>
            Console.WriteLine("[Java] " + className + "." + member + (args == null ? "" : "(" + string.Join(", ", args) + ")"));

        // A boxed Java value shows as its value, any other object as its class.
        public override string ToString() => className.StartsWith("java.lang.") ? string.Join(", ", args) : className;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
