using BusinessLibrary.WebService;
using no.telsavia.handterminal.BackgroundService;
using no.telsavia.handterminal.LogWeb;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using System.Threading;
using Xunit;

namespace Handterminal.Tests
{
    [Collection("device")]
    public class ErrorReportTests
    {
        readonly Device device;

        public ErrorReportTests(Device device)
        {
            this.device = device;
        }

        [Fact]
        public void A_sync_job_failing_while_the_server_is_down_is_reported_once_the_service_answers()
        {
            device.ToMainMenu();
            // Port 0 lets the system pick a free port. Stopping the listener right away leaves a
            // local address where nothing is listening, so connections to it should fail.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            string down = "localhost:" + ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            string address = ServiceFactory.Address;
            ServiceFactory.Address = "http://" + down + "/TsCloudService.svc";
            try
            {
                new MainSync().SyncAll();
            }
            finally
            {
                // ServiceFactory.Address is static. It is put back in finally so that later tests,
                // and the resend below, reach the working server.
                ServiceFactory.Address = address;
            }

            // A default JsonElement has ValueKind Undefined, which the loop uses as "not found
            // yet". The loop tries at most 50 times, 200 ms apart, which is about 10 seconds.
            JsonElement report = default;
            for (int i = 0; i < 50 && report.ValueKind == JsonValueKind.Undefined; i++)
            {
                // What each sync tick does once the round is over.
                ExceptionLog.Instance().ResendFailedExceptions();
                Thread.Sleep(200);
                // Received() returns the server's snapshot as JSON. Matching on the down address
                // in Message picks this test's report rather than any other report.
                report = JsonDocument.Parse(device.Server.Received()).RootElement.GetProperty("ErrorReports").EnumerateArray()
                    .FirstOrDefault(r => r.GetProperty("Comment").GetString() == "Unhandled exception i ProductSync.DoWork()" && r.GetProperty("Message").GetString().Contains(down));
            }
            Assert.Equal(JsonValueKind.Object, report.ValueKind);
            Assert.Equal("Handterminal", report.GetProperty("Programnavn").GetString());
        }
    }
}
