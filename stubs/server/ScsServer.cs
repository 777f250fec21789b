// Stand-in for the file-sharing server that the add-in talks to, which can't be had here. It
// answers every call the add-in makes, from what it stores: accounts read from DATA/accounts.txt
// (one a line: name, password, file-link policy, public-link policy, quota in KB), each account's
// files in DATA/files/ACCOUNT, and its sessions, devices, file ids and links in DATA/state.json.
// URLs are http://HOST:PORT/web.php/1/ACCOUNT/...; every answer is JSON with retCode and retMsg.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;

namespace ScsServer
{
    public sealed class Server : IDisposable
    {
        public const int NoSession = -24, NoDevice = 20, BadLogin = 3, NotFound = 4, BadRequest = 5;

        public sealed class Account { public string Password; public int FileLinkPolicy, PublicLinkPolicy; public float QuotaKB; }

        public sealed class Link
        {
            public string id, token = "", reader = "", fileName, filePath;
            public int fileId, expireTime = -1, status = 1, fileType = 1, mtime, ctime;
        }

        public sealed class Upload { public string Account, FileName, CheckSum; public string Dir; public long Size; }

        /// <summary>What the server keeps between runs.</summary>
        public sealed class State
        {
            public Dictionary<string, string> Sessions = new Dictionary<string, string>();
            public Dictionary<string, List<string>> Devices = new Dictionary<string, List<string>>();
            public Dictionary<string, string> FileIds = new Dictionary<string, string>();
            public Dictionary<string, Link> Links = new Dictionary<string, Link>();
            public Dictionary<string, Upload> Uploads = new Dictionary<string, Upload>();
            public int NextId = 1;
        }

        private readonly HttpListener listener = new HttpListener();
        private readonly JavaScriptSerializer json = new JavaScriptSerializer { MaxJsonLength = int.MaxValue };
        private readonly string data;
        private readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
        private readonly object gate = new object();
        public State Stored { get; private set; }
        public int Port { get; private set; }

