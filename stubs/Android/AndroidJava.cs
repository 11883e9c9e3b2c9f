// Stand-in for Android, reached through Unity's Java bridge (AndroidJavaObject, AndroidJavaClass): no device
// here. An object keeps what it is told (action, type, extras); the activity prints what it would start.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        static readonly Dictionary<string, string> constants = new Dictionary<string, string>
        {
            { "ACTION_SEND", "android.intent.action.SEND" },
            { "EXTRA_SUBJECT", "android.intent.extra.SUBJECT" },
            { "EXTRA_TEXT", "android.intent.extra.TEXT" },
        };

        readonly string className;
        readonly List<string> told = new List<string>();

        public AndroidJavaObject(string className, params object[] args) => this.className = className;

        public T Call<T>(string methodName, params object[] args)
        {
            told.Add(methodName + "(" + string.Join(", ", args) + ")");
            return (T)(object)this;
        }

        public void Call(string methodName, params object[] args) => System.Console.WriteLine(methodName + " " + string.Join(", ", args));

        public T GetStatic<T>(string fieldName) =>
            (T)(fieldName == "currentActivity" ? new AndroidJavaObject("android.app.Activity") : (object)constants[fieldName]);

        public T CallStatic<T>(string methodName, params object[] args) => new AndroidJavaObject(className).Call<T>(methodName, args);

        public override string ToString() => className + "{" + string.Join(", ", told) + "}";
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
