using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Belmera.Game.NavGraph
{
    public class NavGraphPoint : MonoBehaviour
    {
        [SerializeField] private List<NavGraphPoint> _neighbours;

        internal List<NavGraphPoint> Neighbours => _neighbours;

        // The end points of this point's edges, as the graph reads edges only for their end points.
        public List<NavGraphPoint> AffectedEdges =>
            FindObjectsOfType<NavGraphPoint>().Where(p => p == this || _neighbours.Contains(p) || p._neighbours.Contains(this)).ToList();
    }
}
