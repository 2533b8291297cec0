using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.UI;
using VELNOTIX;
using Xunit;

/// <summary>
/// The whole update run as the program joins it: Config.txt pointing at the resource server
/// stand-in, Main made as the scene makes it, the update screen clicked as a user would.
/// </summary>
public class UpdateRunTests : SceneTest
{
    const string Tip = "BackLayer/GameObject_AsesetsLoad";
    const string Notice = "MaskLayer/GameObject/Text_Content";
    const string NoticeSure = "MaskLayer/GameObject/Buttons/Button_Sure";
    readonly int m_port = FreePort();
    readonly string m_content;
    StandIn.ResourceServer m_server;

    public UpdateRunTests()
    {
        WriteConfig(m_port);
        m_content = Path.Combine(Root, "Server");
    }

    public override void Dispose()
    {
        m_server?.Dispose();
        base.Dispose();
    }

    static string Local => ResourceManager.GetLocalPath();
    string Served(string path) => Path.Combine(m_content, StandIn.ResourceServer.Platform, path);
    bool Started => Logged("ModulePluginManager.StartUp: 1 module(s)") && Logged("module [GamePublic]");
    int Count(string part) { lock (Logs) return Logs.Count(l => l.Contains(part)); }
    static string Lang(string key) => VelnoTixSingleton<LanguageManager>.Ins.GetString(key);
    static string Md5(string path) => Convert.ToHexStringLower(MD5.HashData(File.ReadAllBytes(path)));

    void Serve(string scriptVersion = "1")
    {
        StandIn.ResourceServer.BuildContent(m_content, m_port, scriptVersion);
        m_server = new StandIn.ResourceServer(m_content, m_port);
        m_server.Start();
    }

    /// <summary>The update screen's object at path, when it is shown.</summary>
    static GameObject UI(string path)
    {
        Transform t = UILoadRes.Ins ? UILoadRes.Ins.transform.FindChild(path) : null;
        return t && t.gameObject.activeInHierarchy ? t.gameObject : null;
    }

    static bool Shown(string path) => UI(path) != null;
    static string Text(string path) => UI(path).GetComponent<Text>().text;

    static void Click(string path)
    {
        Assert.True(Shown(path), path);
        UI(path).GetComponent<Button>().onClick.Invoke();
    }

    /// <summary>Both served manifests, as the client merges them.</summary>
    SEManifest ServedManifest()
    {
        var manifest = new SEManifest();
        manifest.LoadFromFile(Served("Assets/Manifest.txt"));
        manifest.LoadFromFile(Served("Net/Manifest.txt"), true);
        return manifest;
    }

    static bool IsVersionKey(string key) =>
        key == DownloadManager.ScriptVersionKey || key == DownloadManager.AssetsVersionKey || key == DownloadManager.NetFilesVersionKey;

    [Fact]
    public void UpdateDeletesLegacyDownloadsWritesManifestAndStartsModules_SecondStartDownloadsNothing()
    {
        Serve();
        // An earlier version's file, listed locally and on disk but no longer served, and an entry
        // pointing outside the local folder, which must be left alone.
        Directory.CreateDirectory(Local);
        File.WriteAllText(Local + "old.ab", "old");
        File.WriteAllText(Path.Combine(Root, "outside.txt"), "keep");
        File.WriteAllText(Local + "Manifest.txt", "old.ab\told.ab\t0\t3\r\noutside.txt\t../../outside.txt\t0\t4\r\n");
        var served = ServedManifest().resMap.Values.ToList();
        var files = served.Where(r => !IsVersionKey(r.URL)).ToList();

        StartMain();
        Assert.True(RunUntil(() => Shown(Tip)));
        string size = (files.Sum(r => r.Size) / (1024f * 1024f)).ToString("f2");
        Assert.Equal("<color=#FF2526>" + size + "M</color>" + Lang("UIVELNOTIX_Update_Size"), Text(Tip + "/Text_AsesetsLoad"));
        Assert.False(File.Exists(Local + "old.ab"));
        Assert.True(File.Exists(Path.Combine(Root, "outside.txt")));
        Assert.False(Started);

        Click(Tip + "/Button_AsesetsLoad");
        Assert.True(RunUntil(() => Started));
        var local = new SEManifest();
        Assert.True(local.LoadFromFile(Local + "Manifest.txt"));
        foreach (ResInfo r in served)
            Assert.Equal((r.MD5, r.Size), (local.GetResInfo(r.URL).MD5, local.GetResInfo(r.URL).Size));
        foreach (ResInfo r in files)
            Assert.Equal(r.MD5, Md5(Local + r.URL));
        Assert.Null(local.GetResInfo("old.ab"));
        // The served table (Traditional Chinese) replaced the local Korean one.
        Assert.Equal("下載", Lang("UIVELNOTIX_Download"));
        Assert.Null(UILoadRes.Ins);

        // A second start finds everything in place: no tip, straight to the modules.
        EngineLoop.ClearScene();
        lock (Logs) Logs.Clear();
        StartMain();
        Assert.True(RunUntil(() => Started || Shown(Tip)));
        Assert.True(Started);
        Assert.False(Logged("从远程下载"));
    }

