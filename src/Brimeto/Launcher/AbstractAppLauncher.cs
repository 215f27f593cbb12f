using Brimeto.AuthAPI.Ownlicmanager.Types;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Brimeto.Launcher
{
    internal abstract class AbstractAppLauncher
    {
        internal abstract AppType AppType { get; }

        /// <summary>
        /// The name under which the host program registers the app.
        /// </summary>
        internal abstract string AppName { get; }

        /// <returns>True when the app's host program was started</returns>
        internal abstract bool Start(string[] args = null);

        /// <summary>
        /// Starts the exe with the arguments, quoting each one that holds a space.
        /// </summary>
        internal bool StartWithExe(string exe, IEnumerable<string> arguments)
        {
            var argumentLine = string.Join(" ", arguments.Select(a => a.Contains(" ") ? $"\"{a}\"" : a));
            return Process.Start(exe, argumentLine) != null;
        }
    }
}
