using System;
using System.Diagnostics;
using System.Reflection;

namespace Brimeto.AuthAPI.UserStatus
{
    public static class Status
    {
        /// <summary>
        /// The maker's website; example.com stands in for it, since the code names no host.
        /// </summary>
        private static readonly Uri Website = new Uri("https://example.com");

        /// <summary>
        /// Makes the lease manager of a product whose version is that of its assembly.
        /// </summary>
        /// <param name="publicJwk">The product's RSA public key as a JSON Web Key</param>
        public static LeaseManager LeaseManagerFromAssembly(string name, Assembly assembly, string publicJwk, bool flag)
        {
            return new LeaseManager(name, assembly.GetName().Version.ToString(), publicJwk);
        }

        /// <summary>
        /// Opens a path of the maker's website in the user's browser.
        /// </summary>
        public static void OpenUrl(string path)
        {
            Process.Start(new Uri(Website, path).ToString());
        }
    }
}
