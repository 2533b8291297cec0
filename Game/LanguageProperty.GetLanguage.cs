/*
 * Gives callers direct access to this class's propertyDic string map.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class LanguageProperty
{
    /// <summary>
    /// Returns the stored instance itself, so caller edits change propertyDic.
    /// </summary>
    public Dictionary<string, string> GetLanguage() {
        return propertyDic;
    }
}
