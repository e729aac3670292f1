// Stand-in for DOTween's QuaternionOptions (DOTween is not part of this repo).
namespace DG.Tweening.Plugins.Options
{
    public struct QuaternionOptions : IPlugOptions
    {
    }
}
