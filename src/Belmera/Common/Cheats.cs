/*
 * Global, settable flag telling whether cheats are enabled.
 */
namespace Belmera.Common
{
    public static class Cheats
    {
        public static bool Enabled { get; set; }
    }
}
