// Stand-in for Unity's UnityEngine.MeshRenderer: draws the MeshFilter's mesh (state only).
namespace UnityEngine
{
	public sealed class MeshRenderer : Renderer
	{
	}
}
