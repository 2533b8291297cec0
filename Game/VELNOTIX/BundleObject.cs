/*
 * Holds one asset bundle's path, loaded bundle, reference count, completion callback, dependent
 * bundle objects and a keep-in-memory flag.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace VELNOTIX
{
	[Serializable]
	public class BundleObject
	{
	    public string assetbundlePath;
	    public AssetBundle assetbundle;
	    public int refCount;
	    public Action<BundleObject> onComplete;
	    [NonSerialized]
	    public List<BundleObject> dependBundleObjects = new List<BundleObject> ();
	    public bool keepInMemory;
	}
}
