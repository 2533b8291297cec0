using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The small MonoBehaviours that prefabs attach, run on the stand-in's frames.</summary>
public class ComponentsTests : SceneTest
{
    [Fact]
    public void DelayDoRunsEachActionOnceAfterItsDelayAlsoOneQueuedByAnAction()
    {
        int outer = 0, inner = 0;
        EffectDelayManager.Ins.DelayDo(0.1f, () => { outer++; EffectDelayManager.Ins.DelayDo(0.1f, () => inner++); });
        Frames(3);
        Frames(1, 1f); // a hitch advances the timers by the last short step only
        Assert.Equal(0, outer);
        Frames(3);
        // The inner action is queued only when the outer one runs, so its 0.1 s starts then and
        // has not yet elapsed.
        Assert.Equal((1, 0), (outer, inner));
        Frames(20);
        Assert.Equal((1, 1), (outer, inner));
    }

    [Fact]
    public void SSDelayHidesItsObjectThenShowsItAgainAfterDelayTime()
    {
        var go = new GameObject("Effect");
        go.AddComponent<SSDelay>().DelayTime = 0.1f;
        Frames(1);
        // The object is hidden by its first frame and stays hidden while the 0.1 s delay runs.
        Assert.False(go.activeSelf);
        Frames(3);
        Assert.False(go.activeSelf);
        Frames(10);
        Assert.True(go.activeSelf);
    }

    [Fact]
    public void RotateSpinsAboutYFromItsStartAngles()
    {
        var go = new GameObject("Spinner");
        go.transform.eulerAngles = new Vector3(10, 20, 0);
        go.AddComponent<Rotate>();
        Frames(5);
        Assert.Equal(10f, go.transform.eulerAngles.x);
        // Five frames turn Y from 20 to 30 degrees while X keeps its 10, so the spin is about Y
        // alone and starts from the set angles.
        Assert.Equal(30f, go.transform.eulerAngles.y, 3);
    }

    [Fact]
    public void ScaleMeshScalesFromTheSizeCachedAtEnableAndRestoresIt()
    {
        var go = new GameObject("Mesh");
        go.transform.localScale = new Vector3(1, 2, 1);
        var scale = go.AddComponent<FTIE01_ScaleMesh>();
        scale.scaleMeshSize = 2;
        // One frame lets the component start before the animation events are called by hand.
        Frames(1);
        scale.ScaleMeshOnEnable(); // the animation's events, in their order
        scale.ScaleMesh();
        scale.ScaleMesh();
        // Two ScaleMesh calls give twice (1, 2, 1), not four times, so each call scales from the
        // cached size rather than the current one.
        Assert.Equal(new Vector3(2, 4, 2), go.transform.localScale);
        scale.ScaleMeshOnDisable();
        Assert.Equal(new Vector3(1, 2, 1), go.transform.localScale);
    }

    [Fact]
    public void LineRendererEndsFollowObj1AndObj2()
    {
        var obj1 = new GameObject("A");
        var line = obj1.AddComponent<LineRenderer>();
        var obj2 = new GameObject("B");
        var mq = new GameObject("Line").AddComponent<LineRenderer_MQ>();
        mq.obj1 = obj1;
        mq.obj2 = obj2;
        obj1.transform.position = new Vector3(1, 2, 3);
        obj2.transform.position = new Vector3(4, 5, 6);
        Frames(1);
        obj2.transform.position = new Vector3(7, 8, 9);
        Frames(1);
        // The ends are read from obj1's LineRenderer, not from one on the component's own object,
        // and end 1 has followed obj2's move.
        Assert.Equal(new Vector3(1, 2, 3), line.GetPosition(0));
        Assert.Equal(new Vector3(7, 8, 9), line.GetPosition(1));
        Object.Destroy(obj2);
        Frames(2);
        // With obj2 destroyed, the per-frame update is expected to log no exception.
        Assert.False(Logged("Exception"));
    }

    [Fact]
    public void HSVContralSetsEachColourTypesValuesOnTheImageMaterialAtEnable()
    {
        var go = new GameObject("Icon");
        var shared = go.AddComponent<Image>().material = new Material(Shader.Find("UI/HSV"));
        var hsv = go.AddComponent<HSVContral>();
        // The last check expects two images given the same material to hold different hues, so
        // each image must work on its own copy.
        var mat = go.GetComponent<Image>().material;
        foreach (var (type, h, s, v) in new[] { (HSVColorType.Blue, 212f, 1f, 1.58f), (HSVColorType.Violet, 269f, 1f, 1.58f),
            (HSVColorType.green, 97f, 2.22f, 1f), (HSVColorType.Red, 0f, 1f, 1f) })
        {
            hsv.ColorType = type;
            go.SetActive(false);
            go.SetActive(true);
            Frames(1);
            Assert.Equal((h, s, v), (mat.GetFloat("_Hue"), mat.GetFloat("_Saturation"), mat.GetFloat("_Value")));
        }

        // Another image with the same material keeps its own colour type apart.
        var other = new GameObject("Badge");
        // Kept inactive so its colour type is set before its first enable.
        other.SetActive(false);
        other.AddComponent<Image>().material = shared;
        other.AddComponent<HSVContral>().ColorType = HSVColorType.Blue;
        other.SetActive(true);
        Assert.Equal((0f, 212f), (go.GetComponent<Image>().material.GetFloat("_Hue"), other.GetComponent<Image>().material.GetFloat("_Hue")));
    }

    [Fact]
    public void SetGrayAnimaWritesGraySwitchEachFrameWhileBegun()
    {
        var go = new GameObject("Gray");
        var shared = go.AddComponent<Image>().material = new Material(Shader.Find("UI/Gray"));
        var gray = go.AddComponent<SetGrayAnima>();
        var mat = go.GetComponent<Image>().material;
        gray.MatSetFloat = 0.5f;
        Frames(1);
        Assert.Equal(0.5f, mat.GetFloat("_GraySwitch"));
        gray.MatSetFloat = 0.8f;
        Frames(1);
        Assert.Equal(0.8f, mat.GetFloat("_GraySwitch"));
        gray.isBegin = false;
        gray.MatSetFloat = 0.1f;
        Frames(1);
        // With isBegin false the 0.1 is not written and 0.8 stays.
        Assert.Equal(0.8f, mat.GetFloat("_GraySwitch"));
        Assert.Equal(0f, shared.GetFloat("_GraySwitch")); // another image with that material stays as it was
    }

    [Fact]
    public void MultiKeyDictionaryIndexerAddsTheInnerTableContainsKeyNever()
    {
        var d = new MultiKeyDictionary<string, int, string>();
        Assert.False(d.ContainsKey("a", 1));
        // ContainsKey on an absent outer key adds nothing.
        Assert.Empty(d);
        d["a"][1] = "x";
        Assert.True(d.ContainsKey("a", 1));
        Assert.False(d.ContainsKey("a", 2));
        Assert.Equal("x", d["a"][1]);
        Assert.Empty(d["b"]);
        // Reading d["b"] added an empty inner table, so Count, which counts outer keys, is 2.
        Assert.Equal(2, d.Count);
    }
}
