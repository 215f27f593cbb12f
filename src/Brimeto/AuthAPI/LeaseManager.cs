/*
 * Asks a licence server for a signed lease and turns the answer into a LeaseState. CheckLicense
 * posts the product, version, user and machine as JSON to the address in the LicenseServer
 * setting. ReadLease then checks the lease's RS256 signature against the key given to the
 * constructor, and its product name and expiry. A missing setting, an HTTP error, a refusal or a
 * malformed lease all become a refused LeaseState through Refused. LeaseState stays null until
 * CheckLicense completes.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

namespace Brimeto.AuthAPI
{
    /// <summary>
    /// Checks a product's licence with the licence server and keeps the outcome.
    /// </summary>
    public class LeaseManager
    {
        /// <summary>
        /// Only the JWK's n and e members are read, as the base64url modulus and exponent.
        /// </summary>
        private readonly JObject publicJwk;

        public LeaseManager(string name, string version, string publicJwk)
        {
            Name = name;
            Version = version;
            // Malformed key JSON throws here, at construction, rather than during a check.
            this.publicJwk = JObject.Parse(publicJwk);
            Settings = new Settings(name);
        }

        public string Name { get; }

        public string Version { get; }

        /// <summary>
        /// The product's settings; LicenseServer holds the licence server's address.
        /// </summary>
        public Settings Settings { get; }

        /// <summary>
        /// Null until CheckLicense has run.
        /// </summary>
        public LeaseState LeaseState { get; private set; }

        /// <summary>
        /// Asks the licence server for a lease. Callers block on this from Revit's UI thread, so no
        /// await returns to the caller's context.
        /// </summary>
        public async Task CheckLicense()
        {
            LeaseState = await RequestLease().ConfigureAwait(false);
        }

        private async Task<LeaseState> RequestLease()
        {
            var server = Settings.GetProductSetting("LicenseServer");
            // Refuses without contacting any server.
            if (string.IsNullOrWhiteSpace(server)) return Refused("No licence server is set (product setting LicenseServer).");

            var check = new JObject { ["product"] = Name, ["version"] = Version, ["user"] = Environment.UserName, ["machine"] = Environment.MachineName };
            try
            {
                using (var client = new HttpClient())
                using (var response = await client.PostAsync(server, new StringContent(check.ToString(), Encoding.UTF8, "application/json")).ConfigureAwait(false))
                {
                    var body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    // The body's message field is preferred; when the body is not JSON,
                    // ReadMessage returns null and the HTTP reason phrase is used.
                    if (!response.IsSuccessStatusCode) return Refused($"The licence server refused: {ReadMessage(body) ?? response.ReasonPhrase}");
                    // Trimming keeps stray whitespace out of the header segment, whose raw text is
                    // part of the signed bytes.
                    return ReadLease(body.Trim());
                }
            }
            catch (HttpRequestException ex)
            {
                // Only HttpRequestException is turned into a refusal; other exceptions from the
                // request reach the caller of CheckLicense.
                return Refused($"The licence server did not answer: {ex.Message}");
            }
        }

        /// <summary>
        /// Accepts a compact JWS, signed RS256 with the product's key, whose payload names this
        /// product, says whether it may be used and when it expires (exp, in Unix seconds).
        /// </summary>
        private LeaseState ReadLease(string lease)
        {
            // With fewer than three segments, indexing parts[1] or parts[2] throws, and the catch
            // below refuses the lease.
            var parts = lease.Split('.');
            try
            {
                var header = JObject.Parse(Encoding.UTF8.GetString(FromBase64Url(parts[0])));
                if ((string)header["alg"] != "RS256") return Refused("The lease is not signed with RS256.");

                using (var rsa = RSA.Create())
                {
                    rsa.ImportParameters(new RSAParameters { Modulus = FromBase64Url((string)publicJwk["n"]), Exponent = FromBase64Url((string)publicJwk["e"]) });
                    // The signature covers the header and payload segments as sent, in ASCII, not
                    // the decoded JSON.
                    var signed = Encoding.ASCII.GetBytes(parts[0] + "." + parts[1]);
                    if (!rsa.VerifyData(signed, FromBase64Url(parts[2]), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1)) return Refused("The lease is not signed by the product's key.");
                }

                var payload = JObject.Parse(Encoding.UTF8.GetString(FromBase64Url(parts[1])));
                if ((string)payload["product"] != Name) return Refused("The lease is for another product.");
                // An exp equal to the current second already counts as expired; a missing exp or
                // mayUse fails its cast and is caught below.
                if (DateTimeOffset.FromUnixTimeSeconds((long)payload["exp"]) <= DateTimeOffset.UtcNow) return Refused("The lease has expired.");
                return new LeaseState((bool)payload["mayUse"], (string)payload["message"] ?? $"{Name} is licensed.");
            }
            catch (Exception)
            {
                // Any decode, parse, cast or crypto error ends here as a refusal.
                return Refused("The licence server's answer is not a lease.");
            }
        }

        private static string ReadMessage(string body)
        {
            try
            {
                // Valid JSON without a message field gives null.
                return (string)JObject.Parse(body)["message"];
            }
            catch (Newtonsoft.Json.JsonException)
            {
                return null;
            }
        }

        private static byte[] FromBase64Url(string text)
        {
            var base64 = text.Replace('-', '+').Replace('_', '/');
            // Pads to a multiple of four: 22 characters give (4 - 2) % 4 = 2 '=' signs, 24
            // characters give (4 - 0) % 4 = 0.
            return Convert.FromBase64String(base64.PadRight(base64.Length + (4 - base64.Length % 4) % 4, '='));
        }

        private static LeaseState Refused(string reason)
        {
            return new LeaseState(false, reason);
        }
    }
}