        public Server(int port, string dataFolder)
        {
            Port = port;
            data = Path.GetFullPath(dataFolder);
            foreach (string line in File.ReadAllLines(Path.Combine(data, "accounts.txt")))
            {
                string[] f = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (f.Length < 5 || f[0].StartsWith("#")) continue;
                accounts[f[0]] = new Account { Password = f[1], FileLinkPolicy = int.Parse(f[2]), PublicLinkPolicy = int.Parse(f[3]), QuotaKB = float.Parse(f[4]) };
                Directory.CreateDirectory(Path.Combine(Path.Combine(data, "files"), f[0]));
            }
            string state = Path.Combine(data, "state.json");
            Stored = File.Exists(state) ? json.Deserialize<State>(File.ReadAllText(state)) : new State();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public static void Main(string[] args)
        {
            using (Server server = new Server(int.Parse(args[0]), args[1]))
            {
                server.Start();
                Console.WriteLine("ScsServer on http://127.0.0.1:" + args[0] + "/, data in " + args[1] + "; Ctrl+C stops it.");
                System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
            }
        }

        public void Start()
        {
            listener.Start();
            listener.BeginGetContext(OnRequest, null);
        }

        public void Dispose() { listener.Close(); }

        /// <summary>The folder on disk that holds an account's files.</summary>
        public string Root(string account) { return Path.Combine(Path.Combine(data, "files"), account); }

        private void OnRequest(IAsyncResult ar)
        {
            HttpListenerContext ctx;
            try { ctx = listener.EndGetContext(ar); listener.BeginGetContext(OnRequest, null); }
            catch (Exception) { return; }
            Dictionary<string, object> answer;
            try
            {
                lock (gate)
                {
                    answer = Handle(ctx.Request);
                    File.WriteAllText(Path.Combine(data, "state.json"), json.Serialize(Stored));
                }
            }
            catch (Exception e) { answer = Fail(BadRequest, e.Message); }
            byte[] body = Encoding.UTF8.GetBytes(json.Serialize(answer));
            ctx.Response.ContentType = "application/json; charset=utf-8";
            ctx.Response.ContentLength64 = body.Length;
            ctx.Response.OutputStream.Write(body, 0, body.Length);
            ctx.Response.Close();
        }

        private static Dictionary<string, object> Ok(params object[] pairs)
        {
            Dictionary<string, object> d = new Dictionary<string, object> { { "retCode", 0 }, { "retMsg", "success" } };
            for (int i = 0; i < pairs.Length; i += 2) d[(string)pairs[i]] = pairs[i + 1];
            return d;
        }

        private static Dictionary<string, object> Fail(int code, string message)
        {
            return new Dictionary<string, object> { { "retCode", code }, { "retMsg", message } };
        }

        private Dictionary<string, object> Handle(HttpListenerRequest req)
        {
            // The raw path keeps the add-in's percent-escapes, so a file path stays one segment.
            string raw = req.RawUrl.Split('?')[0];
            const string api = "/web.php/1/";
            if (!raw.StartsWith(api)) return Fail(NotFound, "no such call");
            string[] parts = raw.Substring(api.Length).Split(new[] { '/' }, 2);
            string account = Uri.UnescapeDataString(parts[0]);
            string call = parts.Length > 1 ? parts[1] : "";
            NameValueCollection query = HttpUtility.ParseQueryString(req.Url.Query);
            byte[] body;
            using (MemoryStream ms = new MemoryStream()) { req.InputStream.CopyTo(ms); body = ms.ToArray(); }
            bool multipart = (req.ContentType ?? "").StartsWith("multipart/form-data");
            NameValueCollection form = multipart ? new NameValueCollection() : HttpUtility.ParseQueryString(Encoding.UTF8.GetString(body));
            Account acc;
            if (!accounts.TryGetValue(account, out acc)) return Fail(BadLogin, "No such account");

            if (call == "auth/login" && req.HttpMethod == "POST")
            {
                if (form["userPwd"] != acc.Password) return Fail(BadLogin, "Wrong user name or password");
                string sid = Guid.NewGuid().ToString("N");
                Stored.Sessions[sid] = account;
                return Ok("sid", sid);
            }
            if (call == "auth/session")
            {
                string sessionAccount;
                return Stored.Sessions.TryGetValue(query["sid"] ?? "", out sessionAccount) && sessionAccount == account ? Ok() : Fail(NoSession, "Session expired");
            }

            string cookieSid = (req.Headers["Cookie"] ?? "").Split(';').Select(c => c.Trim()).Where(c => c.StartsWith("SCSSESSID=")).Select(c => c.Substring(10)).FirstOrDefault() ?? "";
            string owner;
            if (!Stored.Sessions.TryGetValue(cookieSid, out owner) || owner != account) return Fail(NoSession, "Session expired");
            List<string> devices;
            if (!Stored.Devices.TryGetValue(account, out devices)) Stored.Devices[account] = devices = new List<string>();
            string did = req.Headers["X-SCS-DID"];
            if (!string.IsNullOrEmpty(did) && !devices.Contains(did)) return Fail(NoDevice, "No device to register, please try again");

            if (call == "auth/logout") { Stored.Sessions.Remove(cookieSid); return Ok(); }
            if (call == "device/" && req.HttpMethod == "POST")
            {
                string id = (Stored.NextId++).ToString();
                devices.Add(id);
                return Ok("device", new Dictionary<string, object> { { "id", id }, { "type", 2 }, { "summary", form["summary"] }, { "os", form["os"] }, { "ctime", Now().ToString() }, { "status", 1 } });
            }
            if (call == "stat/usage")
            {
                float used = Directory.GetFiles(Root(account), "*", SearchOption.AllDirectories).Sum(f => new FileInfo(f).Length) / 1024f;
                return Ok("usageStat", new Dictionary<string, object> { { "fileUsage", used }, { "attachmentUsage", 0 }, { "quota", acc.QuotaKB }, { "recycleBinUsage", 0 } });
            }
            if (call == "info/level")
                return Ok("level", new Dictionary<string, object> { { "fileLinkGenerationPolicy", acc.FileLinkPolicy }, { "publicLinkGenerationPolicy", acc.PublicLinkPolicy } });
            if (call.StartsWith("file/metadata/"))
                return List(account, Uri.UnescapeDataString(call.Substring("file/metadata/".Length)), query["type"] == "dir");
            if (call.TrimEnd('/') == "file/pool")
                return multipart ? Chunk(Multipart(req.ContentType, body)) : Pool(account, form);
            if (call.TrimEnd('/') == "link" && req.HttpMethod == "POST")
                return Ok("link", NewLink(account, form["path"], form["reader"], int.Parse(form["expireTime"] ?? "-1"), int.Parse(form["status"] ?? "1")));
            if (call.StartsWith("file/link/"))
                return FileLink(account, call.Substring("file/link/".Length), req.Url.Host);
            if (call.StartsWith("file/url/"))
            {
                string path = PathOf(account, call.Substring("file/url/".Length));
                if (path == null || !path.StartsWith("/Public/")) return Fail(NotFound, "Not a public file");
                return Ok("url", "http://" + req.Url.Host + ":" + Port + "/public/" + account + path);
            }
            if (call.StartsWith("link/"))
            {
                Link link;
                if (!Stored.Links.TryGetValue(call.Substring(5), out link) || PathOf(account, link.fileId.ToString()) == null) return Fail(NotFound, "No such link");
                if (req.HttpMethod == "PUT")
                {
                    link.reader = form["reader"] ?? link.reader;
                    link.expireTime = int.Parse(form["expireTime"] ?? link.expireTime.ToString());
                    link.token = form["token"] ?? link.token;
                    link.status = int.Parse(form["status"] ?? link.status.ToString());
                    link.mtime = Now();
                }
                return Ok("link", link);
            }
            return Fail(NotFound, "no such call");
        }

        private static int Now() { return (int)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds; }

        /// <summary>The id of a file or folder, given by path under the account ("/" is 0).</summary>
        private int IdOf(string account, string path)
        {
            if (path == "/") return 0;
            string key = account + ":" + path;
            foreach (KeyValuePair<string, string> pair in Stored.FileIds) if (pair.Value == key) return int.Parse(pair.Key);
            int id = Stored.NextId++;
            Stored.FileIds[id.ToString()] = key;
            return id;
        }

        /// <summary>The path of an id of this account that still exists, or null.</summary>
        private string PathOf(string account, string id)
        {
            if (id == "0") return "/";
            string key;
            if (!Stored.FileIds.TryGetValue(id, out key) || !key.StartsWith(account + ":")) return null;
            string path = key.Substring(account.Length + 1);
            return File.Exists(Disk(account, path)) || Directory.Exists(Disk(account, path)) ? path : null;
        }

        private string Disk(string account, string path) { return Root(account) + path.Replace('/', Path.DirectorySeparatorChar); }

        private Dictionary<string, object> Entry(string account, string path)
        {
            string disk = Disk(account, path);
            bool folder = Directory.Exists(disk);
            int slash = path.LastIndexOf('/');
            return new Dictionary<string, object>
            {
                { "id", IdOf(account, path) }, { "name", path.Substring(slash + 1) }, { "path", path.Substring(0, slash + 1) },
                { "size", folder ? 0 : new FileInfo(disk).Length }, { "type", folder ? 2 : 1 },
                { "mtime", (int)(File.GetLastWriteTimeUtc(disk) - new DateTime(1970, 1, 1)).TotalSeconds }, { "flag", 0 }, { "status", 1 }
            };
        }

        private Dictionary<string, object> List(string account, string path, bool foldersOnly)
        {
            string folder = "/" + path.Trim('/');
            if (!Directory.Exists(Disk(account, folder))) return Fail(NotFound, "No such folder");
            string prefix = folder == "/" ? "/" : folder + "/";
            IEnumerable<string> names = Directory.GetDirectories(Disk(account, folder)).Concat(foldersOnly ? new string[0] : Directory.GetFiles(Disk(account, folder)));
            return Ok("fileList", names.Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal).Select(n => Entry(account, prefix + n)).ToList());
        }

