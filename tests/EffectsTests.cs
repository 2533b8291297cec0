using System;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The effect components (Main* over the VELNOTIX effects), run as the scene runs them.</summary>
public class EffectsTests : SceneTest
{
    /// <summary>
    /// Looks on the direct base type only, so a field not declared there gives null from GetField
    /// and reading it then throws.
    /// </summary>
    static T Field<T>(object target, string name) =>
        (T)target.GetType().BaseType.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);

    [Fact]
    public void WaterFlowOffsetWrapsAndRippleTweensBothDistortionsUpAndBack()
    {
        var go = new GameObject("Water");
        var renderer = go.AddComponent<MeshRenderer>();
        var water = go.AddComponent<MainWaterFlow>();
        water.Speed = 100;
        Frames(1);
        var mat = renderer.materials[0];
        float scrolled = Time.time * 100;
        // _Offset is the fraction of time × speed: at Time.time 1.234 and Speed 100, 123.4 wraps
        // to 0.4.
        Assert.Equal(scrolled - Mathf.Floor(scrolled), mat.GetFloat("_Offset"), 5);
        Assert.True(mat.GetFloat("_Offset") >= 0f && mat.GetFloat("_Offset") < 1f); // [0, 1): the game clock is shared, so the value can sit just under 1

        water.Ripple();
        float large = 0, small = 0;
        // 320 frames cover the ripple, and the maxima keep each distortion's peak.
        for (int i = 0; i < 320; i++)
        {
            Frames(1);
            large = Math.Max(large, mat.GetFloat("_LargeDistortionAmount"));
            small = Math.Max(small, mat.GetFloat("_SmallDistortionAmount"));
        }
        Assert.Equal(0.005f, large, 6);
        Assert.Equal(0.04f, small, 6);
        // Peaks of 0.005 and 0.04, followed by 0.003 and 0.01 at the end, show both amounts went
        // up and came back down.
        Assert.Equal(0.003f, mat.GetFloat("_LargeDistortionAmount"), 6);
        Assert.Equal(0.01f, mat.GetFloat("_SmallDistortionAmount"), 6);
    }

    [Fact]
    public void SpriteOutterGlowDrawsTheSdfThroughGlowThenDistortionEachFrame()
    {
        var go = new GameObject("Sprite");
        // Kept inactive until both textures are set so that enable finds them, and both render
        // textures then take the SDF texture's 64 by 32 size.
        go.SetActive(false);
        go.AddComponent<MeshRenderer>();
        var glow = go.AddComponent<MainSpriteOutterGlow>();
        glow.sdfTexture = new Texture2D(64, 32);
        glow.distortionTexture = new Texture2D(8, 8);
        go.SetActive(true);
        var glowMat = Field<Material>(glow, "_outterGlowMaterial");
        var distortMat = Field<Material>(glow, "_distortionMaterial");
        Assert.Equal(("Sprites/OutterGlow", "Hidden/Distort"), (glowMat.name, distortMat.name));
        var shown = Field<RenderTexture>(glow, "_distortionTex");
        var glowTex = Field<RenderTexture>(glow, "_outterGlowTex");
        Assert.Equal((64, 32, 64, 32), (shown.width, shown.height, glowTex.width, glowTex.height));

        Frames(1);
        glow.outterGlowAmount = 0.6f;
        glow.distortionAmount = 0.3f;
        Frames(1);
        Assert.Equal((0.6f, 0.3f), (glowMat.GetFloat("_OutterGlow"), distortMat.GetFloat("_DistLayer0")));
        Assert.Same(shown, RenderTexture.active); // the distortion pass ran after the glow pass

        // Without an SDF texture there is nothing to draw, and the active target is left alone.
        go.SetActive(false);
        // go is now inactive, so only this sprite without an SDF texture runs in the frame, and
        // the unchanged active target shows it drew nothing.
        var plain = new GameObject("Plain");
        plain.AddComponent<MeshRenderer>();
        plain.AddComponent<MainSpriteOutterGlow>();
        Frames(1);
        Assert.Same(shown, RenderTexture.active);
    }

    [Fact]
    public void EachImageEffectPushesItsParametersToItsMaterialEachFrame()
    {
        // Each string alternates a public field name with the shader property that field must
        // feed.
        var effects = new (Type type, string pairs)[]
        {
            (typeof(MainAnalogGlitch), "scanLineJitter _ScanLineJitter verticalJump _VerticalJump horizontalShake _HorizontalShake colorDrift _ColorDrift"),
            (typeof(MainBloomOptimized), "threshold _Threshold intensity _Intensity blurSize _BlurSize"),
            (typeof(MainBlurOptimized), "blurSize _BlurSize"),
            (typeof(MainDigitalGlitch), "intensity _Intensity"),
            (typeof(MainInvertEffect), "intensity _Intensity"),
            (typeof(MainKawaseBloom), "threshold _Threshold intensity _Intensity blurOffset _Offset"),
            (typeof(MainKawaseBlur), "blurOffset _Offset"),
            (typeof(MainRadialBlur), "strength _Strength centerX _CenterX centerY _CenterY"),
            (typeof(MainSpriteInnerGlow), "innerGlowAmount _InnerGlow"),
        };
        foreach (var (type, pairs) in effects)
        {
            var go = new GameObject(type.Name);
            go.AddComponent<Camera>();
            go.AddComponent<MeshRenderer>(); // the sprite glow draws as its renderer is drawn
            var effect = go.AddComponent(type);
            Frames(1);
            // The material is read from a non-public field named material on the direct base type.
            var mat = (Material)type.BaseType.GetField("material", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(effect);
            string[] words = pairs.Split(' ');
            // Field i gets 0.31 + i, giving 0.31, 2.31, 4.31 and so on, so a value written to the
            // wrong property shows as a mismatch.
            for (int i = 0; i < words.Length; i += 2) type.GetField(words[i]).SetValue(effect, 0.31f + i);
            Frames(1);
            // Exact equality expects each value to pass through unchanged, and the message names
            // the failing field.
            for (int i = 0; i < words.Length; i += 2) Assert.True(0.31f + i == mat.GetFloat(words[i + 1]), type.Name + "." + words[i]);
        }
    }

    [Fact]
    public void CameraWiggleCirclesItsCameraAroundWhereItWasPlaced()
    {
        var go = new GameObject("Main Camera");
        go.AddComponent<Camera>();
        go.transform.localPosition = new Vector3(1, 2, 3);
        var wiggle = go.AddComponent<MainCameraWiggle>();
        wiggle.amplitude = 0.5f;
        wiggle.frequency = 0.3f;
        Vector3 last = go.transform.localPosition;
        for (int i = 0; i < 3; i++)
        {
            Frames(1);
            Vector3 d = go.transform.localPosition - new Vector3(1, 2, 3);
            // Each frame the offset from (1, 2, 3) lies in the XY plane at radius 0.5, the
            // amplitude, and differs from the last, so the camera moves on a circle around where
            // it was placed.
            Assert.Equal(0.5f, MathF.Sqrt(d.x * d.x + d.y * d.y), 4);
            Assert.Equal(0f, d.z);
            Assert.NotEqual(last, go.transform.localPosition);
            last = go.transform.localPosition;
        }
    }
}
