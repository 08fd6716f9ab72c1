// Stand-in for Unity's UnityEngine.ScriptableObject: the base of data asset classes (not attached to
// a GameObject).
namespace UnityEngine
{
	public class ScriptableObject : Object
	{
	}
}
