// Stand-in for DOTween's IPlugOptions (DOTween is not part of this repo).
namespace DG.Tweening.Plugins.Options
{
    public interface IPlugOptions
    {
    }
}
