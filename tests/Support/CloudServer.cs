using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Handterminal.Tests
{
    /// <summary>
    /// Runs the cloud server replacement (stubs/CloudService) as a child process on a free port,
    /// with a fresh copy of its seed.
    /// </summary>
    public sealed class CloudServer : IDisposable
    {
        readonly Process process;
        static readonly HttpClient http = new HttpClient();

        public CloudServer(int? updateVersion = null)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Url = "http://localhost:" + port;

            var output = new DirectoryInfo(AppContext.BaseDirectory);
            string root = output.Parent.Parent.Parent.Parent.FullName;
            string dll = Path.Combine(root, "stubs", "CloudService", "bin", output.Parent.Name, output.Name, "CloudService.dll");
            string seed = Path.Combine(Path.GetTempPath(), "ts-seed-" + Guid.NewGuid().ToString("N") + ".json");
            File.Copy(Path.Combine(Path.GetDirectoryName(dll), "seed.json"), seed);

            var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, UseShellExecute = false };
            foreach (string arg in new[] { dll, "--urls", Url, "--seed", seed })
                start.ArgumentList.Add(arg);
            if (updateVersion != null)
            {
                start.ArgumentList.Add("--update-version");
                start.ArgumentList.Add(updateVersion.ToString());
            }
            // Waits for the server's own word that it listens: polling a closed port would throw,
            // and the app's first-chance exception hook reports every exception thrown.
            var listening = new ManualResetEventSlim();
            process = Process.Start(start);
            process.OutputDataReceived += (s, e) =>
            {
                if (e.Data != null && e.Data.Contains("Now listening on"))
                    listening.Set();
            };
            process.BeginOutputReadLine();
            listening.Wait(TimeSpan.FromSeconds(60));
        }

        public string Url { get; }

        public string ServiceAddress => Url + "/TsCloudService.svc";

        /// <summary>What the server has received, as JSON text.</summary>
        public string Received()
        {
            return http.GetStringAsync(Url + "/").Result;
        }

        /// <summary>Changes server data the way the office does, e.g. Admin("product", "{...}").</summary>
        public void Admin(string what, string json)
        {
            http.PostAsync(Url + "/admin/" + what, new StringContent(json, Encoding.UTF8, "application/json")).Result.EnsureSuccessStatusCode();
        }

        public void Dispose()
        {
            try
            {
                process.Kill(true);
            }
            catch (Exception)
            {
            }
        }
    }
}
