// Stand-in for the device: boots the app in the Android stand-in host, starting the cloud server
// replacement first unless one already answers, then reads the host's commands from the console.
// dotnet run --project stubs/Launcher -- [--device <folder>] [--fresh] [--android-id <id>] [--server <url>]
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Threading;
using Android.Host;
using BusinessLibrary.WebService;

namespace Launcher
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string device = Path.Combine(Path.GetTempPath(), "handterminal-device");
            string androidId = null;
            string server = "http://localhost:5080";
            bool fresh = false;
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--device": device = args[++i]; break;
                    case "--android-id": androidId = args[++i]; break;
                    case "--server": server = args[++i].TrimEnd('/'); break;
                    case "--fresh": fresh = true; break;
                    default:
                        Console.Error.WriteLine("Ukjent valg: " + args[i]);
                        return 2;
                }
            }
            if (fresh && Directory.Exists(device))
                Directory.Delete(device, true);

            Process cloud = Answers(server) ? null : StartCloudService(server);
            ServiceFactory.Address = server + "/TsCloudService.svc";
            try
            {
                using (var host = new DeviceHost(device, typeof(no.telsavia.handterminal.SplashScreenActivity).Assembly, androidId))
                {
                    Console.WriteLine("Enhet: " + host.DeviceFolder + ", Android ID " + host.AndroidId);
                    host.Output = line => Console.WriteLine(line);
                    host.Boot();
                    Console.WriteLine(host.Execute("screen"));

                    string command;
                    while ((command = Console.ReadLine()) != null)
                    {
                        command = command.Trim();
                        if (command == "quit")
                            break;
                        if (command.Length > 0)
                            Console.WriteLine(host.Execute(command));
                    }
                }
                return 0;
            }
            finally
            {
                if (cloud != null && !cloud.HasExited)
                    cloud.Kill(true);
            }
        }

        static bool Answers(string server)
        {
            try
            {
                using (var http = new HttpClient { Timeout = TimeSpan.FromSeconds(2) })
                    return http.GetAsync(server + "/").Result.IsSuccessStatusCode;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Starts the cloud server replacement built beside this program (stubs/CloudService) on
        /// the server's address and waits until it answers.
        /// </summary>
        static Process StartCloudService(string server)
        {
            var output = new DirectoryInfo(AppContext.BaseDirectory);
            string dll = Path.Combine(output.Parent.Parent.Parent.Parent.FullName, "CloudService", "bin", output.Parent.Name, output.Name, "CloudService.dll");
            var start = new ProcessStartInfo("dotnet") { UseShellExecute = false, RedirectStandardOutput = true };
            foreach (string arg in new[] { dll, "--urls", server })
                start.ArgumentList.Add(arg);
            Process process = Process.Start(start);
            process.OutputDataReceived += (s, e) => { };
            process.BeginOutputReadLine();
            for (int i = 0; i < 300 && !Answers(server); i++)
                Thread.Sleep(100);
            Console.WriteLine(Answers(server) ? "Skytjenesten (stand-in) startet på " + server : "Skytjenesten svarer ikke på " + server);
            return process;
        }
    }
}
