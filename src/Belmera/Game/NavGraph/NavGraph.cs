using System.Collections.Generic;
using Belmera.Utils.Singleton;
using UnityEngine;

namespace Belmera.Game.NavGraph
{
    /// <summary>
    /// The graph of the scene's active NavGraphPoints; edges are undirected and as long as the distance
    /// between their points.
    /// </summary>
    public class NavGraph : SceneSingleton<NavGraph>
    {
        /// <summary>
        /// The shortest path length between any end point of <paramref name="from"/> and any end point
        /// of <paramref name="to"/>, float.MaxValue when none joins them.
        /// </summary>
        public float GetPath(List<NavGraphEdge> from, List<NavGraphEdge> to, NavGraphAgent agent, bool flag)
        {
            var distances = GetDistances(GetEndPoints(from), null);
            float best = float.MaxValue;
            foreach (var point in GetEndPoints(to))
            {
                if (distances.TryGetValue(point, out float distance) && distance < best)
                {
                    best = distance;
                }
            }
            return best;
        }

        internal static HashSet<NavGraphPoint> GetEndPoints(IEnumerable<NavGraphEdge> edges)
        {
            var points = new HashSet<NavGraphPoint>();
            foreach (var edge in edges)
            {
                points.Add(edge.First);
                points.Add(edge.Second);
            }
            return points;
        }

        /// <summary>
        /// The points on the shortest path from one point to another, both included; null when none.
        /// </summary>
        internal static List<NavGraphPoint> GetRoute(NavGraphPoint from, NavGraphPoint to)
        {
            var previous = new Dictionary<NavGraphPoint, NavGraphPoint>();
            if (!GetDistances(new[] { from }, previous).ContainsKey(to))
            {
                return null;
            }
            var route = new List<NavGraphPoint> { to };
            for (var point = to; previous.TryGetValue(point, out var before); point = before)
            {
                route.Insert(0, before);
            }
            return route;
        }

        /// <summary>
        /// Dijkstra from all the given points at once: the distance of every reachable point, and
        /// optionally the point before each one on its shortest path.
        /// </summary>
        internal static Dictionary<NavGraphPoint, float> GetDistances(IEnumerable<NavGraphPoint> from,
            Dictionary<NavGraphPoint, NavGraphPoint> previous)
        {
            var links = GetLinks();
            var distances = new Dictionary<NavGraphPoint, float>();
            var open = new HashSet<NavGraphPoint>();
            foreach (var point in from)
            {
                if (point != null && links.ContainsKey(point))
                {
                    distances[point] = 0;
                    open.Add(point);
                }
            }

            while (open.Count > 0)
            {
                NavGraphPoint current = null;
                foreach (var point in open)
                {
                    if (current == null || distances[point] < distances[current])
                    {
                        current = point;
                    }
                }
                open.Remove(current);

                foreach (var next in links[current])
                {
                    float distance = distances[current] + Vector2.Distance(current.transform.position, next.transform.position);
                    if (!distances.TryGetValue(next, out float known) || distance < known)
                    {
                        distances[next] = distance;
                        if (previous != null)
                        {
                            previous[next] = current;
                        }
                        open.Add(next);
                    }
                }
            }
            return distances;
        }

        private static Dictionary<NavGraphPoint, List<NavGraphPoint>> GetLinks()
        {
            var links = new Dictionary<NavGraphPoint, List<NavGraphPoint>>();
            var points = FindObjectsOfType<NavGraphPoint>();
            foreach (var point in points)
            {
                links[point] = new List<NavGraphPoint>();
            }
            foreach (var point in points)
            {
                foreach (var neighbour in point.Neighbours)
                {
                    if (neighbour != null && neighbour != point && links.ContainsKey(neighbour))
                    {
                        if (!links[point].Contains(neighbour))
                        {
                            links[point].Add(neighbour);
                        }
                        if (!links[neighbour].Contains(point))
                        {
                            links[neighbour].Add(point);
                        }
                    }
                }
            }
            return links;
        }
    }
}
