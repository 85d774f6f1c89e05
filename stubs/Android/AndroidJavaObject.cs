// Stand-in for Unity's Android bridge (AndroidJavaObject, AndroidJavaClass): the only Java object here is the host's activity.
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        internal AndroidJavaObject() { }

        public void Call(string methodName, params object[] args)
        {
            Invoke(methodName, args);
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            object result = Invoke(methodName, args);
            return result == null ? default(ReturnType) : (ReturnType)result;
        }

        internal virtual object Invoke(string methodName, object[] args)
        {
            return null;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        private readonly string className;

        public AndroidJavaClass(string className)
        {
            this.className = className;
        }

        // UnityPlayer.currentActivity is the host's activity; no other static field is known here.
        public FieldType GetStatic<FieldType>(string fieldName)
        {
            if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
                return (FieldType)(object)AndroidHost.Activity;
            return default(FieldType);
        }
    }
}
