/*
 * Runs a real lease check of Allazo against two local HTTP servers. The first is the Python
 * licence server under stubs, which must refuse. The second is an HttpListener that answers with a
 * token signed by a throwaway RSA key, which must fail the signature check. CheckLicense points
 * the LicenseServer setting at the local URL for one check and then restores the old value.
 * FreePort and Listening pick a port and wait for the Python server to accept connections.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Brimeto.AuthAPI;
using Brimeto.AuthAPI.UserStatus;
using Brimeto.Ribbon.Allazo;
using Xunit;

namespace Brimeto.Tests
{
    public class LicenceTests
    {
        /// <summary>Allazo's public key, as Command.GetAppInfo passes it.</summary>
        private const string AllazoJwk = "{\"e\":\"AQAB\",\"kid\":\"<PRODUCT_KEY_ID>\",\"kty\":\"RSA\",\"n\":\"tVZoAydWGfg-JZKhLku_BmNPSpe8LG5AOqfvBCDqo5Z4xyyeqsra6nLUxjHDnOaG0Ogf4_9fSo3ek2JEJLdF4BU6ClO_WV_-mVGqMP5SCghKevxRZydnzUyYpFhE4iuSXWuTXdkkH9JxtbjrUbwUZ8Q1OytdhkX2TnIVJ7gP6GwwYXIKjHCue8Li9Z-JTe25glq6trSoXkaDUe43p8D8yf9SOy0RqUF0xj4kuQV9-U5zAVvCDzGv1UDTaDxXKR81OGbY8rA-yj3TxjNeicFiKrPePd2Aj2Wk0JPxrGCnVEDihUqouH__E5ixfkhg6vRe9AXN0mczCYYtr1KDjZwuZWI9oG-EUplnZh2o3GQCpVfogY9PNStnd5AUPkEM1MgTq1ismLGAaT-bn5s9hv8FpkkKh5TCRp_veqM5zPcOouH7XfWricnT7vUT674LywAMMR2vQeSzRVTPryH9ienFNNMUVO0U7rKsROcnBvd817fXsdLeYFlfvDLttBb1qxVC8JnvHGeKAY_kDoiSgwGVhpdwsp-zFRIsDEQL1twID47_uRC3oH-wSzQ1IJ88pD9XCf5DjgRyaTYJ2qPEIWZsF2RFXG4IEfeBJo59HbHLwxz-cucAmrMZ73a9SZ2qA1ZeIeCHPbwLJMZ4NYhqt9-gTrnsOZ2ivE7BehnHY5AUZek\"}";

        [Fact]
        public void TheLicenceServerStandInRefusesTheCheck()
        {
            var port = FreePort();
            // The search starts at the test binaries' folder; the next line climbs parent folders
            // until one holds stubs/licence_server.py.
            var root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "stubs", "licence_server.py"))) root = Path.GetDirectoryName(root);
            using (var server = Process.Start(new ProcessStartInfo("python3", $"stubs/licence_server.py {port}") { WorkingDirectory = root, UseShellExecute = false }))
            {
                try
                {
                    // Waits at most 50 × 100 ms = 5 s; the check runs even if the server never
                    // started listening.
                    for (var tries = 0; !Listening(port) && tries < 50; tries++) Thread.Sleep(100);
                    var state = CheckLicense($"http://127.0.0.1:{port}/");

                    Assert.False(state.MayUse);
                    Assert.Contains("No licence is granted for Allazo", state.Message);
                }
                finally
                {
                    // Killed in finally so the Python process does not outlive a failed assertion.
                    server.Kill();
                }
            }
        }

        [Fact]
        public void ALeaseThatIsNotSignedByTheProductKeyIsRefused()
        {
            string forged;
            using (var rsa = RSA.Create())
            {
                // The claims grant use and expire an hour ahead, so only the signature can be the
                // reason for refusal.
                var unsigned = Base64Url("{\"alg\":\"RS256\",\"typ\":\"JWT\"}") + "." + Base64Url($"{{\"product\":\"Allazo\",\"mayUse\":true,\"exp\":{DateTimeOffset.UtcNow.AddHours(1).ToUnixTimeSeconds()}}}");
                // RS256 signs the ASCII bytes of header.payload with SHA-256 and PKCS #1 v1.5
                // padding, here with a new key the product does not know.
                forged = unsigned + "." + Base64Url(rsa.SignData(Encoding.ASCII.GetBytes(unsigned), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1));
            }
            var port = FreePort();
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            try
            {
                // Only the first request is answered, with the forged token as the whole body.
                listener.GetContextAsync().ContinueWith(task =>
                {
                    var answer = Encoding.ASCII.GetBytes(forged);
                    task.Result.Response.OutputStream.Write(answer, 0, answer.Length);
                    task.Result.Response.Close();
                });
                var state = CheckLicense($"http://127.0.0.1:{port}/");

                Assert.False(state.MayUse);
                Assert.Equal("The lease is not signed by the product's key.", state.Message);
            }
            finally
            {
                listener.Close();
            }
        }

        private static LeaseState CheckLicense(string server)
        {
            var manager = Status.LeaseManagerFromAssembly("Allazo", typeof(AllazoModel).Assembly, AllazoJwk, true);
            // The previous server is put back in finally, so the local URL does not stay in the
            // settings after the test.
            var previous = manager.Settings.GetProductSetting("LicenseServer");
            manager.Settings.SetProductSetting("LicenseServer", server);
            try
            {
                manager.CheckLicense().GetAwaiter().GetResult();
                return manager.LeaseState;
            }
            finally
            {
                manager.Settings.SetProductSetting("LicenseServer", previous);
            }
        }

        private static int FreePort()
        {
            // Port 0 makes the system choose a free port, which is released again for the server
            // to take.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private static bool Listening(int port)
        {
            try
            {
                // A refused connection raises SocketException, which the catch below turns into
                // false.
                using (new TcpClient("127.0.0.1", port)) return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        private static string Base64Url(string text) => Base64Url(Encoding.UTF8.GetBytes(text));

        /// <summary>
        /// Base64url as JWT uses it: padding dropped, + to -, / to _. For example, the bytes FB FF
        /// give +/8= and then -_8.
        /// </summary>
        private static string Base64Url(byte[] data) => Convert.ToBase64String(data).TrimEnd('=').Replace('+', '-').Replace('/', '_');
    }
}
