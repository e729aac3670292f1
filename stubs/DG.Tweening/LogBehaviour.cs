// Stand-in for DOTween's LogBehaviour (DOTween is not part of this repo).
namespace DG.Tweening
{
    public enum LogBehaviour
    {
        Default,
        Verbose,
        ErrorsOnly
    }
}
