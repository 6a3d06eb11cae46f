// Stand-in for the Google Play Games native platform configuration (not the plug-in's code):
// empty, as only src's unused SDK interface IClientImpl names it.
namespace GooglePlayGames.Native.PInvoke
{
    internal class PlatformConfiguration
    {
    }
}
