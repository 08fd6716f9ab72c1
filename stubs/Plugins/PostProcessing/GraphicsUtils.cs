// Stand-in for the Post Processing Stack's GraphicsUtils (UnityEngine.PostProcessing): the one
// helper the game's MaterialFactory calls.
namespace UnityEngine.PostProcessing
{
	public static class GraphicsUtils
	{
		/// <summary>Destroys obj, if there is one.</summary>
		public static void Destroy(Object obj)
		{
			if (obj != null)
				Object.Destroy(obj);
		}
	}
}