        private Dictionary<string, object> Pool(string account, NameValueCollection form)
        {
            if (form["type"] == "dir")
            {
                string parent = PathOf(account, form["dir"] ?? "0");
                if (parent == null || form["name"] == null) return Fail(NotFound, "No such folder");
                string path = FreeName(account, parent, form["name"]);
                Directory.CreateDirectory(Disk(account, path));
                return Ok("file", Entry(account, path));
            }
            if (form["cmd"] == "bgn")
            {
                if (PathOf(account, form["dir"] ?? "0") == null) return Fail(NotFound, "No such folder");
                string token = Guid.NewGuid().ToString("N");
                Stored.Uploads[token] = new Upload { Account = account, FileName = form["fileName"], Dir = form["dir"] ?? "0", Size = long.Parse(form["size"]), CheckSum = form["checkSum"] };
                Directory.CreateDirectory(Path.Combine(Path.Combine(data, "pool"), token));
                return Ok("token", token, "chunkPrefix", token.Substring(0, 8));
            }
            if (form["cmd"] == "end")
            {
                Upload up;
                string token = form["token"] ?? "";
                if (!Stored.Uploads.TryGetValue(token, out up) || up.Account != account) return Fail(NotFound, "No such upload");
                Stored.Uploads.Remove(token);
                string pool = Path.Combine(Path.Combine(data, "pool"), token);
                byte[] whole;
                using (MemoryStream ms = new MemoryStream())
                {
                    foreach (string chunk in (form["chunkList"] ?? "").Split('\t'))
                    {
                        string file = Path.Combine(pool, chunk.Trim());
                        if (!File.Exists(file)) { Directory.Delete(pool, true); return Fail(BadRequest, "Chunk " + chunk + " is missing"); }
                        byte[] bytes = File.ReadAllBytes(file);
                        ms.Write(bytes, 0, bytes.Length);
                    }
                    whole = ms.ToArray();
                }
                Directory.Delete(pool, true);
                if (whole.LongLength != up.Size || Md5(whole) != up.CheckSum) return Fail(BadRequest, "The file does not match its size or checksum");
                string parent = PathOf(account, up.Dir);
                if (parent == null) return Fail(NotFound, "No such folder");
                string path = FreeName(account, parent, up.FileName);
                File.WriteAllBytes(Disk(account, path), whole);
                return Ok("file", Entry(account, path));
            }
            return Fail(BadRequest, "Unknown command");
        }

