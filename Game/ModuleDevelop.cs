using System.Collections.Generic;
using VELNOTIX;

public class ModuleDevelop
{
    /// <summary>
    /// Filled once in the constructor, in listing order.
    /// </summary>
    List<ModulePluginInfo> m_lstPluginInfo = new List<ModulePluginInfo>();
    public ModuleDevelop()
    {
        // These first three entries pass false, so Main maps them to a null type; GamePublic is
        // still the entry StartLoadPlugins searches for ModulePluginManager.
        m_lstPluginInfo.Add(new ModulePluginInfo("ModulePlugin/proto_external", "proto_external", "1.0.0.0", false));
        m_lstPluginInfo.Add(new ModulePluginInfo("ModulePlugin/proto_external_serializer", "proto_external_serializer", "1.0.0.0", false));
        m_lstPluginInfo.Add(new ModulePluginInfo("ModulePlugin/GamePublic", "GamePublic", "1.0.0.0", false));
        m_lstPluginInfo.Add(new ModulePluginInfo("ModulePlugin/Plugin_Initializate", "Plugin_Initializate", "1.0.0.0", true));
        m_lstPluginInfo.Add(new ModulePluginInfo("ModulePlugin/Plugin_Login", "Plugin_Login", "1.0.0.0", true));
        m_lstPluginInfo.Add(new ModulePluginInfo("ModulePlugin/Plugin_MainMenu", "Plugin_MainMenu", "1.0.0.0", true));
        m_lstPluginInfo.Add(new ModulePluginInfo("ModulePlugin/Plugin_Bag", "Plugin_Bag", "1.0.0.0", true));
        m_lstPluginInfo.Add(new ModulePluginInfo("ModulePlugin/Plugin_Map", "Plugin_Map", "1.0.0.0", true));
        m_lstPluginInfo.Add(new ModulePluginInfo("ModulePlugin/Plugin_TeamChange", "Plugin_TeamChange", "1.0.0.0", true));
        m_lstPluginInfo.Add(new ModulePluginInfo("ModulePlugin/Plugin_BuildFactory", "Plugin_BuildFactory", "1.0.0.0", true));
        m_lstPluginInfo.Add(new ModulePluginInfo("ModulePlugin/Plugin_Shop", "Plugin_Shop", "1.0.0.0", true));
        m_lstPluginInfo.Add(new ModulePluginInfo("ModulePlugin/Plugin_PVE", "Plugin_PVE", "1.0.0.0", true));
		m_lstPluginInfo.Add(new ModulePluginInfo("ModulePlugin/Plugin_PVRank", "Plugin_PVRank", "1.0.0.0", true));
        m_lstPluginInfo.Add(new ModulePluginInfo("ModulePlugin/Plugin_MyInfo", "Plugin_MyInfo", "1.0.0.0", true));
        m_lstPluginInfo.Add(new ModulePluginInfo("ModulePlugin/Plugin_Community", "Plugin_Community", "1.0.0.0", true));
        m_lstPluginInfo.Add(new ModulePluginInfo("ModulePlugin/Plugin_Mission", "Plugin_Mission", "1.0.0.0", true));
        m_lstPluginInfo.Add(new ModulePluginInfo("ModulePlugin/Plugin_Enhance", "Plugin_Enhance", "1.0.0.0", true));
        m_lstPluginInfo.Add(new ModulePluginInfo("ModulePlugin/Plugin_Rank", "Plugin_Rank", "1.0.0.0", true));
        m_lstPluginInfo.Add(new ModulePluginInfo("ModulePlugin/Plugin_SetSail", "Plugin_SetSail", "1.0.0.0", true));
        m_lstPluginInfo.Add(new ModulePluginInfo("ModulePlugin/Plugin_FirstLogin", "Plugin_FirstLogin", "1.0.0.0", true));
        m_lstPluginInfo.Add(new ModulePluginInfo("ModulePlugin/Plugin_AR", "Plugin_AR", "1.0.0.0", true));
		m_lstPluginInfo.Add(new ModulePluginInfo("ModulePlugin/Plugin_BattleParkour", "Plugin_BattleParkour", "1.0.0.0", true));
		m_lstPluginInfo.Add(new ModulePluginInfo("ModulePlugin/Plugin_BoatSkin", "Plugin_BoatSkin", "1.0.0.0", true));
        m_lstPluginInfo.Add(new ModulePluginInfo("ModulePlugin/Plugin_Concubines", "Plugin_Concubines", "1.0.0.0", true));
        m_lstPluginInfo.Add(new ModulePluginInfo("ModulePlugin/Plugin_Email", "Plugin_Email", "1.0.0.0", true));
        m_lstPluginInfo.Add(new ModulePluginInfo("ModulePlugin/Plugin_PVP", "Plugin_PVP", "1.0.0.0", true));
        m_lstPluginInfo.Add(new ModulePluginInfo("ModulePlugin/Plugin_Deck", "Plugin_Deck", "1.0.0.0", true));
        m_lstPluginInfo.Add(new ModulePluginInfo("ModulePlugin/Plugin_SkillShow", "Plugin_SkillShow", "1.0.0.0", true));
		m_lstPluginInfo.Add(new ModulePluginInfo("ModulePlugin/Plugin_MTLogin", "Plugin_MTLogin", "1.0.0.0", true));
		m_lstPluginInfo.Add(new ModulePluginInfo("ModulePlugin/Plugin_KRLogin", "Plugin_KRLogin", "1.0.0.0", true));
		m_lstPluginInfo.Add(new ModulePluginInfo("ModulePlugin/Plugin_TWLogin", "Plugin_TWLogin", "1.0.0.0", true));
		m_lstPluginInfo.Add(new ModulePluginInfo("ModulePlugin/Plugin_XDLogin", "Plugin_XDLogin", "1.0.0.0", true));
		m_lstPluginInfo.Add(new ModulePluginInfo("ModulePlugin/Plugin_PVReplay", "Plugin_PVReplay", "1.0.0.0", true));
        m_lstPluginInfo.Add(new ModulePluginInfo("ModulePlugin/Plugin_Lottery", "Plugin_Lottery", "1.0.0.0", true));
        m_lstPluginInfo.Add(new ModulePluginInfo("ModulePlugin/Plugin_MakeActive", "Plugin_MakeActive", "1.0.0.0", true));
        m_lstPluginInfo.Add(new ModulePluginInfo("ModulePlugin/Plugin_CampWarEntry", "Plugin_CampWarEntry", "1.0.0.0", true));
        m_lstPluginInfo.Add(new ModulePluginInfo("ModulePlugin/Plugin_Marry", "Plugin_Marry", "1.0.0.0", true));
    }

    /// <summary>
    /// Returns the live list rather than a copy, so changes the caller makes show up in later calls
    /// on the same instance.
    /// </summary>
    public List<ModulePluginInfo> GetPluginInfos()
    {
        return m_lstPluginInfo;
    }
}
