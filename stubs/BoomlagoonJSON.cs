// Stand-in for the Boomlagoon JSON library: the scripts import its namespace and call nothing of
// it, so only the namespace is here.
namespace Boomlagoon.JSON
{
    internal static class Library { }
}
