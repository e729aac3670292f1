// Stand-in for DOTween's ColorOptions (DOTween is not part of this repo).
namespace DG.Tweening.Plugins.Options
{
    public struct ColorOptions : IPlugOptions
    {
    }
}