        private Dictionary<string, object> Chunk(Dictionary<string, byte[]> parts)
        {
            Func<string, string> text = n => parts.ContainsKey(n) ? Encoding.UTF8.GetString(parts[n]) : "";
            Upload up;
            if (text("cmd") != "exec" || !Stored.Uploads.TryGetValue(text("token"), out up)) return Fail(NotFound, "No such upload");
            byte[] chunk = parts.ContainsKey("chunkFile") ? parts["chunkFile"] : new byte[0];
            if (chunk.Length.ToString() != text("compressedSize") || Md5(chunk) != text("checkSum")) return Fail(BadRequest, "The chunk does not match its size or checksum");
            int id;
            if (!int.TryParse(text("chunkId"), out id)) return Fail(BadRequest, "Bad chunk id");
            File.WriteAllBytes(Path.Combine(Path.Combine(Path.Combine(data, "pool"), text("token")), id.ToString()), chunk);
            return Ok();
        }

        /// <summary>The fields of a multipart/form-data body, each as its bytes.</summary>
        private static Dictionary<string, byte[]> Multipart(string contentType, byte[] body)
        {
            byte[] boundary = Encoding.ASCII.GetBytes("--" + contentType.Substring(contentType.IndexOf("boundary=") + 9).Trim('"'));
            Dictionary<string, byte[]> parts = new Dictionary<string, byte[]>();
            int at = IndexOf(body, boundary, 0);
            while (at >= 0)
            {
                int start = at + boundary.Length;
                int next = IndexOf(body, boundary, start);
                if (next < 0) break;
                int headerEnd = IndexOf(body, Encoding.ASCII.GetBytes("\r\n\r\n"), start);
                if (headerEnd < 0 || headerEnd > next) break;
                string headers = Encoding.UTF8.GetString(body, start, headerEnd - start);
                int nameAt = headers.IndexOf("name=\"") + 6;
                string name = headers.Substring(nameAt, headers.IndexOf('"', nameAt) - nameAt);
                int contentStart = headerEnd + 4, contentEnd = next - 2; // the part ends with CRLF before the boundary
                byte[] content = new byte[Math.Max(0, contentEnd - contentStart)];
                Array.Copy(body, contentStart, content, 0, content.Length);
                parts[name] = content;
                at = next;
            }
            return parts;
        }

        private static int IndexOf(byte[] hay, byte[] needle, int from)
        {
            for (int i = from; i <= hay.Length - needle.Length; i++)
            {
                int j = 0;
                while (j < needle.Length && hay[i + j] == needle[j]) j++;
                if (j == needle.Length) return i;
            }
            return -1;
        }

        private static string Md5(byte[] bytes)
        {
            using (MD5 md5 = MD5.Create()) return string.Concat(md5.ComputeHash(bytes).Select(b => b.ToString("x2")));
        }

        /// <summary>name under parent, or "name (n).ext" when that is taken.</summary>
        private string FreeName(string account, string parent, string name)
        {
            string prefix = parent == "/" ? "/" : parent + "/";
            string path = prefix + name;
            for (int n = 1; File.Exists(Disk(account, path)) || Directory.Exists(Disk(account, path)); n++)
                path = prefix + Path.GetFileNameWithoutExtension(name) + " (" + n + ")" + Path.GetExtension(name);
            return path;
        }

        private Link NewLink(string account, string path, string reader, int expireTime, int status)
        {
            string filePath = "/" + (path ?? "").Trim('/');
            string disk = Disk(account, filePath);
            if (!File.Exists(disk) && !Directory.Exists(disk)) throw new ArgumentException("No such file");
            Link link = new Link
            {
                id = Guid.NewGuid().ToString("N").Substring(0, 12), fileId = IdOf(account, filePath), reader = reader ?? "", expireTime = expireTime, status = status,
                fileName = Path.GetFileName(filePath), filePath = filePath, fileType = Directory.Exists(disk) ? 2 : 1, ctime = Now(), mtime = Now()
            };
            Stored.Links[link.id] = link;
            return link;
        }

        /// <summary>The newest link of a file (one is made for its owner when it has none), with its page URL.</summary>
        private Dictionary<string, object> FileLink(string account, string fileId, string host)
        {
            string path = PathOf(account, fileId);
            if (path == null) return Fail(NotFound, "No such file");
            Link link = Stored.Links.Values.Where(l => l.fileId.ToString() == fileId).OrderBy(l => l.ctime).LastOrDefault()
                ?? NewLink(account, path, account, -1, 1);
            return Ok("link", new Dictionary<string, object> { { "id", link.id }, { "url", "http://" + host + "/web.php/1/" + account + "/page/" + link.id } });
        }
    }
}
