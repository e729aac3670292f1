namespace Belmera.Game.NavGraph
{
    public class NavGraphEdge
    {
        public NavGraphEdge(NavGraphPoint first, NavGraphPoint second)
        {
            First = first;
            Second = second;
        }

        public NavGraphPoint First { get; }

        public NavGraphPoint Second { get; }
    }
}
