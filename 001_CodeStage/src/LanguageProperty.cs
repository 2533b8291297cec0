using System.Collections.Generic;

public partial class LanguageProperty
{
    private Dictionary<string, string> propertyDic = new Dictionary<string, string>();
    public LanguageProperty(LanguageType customLanguage)
    {
        // languageType is static, so this changes the language for every LanguageProperty built
        // afterwards, not just this one.
        languageType = customLanguage;
        // The language must be set before filling, because each text is chosen once, when it is
        // stored.
        SetLanguageProperties();
    }
    public LanguageProperty()
    {
        SetLanguageProperties();
    }
    public static LanguageType languageType = LanguageType.韩国语;
    /// <summary>
    /// 多国语言
    /// </summary>
    private void AddLanguageProperty(string languagePropertyKey, string languagePropertyKeyValue)
    {
        // The indexer overwrites, so if a key is added twice, the last call's text wins and no
        // exception is thrown.
        propertyDic[languagePropertyKey] = languagePropertyKeyValue;
    }
    private void AddLanguageProperty(string languagePropertyKey, string languagePropertyKeyValue_0, string languagePropertyKeyValue_1)
    {
        if (languageType == LanguageType.日本語)
        {
            propertyDic[languagePropertyKey] = languagePropertyKeyValue_1;
        }
        else
        {
            AddLanguageProperty(languagePropertyKey, languagePropertyKeyValue_0);
        }
    }
    private void AddLanguageProperty(string languagePropertyKey, string languagePropertyKeyValue_0, string languagePropertyKeyValue_1, string languagePropertyKeyValue_2)
    {
        if (languageType == LanguageType.韩国语)
        {
            propertyDic[languagePropertyKey] = languagePropertyKeyValue_2;
        }
        else
        {
            AddLanguageProperty(languagePropertyKey, languagePropertyKeyValue_0, languagePropertyKeyValue_1);
        }
    }
    private void AddLanguageProperty(string languagePropertyKey, string languagePropertyKeyValue_0, string languagePropertyKeyValue_1, string languagePropertyKeyValue_2, string languagePropertyKeyValue_3)
    {
        if (languageType == LanguageType.繁體中文)
        {
            propertyDic[languagePropertyKey] = languagePropertyKeyValue_3;
        }
        else
        {
            AddLanguageProperty(languagePropertyKey, languagePropertyKeyValue_0, languagePropertyKeyValue_1, languagePropertyKeyValue_2);
        }
    }
    /// <summary>
    /// Each overload checks one language and passes the rest down the chain: position 4 for
    /// English, 3 for Traditional Chinese, 2 for Korean, 1 for Japanese, otherwise 0. A language
    /// whose position is not given gets text 0; for example, English with three texts passed
    /// reaches the two-text overload and stores the first text.
    /// </summary>
    private void AddLanguageProperty(string languagePropertyKey, string languagePropertyKeyValue_0, string languagePropertyKeyValue_1, string languagePropertyKeyValue_2, string languagePropertyKeyValue_3, string languagePropertyKeyValue_4)
    {
        if (languageType == LanguageType.English)
        {
            propertyDic[languagePropertyKey] = languagePropertyKeyValue_4;
        }
        else
        {
            AddLanguageProperty(languagePropertyKey, languagePropertyKeyValue_0, languagePropertyKeyValue_1, languagePropertyKeyValue_2, languagePropertyKeyValue_3);
        }
    }
}
