/*
 * Tests ServerManager's HTTP requests against an HttpListener bound to a free local port. Serve
 * loops over incoming requests, records the method, path with query, client_version header and
 * body, and answers with the body registered by Reply for the request's path, or 404 when none is.
 * Each test registers replies, runs a request through Wait, which advances frames until the
 * callback gives a result, then checks that result, the ServerManager getters filled from a check
 * reply, and the recorded request. ConfigManager's scriptVersion is set to "4", so the client is
 * older than the upgrade version in the check replies.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;
using VELNOTIX;
using Xunit;

/// <summary>ServerManager's requests against an HttpListener on this machine.</summary>
public class ServerManagerTests : SceneTest
{
    readonly HttpListener m_http = new HttpListener();
    readonly string m_url;
    readonly int m_port = FreePort();
    readonly Dictionary<string, string> m_replies = new Dictionary<string, string>();
    /// <summary>
    /// Appended by the listener loop and read by the test, hence the locks.
    /// </summary>
    readonly List<(string method, string path, string version, string body)> m_requests = new List<(string, string, string, string)>();
    readonly ServerManager m_server;

    public ServerManagerTests()
    {
        m_url = "http://127.0.0.1:" + m_port + "/";
        m_http.Prefixes.Add(m_url);
        m_http.Start();
        Serve();
        m_server = VelnoTixSingleton<ServerManager>.GenerateObject("ServerManager");
        // Sent as the client_version header, as the recorded requests show, and compared with the
        // versions in check replies.
        SESingleton<ConfigManager>.Ins.scriptVersion = "4";
    }

    public override void Dispose()
    {
        m_http.Close();
        base.Dispose();
    }

    /// <summary>
    /// Keeps running after the constructor returns and ends when Close in Dispose makes
    /// GetContextAsync throw.
    /// </summary>
    async void Serve()
    {
        while (true)
        {
            HttpListenerContext context;
            try { context = await m_http.GetContextAsync(); } catch (Exception) { return; }
            var request = context.Request;
            string body = new StreamReader(request.InputStream).ReadToEnd();
            lock (m_requests) m_requests.Add((request.HttpMethod, request.Url.PathAndQuery, request.Headers["client_version"], body));
            string reply;
            lock (m_replies) m_replies.TryGetValue(request.Url.AbsolutePath, out reply);
            // Unknown paths get 404 with an empty body.
            context.Response.StatusCode = reply != null ? 200 : 404;
            context.Response.OutputStream.Write(Encoding.UTF8.GetBytes(reply ?? ""));
            context.Response.Close();
        }
    }

    void Reply(string path, string body) { lock (m_replies) m_replies[path] = body; }

    (string, string, string, string) LastRequest() { lock (m_requests) return m_requests[m_requests.Count - 1]; }

    /// <summary>Frames paced so that game time keeps up with real time, as in the Player, so the
    /// requests' timeouts (game seconds) last as long as they would there.</summary>
    static WWWJsonEventArgs Wait(Action<Action<WWWJsonEventArgs>> request)
    {
        WWWJsonEventArgs result = null;
        request(e => result = e);
        // Sleeping 20 ms per 0.02-second frame keeps game time near real time; after 30 real
        // seconds with no result, NotNull fails.
        for (var deadline = DateTime.UtcNow.AddSeconds(30); result == null && DateTime.UtcNow < deadline; Thread.Sleep(20)) Frames(1);
        Assert.NotNull(result);
        return result;
    }

    static string CheckReply(bool force, bool withOld)
    {
        string old = withOld ? "\"oldUpgradeVersion\":\"3.2\",\"oldUpgradeUri\":\"old.apk\",\"generalOldResourceConfigVersion\":\"8\",\"generalOldResourceConfigUri\":\"old/net\"," : "";
        // The spaces around 5.7 do not matter: the getters read 5 and 7, so the value is trimmed
        // before it is split at the dot.
        return "{\"upgradeVersion\":\" 5.7 \",\"upgradeUri\":\"new.apk\"," + old +
               "\"generalResourceConfigVersion\":\"9\",\"generalResourceConfigUri\":\"new/net\",\"auditBuildId\":\"1001\"," +
               "\"forceUpgrade\":" + (force ? "true" : "false") + ",\"isMaintenance\":true}";
    }

    (string, int, int, string, int) Getters()
    {
        // ScriptVersion and AssetsVersion are the two parts of the chosen version, so " 5.7 "
        // gives 5 and 7, and 3.2 gives 3 and 2.
        return (m_server.UpgradeUri, m_server.ScriptVersion, m_server.AssetsVersion, m_server.NetFilesUri, m_server.NetFilesVersion);
    }

    [Fact]
    public void CheckReplyFromTheConfiguredUrlFillsTheGetters()
    {
        WriteConfig(m_port, "4");
        bool loaded = false;
        // The config is loaded first, so RequestCheckResource with no URL uses the configured
        // address, which resolves to /android/check.json on this port.
        m_server.StartCoroutine(SESingleton<ConfigManager>.Ins.LoadConfigFile("Config.txt", ok => loaded = ok));
        Assert.True(RunUntil(() => loaded));
        Reply("/android/check.json", CheckReply(false, true));

        var result = Wait(cb => m_server.RequestCheckResource(cb));
        Assert.True(result.Success);
        Assert.True(m_server.IsValidRes);
        Assert.Equal(("old.apk", 3, 2, "old/net", 8), Getters()); // this client (4) is older than 5
        Assert.True(m_server.IsMaintenance && m_server.IsAuditBuilding && !m_server.ForceUpgrade);
        Assert.Equal(("GET", "/android/check.json", "4"), (LastRequest().Item1, LastRequest().Item2, LastRequest().Item3));
    }

    [Fact]
    public void CheckGettersFollowForcedUpgradeClientVersionAndMissingOldFields()
    {
        // The getters give these newer values whenever the old fields are not used: a forced
        // upgrade, a client version of 5 that is not below 5, or a reply without the old fields.
        var newer = ("new.apk", 5, 7, "new/net", 9);
        Reply("/check.json", CheckReply(true, true));
        Wait(cb => m_server.RequestCheckResource(cb, m_url + "check.json"));
        Assert.Equal(newer, Getters());

        Reply("/check.json", CheckReply(false, true));
        Wait(cb => m_server.RequestCheckResource(cb, m_url + "check.json"));
        // Changing scriptVersion after the reply still changes the getters, so the comparison
        // happens on each read.
        SESingleton<ConfigManager>.Ins.scriptVersion = "5";
        Assert.Equal(newer, Getters());

        SESingleton<ConfigManager>.Ins.scriptVersion = "4";
        Reply("/check.json", CheckReply(false, false));
        Wait(cb => m_server.RequestCheckResource(cb, m_url + "check.json"));
        Assert.Equal(newer, Getters());
    }

    [Fact]
    public void CheckReplyThatDoesNotParseIsParseErrorAndADeadUrlNetError()
    {
        Reply("/bad.json", "not json");
        // Valid JSON without upgradeVersion is also a parse error, and IsValidRes stays false.
        Reply("/noversion.json", "{\"upgradeUri\":\"new.apk\",\"forceUpgrade\":true}");
        Assert.Equal(WWWJsonEventResultType.ParseError, Wait(cb => m_server.RequestCheckResource(cb, m_url + "bad.json")).ErrorType);
        Assert.Equal(WWWJsonEventResultType.ParseError, Wait(cb => m_server.RequestCheckResource(cb, m_url + "noversion.json")).ErrorType);
        Assert.False(m_server.IsValidRes);

        // A port that FreePort released and nothing has bound gives NetError.
        string dead = "http://127.0.0.1:" + FreePort() + "/check.json";
        Assert.Equal(WWWJsonEventResultType.NetError, Wait(cb => m_server.RequestCheckResource(cb, dead)).ErrorType);
    }

    [Fact]
    public void ServerListRequestSendsTheIpAndClientVersion()
    {
        SESingleton<ConfigManager>.Ins.GameSrvUrl = m_url + "serverlist.json";
        Reply("/serverlist.json", "[{\"name\":\"S1\"}]");

        var result = Wait(cb => m_server.RequestServerList(cb, "10.0.0.8"));
        Assert.Equal("S1", (string)result.ResultNode[0]["name"]);
        Assert.Equal(("GET", "/serverlist.json?ip=10.0.0.8", "4", ""), LastRequest());
    }

    [Fact]
    public void CustomGetAndPostSendTheirParameters()
    {
        Reply("/api", "{\"ok\":true}");
        var parameters = new Dictionary<string, string> { { "uid", "12" }, { "zone", "kr" } };

        // The URL already ends with "?", and the parameters follow as key=value pairs joined by &,
        // in dictionary order.
        Assert.True(Wait(cb => m_server.RequestGetCustomUrl(cb, m_url + "api?", parameters)).Success);
        Assert.Equal(("GET", "/api?uid=12&zone=kr", "4", ""), LastRequest());
        Assert.True(Wait(cb => m_server.RequestPostCustomUrl(cb, m_url + "api", parameters)).ResultNode["ok"].AsBool);
        var post = LastRequest();
        Assert.Equal(("POST", "/api", "4"), (post.Item1, post.Item2, post.Item3));
        // The POST body is a JSON object of the same parameters.
        Assert.Equal(parameters, JsonSerializer.Deserialize<Dictionary<string, string>>(post.Item4));

        // containsClientVersion false leaves out the client_version header, recorded as null.
        Wait(cb => m_server.RequestPostCustomUrl(cb, m_url + "api", null, containsClientVersion: false));
        Assert.Equal(("GET", "/api", null, ""), LastRequest()); // no parameters: no body, so a GET
    }
}
