/*
 * Declares the BlockLink CAD app, which launches only under ZwCAD and never under AutoCAD.
 */
using Brimeto.AuthAPI.Ownlicmanager.Types;

namespace Brimeto.Launcher
{
    internal class BlockLinkLauncher : AbstractCADAppLauncher
    {
        internal override string AppName => "BlockLink";
        internal override bool SupportsZwCAD => true;
    }
}
