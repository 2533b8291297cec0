/*
 * Tests ResourceManager's loading and reference-counted unloading of assets, both from a Resources
 * folder and from zip files used as asset bundles. The constructor writes Resources files under a
 * new dataPath, then the bundles and an AssetBundles manifest bundle listing each bundle's
 * dependencies, and only then creates and initialises the ResourceManager singleton over them.
 * Tests load assets synchronously and asynchronously, unload them one reference at a time, and
 * check when an asset, its bundle and its dependency bundles are released. The dependencies cover
 * one level (ui/main on common/atlas), two levels (ui/hud on shared/fonts on shared/base) and a
 * dependency with no file (ui/lone on common/gone).
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using UnityEngine;
using VELNOTIX;
using Xunit;

/// <summary>ResourceManager and its AssetBundleManager, made as Main makes them, over Resources
/// files and the stand-in's zip bundles.</summary>
public class ResourceManagerTests : SceneTest
{
    public ResourceManagerTests()
    {
        // Moving dataPath gives this class its own Resources folder in place of the one SceneTest
        // links to the project.
        Application.dataPath = Path.Combine(Root, "Game"); // GetLocalPath stays Root/Asset/Android/
        string res = Path.Combine(Application.dataPath, "Resources");
        Directory.CreateDirectory(res + "/Texts");
        Directory.CreateDirectory(res + "/Prefabs");
        File.WriteAllText(res + "/Texts/Note.txt", "note");
        File.WriteAllText(res + "/Texts/Kept.txt", "kept");
        // The prefab file holds a JSON object description, which the test below reads back as a
        // GameObject named Box.
        File.WriteAllText(res + "/Prefabs/Box.prefab", "{\"name\":\"Box\",\"active\":true,\"components\":[],\"children\":[]}");

        string bundles = Bundles;
        // The manifest is a bundle named AssetBundles with one JSON entry mapping each bundle path
        // to the bundles it depends on; common/gone is listed but never written.
        Bundle(bundles + "AssetBundles", ("AssetBundleManifest.manifest",
            Encoding.UTF8.GetBytes("{\"ui/main.ab\":[\"common/atlas.ab\"],\"common/atlas.ab\":[],\"ui/lone.ab\":[\"common/gone.ab\"]," +
                "\"ui/hud.ab\":[\"shared/fonts.ab\"],\"shared/fonts.ab\":[\"shared/base.ab\"],\"shared/base.ab\":[]}")));
        Bundle(bundles + "ui/main.ab", ("Panel.txt", Encoding.UTF8.GetBytes("panel")), ("Icon.png", Png));
        Bundle(bundles + "common/atlas.ab", ("Atlas.png", Png));
        Bundle(bundles + "ui/hud.ab", ("Title.txt", new byte[1]), ("Badge.txt", new byte[1]), ("Icon.txt", new byte[1]));
        // No entries: this bundle is only the middle link of the ui/hud chain.
        Bundle(bundles + "shared/fonts.ab");
        Bundle(bundles + "shared/base.ab", ("Core.txt", new byte[1]));
        Bundle(bundles + "ui/lone.ab", ("Note.txt", new byte[1]));

        // Init comes after every file is written; the last test deletes the manifest bundle and
        // calls Init again to load without it.
        VelnoTixSingleton<ResourceManager>.GenerateObject("ResourceManager");
        VelnoTixSingleton<ResourceManager>.Ins.Init();
    }

    static string Bundles => ResourceManager.GetLocalPath() + "AssetBundles/";

    static void Bundle(string path, params (string name, byte[] data)[] assets)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        using (var zip = ZipFile.Open(path, ZipArchiveMode.Create))
            foreach (var a in assets)
                using (var s = zip.CreateEntry(a.name).Open()) s.Write(a.data);
    }

    static T Load<T>(string name) where T : UnityEngine.Object { return ResourceManager.LoadAssetObject<T>(name); }
    static T Load<T>(string bundle, string name) where T : UnityEngine.Object { return ResourceManager.LoadAssetObject<T>(bundle, name); }

    [Fact]
    public void ResourcesAssetsLoadSyncAndAsync()
    {
        var note = Load<TextAsset>("Texts/Note");
        Assert.Equal("note", Encoding.UTF8.GetString(note.bytes));

        GameObject box = null;
        // The callback fires only as frames run, hence RunUntil.
        ResourceManager.LoadAssetObjectAsync<GameObject>("Prefabs/Box", null, g => box = g);
        Assert.True(RunUntil(() => box != null));
        Assert.Equal("Box", box.name);
        TextAsset cached = null;
        float progress = 0;
        // Asked for in another case after the sync load, the cached asset is handed back at once:
        // progress is 1 and the callback has run before any frame.
        ResourceManager.LoadAssetObjectAsync<TextAsset>("TEXTS/note", p => progress = p, t => cached = t);
        Assert.Same(note, cached);
        Assert.Equal(1f, progress);
    }

    [Fact]
    public void ResourcesAssetIsUnloadedAtItsLastReferenceUnlessKeptOrAPrefab()
    {
        var note = Load<TextAsset>("Texts/Note");
        Load<TextAsset>("texts/note");
        // Two loads gave two references; this unload leaves one, so the next load returns the same
        // object and takes the count back to two.
        ResourceManager.UnloadAssetObject("Texts/Note");
        Assert.Same(note, Load<TextAsset>("Texts/Note"));
        // Both of these unloads are needed to reach zero, after which the asset is read from disk
        // again.
        ResourceManager.UnloadAssetObject("Texts/Note");
        ResourceManager.UnloadAssetObject("Texts/Note");
        Assert.NotSame(note, Load<TextAsset>("Texts/Note")); // read again

        var box = Load<GameObject>("Prefabs/Box");
        ResourceManager.UnloadAssetObject("Prefabs/Box");
        Assert.Same(box, Load<GameObject>("Prefabs/Box")); // prefabs are left to UnloadUnusedAssets

        note = Load<TextAsset>("Texts/Note");
        Load<TextAsset>("Texts/Note");
        // The true argument keeps Kept through UnloadAllAssetObject, while Note is released even
        // though it holds two references.
        var kept = ResourceManager.LoadAssetObject<TextAsset>("Texts/Kept", true);
        ResourceManager.UnloadAllAssetObject();
        Assert.NotSame(note, Load<TextAsset>("Texts/Note"));
        Assert.Same(kept, Load<TextAsset>("Texts/Kept"));
    }

    [Fact]
    public void BundleAssetsLoadSyncAndAsyncWithTheirDependency()
    {
        Texture2D icon = null;
        // Bundle and asset names are matched without regard to case.
        ResourceManager.LoadAssetObjectAsync<Texture2D>("UI/Main", "Icon", null, t => icon = t);
        Assert.True(RunUntil(() => icon != null));
        Assert.Equal((3, 2), (icon.width, icon.height));
        Assert.Equal("panel", Encoding.UTF8.GetString(Load<TextAsset>("ui/main", "PANEL").bytes));
        // Names come back lower-case, in the order they were written to the zip.
        Assert.Equal(new[] { "panel.txt", "icon.png" }, ResourceManager.GetAllAssetsNameInAB("UI/Main"));

        var main = ResourceManager.LoadAssetBundle("ui/main");
        // Exactly one dependency is recorded, and it is a loaded bundle that can be used on its
        // own.
        var atlas = Assert.Single(main.dependBundleObjects);
        Assert.Equal("common/atlas.ab", atlas.assetbundlePath);
        Assert.True(atlas.assetbundle.LoadAsset("atlas"));
    }

    [Fact]
    public void BundleGoesWithItsLastAssetAndItsDependencyStaysWhileUsed()
    {
        // Panel twice, icon once: ui/main holds three asset references, and atlas is loaded
        // directly with one of its own.
        var panel = Load<TextAsset>("ui/main", "panel");
        Load<TextAsset>("ui/main", "panel");
        var icon = Load<Texture2D>("ui/main", "icon");
        var atlas = Load<Texture2D>("common/atlas", "atlas");

        ResourceManager.UnloadAssetObject("ui/main", "panel");
        ResourceManager.UnloadAssetObject("ui/main", "icon");
        // After two of three unloads both assets are still alive: a bundle's assets stay until its
        // last asset reference goes.
        Assert.True(panel && icon);
        ResourceManager.UnloadAssetObject("ui/main", "panel");
        // The last unload releases the bundle with all its assets at once, while atlas's direct
        // reference keeps common/atlas alive.
        Assert.False(panel || icon);
        Assert.True(atlas);
        ResourceManager.UnloadAssetObject("common/atlas", "atlas");
        Assert.False(atlas);

        // A second async request that joins the running load references the dependency too.
        TextAsset joinedPanel = null;
        Texture2D joinedIcon = null;
        // The counts must balance: atlas survives both ui/main unloads below and goes only with
        // its own unload.
        ResourceManager.LoadAssetObjectAsync<TextAsset>("ui/main", "panel", null, t => joinedPanel = t);
        ResourceManager.LoadAssetObjectAsync<Texture2D>("ui/main", "icon", null, t => joinedIcon = t);
        Assert.True(RunUntil(() => joinedPanel && joinedIcon));
        atlas = Load<Texture2D>("common/atlas", "atlas");
        ResourceManager.UnloadAssetObject("ui/main", "panel");
        ResourceManager.UnloadAssetObject("ui/main", "icon");
        Assert.True(atlas);
        ResourceManager.UnloadAssetObject("common/atlas", "atlas");
        Assert.False(atlas);

        // On the chain ui/hud -> shared/fonts -> shared/base, each asset after the first finds hud
        // cached; base must still stay while hud has an asset left, whether loaded sync or async.
        string[] hud = { "title", "badge", "icon" };
        // The same sequence runs twice, sync then async; the unloads at the end bring every count
        // to zero, so the async pass starts with nothing cached.
        foreach (bool async in new[] { false, true })
        {
            foreach (var name in hud)
            {
                if (!async) Load<TextAsset>("ui/hud", name);
                else
                {
                    TextAsset loaded = null;
                    ResourceManager.LoadAssetObjectAsync<TextAsset>("ui/hud", name, null, t => loaded = t);
                    Assert.True(RunUntil(() => loaded != null));
                }
            }
            var core = Load<TextAsset>("shared/base", "core");
            // Core's own reference goes first, so from here base stays only through hud's chain
            // over fonts.
            ResourceManager.UnloadAssetObject("shared/base", "core");
            ResourceManager.UnloadAssetObject("ui/hud", hud[0]);
            ResourceManager.UnloadAssetObject("ui/hud", hud[1]);
            Assert.True(core);
            ResourceManager.UnloadAssetObject("ui/hud", hud[2]);
            // Core goes only when the last hud asset is released.
            Assert.False(core);
        }
    }

    [Fact]
    public void MissingOrBrokenBundleGivesNull()
    {
        // A missing bundle gives null synchronously, and the async request calls back with null.
        Assert.Null(Load<TextAsset>("ui/none", "panel"));
        bool called = false;
        ResourceManager.LoadAssetObjectAsync<TextAsset>("ui/none", "panel", null, t => called = t == null);
        Assert.True(RunUntil(() => called));

        // Once the bundle is there, an async request fills the empty entry with one reference.
        Bundle(Bundles + "ui/none.ab", ("Panel.txt", new byte[1]));
        TextAsset panel = null;
        ResourceManager.LoadAssetObjectAsync<TextAsset>("ui/none", "panel", null, t => panel = t);
        Assert.True(RunUntil(() => panel != null));
        ResourceManager.UnloadAssetObject("ui/none", "panel");
        ResourceManager.UnloadAssetObject("ui/none", "panel");
        Assert.False(panel);

        // A file that is not a bundle: an async request is answered, also after a blocking load.
        File.WriteAllText(Bundles + "ui/broken.ab", "not a bundle");
        // Each pass resets called, so the wait sees only that pass's callback.
        foreach (bool blockingFirst in new[] { false, true })
        {
            if (blockingFirst) Assert.Null(Load<TextAsset>("ui/broken", "panel"));
            called = false;
            ResourceManager.LoadAssetObjectAsync<TextAsset>("ui/broken", "panel", null, t => called = t == null);
            Assert.True(RunUntil(() => called));
        }
    }

    [Fact]
    public void BundleLoadsAndUnloadsWithAMissingDependencyOrWithoutTheManifest()
    {
        // ui/lone's dependency common/gone is not there.
        var note = Load<TextAsset>("ui/lone", "note");
        // The missing dependency does not stop the bundle from loading, and one unload releases
        // it.
        ResourceManager.UnloadAssetObject("ui/lone", "note");
        Assert.False(note);
        ResourceManager.LoadAssetObjectAsync<TextAsset>("ui/lone", "note", null, t => note = t);
        Assert.True(RunUntil(() => note));
        ResourceManager.UnloadAssetObject("ui/lone", "note");
        Assert.False(note);

        // Without the manifest bundle, bundles load and their dependencies are not followed.
        File.Delete(Bundles + "AssetBundles");
        // Init is called again so the manager starts over without the manifest file.
        VelnoTixSingleton<ResourceManager>.Ins.Init();
        TextAsset panel = null;
        ResourceManager.LoadAssetObjectAsync<TextAsset>("ui/main", "panel", null, t => panel = t);
        Assert.True(RunUntil(() => panel != null));
    }
}
