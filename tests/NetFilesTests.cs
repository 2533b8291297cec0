/*
 * Tests NetFilesManager, SEManifest and two serializable types by writing real files under the
 * NetFiles folder of ResourceManager's local path and reading them back. The helpers build each
 * form the loader accepts: raw bytes, bytes passed through CryptoUtils.EncryptData, GZip output,
 * encrypted GZip output, and zip packages whose entries may be in any of those forms. Each test
 * then calls the loader with a NetFilesLoadType and checks the text, the null, or the cache
 * behaviour it gets back. The folder sits under SceneTest's temporary root for each test, so files
 * written in one test are not seen by the next.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using UnityEngine;
using VELNOTIX;
using Xunit;

/// <summary>NetFilesManager over files under the local NetFiles folder, SEManifest, the serializables.</summary>
public class NetFilesTests : SceneTest
{
    /// <summary>
    /// Computed again on each use, so it follows the local path that SceneTest set for the current
    /// test.
    /// </summary>
    static string Dir { get { return ResourceManager.GetLocalPath() + "NetFiles/"; } }
    static byte[] B(string s) { return Encoding.UTF8.GetBytes(s); }
    /// <summary>
    /// EncryptData works through a ref parameter, so returning the variable hands back whatever
    /// array it holds after the call.
    /// </summary>
    static byte[] Enc(byte[] data) { CryptoUtils.EncryptData(ref data); return data; }

    static byte[] Gz(byte[] data)
    {
        // The GZipStream below is opened with leaveOpen true, so disposing it writes the gzip
        // trailer without closing this stream, and ToArray runs only after that, when the data is
        // complete.
        var ms = new MemoryStream();
        using (var gz = new GZipStream(ms, CompressionLevel.Fastest, true)) gz.Write(data);
        return ms.ToArray();
    }

    static void Write(string relative, byte[] data)
    {
        // Creates the subfolder (cfg, img, ui) first, because WriteAllBytes does not create
        // missing directories.
        Directory.CreateDirectory(Path.GetDirectoryName(Dir + relative));
        File.WriteAllBytes(Dir + relative, data);
    }

    /// <summary>
    /// Entry names keep the case given here; the tests then ask for them in another case, such as
    /// icon.txt for Icon.txt.
    /// </summary>
    static void WritePackage(string relative, params (string name, byte[] data)[] entries)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(Dir + relative));
        using (var zip = ZipFile.Open(Dir + relative, ZipArchiveMode.Create))
            foreach (var e in entries)
                using (var s = zip.CreateEntry(e.name).Open()) s.Write(e.data);
    }

    /// <summary>
    /// Decodes the loader's result as UTF-8; a null result would make GetString throw, so it is
    /// only used where data is expected.
    /// </summary>
    static string Read(string path, NetFilesLoadType type)
    {
        return Encoding.UTF8.GetString(NetFilesManager.LoadNetFileData(path, type));
    }

    [Fact]
    public void LoadsLooseFilesAndPackageEntriesInEachForm()
    {
        Write("cfg/raw.json", B("raw"));
        Write("cfg/enc.bytes", Enc(B("enc")));
        Write("cfg/gz.bytes", Gz(B("gz")));
        Write("cfg/encgz.bytes", Enc(Gz(B("encgz"))));
        // Three entries in three forms, each read back below with the matching package load type.
        WritePackage("ui/pack.package", ("Icon.txt", Enc(Gz(B("icon")))), ("Plain.txt", B("plain")), ("Enc.txt", Enc(B("e"))));

        Assert.Equal("raw", Read("cfg/raw.json", NetFilesLoadType.Raw));
        Assert.Equal("enc", Read("cfg/enc.bytes", NetFilesLoadType.Decrypt));
        Assert.Equal("gz", Read("cfg/gz.bytes", NetFilesLoadType.GZip));
        Assert.Equal("encgz", Read("cfg/encgz.bytes", NetFilesLoadType.DecryptGZip));
        // With no load type given, the entry written as encrypted GZip comes back as "icon", so
        // this overload's default handles that form.
        Assert.Equal("icon", Encoding.UTF8.GetString(NetFilesManager.LoadNetFileData("ui/pack", "icon.txt")));
        Assert.Equal("plain", Encoding.UTF8.GetString(NetFilesManager.LoadNetFileData("ui/pack", "plain.txt", NetFilesLoadType.PackageRaw)));
        Assert.Equal("e", Encoding.UTF8.GetString(NetFilesManager.LoadNetFileData("ui/pack", "enc.txt", NetFilesLoadType.PackageDecrypt)));
    }

    [Fact]
    public void FilesThatDoNotDecryptOrAreMissingGiveNull()
    {
        // Plain text that was never encrypted, used to show that Decrypt and DecryptGZip both
        // reject it.
        Write("cfg/plain.bytes", B("a plain file that was never encrypted"));
        Write("cfg/empty.bytes", new byte[0]);
        WritePackage("ui/pack.package", ("Plain.txt", B("plain")));

        Assert.Null(NetFilesManager.LoadNetFileData("cfg/plain.bytes", NetFilesLoadType.Decrypt));
        Assert.Null(NetFilesManager.LoadNetFileData("cfg/plain.bytes", NetFilesLoadType.DecryptGZip));
        // The failure is logged with the relative path; Logged searches the messages SceneTest
        // collected.
        Assert.True(Logged("DecryptData Failed:cfg/plain.bytes"));
        // An empty file does not fail decryption: it gives an empty array, not null.
        Assert.Empty(NetFilesManager.LoadNetFileData("cfg/empty.bytes", NetFilesLoadType.Decrypt));
        Assert.Null(NetFilesManager.LoadNetFileData("cfg/none.bytes", NetFilesLoadType.Raw));
        // A missing entry in an existing package and a missing package both give null.
        Assert.Null(NetFilesManager.LoadNetFileData("ui/pack", "none.txt", NetFilesLoadType.PackageRaw));
        Assert.Null(NetFilesManager.LoadNetFileData("ui/none", "plain.txt", NetFilesLoadType.PackageRaw));
    }

    [Fact]
    public void TexturesAndSpritesAreCachedByPathAndUnloaded()
    {
        // A forced unload first, so no texture cached by an earlier test can be the one
        // Assert.Same sees.
        NetFilesManager.UnloadAllResources(true);
        Write("img/Logo.png", Png);
        WritePackage("ui/pack.package", ("Logo.png", Png));

        var texture = NetFilesManager.LoadTexture("img/Logo.png");
        Assert.Equal((3, 2), (texture.width, texture.height));
        // The same path in another case returns the same object, so the cache key ignores case.
        Assert.Same(texture, NetFilesManager.LoadTexture("IMG/logo.png"));
        var sprite = NetFilesManager.LoadSprite("img/logo.png");
        Assert.Same(sprite, NetFilesManager.LoadSprite("img/Logo.png"));
        // The same file name inside a package is cached apart from the loose file, so the two
        // sprites differ.
        var packed = NetFilesManager.LoadSprite("ui/pack", "LOGO.png");
        Assert.True(packed);
        Assert.NotSame(sprite, packed);
        // A file that is not there yet gives nothing and is not cached: once there, it loads.
        Assert.Null(NetFilesManager.LoadSprite("img/late.png"));
        Write("img/late.png", Png);
        Assert.Equal(3, NetFilesManager.LoadTexture("img/late.png").width);

        // Unloading by the path in another case releases both the texture and the sprite made from
        // it; a frame is run before the checks, as the objects test false only after it.
        NetFilesManager.UnloadResource("img/LOGO.png");
        Frames(1);
        Assert.False(texture || sprite);
        Assert.True(packed);
        // Once unloaded, the same path loads again.
        Assert.True(NetFilesManager.LoadTexture("img/Logo.png"));
        NetFilesManager.UnloadResource("ui/pack", "logo.png");
        Frames(1);
        Assert.False(packed);
    }

    [Fact]
    public void UnloadAllKeepsTexturesKeptInMemoryUnlessForced()
    {
        NetFilesManager.UnloadAllResources(true);
        Write("img/a.png", Png);
        Write("img/b.png", Png);
        // keepInMemory lets this texture survive an UnloadAllResources call without the force
        // flag.
        var kept = NetFilesManager.LoadTexture("img/a.png", keepInMemory: true);
        var dropped = NetFilesManager.LoadTexture("img/b.png");

        // No frame is run here, unlike after UnloadResource above, yet the dropped texture already
        // tests false.
        NetFilesManager.UnloadAllResources();
        Assert.True(kept);
        Assert.False(dropped);
        NetFilesManager.UnloadAllResources(true);
        Assert.False(kept);
    }

    /// <summary>
    /// Each line holds four tab-separated fields (full name, lookup name, MD5, size) and ends with
    /// CRLF.
    /// </summary>
    const string Lines = "Assets/ui/x.ab\tx.ab\t0cc175b9c0f1b6a831c399e269772661\t10\r\nNetFiles/y.txt\ty.txt\t92eb5ffee6ae2fec3ad71c777531578f\t20\r\n";

    [Fact]
    public void ManifestReadsItsLinesPlainAndGzipped()
    {
        Write("files.txt", B(Lines));
        var plain = new SEManifest();
        Assert.True(plain.LoadFromFile(Dir + "files.txt"));
        var x = plain.GetResInfo("x.ab");
        // IsNetFile differs between the two lines: false here for the Assets/ entry, true below
        // for the NetFiles/ entry.
        Assert.Equal(("Assets/ui/x.ab", "0cc175b9c0f1b6a831c399e269772661", 10, false), (x.Name, x.MD5, x.Size, x.IsNetFile));

        var zipped = new SEManifest();
        // The second argument tells LoadFromBytes that the data is gzipped.
        Assert.True(zipped.LoadFromBytes(Gz(B(Lines)), true));
        var y = zipped.GetResInfo("y.txt");
        Assert.Equal(("NetFiles/y.txt", 20, true), (y.Name, y.Size, y.IsNetFile));
        Assert.Equal(2, zipped.GetMap().Count);
    }

    [Fact]
    public void ManifestWithABadLineIsFalseAndEmpty()
    {
        // Appending one line with two fields instead of four makes the whole load fail.
        Write("bad.txt", B(Lines + "z.ab\tz.ab\r\n"));
        var manifest = new SEManifest();
        Assert.False(manifest.LoadFromFile(Dir + "bad.txt"));
        // A failed load leaves the map empty, not holding the two good lines read before the bad
        // one.
        Assert.Empty(manifest.GetMap());
    }

    [Fact]
    public void SerializablesRoundTripThroughTheirJson()
    {
        var plugins = new ModulePluginSerializable();
        plugins.InitData(new List<ModulePluginInfo> {
            new ModulePluginInfo("Module/GamePublic", "GamePublic", "1.0.2", true),
            new ModulePluginInfo("Module/Data", "GameData", "3", false) });
        var readPlugins = new ModulePluginSerializable();
        readPlugins.Deserialize(plugins.Serialize(2));
        // Compares all four fields of each plugin, in list order.
        Assert.Equal(plugins.m_lstPluginInfo.Select(p => (p.m_path, p.m_name, p.m_version, p.m_isObject)),
                     readPlugins.m_lstPluginInfo.Select(p => (p.m_path, p.m_name, p.m_version, p.m_isObject)));

        var texts = new LanguageSerializable();
        texts.InitData(new Dictionary<string, string> { { "Quote", "say \"hi\"\\ {0}\ttab/nline ü" } });
        var readTexts = new LanguageSerializable();
        readTexts.Deserialize(texts.Serialize());
        Assert.Equal("say \"hi\"\\ {0}\ttab\nline ü", readTexts["Quote"]);
    }
}
