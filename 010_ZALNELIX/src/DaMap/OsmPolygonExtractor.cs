/*
 * Parses OSM XML text into nodes, ways and relations, and turns each relation into a
 * PolygonDescription whose contours are closed rings of coordinates. Ways are built from the
 * already parsed nodes, and relations from the already parsed ways, so the three passes must run
 * in that order. Closed ways are taken as rings directly. Open ways are indexed by their end nodes
 * and chained by a backtracking depth-first search until the chain returns to its start. Inner
 * rings also get a sample point lying inside them, added to Holes. The async variants run the same
 * parse through a Task.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Diagnostics;


namespace DaMap
{
    public static class OsmPolygonExtractor
    {
        public static List<PolygonDescription> Extract(string filename)
        {
            return ExtractInternal(System.IO.File.ReadAllText(filename));
        }

        public static List<PolygonDescription> ExtractFromString(string contents)
        {
            return ExtractInternal(contents);
        }

        public static Task ExtractAsync(string filename)
        {
            // The file is read on the calling thread before the task is created, so only the
            // parsing runs inside the task.
            return ExtractFromStringAsync(System.IO.File.ReadAllText(filename));
        }

        public static Task ExtractFromStringAsync(string contents)
        {
            // Start is called before returning, so callers get a task that has already been
            // started.
            Task res = new Task(contents, ExtractInternal);
            res.Start();
            return res;
        }

        private static List<PolygonDescription> ExtractInternal(string contents)
        {
            XDocument xmap = System.Xml.Linq.XDocument.Parse(contents);
            Dictionary<string, Node> nodes = new Dictionary<string, Node>();
            Dictionary<string, Way> ways = new Dictionary<string, Way>();
            Dictionary<string, Region> regions = new Dictionary<string, Region>();

            // Coordinates are parsed with the invariant culture, so "52.5" reads the same under
            // any locale. A repeated node id makes Dictionary.Add throw.
            foreach (XElement node in xmap.Root.Elements("node"))
            {
                nodes.Add(node.Attribute("id").Value, new Node()
                {
                    Coord = new GeoCoord(
                        double.Parse(node.Attribute("lat").Value, System.Globalization.CultureInfo.InvariantCulture), 
                        double.Parse(node.Attribute("lon").Value, System.Globalization.CultureInfo.InvariantCulture)),
                    Id = node.Attribute("id").Value
                });
            }
            foreach (XElement way in xmap.Root.Elements("way"))
            {
                // Each way holds the same Node instances stored in the nodes dictionary. Later
                // code compares nodes with ==, and that works because the instances are shared. An
                // nd ref that is not among the parsed nodes throws KeyNotFoundException.
                ways.Add(way.Attribute("id").Value, new Way(
                    way.Elements("nd").Select(nd => nodes[nd.Attribute("ref").Value]).ToList())
                { 
                    Id = way.Attribute("id").Value
                });
            }
            // Every relation becomes a region; a relation without a "name" or "ref" tag gets null
            // for that value.
            foreach (XElement relation in xmap.Root.Elements("relation"))
            {
                // Only members of type "way" with role "outer" or "inner" are used. Other members
                // are ignored, and a way ref missing from the ways dictionary throws.
                regions.Add(
                    relation.Attribute("id").Value ,new Region()
                    {
                        OuterWays = relation.Elements("member").Where(member => member.Attribute("type").Value == "way" && member.Attribute("role").Value == "outer").Select(m => ways[m.Attribute("ref").Value]).ToList(),
                        InnerWays = relation.Elements("member").Where(member => member.Attribute("type").Value == "way" && member.Attribute("role").Value == "inner").Select(m => ways[m.Attribute("ref").Value]).ToList(),
                        Name = relation.Elements("tag").Where(t => t.Attribute("k").Value == "name").Select(t => t.Attribute("v").Value).FirstOrDefault(),
                        Ref = relation.Elements("tag").Where(t => t.Attribute("k").Value == "ref").Select(t => t.Attribute("v").Value).FirstOrDefault()
                    }
                );
            }

            List<PolygonDescription> ret = new List<PolygonDescription>(regions.Count);
            foreach (var region in regions)
            {
                // FuseRegion builds only the geometry; the tag values are copied onto the result
                // afterwards.
                PolygonDescription desc = FuseRegion(region.Value);
                desc.Name = region.Value.Name;
                desc.Ref = region.Value.Ref;
                ret.Add(desc);
            }
            
            return ret;
        }

        private static PolygonDescription FuseRegion(Region reg)
        {
            PolygonDescription ret = new PolygonDescription()
            {
                Contours = new List<List<GeoCoord>>()
            };

            // Each lookup maps an end node to the open ways that start or end there. Each usage
            // map records which open ways a ring has already used. Outer and inner ways are kept
            // apart, so a ring never mixes roles.
            MultiValueDictionary<Node, Way> outerWaysLookup = new MultiValueDictionary<Node, Way>();
            MultiValueDictionary<Node, Way> innerWaysLookup = new MultiValueDictionary<Node, Way>();

            Dictionary<Way, bool> outerUsageMap = new Dictionary<Way, bool>();
            Dictionary<Way, bool> innerUsageMap = new Dictionary<Way, bool>();

            FillDictionariesAndClosedWays(ret, outerWaysLookup, outerUsageMap, reg.OuterWays, false);
            FillDictionariesAndClosedWays(ret, innerWaysLookup, innerUsageMap, reg.InnerWays, true);

            // Outer contours, closed ones first, are added before any inner contour.
            FindRings(ret, outerWaysLookup, outerUsageMap, false);
            FindRings(ret, innerWaysLookup, innerUsageMap, true);
            
            return ret;
        }       

        private static void FillDictionariesAndClosedWays(PolygonDescription ret, 
            MultiValueDictionary<Node, Way> lookup, 
            Dictionary<Way, bool> usageMap, 
            List<Way> list, bool addHoles)
        {
            foreach (var way in list)
            {
                // A closed way's first and last nodes are the same instance. Skip(1) drops the
                // repeated start, so points A,B,C,A become B,C,A.
                if (way.IsClosed)
                {
                    ret.Contours.Add(new List<GeoCoord>(way.Points.Select(p => p.Coord).Skip(1)));
                    if(addHoles)
                    {
                        ret.Holes.Add(FindPointInside(way.Points));
                    }
                }
                else
                {
                    // Both ends are indexed so the chaining search can enter the way from either
                    // direction.
                    lookup.Add(way.Points.First(), way);
                    lookup.Add(way.Points.Last(), way);
                    usageMap[way] = false;
                }
            }
        }

        private static void FindRings(PolygonDescription ret,
            MultiValueDictionary<Node, Way> lookup,
            Dictionary<Way, bool> usageMap, bool addHoles)
        {
            // AssembleRing marks its start way as used even when it fails, so each pass uses up at
            // least one way and the loop ends. A failed attempt returns an empty ring, which is
            // skipped.
            while (usageMap.Any(pair => pair.Value == false))
            {
                List<Node> ring = null;
                AssembleRing(lookup, out ring, usageMap);
                if (ring.Count > 0)
                {
                    ret.Contours.Add(ring.Select(n => n.Coord).ToList());
                    if (addHoles)
                    {
                        ret.Holes.Add(FindPointInside(ring));
                    }
                }
            }
        }

        private static void AssembleRing(MultiValueDictionary<Node, Way> lookup, out List<Node> ring, Dictionary<Way, bool> usageMap)
        {
            ring = new List<Node>();
            // The search starts at the first unused way and looks for a chain from its last node
            // back to its first node.
            Way startWay = usageMap.First(pair => pair.Value == false).Key;
            Node pathBegin = startWay.Points[0];
            LinkedList<KeyValuePair<Way, bool>> currentRing = new LinkedList<KeyValuePair<Way, bool>>();
            currentRing.AddLast(new KeyValuePair<Way, bool>(startWay, true));
            usageMap[startWay] = true;
            if(TraverseWayPath(lookup, pathBegin, startWay.Points.Last(), ref currentRing, usageMap))
            {
                ring.Capacity = currentRing.Count;
                // Each entry's flag tells the walk direction: true means as stored, false means
                // reversed. The last point of each way is dropped because it repeats the next
                // way's first point. For example, A,B,C forward and A,D,C reversed give C,D,A,
                // take 2 gives C,D, and the ring is A,B,C,D.
                ring.AddRange(currentRing.SelectMany(pair => { 
                    return pair.Value ? 
                                                    pair.Key.Points.Take(pair.Key.Points.Count-1)  : 
                                                    pair.Key.Points.AsEnumerable().Reverse().Take(pair.Key.Points.Count-1);
                }));
            }
        }

        /// <summary>
        /// Returns true once the chain reaches firstNode, leaving currentRing holding the ways in
        /// walk order. Recursion depth grows by one for each way added to the chain.
        /// </summary>
        private static bool TraverseWayPath(MultiValueDictionary<Node, Way> lookup, Node firstNode, Node lastNode, ref LinkedList<KeyValuePair<Way, bool>> currentRing, Dictionary<Way, bool> usageMap)
        {
            // A dead end: no open way touches this endpoint.
            if (!lookup.ContainsKey(lastNode))
            {
                UnityEngine.Debug.LogWarning(string.Format("key not found {0}", lastNode.Id));
                return false;
            }
            // Each unused way at the endpoint is tried in turn. It is marked used before
            // recursing, so one chain cannot reuse it.
            foreach (var way in lookup[lastNode].Where(w => !usageMap[w]))
            {
                usageMap[way] = true;
                // A way that starts at the current endpoint is walked forward and continues from
                // its last node. Otherwise it ends here and is walked backward from its first
                // node.
                if (way.Points.First() == lastNode)
                {
                    currentRing.AddLast(new KeyValuePair<Way, bool>(way, true));
                    if (way.Points.Last() == firstNode)
                    {
                        return true;
                    }
                    if (TraverseWayPath(lookup, firstNode, way.Points.Last(), ref currentRing, usageMap))
                    {
                        return true;
                    }
                }
                else
                {
                    currentRing.AddLast(new KeyValuePair<Way, bool>(way, false));
                    if (way.Points.First() == firstNode)
                    {
                        return true;
                    }
                    if (TraverseWayPath(lookup, firstNode, way.Points.First(), ref currentRing, usageMap))
                    {
                        return true;
                    }
                }
                // Backtracking undoes the mark and the chain entry, so another branch can still
                // use this way.
                usageMap[way] = false;
                currentRing.RemoveLast();
            }
            // Every candidate at this endpoint failed; the ids of the partial chain are logged.
            UnityEngine.Debug.LogWarning("could not close ring:\n" + 
                string.Join("\n", currentRing.Select(pair => { return pair.Key.Id; }).ToArray()));
            return false;
        }

        /// <summary>
        /// Picks two random vertices, takes their midpoint and tests it with
        /// GeometryHelper.IsInside, repeating until a midpoint falls inside. Random.Next excludes
        /// its upper bound, so the last entry is never picked; for a closed way that entry repeats
        /// the first.
        /// </summary>
        private static GeoCoord FindPointInside(List<Node> list)
        {
            bool found = false;
            GeoCoord result;
            Random random = new Random((int)DateTime.Now.Ticks);
            do
            {
                GeoCoord first = list[random.Next(0, list.Count-1)].Coord;
                GeoCoord second = list[random.Next(0, list.Count - 1)].Coord;

                result = new GeoCoord(
                    Lerp(first.Latitude, second.Latitude, 0.5),
                    Lerp(first.Longitude, second.Longitude, 0.5));
                // The test uses the full node list, including a closed way's repeated end point.
                found = GeometryHelper.IsInside(list.Select(n => n.Coord), result);
            } while (!found);
            return result;
            
        }

        private static double Lerp(double from, double to, double t)
        {
            // With t = 0.5 this gives the midpoint, e.g. 10 and 20 give 15.
            return from + (to - from) * t;
        }

        /// <summary>
        /// Maps one key to a set of values, used here to map a node to the ways touching it.
        /// </summary>
        private class MultiValueDictionary<TKey, TValue> : Dictionary<TKey, HashSet<TValue>>
        {
            /// <summary>
            /// The set is created the first time a key is added. Adding the same way twice for one
            /// node keeps a single entry.
            /// </summary>
            new public void Add(TKey key, TValue value)
            {
                HashSet<TValue> list = null;
                if (!this.TryGetValue(key, out list))
                {
                    list = new HashSet<TValue>();
                    base.Add(key, list);
                }
                list.Add(value);
            }
        }

        /// <summary>
        /// Node has no equality override, so nodes compare by reference.
        /// </summary>
        private class Node
        {
            public string Id {get;set;}
            public GeoCoord Coord {get;set;}
        }

        private class Way
        {
            /// <summary>
            /// IsClosed is fixed when the way is built, by checking whether the first and last
            /// nodes are the same instance. First throws if the list is empty.
            /// </summary>
            public Way(List<Node> points)
            {
                Points = points;
                IsClosed = Points.First() == Points.Last();
            }
            public string Id {get;set;}
            public List<Node> Points { get; private set; }
            public bool IsClosed { get; private set; }
        }

        private class Region
        {
            public string Name {get;set;}
            public string Ref { get; set; }
            /// <summary>
            /// Ways with role "inner"; FuseRegion turns their rings into contours that also get a
            /// point in Holes.
            /// </summary>
            public List<Way> InnerWays { get; set; }
            public List<Way> OuterWays { get; set; }
        }

        /// <summary>
        /// Binds TaskItem to a string input and the list of polygons as its result.
        /// </summary>
        public class Task : TaskItem<string, List<PolygonDescription>>
        {
            public Task(string contents, Func<string, List<PolygonDescription>> func) : base(contents, func) { }
        }
    }
}
