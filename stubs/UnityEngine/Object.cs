// Stand-in for the Unity engine's UnityEngine.Object (the engine is not in the tree).
namespace UnityEngine
{
    public class Object
    {
    }
}
