// Stand-in for Unity's UnityEngine.AssetBundleManifest, read from the plain text entry named
// AssetBundleManifest (any extension) in the manifest bundle. Format, one bundle per line:
//
//     <bundle name>: <dependency>, <dependency>, ...
//     variant <bundle name>.<variant>: <dependency>, ...
//
// The dependency list may be empty ("ui.abb:"). Lines that are blank or start with '#' are skipped.
// The "variant " prefix marks a variant bundle (name "base.variant"), which GetAllAssetBundlesWithVariant
// lists. Dependencies are the direct ones; GetAllDependencies follows them transitively.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AssetBundleManifest : Object
	{
		readonly List<string> m_bundles = new List<string>();
		readonly List<string> m_variants = new List<string>();
		readonly Dictionary<string, string[]> m_dependencies = new Dictionary<string, string[]>();

		internal AssetBundleManifest(string text)
		{
			foreach (string raw in text.Split('\n'))
			{
				string line = raw.Trim();
				if (line.Length == 0 || line[0] == '#')
					continue;
				bool variant = line.StartsWith("variant ", StringComparison.Ordinal);
				if (variant)
					line = line.Substring(8).TrimStart();
				int colon = line.IndexOf(':');
				string bundle = (colon < 0 ? line : line.Substring(0, colon)).Trim();
				List<string> deps = new List<string>();
				if (colon >= 0)
					foreach (string d in line.Substring(colon + 1).Split(','))
						if (d.Trim().Length > 0)
							deps.Add(d.Trim());
				if (!m_dependencies.ContainsKey(bundle))
				{
					m_bundles.Add(bundle);
					if (variant)
						m_variants.Add(bundle);
				}
				m_dependencies[bundle] = deps.ToArray();
			}
		}

		public string[] GetAllAssetBundles()
		{
			return m_bundles.ToArray();
		}

		public string[] GetAllAssetBundlesWithVariant()
		{
			return m_variants.ToArray();
		}

		public string[] GetAllDependencies(string assetBundleName)
		{
			List<string> all = new List<string>();
			Collect(assetBundleName, all);
			all.Remove(assetBundleName);
			return all.ToArray();
		}

		void Collect(string bundle, List<string> all)
		{
			if (!m_dependencies.TryGetValue(bundle, out string[] deps))
				return;
			foreach (string d in deps)
				if (!all.Contains(d))
				{
					all.Add(d);
					Collect(d, all);
				}
		}
	}
}
