// Stands for: the Microsoft identity platform's token endpoint (login.microsoftonline.com), answering
// on this machine over HTTP on 127.0.0.1. It issues tokens only to the apps listed in its credentials
// file, a JSON array of {"tenant", "client_id", "client_secret", "username"?, "password"?,
// "expires_in"? (seconds, default 3600)}, and refuses others with the platform's error JSON.
// Grants: client_credentials, password (ROPC), refresh_token. It also answers the OpenID
// configuration, instance discovery and user realm documents MSAL reads first.
// SignIn.Authority is the setting: MIGRATOR_SIGNIN_URL, when set, points the program's sign-in at
// such an endpoint (e.g. http://127.0.0.1:5000), MSAL's through the MsalRedirect hook; by default
// the real one is used.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SignInStandIn
{
    public static class SignIn
    {
        public const string Setting = "MIGRATOR_SIGNIN_URL";
        // The base the tenant's endpoints stand under: {Authority}/{tenant}/oauth2/v2.0/token.
        public static string Authority =>
            (Environment.GetEnvironmentVariable(Setting) is string s && s != "" ? s : "https://login.microsoftonline.com").TrimEnd('/');
        public static string TokenEndpoint(string tenant) => Authority + "/" + tenant + "/oauth2/v2.0/token";
    }

    // MSAL takes only an https authority: when the sign-in setting points elsewhere, its requests go there.
    public sealed class MsalRedirect : System.Net.Http.DelegatingHandler, Microsoft.Identity.Client.IMsalHttpClientFactory
    {
        public const string RealAuthority = "https://login.microsoftonline.com";
        public MsalRedirect() : base(new System.Net.Http.HttpClientHandler()) { }
        public System.Net.Http.HttpClient GetHttpClient() => new System.Net.Http.HttpClient(this, false);
        protected override System.Threading.Tasks.Task<System.Net.Http.HttpResponseMessage> SendAsync(System.Net.Http.HttpRequestMessage pRequest, CancellationToken pCancel)
        {
            pRequest.RequestUri = new Uri(SignIn.Authority + pRequest.RequestUri.PathAndQuery);
            return base.SendAsync(pRequest, pCancel);
        }
    }

    public sealed class SignInServer : IDisposable
    {
        readonly HttpListener m_listener = new HttpListener();
        readonly string m_credentialsFile;
        readonly ConcurrentDictionary<string, JObject> m_refreshTokens = new ConcurrentDictionary<string, JObject>();
        public readonly string Url;
        public int Requests;

        public SignInServer(string credentialsFile, int port = 0)
        {
            m_credentialsFile = credentialsFile;
            if (port == 0)
            {
                var l = new TcpListener(IPAddress.Loopback, 0);
                l.Start(); port = ((IPEndPoint)l.LocalEndpoint).Port; l.Stop();
            }
            Url = "http://127.0.0.1:" + port;
            m_listener.Prefixes.Add(Url + "/");
            m_listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        void Serve()
        {
            while (m_listener.IsListening)
            {
                HttpListenerContext c;
                try { c = m_listener.GetContext(); } catch (Exception) { return; }
                Interlocked.Increment(ref Requests);
                try { Answer(c); } catch (Exception e) { Reply(c, 500, new JObject { ["error"] = "server_error", ["error_description"] = e.Message }); }
            }
        }

        void Answer(HttpListenerContext c)
        {
            string[] path = c.Request.Url.AbsolutePath.Trim('/').Split('/');
            string tenant = path[0];
            if (path.Last() == "openid-configuration")
            {
                string b = Url + "/" + tenant;
                Reply(c, 200, new JObject { ["token_endpoint"] = b + "/oauth2/v2.0/token", ["authorization_endpoint"] = b + "/oauth2/v2.0/authorize",
                    ["issuer"] = b + "/v2.0" });
                return;
            }
            if (path.Last() == "instance")
            {
                string host = c.Request.Url.Authority;
                Reply(c, 200, new JObject { ["tenant_discovery_endpoint"] = Url + "/" + tenant + "/v2.0/.well-known/openid-configuration",
                    ["api-version"] = "1.1", ["metadata"] = new JArray(new JObject { ["preferred_network"] = host, ["preferred_cache"] = host,
                    ["aliases"] = new JArray(host) }) });
                return;
            }
            if (path.Length > 2 && path[1] == "userrealm")
            {
                // Every user signs in here with a password (a managed, not a federated, account).
                Reply(c, 200, new JObject { ["ver"] = "1.0", ["account_type"] = "Managed", ["domain_name"] = path[2].Split('@').Last(),
                    ["cloud_instance_name"] = "microsoftonline.com", ["cloud_audience_urn"] = "urn:federation:MicrosoftOnline" });
                return;
            }
            if (c.Request.HttpMethod != "POST" || !c.Request.Url.AbsolutePath.EndsWith("/oauth2/v2.0/token"))
            {
                Reply(c, 404, Error("invalid_request", 900561, "The endpoint only accepts POST requests."));
                return;
            }
            string body = new StreamReader(c.Request.InputStream, Encoding.UTF8).ReadToEnd();
            Dictionary<string, string> form = body.Split('&').Where(p => p != "").Select(p => p.Split(new[] { '=' }, 2))
                .ToDictionary(p => Uri.UnescapeDataString(p[0].Replace('+', ' ')), p => p.Length > 1 ? Uri.UnescapeDataString(p[1].Replace('+', ' ')) : "");
            string V(string k) => form.TryGetValue(k, out string v) ? v : null;
            JArray apps = JArray.Parse(File.ReadAllText(m_credentialsFile));
            JObject app = null;
            if (V("grant_type") == "refresh_token")
            {
                if (V("refresh_token") == null || !m_refreshTokens.TryGetValue(V("refresh_token"), out app) || (string)app["tenant"] != tenant && tenant != "common" && tenant != "organizations")
                {
                    Reply(c, 400, Error("invalid_grant", 9002313, "Invalid request. Request is malformed or invalid."));
                    return;
                }
            }
            else
            {
                var inTenant = apps.Cast<JObject>().Where(a => (string)a["tenant"] == tenant).ToList();
                app = inTenant.FirstOrDefault(a => (string)a["client_id"] == V("client_id"));
                if (inTenant.Count == 0) { Reply(c, 400, Error("invalid_tenant", 90002, "Tenant '" + tenant + "' not found.")); return; }
                if (app == null) { Reply(c, 400, Error("unauthorized_client", 700016, "Application with identifier '" + V("client_id") + "' was not found in the directory '" + tenant + "'.")); return; }
                if ((string)app["client_secret"] != null && (string)app["client_secret"] != V("client_secret"))
                { Reply(c, 401, Error("invalid_client", 7000215, "Invalid client secret provided. Ensure the secret being sent in the request is the client secret value, not the client secret ID, for a secret added to app '" + V("client_id") + "'.")); return; }
                if (V("grant_type") == "password" && ((string)app["username"] != V("username") || (string)app["password"] != V("password")))
                { Reply(c, 400, Error("invalid_grant", 50126, "Error validating credentials due to invalid username or password.")); return; }
                if (V("grant_type") != "client_credentials" && V("grant_type") != "password")
                { Reply(c, 400, Error("unsupported_grant_type", 70003, "The app requested an unsupported grant type '" + V("grant_type") + "'.")); return; }
            }
            int life = (int?)app["expires_in"] ?? 3600;
            long exp = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + life;
            string B64(JObject o) => Convert.ToBase64String(Encoding.UTF8.GetBytes(o.ToString(Formatting.None))).TrimEnd('=').Replace('+', '-').Replace('/', '_');
            var claims = new JObject { ["aud"] = V("scope")?.Split(' ')[0].Replace("/.default", ""), ["tid"] = tenant, ["appid"] = app["client_id"],
                ["exp"] = exp, ["jti"] = Guid.NewGuid().ToString() };
            if (app["username"] != null && V("grant_type") != "client_credentials") claims["upn"] = app["username"];
            var r = new JObject { ["token_type"] = "Bearer", ["scope"] = V("scope"), ["expires_in"] = life, ["ext_expires_in"] = life,
                ["access_token"] = B64(new JObject { ["typ"] = "JWT", ["alg"] = "none" }) + "." + B64(claims) + "." };
            if (V("grant_type") != "client_credentials")
            {
                string rt = "rt." + Guid.NewGuid().ToString("N");
                m_refreshTokens[rt] = app;
                r["refresh_token"] = rt;
                r["client_info"] = B64(new JObject { ["uid"] = (string)app["client_id"], ["utid"] = tenant });
                r["id_token"] = B64(new JObject { ["typ"] = "JWT", ["alg"] = "none" }) + "." + B64(new JObject { ["aud"] = app["client_id"],
                    ["iss"] = Url + "/" + tenant + "/v2.0", ["tid"] = tenant, ["oid"] = app["client_id"], ["preferred_username"] = app["username"],
                    ["exp"] = exp, ["iat"] = exp - life }) + ".";
            }
            Reply(c, 200, r);
        }

        static JObject Error(string error, int code, string text) => new JObject { ["error"] = error,
            ["error_description"] = "AADSTS" + code + ": " + text + "\r\nTrace ID: " + Guid.NewGuid() + "\r\nCorrelation ID: " + Guid.NewGuid() + "\r\nTimestamp: " + DateTime.UtcNow.ToString("u"),
            ["error_codes"] = new JArray(code), ["timestamp"] = DateTime.UtcNow.ToString("u"), ["trace_id"] = Guid.NewGuid().ToString(), ["correlation_id"] = Guid.NewGuid().ToString() };

        static void Reply(HttpListenerContext c, int status, JObject body)
        {
            byte[] b = Encoding.UTF8.GetBytes(body.ToString(Formatting.None));
            c.Response.StatusCode = status;
            c.Response.ContentType = "application/json; charset=utf-8";
            c.Response.ContentLength64 = b.Length;
            c.Response.OutputStream.Write(b, 0, b.Length);
            c.Response.Close();
        }

        public void Dispose() { try { m_listener.Stop(); m_listener.Close(); } catch (ObjectDisposedException) { } }
    }
}
