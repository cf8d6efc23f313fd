// Stand-in for the DorraLix plug-in's namespace, which WaterSprayerManager only names in a using (see README).
namespace DorraLix
{
    internal static class NamespaceMarker
    {
    }
}
