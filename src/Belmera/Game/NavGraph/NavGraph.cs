/*
 * Rebuilds the graph from the scene's NavGraphPoint objects on every query and runs a multi-source
 * Dijkstra search over it, weighting each edge by the planar distance between its two points.
 * GetPath takes the shortest distance from any start to any goal, GetRoute rebuilds one
 * point-to-point path from the predecessor map, and GetDistances is the search both of them share.
 */
using System.Collections.Generic;
using System.Linq;
using Belmera.Utils.Singleton;
using UnityEngine;

namespace Belmera.Game.NavGraph
{
    // The graph of the scene's active points; an edge joins a point to each of its neighbours, both ways.
    public class NavGraph : SceneSingleton<NavGraph>
    {
        // float.MaxValue when no path joins the two.
        public float GetPath(List<NavGraphPoint> from, List<NavGraphPoint> to, NavGraphAgent agent, bool flag)
        {
            // No predecessor map is needed for a bare distance.
            var distances = GetDistances(from, null);
            float best = float.MaxValue;
            foreach (var point in to)
            {
                // Goals the search never reached are absent and skipped; for example, a goal 3
                // from one start and 5 from another reads 3.
                if (distances.TryGetValue(point, out float distance) && distance < best)
                {
                    best = distance;
                }
            }
            return best;
        }

        // Both ends included; null when no path joins them.
        internal static List<NavGraphPoint> GetRoute(NavGraphPoint from, NavGraphPoint to)
        {
            var previous = new Dictionary<NavGraphPoint, NavGraphPoint>();
            // A start that is not an active point reaches nothing, so it also gives null.
            if (!GetDistances(new[] { from }, previous).ContainsKey(to))
            {
                return null;
            }
            var route = new List<NavGraphPoint> { to };
            // Walks predecessors back from the end. The start never gets a predecessor because its
            // distance of 0 can't be improved, so the walk stops there; a start equal to the end
            // gives a one-point route.
            for (var point = to; previous.TryGetValue(point, out var before); point = before)
            {
                route.Insert(0, before);
            }
            return route;
        }

        // Dijkstra from all the given points at once; previous, when given, gets each point's predecessor.
        internal static Dictionary<NavGraphPoint, float> GetDistances(IEnumerable<NavGraphPoint> from,
            Dictionary<NavGraphPoint, NavGraphPoint> previous)
        {
            var links = GetLinks();
            var distances = new Dictionary<NavGraphPoint, float>();
            var open = new HashSet<NavGraphPoint>();
            foreach (var point in from)
            {
                // Starts outside the graph, such as inactive points, are dropped.
                if (links.ContainsKey(point))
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
                    // Vector2 drops z, so differences along z don't count.
                    float distance = distances[current] + Vector2.Distance(current.transform.position, next.transform.position);
                    // A point reopens whenever a shorter distance to it is found.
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

        private static Dictionary<NavGraphPoint, HashSet<NavGraphPoint>> GetLinks()
        {
            // FindObjectsOfType returns only active objects, so inactive points and their edges
            // drop out.
            var points = FindObjectsOfType<NavGraphPoint>();
            var links = points.ToDictionary(point => point, point => new HashSet<NavGraphPoint>());
            foreach (var point in points)
            {
                foreach (var neighbour in point.Neighbours)
                {
                    // Neighbours that are not among the found points are skipped.
                    if (links.TryGetValue(neighbour, out var back))
                    {
                        links[point].Add(neighbour);
                        back.Add(point);
                    }
                }
            }
            return links;
        }
    }
}
