/*
 * Starts freeradius in the foreground, logging to stdout, with the tests/freeradius config folder.
 * It listens on a free port passed in the RADPROXY_PORT variable. The constructor blocks until the
 * "Ready to process requests" line appears, so tests can send requests at once. Dispose kills the
 * process and waits for it to exit.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Security.Tests
{
    /// <summary>
    /// Debian's freeradius with tests/freeradius (users alice and bob), on a free port: the
    /// upstream server of the RadProxy mode.
    /// </summary>
    public sealed class UpstreamRadius : IDisposable
    {
        private readonly Process _process;

        public UpstreamRadius()
        {
            Port = RadiusHost.FreePort();
            var start = new ProcessStartInfo("freeradius", "-f -l stdout -d \"" + ConfigFolder() + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            start.EnvironmentVariables["RADPROXY_PORT"] = Port.ToString();
            _process = Process.Start(start);
            string line;
            // If the process exits before that line, ReadLine returns null and the loop ends.
            while ((line = _process.StandardOutput.ReadLine()) != null && !line.Contains("Ready to process requests")) { }
            // stdout is read to the end in the background so the process never stalls on a full
            // pipe.
            new Thread(() => _process.StandardOutput.ReadToEnd()) { IsBackground = true }.Start();
        }

        public int Port { get; }

        private static string ConfigFolder()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the base directory until a parent contains tests/freeradius.
            while (!Directory.Exists(Path.Combine(dir, "tests", "freeradius")))
                dir = Path.GetDirectoryName(dir);
            return Path.Combine(dir, "tests", "freeradius");
        }

        public void Dispose()
        {
            _process.Kill();
            _process.WaitForExit();
        }
    }
}
