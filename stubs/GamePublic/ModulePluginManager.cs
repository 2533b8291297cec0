// Stand-in for the game's downloaded module plug-in GamePublic (its ModulePluginManager). The
// game's modules are not here, so it only logs each module that Main hands it.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class ModulePluginManager
{
    /// <summary>
    /// Called by Main through reflection once the module plug-ins are loaded; the type is null for
    /// a module that is not an object.
    /// </summary>
    public static void StartUp(Dictionary<VELNOTIX.ModulePluginInfo, Type> modules)
    {
        Debug.Log("ModulePluginManager.StartUp: " + modules.Count + " module(s)");
        foreach (KeyValuePair<VELNOTIX.ModulePluginInfo, Type> module in modules)
        {
            Debug.Log(string.Format("ModulePluginManager: module [{0}] path [{1}] version [{2}] type [{3}]",
                module.Key.m_name, module.Key.m_path, module.Key.m_version,
                module.Value != null ? module.Value.FullName : "null"));
        }
    }
}
