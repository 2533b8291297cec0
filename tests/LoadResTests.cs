/*
 * Tests the update screen, built by UILoadRes.Cache after the language and resource managers, by
 * finding its children by path. It checks which view panel is active, the localised texts, what
 * each button calls, the progress text and slider, the system notice, and the fix flow started
 * from a full Main. The fix test puts a file that cannot be read in the local folder, so the fix
 * fails twice, once before a cancel and once after it.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using VELNOTIX;
using Xunit;

/// <summary>The update screen UILoadRes: its views, buttons, system notice and resource fix.</summary>
public class LoadResTests : SceneTest
{
    /// <summary>
    /// Fails the test when the text is empty, so an assertion can never pass by comparing two empty
    /// strings from missing keys.
    /// </summary>
    static string L(string key)
    {
        string text = VelnoTixSingleton<LanguageManager>.Ins.GetString(key);
        Assert.NotEmpty(text);
        return text;
    }

    /// <summary>The managers the screen needs, made as Main makes them, then the screen.</summary>
    static UILoadRes MakeScreen()
    {
        VelnoTixSingleton<LanguageManager>.GenerateObject("LanguageManager");
        VelnoTixSingleton<LanguageManager>.Ins.LoadLanguage_Local(new LanguageProperty().GetLanguage());
        VelnoTixSingleton<ResourceManager>.GenerateObject("ResourceManager");
        return UILoadRes.Cache();
    }

    static Transform At(UILoadRes ui, string path) { return ui.transform.FindChild(path); }
    static Text TextAt(UILoadRes ui, string path) { return At(ui, path).GetComponent<Text>(); }
    static void Click(UILoadRes ui, string path) { At(ui, path).GetComponent<Button>().onClick.Invoke(); }

    /// <summary>
    /// Joins the names of the active view panels in a fixed order, so "CheckRes" means that panel
    /// alone shows and an empty string means none does.
    /// </summary>
    static string Shown(UILoadRes ui)
    {
        return string.Join(",", new[] { "CheckRes", "UpdateVersion", "AsesetsLoad", "Progress" }
            .Where(n => At(ui, "BackLayer/GameObject_" + n).gameObject.activeSelf));
    }

    [Fact]
    public void EachViewShowsItsPanelTextsAndButtons()
    {
        var ui = MakeScreen();
        Assert.Same(ui, UILoadRes.Cache());
        Assert.Equal("CheckRes", Shown(ui));
        Assert.Equal(L("UIVELNOTIX_Check_Resouce"), TextAt(ui, "BackLayer/GameObject_CheckRes/Text_Wait").text);
        Frames(25);
        // After 25 frames the wait spinner is expected near 180 degrees, within 10 either way.
        Assert.InRange(At(ui, "BackLayer/GameObject_CheckRes/RectTransform_Wait").localEulerAngles.z, 170f, 190f);

        int update = 0, download = 0;
        ui.SetUILoadResUIType((int)RES_UPATE_UI_TYPE.NEED_UPATE_BIG, () => update++, "");
        Assert.Equal("UpdateVersion", Shown(ui));
        Assert.Equal(L("UIVELNOTIX_Need_Update_New_Version_Title"), TextAt(ui, "BackLayer/GameObject_UpdateVersion/GameObject/Text_UpdateVersionTitle").text);
        Assert.Equal(L("UIVELNOTIX_Need_Update_New_Version"), TextAt(ui, "BackLayer/GameObject_UpdateVersion/GameObject/Text_UpdateVersion").text);
        Assert.Equal(L("UIVELNOTIX_Go_To_Update"), TextAt(ui, "BackLayer/GameObject_UpdateVersion/Button_UpdateVersion/Text_ButtonUpdateVersion").text);
        Click(ui, "BackLayer/GameObject_UpdateVersion/Button_UpdateVersion");
        Assert.Equal(1, update);

        ui.SetUILoadResUIType((int)RES_UPATE_UI_TYPE.NEED_CONFIRM, () => download++, "12.50");
        Assert.Equal("AsesetsLoad", Shown(ui));
        // The size "12.50" is shown as a red "12.50M" ahead of the size label.
        Assert.Equal("<color=#FF2526>12.50M</color>" + L("UIVELNOTIX_Update_Size"), TextAt(ui, "BackLayer/GameObject_AsesetsLoad/Text_AsesetsLoad").text);
        Assert.Equal(L("UIVELNOTIX_Need_Action_Flow"), TextAt(ui, "BackLayer/GameObject_AsesetsLoad/Text_Notify").text);
        Assert.Equal(L("UIVELNOTIX_Download"), TextAt(ui, "BackLayer/GameObject_AsesetsLoad/Button_AsesetsLoad/Text_ButtonDownLoad").text);
        Click(ui, "BackLayer/GameObject_AsesetsLoad/Button_AsesetsLoad");
        Click(ui, "BackLayer/GameObject_AsesetsLoad/Button_AsesetsLoad");
        // Two clicks give one call, so the download button acts only once.
        Assert.Equal(1, download);

        var slider = At(ui, "BackLayer/GameObject_Progress/Slider_Progress").GetComponent<Slider>();
        var progress = TextAt(ui, "BackLayer/GameObject_Progress/Text_Progress");
        var tip = TextAt(ui, "BackLayer/GameObject_Progress/Text_ProgressTip");
        // The download click has already moved the screen to the DownloadRes progress view, with
        // the tip hidden.
        Assert.Equal((UILoadRes.UIType.DownloadRes, "Progress", false), (ui.uiType, Shown(ui), tip.gameObject.activeSelf));
        Assert.Equal(L("UIVELNOTIX_Downloading"), progress.text);
        ui.SetTotalProgress(3, 12, 250.4f);
        Assert.Equal(0.25f, slider.value);
        // 3 of 12 gives 0.25 and 25%, and 250.4 KB/s is shown without its fraction as 250.
        Assert.Equal(L("UIVELNOTIX_Downloading") + " 25% " + L("UIVELNOTIX_Download_Speed") + " ：   250 KB/s", progress.text);

        ui.SetUILoadResUIType((int)RES_UPATE_UI_TYPE.UPDATE_FROM_LOCAL);
        Assert.Equal(("Progress", 0f, true), (Shown(ui), slider.value, tip.gameObject.activeSelf));
        Assert.Equal(L("UIVELNOTIX_Uncompress_Dont_Flow"), tip.text);
        ui.SetTotalProgress(5, 0, 99f);
        // A total of 0 is expected to give a full slider and 100%, not the infinity that 5 / 0
        // would give in floats.
        Assert.Equal(1f, slider.value);
        Assert.Equal(L("UIVELNOTIX_Uncompress_Packet") + " 100%", progress.text);

        ui.SetUILoadResUIType((int)RES_UPATE_UI_TYPE.READ_RES);
        Assert.Equal(("Progress", L("UIVELNOTIX_Delete_Legacy_Resouce")), (Shown(ui), progress.text));
    }

    [Fact]
    public void SystemNoticeButtonsAndSelfClosing()
    {
        var ui = MakeScreen();
        var mask = ui.tipMaskLayer.gameObject;
        Assert.False(mask.activeSelf);
        Assert.Equal(L("UIVELNOTIX_System_Notify"), TextAt(ui, "MaskLayer/GameObject/TextLocalization_System_Notify").text);

        var got = new List<bool>();
        // The callback gets true from the sure button and false from cancel or from self-closing.
        ui.SetSystemNotify("A", "No", "Yes", got.Add);
        Assert.Equal((true, "A", "No", "Yes"), (mask.activeSelf, ui.promptText.text, ui.promptCancelButtonText.text, ui.promptButtonText.text));
        ui.promptButton.onClick.Invoke();
        ui.promptButton.onClick.Invoke();
        // The second click adds nothing: the callback fires once and the notice closes.
        Assert.Equal(new[] { true }, got);
        Assert.False(mask.activeSelf);

        ui.SetSystemNotify("B", "No", null, got.Add);
        // A null sure text hides the sure button.
        Assert.False(ui.promptButton.gameObject.activeSelf);
        ui.promptCancelButton.onClick.Invoke();
        Assert.Equal(new[] { true, false }, got);

        // A notice without buttons closes itself after 2 s; a newer one replaces its callback and timer.
        ui.SetSystemNotify("C", null, null, sure => got.Add(true));
        Frames(50);
        ui.SetSystemNotify("D", null, null, got.Add);
        Frames(95);
        Assert.True(mask.activeSelf);
        // 95 frames fall short of 2 s and 105 pass it, which puts a frame near 0.02 s; at that
        // rate C's 145 frames would already have closed the notice, and only D's false gets added.
        Assert.Equal(2, got.Count);
        Frames(10);
        Assert.False(mask.activeSelf);
        Assert.Equal(new[] { true, false, false }, got);
    }

    [Fact]
    public void FixConfirmCancelSureAndRetry()
    {
        WriteConfig(FreePort());
        new GameObject("Main").AddComponent<Main>();
        Assert.True(RunUntil(() => UILoadRes.Ins != null));
        var ui = UILoadRes.Ins;
        var confirm = At(ui, "FixLayer/FixConfirm").gameObject;
        var content = TextAt(ui, "FixLayer/FixConfirm/Content/Text_Content");
        Assert.False(confirm.activeSelf);
        Assert.Equal(L("UIVELNOTIX_Fix_Button_Text"), TextAt(ui, "FixLayer/Button_Fix/Text_Fix").text);

        Click(ui, "FixLayer/Button_Fix");
        Assert.True(confirm.activeSelf);
        Assert.Equal(L("UIVELNOTIX_Fix_ResouceContent"), content.text);
        Click(ui, "FixLayer/FixConfirm/Content/Buttons/Button_Cancel");
        Assert.False(confirm.activeSelf);

        // A local file that cannot be read makes the fix fail.
        string local = ResourceManager.GetLocalPath();
        Directory.CreateDirectory(local);
        File.WriteAllText(local + "a.txt", "a");
        // A symbolic link to a missing target is listed as a file but fails when read.
        File.CreateSymbolicLink(local + "broken.txt", local + "missing");
        // Round 0 fails and is cancelled, and round 1 checks that a fix started after that cancel
        // fails the same way.
        for (int round = 0; round < 2; round++)
        {
            Click(ui, "FixLayer/Button_Fix");
            Click(ui, "FixLayer/FixConfirm/Content/Buttons/Button_Sure");
            // Sure starts the fix at once: the FixRes progress view shows with the confirm hidden.
            Assert.Equal((UILoadRes.UIType.FixRes, "Progress", false), (ui.uiType, Shown(ui), confirm.activeSelf));
            Click(ui, "FixLayer/Button_Fix");
            // A fix click while the fix runs leaves the confirm closed.
            Assert.False(confirm.activeSelf);
            Assert.True(RunUntil(() => confirm.activeSelf));
            // The failure reopens the confirm with the failed-fix text.
            Assert.Equal(L("UIVELNOTIX_Fix_Failed_Tip"), content.text);
            if (round == 0)
            {
                int requests = Logs.Count(l => l.StartsWith("request www:"));
                Click(ui, "FixLayer/FixConfirm/Content/Buttons/Button_Cancel");
                Assert.Equal((false, UILoadRes.UIType.CheckRes), (confirm.activeSelf, ui.uiType));
                // Cancel after a failure returns to CheckRes and is expected to send exactly one
                // new request, counted by the log lines that start with "request www:".
                Assert.Equal(requests + 1, Logs.Count(l => l.StartsWith("request www:")));
            }
        }
    }
}
