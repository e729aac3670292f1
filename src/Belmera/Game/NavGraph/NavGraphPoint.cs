using System.Collections.Generic;
using UnityEngine;

namespace Belmera.Game.NavGraph
{
    public class NavGraphPoint : MonoBehaviour
    {
        [SerializeField] private List<NavGraphPoint> _neighbours = new List<NavGraphPoint>();

        internal List<NavGraphPoint> Neighbours => _neighbours;

        /// <summary>
        /// The edges to this point's neighbours and from the active points that list it as theirs.
        /// </summary>
        public List<NavGraphEdge> AffectedEdges
        {
            get
            {
                var edges = new List<NavGraphEdge>();
                foreach (var point in FindObjectsOfType<NavGraphPoint>())
                {
                    if (point != this && (_neighbours.Contains(point) || point._neighbours.Contains(this)))
                    {
                        edges.Add(new NavGraphEdge(this, point));
                    }
                }
                return edges;
            }
        }
    }
}
