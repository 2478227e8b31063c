// Stand-in for Unity's engine API: Android Java bridge. No Android here: each call is only logged.
namespace UnityEngine
{
    public class AndroidJavaClass
    {
        private readonly string className;

        public AndroidJavaClass(string className) { this.className = className; }

        public void CallStatic(string methodName, params object[] args)
        {
            Debug.Log("Android call (no Android here): " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
        }
    }
}
