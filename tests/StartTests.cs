/*
 * Drives the program's start through the scene loop: Main booting to the resource check with no
 * server listening, an iPhone start asking for the ios path, the splash logo's timed steps and
 * completion signal, and the log viewer's open and close broadcasts. Requests filters the shared
 * log for outgoing request lines so tests can order and count them. Logs is read under its lock,
 * like every read of it in these tests.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using VELNOTIX;
using Xunit;

/// <summary>The start as the Player makes it: Main, the splash logo and the log viewer.</summary>
public class StartTests : SceneTest
{
    string[] Requests() { lock (Logs) return Logs.Where(l => l.StartsWith("request www:")).ToArray(); }

    [Fact]
    public void BootReachesCheckViewThenNoticeClosesAndCheckIsRetried()
    {
        // Nothing listens on this port, so every request fails, and the written config aims the
        // resource URL at it.
        int port = FreePort();
        WriteConfig(port);
        StartMain();
        Assert.True(RunUntil(() => UILoadRes.Ins != null));

        var ui = UILoadRes.Ins;
        Assert.Contains(":" + port + "/", SESingleton<ConfigManager>.Ins.ResUrl);
        Assert.True(VelnoTixSingleton<ServerManager>.Ins && VelnoTixSingleton<ResourceManager>.Ins
            && VelnoTixSingleton<ARManager>.Ins && VelnoTixSingleton<DownloadManager>.Ins);
        // The written config has OpenReporter false, so no Reporter object exists.
        Assert.Null(GameObject.Find("Reporter"));
        Assert.Equal(UILoadRes.UIType.CheckRes, ui.uiType);
        Assert.True(ui.transform.FindChild("BackLayer/GameObject_CheckRes").gameObject.activeSelf);
        Assert.Equal(VelnoTixSingleton<LanguageManager>.Ins.GetString("UIVELNOTIX_Check_Resouce"),
            ui.transform.FindChild("BackLayer/GameObject_CheckRes/Text_Wait").GetComponent<Text>().text);

        // No server: the check URL, then the standby one, fail before the notice shows.
        var mask = ui.tipMaskLayer.gameObject;
        Assert.True(RunUntil(() => mask.activeSelf));
        string url = "request www:http://127.0.0.1:" + port + "/android/";
        // The main check URL fails, then the standby one, in that order and with no other request
        // between.
        Assert.Equal(new[] { url + "check.json", url + "standby/check.json" }, Requests());
        Assert.Equal(VelnoTixSingleton<LanguageManager>.Ins.GetString("UIVELNOTIX_Resouce_Order_Download_Failed"), ui.promptText.text);
        // The notice has no buttons; it closes on its own.
        Assert.False(ui.promptButton.gameObject.activeSelf || ui.promptCancelButton.gameObject.activeSelf);

        // Timing: the mask is still up at frame 95 and gone by 105; no retry has gone out by 245,
        // one has by 260.
        Frames(95);
        Assert.True(mask.activeSelf);
        Frames(10);
        Assert.False(mask.activeSelf);
        Frames(140);
        Assert.Equal(2, Requests().Length);
        Frames(15);
        // The retry goes back to the main check URL, not the standby one, and the screen stays on
        // the check.
        Assert.Equal(url + "check.json", Requests()[2]);
        Assert.Equal(UILoadRes.UIType.CheckRes, ui.uiType);
    }

    [Fact]
    public void IPhoneStartAsksForTheIOSResources()
    {
        WriteConfig(FreePort());
        // Set for this test only; finally restores the platform the other tests run as, even if
        // the wait fails.
        Application.platform = RuntimePlatform.IPhonePlayer;
        try
        {
            StartMain();
            Assert.True(RunUntil(() => Requests().Length > 0));
        }
        finally { Application.platform = RuntimePlatform.LinuxPlayer; }
        Assert.EndsWith("/ios/check.json", Requests()[0]);
    }

    [Fact]
    public void LogoShowsMainObjectsAndSignalsCompletionOnce()
    {
        // Each broadcast records what IsGameUILogoComplete answers its listeners.
        var done = new List<bool>();
        SEMessenger.AddListener("OnGameUILogoComplete", () => done.Add(SEFuncGetter<bool>.GetValue("IsGameUILogoComplete")));
        var logo = Object.Instantiate(Resources.Load<GameObject>("UI/UIInitialize"));
        var main = logo.transform.FindChild("GameObject_Main").gameObject;

        // Main objects stay hidden through 45 frames and show by 60; completion is broadcast
        // between frames 220 and 240.
        Frames(45);
        Assert.False(main.activeSelf);
        Assert.False(SEFuncGetter<bool>.GetValue("IsGameUILogoComplete"));
        Frames(15);
        Assert.True(main.activeSelf);
        Frames(160);
        Assert.Empty(done);
        Frames(20);
        Assert.Single(done);
        // 100 more frames still hold one entry, so completion is signalled once.
        Frames(100);
        Assert.Equal(new[] { true }, done);
        Assert.True(SEFuncGetter<bool>.GetValue("IsGameUILogoComplete"));
        Object.Destroy(logo);
        // One frame after the logo is destroyed, the flag reads false again.
        Frames(1);
        Assert.False(SEFuncGetter<bool>.GetValue("IsGameUILogoComplete"));

        // A download-over message ends a running logo at once, and only once.
        logo = Object.Instantiate(Resources.Load<GameObject>("UI/UIInitialize"));
        // Frame 100 is far before the logo's own end, so the next entry comes from the message;
        // 200 further frames pass that end without adding another.
        Frames(100);
        SEMessenger.Broadcast("isDownloadOver");
        Frames(200);
        Assert.Equal(new[] { true, true }, done);
        Object.Destroy(logo);

        // A logo removed before it completes hears no more messages.
        logo = Object.Instantiate(Resources.Load<GameObject>("UI/UIInitialize"));
        Frames(10);
        Object.Destroy(logo);
        // After this frame the destroyed logo no longer listens, so the broadcast adds nothing.
        Frames(1);
        SEMessenger.Broadcast("isDownloadOver");
        Assert.Equal(new[] { true, true }, done);

        // Without a logo both steps run as the object wakes.
        var root = new GameObject("UIInitialize");
        // Kept inactive so UILogo is added without waking and theGOS is set before activation
        // wakes it.
        root.SetActive(false);
        main = new GameObject("GameObject_Main");
        main.transform.SetParent(root.transform);
        main.SetActive(false);
        // With a null first element, waking shows main and signals completion in the same call,
        // before any frame runs.
        root.AddComponent<UILogo>().theGOS = new[] { null, main };
        root.SetActive(true);
        Assert.True(main.activeSelf);
        Assert.Equal(new[] { true, true, true }, done);
        Assert.True(SEFuncGetter<bool>.GetValue("IsGameUILogoComplete"));
    }

    [Fact]
    public void ReporterBroadcastsOpenAndClose()
    {
        int open = 0, close = 0;
        SEMessenger.AddListener("ReporterOpen", () => open++);
        SEMessenger.AddListener("ReporterClose", () => close++);
        WriteConfig(FreePort());
        string config = Path.Combine(Application.streamingAssetsPath, "Config.txt");
        // Only OpenReporter is switched on, so Main makes the Reporter.
        File.WriteAllText(config, File.ReadAllText(config).Replace("\"OpenReporter\":false", "\"OpenReporter\":true"));
        new GameObject("Main").AddComponent<Main>();
        Assert.True(RunUntil(() => open > 0));

        var reporter = GameObject.Find("Reporter");
        Frames(5);
        // Five frames later nothing else has broadcast.
        Assert.Equal((1, 0), (open, close));
        Object.Destroy(reporter);
        Frames(1);
        // Destroying the Reporter sends exactly one close.
        Assert.Equal((1, 1), (open, close));
        Assert.False(Logged("Exception"));
    }
}
