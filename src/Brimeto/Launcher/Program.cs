using System;

namespace Brimeto.Launcher
{
    internal static class Program
    {
        /// <summary>
        /// Starts BlockLink's CAD program, passing on the launcher's arguments.
        /// </summary>
        /// <returns>0 when the CAD program was started, else 1</returns>
        [STAThread]
        internal static int Main(string[] args)
        {
            return new BlockLinkLauncher().Start(args) ? 0 : 1;
        }
    }
}
