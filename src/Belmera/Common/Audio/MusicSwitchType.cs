/*
 * Ways music can be switched; only an immediate switch exists.
 */
namespace Belmera.Common.Audio
{
    public enum MusicSwitchType
    {
        Immediate
    }
}