    [Fact]
    public void NewerScriptVersionShowsVersionUpdateWhoseButtonOpensUpdateUrl()
    {
        Serve("2");
        StartMain();
        Assert.True(RunUntil(() => Shown("BackLayer/GameObject_UpdateVersion")));
        Assert.Equal(Lang("UIVELNOTIX_Need_Update_New_Version"), Text("BackLayer/GameObject_UpdateVersion/GameObject/Text_UpdateVersion"));
        Click("BackLayer/GameObject_UpdateVersion/Button_UpdateVersion");
        Assert.True(Logged("Application.OpenURL: http://127.0.0.1:" + m_port + "/update.html"));
        Frames(100);
        Assert.False(Logged("从远程下载"));
        Assert.False(Shown(Tip));
    }

    [Fact]
    public void IndexErrorRetrySucceedsOnceTheServerIsUp()
    {
        // The notice and the retry's timing are StartTests'; here the retry finds the server.
        StartMain();
        Assert.True(RunUntil(() => Shown(Notice)));
        Assert.Equal(Lang("UIVELNOTIX_Resouce_Order_Download_Failed"), Text(Notice));
        Serve();
        Assert.True(RunUntil(() => Shown(Tip), 8f));
        Assert.True(Logged("从远程下载：5"));
    }

    [Fact]
    public void ManifestThatFailsOverHttpsIsRetriedButNeverFetchedOverHttp()
    {
        Serve();
        // The check reply names https addresses, which this http-only server cannot answer.
        foreach (var check in new[] { "check.json", "standby/check.json" })
            File.WriteAllText(Served(check), File.ReadAllText(Served(check)).Replace("http://", "https://"));
        StartMain();
        Assert.True(RunUntil(() => Shown(Tip) || Count("资源清单下载失败") >= 5, 60f));
        Assert.False(Shown(Tip));
        Assert.False(Logged("从远程下载"));
    }

    [Fact]
    public void FileThatFailsIsListedForRedownloadWhoseButtonStartsAgain()
    {
        const string url = "NetFiles/Share/Configs/SpecialScreenAdapter.json";
        Serve();
        StartMain();
        Assert.True(RunUntil(() => Shown(Tip)));
        // The file goes away after the manifest listing it was served.
        File.Move(Served("Net/" + url), Served("Net/gone"));
        Click(Tip + "/Button_AsesetsLoad");

        Assert.True(RunUntil(() => Shown(NoticeSure)));
        Assert.Equal(VelnoTixSingleton<LanguageManager>.Ins.GetString("UIVELNOTIX_Resouce_ReDownload", url, 1), Text(Notice));
        Assert.Equal(Lang("UIVELNOTIX_Download"), Text(NoticeSure + "/Text_Sure"));
        Assert.DoesNotContain(url, File.ReadAllText(Local + "Manifest.txt"));
        Assert.False(Started);

        // Served again; the button starts again without the tip and fetches only that file.
        File.Move(Served("Net/gone"), Served("Net/" + url));
        Click(NoticeSure);
        Assert.True(RunUntil(() => Started || Shown(Tip)));
        Assert.True(Started);
        Assert.Equal(2, Count("Download:" + url));
        Assert.Equal(1, Count("Download:AssetBundles/moduleplugin/gamepublic.ab"));
    }

    [Fact]
    public void RepairRewritesLocalManifestFromDiskThenChecksAgain()
    {
        const string module = "AssetBundles/moduleplugin/gamepublic.ab", language = "NetFiles/Language/LanguageConfig.bytes";
        Serve();
        // One served file in place, one damaged, and no local manifest: all five are listed.
        Directory.CreateDirectory(Path.GetDirectoryName(Local + module));
        File.Copy(Served("Assets/" + module), Local + module);
        Directory.CreateDirectory(Path.GetDirectoryName(Local + language));
        File.WriteAllText(Local + language, "damaged");
        StartMain();
        Assert.True(RunUntil(() => Shown(Tip)));
        Assert.True(Logged("从远程下载：5"));

        Click("FixLayer/Button_Fix");
        Click("FixLayer/FixConfirm/Content/Buttons/Button_Sure");
        Assert.True(RunUntil(() => Shown(Notice)));
        var local = new SEManifest();
        Assert.True(local.LoadFromFile(Local + "Manifest.txt"));
        Assert.Equal(ServedManifest().GetResInfo(module).MD5, local.GetResInfo(module).MD5);
        Assert.Equal(Md5(Local + language), local.GetResInfo(language).MD5);
        Assert.Equal("1", local.GetResInfo(DownloadManager.ScriptVersionKey).MD5);

        // The notice closes and the check runs again: the file in place is no longer listed.
        Assert.True(RunUntil(() => Shown(Tip)));
        Assert.True(Logged("从远程下载：4"));
    }
}
