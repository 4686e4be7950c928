/*
 * A singleton, created on first access, that remembers loaded asset bundles in two groups so they
 * can be unloaded together later. One group is an untagged list and the other a map keyed by tag.
 * Both unload methods call Unload(true), which also destroys objects loaded from those bundles.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LoadAssetBundleManager
{
    private static LoadAssetBundleManager instance;

    private List<AssetBundle> assetBundles = new List<AssetBundle>();

    private Dictionary<string, AssetBundle> assetBundlesWithTag = new Dictionary<string, AssetBundle>();
    public static LoadAssetBundleManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new LoadAssetBundleManager();
			}
			return instance;
		}
	}

	public void AddAssetBundle(AssetBundle bundle)
	{
		// Adding the same bundle twice is ignored, so it is unloaded only once.
		if (!assetBundles.Contains(bundle))
		{
			assetBundles.Add(bundle);
		}
	}

	public void AddAssetBundleWithTag(string tag, AssetBundle bundle)
	{
		// A second bundle under a tag already present is ignored, and the first one is kept.
		if (!assetBundlesWithTag.ContainsKey(tag))
		{
			assetBundlesWithTag.Add(tag, bundle);
		}
	}

	public void UnloadAssetBundles()
	{
		foreach (AssetBundle assetBundle in assetBundles)
		{
			assetBundle.Unload(true);
		}
		assetBundles.Clear();
	}

	public void UnloadAssetBundlesWithTag(string tag)
	{
		// Unloading and removal are done in separate passes, the second over a copied list,
		// because a dictionary cannot be changed while it is being enumerated.
		foreach (var assetBundleItem in assetBundlesWithTag)
		{
			if (assetBundleItem.Key == tag)
			{
				assetBundleItem.Value.Unload(true);
			}
		}

		foreach (var assetBundleItem in assetBundlesWithTag.ToList())
		{
			if (assetBundleItem.Key == tag)
			{
				assetBundlesWithTag.Remove(assetBundleItem.Key);
			}
		}
	}

	public bool IsExistUnloadAssetBundles
	{
		// Counts only untagged bundles. Tagged bundles do not make this true.
		get { return assetBundles.Count != 0; }
	}
}
