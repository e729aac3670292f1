// Stand-in for DOTween's VectorOptions (DOTween is not part of this repo).
namespace DG.Tweening.Plugins.Options
{
    public struct VectorOptions : IPlugOptions
    {
    }
}
