/*
 * Checks the AR manager, created as singletons beside a main camera, against the Close_AR, Init_AR
 * and Start_AR broadcasts. Init is expected to log a failure, yet a start must still hide the main
 * camera, hand the caller a target and a render camera, and draw into a screen-sized texture on a
 * given RawImage, and a close undoes these. The second test sends Start_AR before Init_AR and
 * still expects the render camera once init has run. The work settles over frames, so the tests
 * wait with RunUntil and Frames.
 */
using System;
using System.IO;
using EasyAR;
using UnityEngine;
using UnityEngine.UI;
using VELNOTIX;
using Xunit;

/// <summary>The AR entry: ARManager made as Main makes it, driven by the plug-ins' messages.</summary>
public class ARTests : SceneTest
{
    [Fact]
    public void InitStartAndCloseARThroughMessages()
    {
        var mainCamera = new GameObject("Main Camera");
        mainCamera.AddComponent<Camera>();
        VelnoTixSingleton<ResourceManager>.GenerateObject("ResourceManager");
        VelnoTixSingleton<ARManager>.GenerateObject("ARManager");

        SEMessenger.Broadcast("Close_AR"); // nothing to close yet
        SEMessenger.Broadcast("Init_AR");
        Assert.True(RunUntil(() => Logged("Fail to initialize EasyAR!")));

        Transform target = null, cameraTransform = null;
        int inits = 0;
        var image = new GameObject("RawImage").AddComponent<RawImage>();
        Action<Transform, Transform> init = (t, c) => { target = t; cameraTransform = c; inits++; };
        // Sends 7, a callback that records target and camera and counts its calls, no second
        // callback, and the image to draw into.
        SEMessenger<int, Action<Transform, Transform>, Action, RawImage>.Broadcast("Start_AR", 7, init, null, image);
        // The main camera is off before any frame runs, while the texture appears only later.
        Assert.False(mainCamera.activeSelf);
        Assert.True(RunUntil(() => image.texture != null));

        Assert.Equal(1, inits);
        Assert.Equal(Path.Combine(Application.persistentDataPath, "arTarget.png"), target.GetComponent<ImageTargetBehaviour>().Path);
        var renderCamera = cameraTransform.GetComponent<Camera>();
        // The render camera sits two levels under the root of the instantiated AR prefab.
        Assert.Equal(("RenderCamera", "UIAR_main(Clone)"), (cameraTransform.name, cameraTransform.parent.parent.name));
        Assert.True(cameraTransform.gameObject.activeInHierarchy);
        var texture = Assert.IsType<RenderTexture>(image.texture);
        Assert.Same(texture, renderCamera.targetTexture);
        Assert.Equal((Screen.width, Screen.height), (texture.width, texture.height));

        // A second start replaces the tracker; without an image no texture is made.
        var first = target;
        SEMessenger<int, Action<Transform, Transform>, Action, RawImage>.Broadcast("Start_AR", 8, init, null, null);
        Assert.True(RunUntil(() => inits == 2));
        // One frame lets the first target's destruction finish before the destroyed-object check
        // below.
        Frames(1);
        Assert.True(!first && target);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<ImageTrackerBehaviour>());
        // Without an image, the render camera keeps the texture from the first start.
        Assert.Same(texture, renderCamera.targetTexture);

        SEMessenger.Broadcast("Close_AR");
        Frames(1);
        Assert.True(mainCamera.activeSelf);
        Assert.Null(renderCamera.targetTexture);
        Assert.False(cameraTransform.gameObject.activeInHierarchy);
        Assert.True(!target);
    }

    [Fact]
    public void StartARBeforeTheARPrefabHasLoadedGetsTheRenderCamera()
    {
        new GameObject("Main Camera").AddComponent<Camera>();
        VelnoTixSingleton<ResourceManager>.GenerateObject("ResourceManager");
        VelnoTixSingleton<ARManager>.GenerateObject("ARManager");

        Transform cameraTransform = null;
        SEMessenger<int, Action<Transform, Transform>, Action, RawImage>.Broadcast("Start_AR", 7, (t, c) => cameraTransform = c, null, null);
        SEMessenger.Broadcast("Init_AR");
        Assert.True(RunUntil(() => cameraTransform != null));
        Assert.Equal("RenderCamera", cameraTransform.name);
    }
}
