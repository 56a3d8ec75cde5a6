// Stand-in for the BOS server, which is not part of this repository. It answers the calls BOSClient
// makes (GetServerSemanticVersion, GetServerVersion, Login) over HTTP on 127.0.0.1.
// Usage: BOSServer.exe [--port 8090] [--version 2.0.5] [--plain-version] [--loading-seconds N] name:password...
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BOSServer
{
    /// <summary>
    /// Arguments other than the flags are split at their first colon into user name and password,
    /// and a later duplicate name overwrites an earlier one. Serve handles one request at a time,
    /// forever. With --plain-version, GetServerSemanticVersion answers 404, which WebClient reads
    /// as null. Login answers ConfigurationLoading until the loading seconds have passed since
    /// construction, then OK only for a known user with a matching password.
    /// </summary>
    public class Server
    {
        private readonly HttpListener mListener = new HttpListener();
        private readonly Dictionary<string, string> mUsers = new Dictionary<string, string>();
        private readonly DateTime mStarted = DateTime.Now;
        private readonly string mVersion = "2.0.5";
        private readonly bool mPlainVersion;
        private readonly double mLoadingSeconds;

        /// <summary>
        /// Listens once this returns.
        /// </summary>
        public Server(string[] args)
        {
            int port = 8090;
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--port": port = int.Parse(args[++i]); break;
                    case "--version": mVersion = args[++i]; break;
                    case "--plain-version": mPlainVersion = true; break;
                    case "--loading-seconds": mLoadingSeconds = double.Parse(args[++i]); break;
                    default:
                        string[] user = args[i].Split(new[] { ':' }, 2);
                        mUsers[user[0]] = user[1];
                        break;
                }
            }
            mListener.Prefixes.Add($"http://127.0.0.1:{port}/");
            mListener.Start();
            Console.WriteLine($"BOS server stand-in {mVersion} listening on http://127.0.0.1:{port}/");
        }

        public static void Main(string[] args)
        {
            new Server(args).Serve();
        }

        public void Serve()
        {
            while (true)
            {
                HttpListenerContext context = mListener.GetContext();
                string call = context.Request.Url.AbsolutePath.Trim('/');
                string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                string answer;
                switch (call)
                {
                    case "GetServerSemanticVersion" when !mPlainVersion:
                    case "GetServerVersion":
                        answer = mVersion;
                        break;
                    case "Login":
                        answer = JsonConvert.SerializeObject(new { Status = Login(JObject.Parse(body)) });
                        break;
                    default:
                        answer = null;
                        context.Response.StatusCode = 404;
                        break;
                }
                Console.WriteLine($"{context.Request.HttpMethod} /{call} {body} -> {context.Response.StatusCode} {answer}");
                byte[] bytes = Encoding.UTF8.GetBytes(answer ?? "");
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        private string Login(JObject login)
        {
            if ((DateTime.Now - mStarted).TotalSeconds < mLoadingSeconds)
            {
                return "ConfigurationLoading";
            }
            string password;
            bool known = mUsers.TryGetValue((string)login["UserName"] ?? "", out password);
            return known && password == (string)login["Password"] ? "OK" : "LoginError";
        }
    }
}
