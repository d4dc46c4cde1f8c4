// Stand-in for the Google Play Games plug-in's native-client namespaces that src/GooglePlayGames/IClientImpl.cs imports.
namespace GooglePlayGames.OurUtils
{
    /// <summary>
    /// The platform settings that IClientImpl.CreatePlatformConfiguration returns; nothing reads them.
    /// </summary>
    public class PlatformConfiguration
    {
    }
}

namespace GooglePlayGames.Native
{
    // IClientImpl.cs imports this namespace but uses nothing from it; the type only gives it a place.
    internal static class Marker
    {
    }
}

namespace GooglePlayGames.Native.PInvoke
{
    // As above.
    internal static class Marker
    {
    }
}
