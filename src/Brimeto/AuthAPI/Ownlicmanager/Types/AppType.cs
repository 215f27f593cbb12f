namespace Brimeto.AuthAPI.Ownlicmanager.Types
{
    /// <summary>
    /// The kind of host program that an app runs in.
    /// </summary>
    public enum AppType
    {
        CAD
    }
}
