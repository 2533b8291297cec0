/*
 * Tests how SpecialScreenAdapter.ReadSpecialScreen picks a margin entry for the current device
 * model and screen size, and how MainSpecialScreenAdapterBhvr turns the chosen margins into
 * anchors. The entry comes first from the built-in list, then from an encrypted list written to
 * the local download folder. The adapter keeps its list, its cached downloaded array and
 * CurAdapterRect in static fields that every test shares. So the constructor and Dispose restore
 * them through reflection, and Read resets them before each lookup so no case sees an earlier
 * result.
 */
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;
using VELNOTIX;
using Xunit;

/// <summary>Safe-area margins: which entry ReadSpecialScreen picks, and the anchors the behaviour sets from them.</summary>
public class SpecialScreenTests : SceneTest
{
    /// <summary>
    /// Left and right margin of the built-in entry, expected both when the model matches and when
    /// only the resolution does.
    /// </summary>
    const float Notch = 0.036124796f;

    public SpecialScreenTests() { Reset(); }

    public override void Dispose()
    {
        Reset();
        // Read changes the device model and screen size, so they are put back for whatever runs
        // next.
        SystemInfo.deviceModel = "Stand-in PC";
        (Screen.width, Screen.height) = (1920, 1080);
        base.Dispose();
    }

    static readonly FieldInfo ListField = typeof(SpecialScreenAdapter).GetField("dataList", BindingFlags.Static | BindingFlags.NonPublic);
    /// <summary>
    /// Read once when the class loads, before any test swaps the list, so Reset can restore the
    /// built-in list after a downloaded one replaced it.
    /// </summary>
    static readonly object BuiltIn = ListField.GetValue(null);

    /// <summary>The built-in list back, the file unread, no margins.</summary>
    static void Reset()
    {
        ListField.SetValue(null, BuiltIn);
        // A null updatedDataArray is the file-unread state, so a file written by one test is read
        // afresh by the next ReadSpecialScreen.
        typeof(SpecialScreenAdapter).GetField("updatedDataArray", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        SpecialScreenAdapter.CurAdapterRect = Vector4.zero;
    }

    /// <summary>
    /// Returns the margins chosen for this model and size; a zero vector means no entry matched.
    /// </summary>
    static Vector4 Read(string model, int width, int height)
    {
        Reset();
        SystemInfo.deviceModel = model;
        (Screen.width, Screen.height) = (width, height);
        SpecialScreenAdapter.ReadSpecialScreen();
        return SpecialScreenAdapter.CurAdapterRect;
    }

    static void WriteAdapterFile(string json)
    {
        // Written where ReadSpecialScreen looks and encrypted with CryptoUtils, so the adapter
        // treats it as a downloaded list.
        string path = ResourceManager.GetLocalPath() + "NetFiles/Share/Configs/SpecialScreenAdapter.json";
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        byte[] data = Encoding.UTF8.GetBytes(json);
        CryptoUtils.EncryptData(ref data);
        File.WriteAllBytes(path, data);
    }

    [Fact]
    public void ReadSpecialScreenMatchesModelThenResolutionAndADownloadedListReplacesTheBuiltIn()
    {
        Assert.Equal(new Vector4(Notch, 0.038222224f, Notch, 0), Read("iPhone10,6", 1920, 1080));
        Assert.Equal("iPhone10,6", SpecialScreenAdapter.CurAdapterData.deviceModule);
        // An unlisted model still gets the entry when the screen is 2436 by 1125.
        Assert.Equal(new Vector4(Notch, 0.038222224f, Notch, 0), Read("Stand-in PC", 2436, 1125));
        // The same size turned to portrait matches no entry, so margins are zero and
        // CurAdapterData is null.
        Assert.Equal(new Vector4(0, 0, 0, 0), Read("iPhone10,6 Plus", 1125, 2436)); // not fuzzy; portrait
        Assert.Null(SpecialScreenAdapter.CurAdapterData);

        // The first entry matches a longer model string because it is fuzzy; the second matches
        // only 1920 by 1080, which now wins even for the model the built-in list matched.
        WriteAdapterFile("[{\"deviceModule\":\"Pixel\",\"fuzzy\":true,\"delta\":{\"x\":0.05,\"y\":0.1,\"z\":0.15,\"w\":0}}," +
            "{\"screenSize\":{\"x\":1920,\"y\":1080},\"delta\":{\"x\":0.2,\"y\":0,\"z\":0.2,\"w\":0}}]");
        Assert.Equal(new Vector4(0.05f, 0.1f, 0.15f, 0), Read("Pixel 7", 2436, 1125));
        Assert.Equal(new Vector4(0.2f, 0, 0.2f, 0), Read("iPhone10,6", 1920, 1080));
    }

    [Fact]
    public void AdapterBehaviourAnchorsToTheMarginsOfEachSide()
    {
        var canvas = new GameObject("Canvas");
        ((RectTransform)canvas.AddComponent<Canvas>().transform).sizeDelta = new Vector2(2000, 1000);
        var panel = new GameObject("Panel");
        panel.transform.SetParent(canvas.transform);
        ((RectTransform)panel.AddComponent<RectTransform>()).sizeDelta = new Vector2(1000, 500);
        // With a 2000 by 1000 canvas and a 1000 by 500 panel the margins double: left 0.05 × 2 =
        // 0.1, right 1 − 0.15 × 2 = 0.7, bottom 0.1 × 2 = 0.2, other axis 0.5.
        SpecialScreenAdapter.CurAdapterRect = new Vector4(0.05f, 0.1f, 0.15f, 0);
        var cases = new[]
        {
            (SpecialScreenAdapterPoint.Left, new Vector2(0.1f, 0.5f), new Vector2(0.1f, 0.5f)),
            (SpecialScreenAdapterPoint.Right, new Vector2(0.7f, 0.5f), new Vector2(0.7f, 0.5f)),
            (SpecialScreenAdapterPoint.Left | SpecialScreenAdapterPoint.Right, new Vector2(0.1f, 0.5f), new Vector2(0.7f, 0.5f)),
            (SpecialScreenAdapterPoint.Bottom, new Vector2(0.5f, 0.2f), new Vector2(0.5f, 0.2f)),
        };
        var adapters = new MainSpecialScreenAdapterBhvr[cases.Length];
        for (int i = 0; i < cases.Length; i++)
        {
            var go = new GameObject(cases[i].Item1.ToString());
            go.transform.SetParent(panel.transform);
            adapters[i] = go.AddComponent<MainSpecialScreenAdapterBhvr>();
            adapters[i].m_adapterPoint = cases[i].Item1;
        }
        // One frame lets the behaviours run and set their anchors.
        Frames(1);
        for (int i = 0; i < cases.Length; i++)
        {
            var rt = (RectTransform)adapters[i].transform;
            Assert.Equal(cases[i].Item2.x, rt.anchorMin.x, 5);
            Assert.Equal(cases[i].Item2.y, rt.anchorMin.y, 5);
            Assert.Equal(cases[i].Item3.x, rt.anchorMax.x, 5);
            Assert.Equal(cases[i].Item3.y, rt.anchorMax.y, 5);
        }
    }
}
