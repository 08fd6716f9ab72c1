// Stand-in for Unity's UnityEngine.Shader: shaders by name and shader property ids. No shader
// source exists here, so Shader.Find hands out one blank shader per name, as for other missing art.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Shader : Object
	{
		static readonly Dictionary<string, Shader> s_shaders = new Dictionary<string, Shader>();
		static readonly Dictionary<string, int> s_propertyIds = new Dictionary<string, int>();

		Shader()
		{
		}

		public static Shader Find(string name)
		{
			lock (s_shaders)
			{
				if (!s_shaders.TryGetValue(name, out Shader shader))
				{
					shader = new Shader();
					shader.name = name;
					s_shaders[name] = shader;
				}
				return shader;
			}
		}

		public static int PropertyToID(string name)
		{
			lock (s_propertyIds)
			{
				if (!s_propertyIds.TryGetValue(name, out int id))
				{
					id = s_propertyIds.Count + 1;
					s_propertyIds[name] = id;
				}
				return id;
			}
		}

		/// <summary>Whether the shader runs on this device: nothing is drawn, so every shader does.</summary>
		public bool isSupported
		{
			get { return true; }
		}
	}
}
