using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Threading;

namespace Security.Tests
{
    /// <summary>
    /// Starts the MFA authentication server stand-in (stubs/AuthServer, built with the solution) with mono on a
    /// free 127.0.0.1 port, and ends it on Dispose. Root is what AuthServerRestApi takes as its endpoint.
    /// </summary>
    public class AuthServerFixture : IDisposable
    {
        public const string LoginName = "radius-agent";
        public const string LoginKey = "agent-key-1234";

        readonly Process _process;
        readonly List<string> _output = new List<string>();

        public AuthServerFixture() : this(null) { }

        /// <param name="dataFile">Another data file than stubs/AuthServer/AuthServer.json, or null.</param>
        protected AuthServerFixture(string dataFile)
        {
            var bin = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); // tests/Security.Tests/bin/<Configuration>/net48
            var repo = bin;
            while (!File.Exists(Path.Combine(repo.FullName, "Security.sln"))) repo = repo.Parent;
            var exe = Path.Combine(repo.FullName, "stubs", "AuthServer", "bin", bin.Parent.Name, "net48", "AuthServer.exe");

            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Root = "http://127.0.0.1:" + Port;

            var ready = new ManualResetEventSlim();
            _process = new Process
            {
                StartInfo = new ProcessStartInfo("mono", $"\"{exe}\" {Port}" + (dataFile == null ? "" : $" \"{dataFile}\""))
                    { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true }
            };
            DataReceivedEventHandler collect = (s, e) =>
            {
                if (e.Data == null) return;
                lock (_output) _output.Add(e.Data);
                if (e.Data.StartsWith("AuthServer stand-in listening")) ready.Set();
            };
            _process.OutputDataReceived += collect;
            _process.ErrorDataReceived += collect;
            _process.Start();
            _process.BeginOutputReadLine();
            _process.BeginErrorReadLine();
            if (!ready.Wait(TimeSpan.FromSeconds(30)))
            {
                Dispose();
                throw new InvalidOperationException("The AuthServer stand-in did not start:\n" + string.Join("\n", Output));
            }
        }

        public int Port { get; }

        /// <summary>http://127.0.0.1:PORT - the REST endpoint root.</summary>
        public string Root { get; }

        public string SoapAddress => Root + "/AuthServerWCFService/SyleLioAuthServerWCFService.svc";

        /// <summary>Everything the stand-in printed so far.</summary>
        public string[] Output { get { lock (_output) return _output.ToArray(); } }

        /// <summary>Approves the user's pending push (waiting up to 10 s for one) and returns its id.</summary>
        public string ApprovePush(string user) => AnswerPush("approve", user);

        public string DenyPush(string user) => AnswerPush("deny", user);

        string AnswerPush(string answer, string user)
        {
            for (var until = DateTime.UtcNow.AddSeconds(10); ; Thread.Sleep(200))
            {
                try
                {
                    using (var web = new WebClient()) return web.DownloadString($"{Root}/push/{answer}?user={Uri.EscapeDataString(user)}");
                }
                catch (WebException) when (DateTime.UtcNow < until) { }
            }
        }

        /// <summary>The code the stand-in last sent to the user (send_oath_otp), or null.</summary>
        public string LastOtp(string user) => LastLine($@"^OTP for {Regex.Escape(user)} by \S+ to .*: (\d+)$")?.Groups[1].Value;

        /// <summary>The last printed line matching the pattern, waiting up to 5 s for one; null if none.</summary>
        public Match LastLine(string pattern)
        {
            for (var until = DateTime.UtcNow.AddSeconds(5); DateTime.UtcNow < until; Thread.Sleep(100))
            {
                var match = Output.Reverse().Select(l => Regex.Match(l, pattern)).FirstOrDefault(m => m.Success);
                if (match != null) return match;
            }
            return null;
        }

        /// <summary>RFC 6238 TOTP (HMAC-SHA1, 30 s) of a base32 secret, stepOffset steps from now.</summary>
        public static string Totp(string base32Secret, int stepOffset = 0, int digits = 6)
        {
            var key = new List<byte>();
            int buffer = 0, bits = 0;
            foreach (var c in base32Secret)
            {
                buffer = buffer << 5 | "ABCDEFGHIJKLMNOPQRSTUVWXYZ234567".IndexOf(c);
                if ((bits += 5) >= 8) key.Add((byte)(buffer >> (bits -= 8)));
            }
            var step = BitConverter.GetBytes(DateTimeOffset.UtcNow.ToUnixTimeSeconds() / 30 + stepOffset);
            Array.Reverse(step);
            var h = new HMACSHA1(key.ToArray()).ComputeHash(step);
            int o = h[19] & 15;
            int bin = (h[o] & 0x7f) << 24 | h[o + 1] << 16 | h[o + 2] << 8 | h[o + 3];
            return (bin % (int)Math.Pow(10, digits)).ToString(new string('0', digits));
        }

        public void Dispose()
        {
            try { if (!_process.HasExited) _process.Kill(); } catch (InvalidOperationException) { }
            _process.Dispose();
        }
    }
}
