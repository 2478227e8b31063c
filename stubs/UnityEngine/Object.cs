// Stand-in for Unity's engine API (UnityEngine.Object): no engine here, see README.
namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
    }
}
