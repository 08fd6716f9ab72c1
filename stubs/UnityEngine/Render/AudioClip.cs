// Stand-in for Unity's UnityEngine.AudioClip: a named sound and its length in seconds. No audio is
// decoded here: a blank clip (missing art) has length 0.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		/// <summary>A blank clip (missing art).</summary>
		internal AudioClip()
		{
		}

		public float length { get; internal set; }
	}
}
