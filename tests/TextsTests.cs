/*
 * Checks the language table path: LanguageProperty's dictionaries per language, and
 * LanguageManager loaded with the local table as Main loads it, then replaced by a downloaded,
 * encrypted, serialized table. It also checks LanguageText filling its Text from the manager as it
 * wakes. LocalManager builds the singleton with the default language's table. Label keeps its
 * object inactive until Key is set, so the wake reads the real key.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using VELNOTIX;
using Xunit;

/// <summary>The language table: LanguageProperty, LanguageManager as Main fills it, LanguageText.</summary>
public class TextsTests : SceneTest
{
    /// <summary>
    /// Takes a file name as format argument {0} and a count as {1}, as the downloaded table's
    /// reversed template shows.
    /// </summary>
    const string ReDownload = "UIVELNOTIX_Resouce_ReDownload";

    static LanguageManager LocalManager()
    {
        var manager = VelnoTixSingleton<LanguageManager>.GenerateObject("LanguageManager");
        manager.LoadLanguage_Local(new LanguageProperty().GetLanguage());
        return manager;
    }

    static Text Label(string key)
    {
        var go = new GameObject("Label");
        go.SetActive(false);
        var text = go.AddComponent<Text>();
        // A placeholder that shows whether LanguageText replaced the text.
        text.text = "old";
        go.AddComponent<LanguageText>().Key = key;
        go.SetActive(true);
        return text;
    }

    [Fact]
    public void LanguagePropertyPicksEachLanguagesTextByPosition()
    {
        Assert.Equal("다운로드", new LanguageProperty().GetLanguage()["UIVELNOTIX_Download"]);
        var expected = new Dictionary<LanguageType, string> {
            { LanguageType.简体中文, "下载" }, { LanguageType.日本語, "ダウンロード" }, { LanguageType.繁體中文, "下載" },
            { LanguageType.English, "下载" } };
        foreach (var pair in expected)
            Assert.Equal(pair.Value, new LanguageProperty(pair.Key).GetLanguage()["UIVELNOTIX_Download"]);
        // Only the constructor call matters: it changes the language later parameterless instances
        // use.
        new LanguageProperty(LanguageType.日本語);
        Assert.Equal("ダウンロード", new LanguageProperty().GetLanguage()["UIVELNOTIX_Download"]); // the choice is shared
    }

    [Fact]
    public void LanguageManagerGivesLocalTextsAsMainLoadsThem()
    {
        var manager = LocalManager();
        Assert.Equal("리소스 확인 중…", manager.GetString("UIVELNOTIX_Check_Resouce"));
        // The name and count fill the local template's places.
        Assert.Equal("a.ab 등 3개 파일의 다운로드에 실패했습니다. 다시 다운로드해 주세요.", manager.GetString(ReDownload, "a.ab", 3));
    }

    [Fact]
    public void LanguageManagerSwitchesToTheDownloadedEncryptedTable()
    {
        var table = new LanguageSerializable();
        table.InitData(new Dictionary<string, string> { { "Fleet", "함대" }, { ReDownload, "{1} x {0}" } });
        byte[] data = table.Serialize();
        // Serialized and encrypted as a downloaded table is stored, at the path NetFilesManager
        // reads with Decrypt.
        CryptoUtils.EncryptData(ref data);
        string file = ResourceManager.GetLocalPath() + "NetFiles/Language/LanguageConfig.bytes";
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllBytes(file, data);
        var manager = LocalManager();

        // True means the manager took the decrypted table.
        Assert.True(manager.LoadLanguage_Net(NetFilesManager.LoadNetFileData("Language/LanguageConfig.bytes", NetFilesLoadType.Decrypt)));
        Assert.Equal("함대", manager.GetString("Fleet"));
        Assert.Equal("3 x a.ab", manager.GetString(ReDownload, "a.ab", 3));
        Assert.Equal("", manager.GetString("UIVELNOTIX_Check_Resouce")); // the local table is gone
    }

    [Fact]
    public void LanguageManagerKeepsItsTableOnNoDataAndGivesEmptyForUnknownKeys()
    {
        var manager = LocalManager();
        // Null data returns false and leaves the local table in place.
        Assert.False(manager.LoadLanguage_Net(null));
        Assert.Equal("다운로드", manager.GetString("UIVELNOTIX_Download"));
        Assert.Equal("", manager.GetString("Missing"));
        // Unknown keys give an empty string, with or without format arguments.
        Assert.Equal("", manager.GetString("Missing", "a", 1));
        manager.LoadLanguage_Local(new Dictionary<string, string> { { "Two", "a/nb" } });
        // A "/n" in the table becomes a real line break.
        Assert.Equal("a\nb", manager.GetString("Two"));
    }

    [Fact]
    public void LanguageTextFillsItsTextOnAwake()
    {
        LocalManager();
        Assert.Equal("다운로드", Label("UIVELNOTIX_Download").text);
    }

    [Fact]
    public void LanguageTextLeavesItsTextWithoutKeyOrManager()
    {
        // No manager exists yet, so the text stays.
        Assert.Equal("old", Label("UIVELNOTIX_Download").text);
        LocalManager();
        // With a manager, an empty key still leaves the text, and neither case throws.
        Assert.Equal("old", Label("").text);
        Assert.False(Logged("Exception"));
    }
}
