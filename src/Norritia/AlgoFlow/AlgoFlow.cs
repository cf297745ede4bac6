/*
 * Runs graph analyses over Flow Node and Link items by temporarily replacing each item's Tag with
 * a Vertex or Edge scratch record. Begin wraps the tags, the analyses read and write scratch
 * fields through the Get/Set accessors, and End puts the original tags back. The analyses are
 * cycle tests, connected and biconnected grouping, articulation points, a cheapest spanning tree
 * and shortest paths. Callers must call Begin before any analysis and End afterwards, because
 * every accessor casts Tag to Vertex or Edge. Self-loops, where Org equals Dst, are skipped by
 * every traversal, and the depth-first analyses clear IsVisited when they finish.
 */
using Norritia.Flow;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Norritia.AlgoFlow
{
    /// <summary>
    /// Holds no state of its own; all working data lives on the Vertex and Edge records hung on
    /// each item's Tag. Results such as ConnectedPart, IsArticulation, IsInSpanningTree and
    /// IsInPathTree stay there, so they must be read before End discards the records.
    /// </summary>
    public static class Connect
    {
        /// <summary>
        /// Handles both kinds of item, since nodes and links share the same visited flag during
        /// traversals; any other Item type reads as not visited.
        /// </summary>
        public static bool GetIsVisited(Item item)
        {
            if (item is Node)
            {
                var node = item as Node;
                return (node.Tag as Vertex).IsVisited;
            }
            else if (item is Link)
            {
                var link = item as Link;
                return (link.Tag as Edge).IsVisited;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Any Item that is neither a Node nor a Link is ignored without error.
        /// </summary>
        public static void SetIsVisited(Item item, bool value)
        {
            if (item is Node)
            {
                var node = item as Node;
                (node.Tag as Vertex).IsVisited = value;
            }
            else if (item is Link)
            {
                var link = item as Link;
                (link.Tag as Edge).IsVisited = value;
            }
        }

        /// <summary>
        /// A null node reads as 0, the same value an unnumbered node has.
        /// </summary>
        public static int GetPostOrderNumber(Node node)
        {
            if (node == null) return 0;
            return (node.Tag as Vertex).PostOrderNumber;
        }

        /// <summary>
        /// Accepts any Item, but its Tag must be a Vertex, so only nodes should be passed.
        /// </summary>
        public static void SetPostOrderNumber(Item node, int value)
        {
            if (node != null)
            {
                (node.Tag as Vertex).PostOrderNumber = value;
            }
        }

        public static int GetConnectedPart(Node node)
        {
            if (node == null) return 0;
            return (node.Tag as Vertex).ConnectedPart;
        }

        public static void SetConnectedPart(Node node, int value)
        {
            if (node != null)
            {
                (node.Tag as Vertex).ConnectedPart = value;
            }
        }

        public static int GetBiconnectedPart(Node node)
        {
            if (node == null) return 0;
            return (node.Tag as Vertex).BiconnectedPart;
        }

        public static void SetBiconnectedPart(Node node, int value)
        {
            if (node != null)
            {
                (node.Tag as Vertex).BiconnectedPart = value;
            }
        }

        public static int GetVisitOrder(Node node)
        {
            if (node == null) return 0;
            return (node.Tag as Vertex).VisitOrder;
        }

        public static void SetVisitOrder(Node node, int value)
        {
            if (node != null)
            {
                (node.Tag as Vertex).VisitOrder = value;
            }
        }

        public static bool GetIsArticulation(Node node)
        {
            if (node == null) return false;
            return (node.Tag as Vertex).IsArticulation;
        }

        public static void SetIsArticulation(Node node, bool value)
        {
            if (node != null)
            {
                (node.Tag as Vertex).IsArticulation = value;
            }
        }

        public static bool GetIsMarked(Node node)
        {
            if (node == null) return false;
            return (node.Tag as Vertex).IsMarked;
        }

        public static void SetIsMarked(Node node, bool value)
        {
            if (node != null)
            {
                (node.Tag as Vertex).IsMarked = value;
            }
        }

        public static bool GetIsUsed(Link link)
        {
            if (link == null) return false;
            return (link.Tag as Edge).IsUsed;
        }

        public static void SetIsUsed(Link link, bool value)
        {
            if (link != null)
            {
                (link.Tag as Edge).IsUsed = value;
            }
        }

        public static int GetCost(Link link)
        {
            if (link == null) return 0;
            return (link.Tag as Edge).Cost;
        }

        public static void SetCost(Link link, int value)
        {
            if (link != null)
            {
                (link.Tag as Edge).Cost = value;
            }
        }

        public static bool GetIsInSpanningTree(Link link)
        {
            if (link == null) return false;
            return (link.Tag as Edge).IsInSpanningTree;
        }

        public static void SetIsInSpanningTree(Link link, bool value)
        {
            if (link != null)
            {
                (link.Tag as Edge).IsInSpanningTree = value;
            }
        }

        public static bool GetIsInPathTree(Link link)
        {
            if (link == null) return false;
            return (link.Tag as Edge).IsInPathTree;
        }

        public static void SetInPathTree(Link link, bool value)
        {
            if (link != null)
            {
                (link.Tag as Edge).IsInPathTree = value;
            }
        }

        public static Link GetInLink(Node node)
        {
            if (node == null) return null;
            return (node.Tag as Vertex).InLink;
        }

        public static void SetInLink(Node node, Link value)
        {
            if (node != null)
            {
                (node.Tag as Vertex).InLink = value;
            }
        }

        /// <summary>
        /// A null node reads as NotInList, so a missing neighbour looks unreached to the shortest
        /// path search.
        /// </summary>
        public static ShortedPathStatus GetStatus(Node node)
        {
            if (node == null) return ShortedPathStatus.NotInList;
            return (node.Tag as Vertex).Status;
        }

        public static void SetStatus(Node node, ShortedPathStatus value)
        {
            if (node != null)
            {
                (node.Tag as Vertex).Status = value;
            }
        }

        public static int GetDist(Node node)
        {
            if (node == null) return 0;
            return (node.Tag as Vertex).Dist;
        }

        public static void SetDist(Node node, int value)
        {
            if (node != null)
            {
                (node.Tag as Vertex).Dist = value;
            }
        }

        /// <summary>
        /// Each scratch record keeps the item's previous Tag, so End can restore it. Links are
        /// wrapped from the links argument rather than from node.Links, so every link touched by an
        /// analysis must be in that sequence. A link left out keeps its old Tag and the accessors
        /// fail on it. Calling Begin twice nests the records, and End removes only one layer.
        /// </summary>
        public static void Begin(IEnumerable<Node> nodes, IEnumerable<Link> links)
        {
            foreach (var node in nodes)
            {
                var vertex = new Vertex();
                vertex.Tag = node.Tag;
                node.Tag = vertex;
            }
            foreach (var link in links)
            {
                var edge = new Edge();
                edge.Tag = link.Tag;
                link.Tag = edge;
            }
        }

        /// <summary>
        /// Uses direct casts, so an item that Begin never wrapped throws InvalidCastException
        /// instead of being skipped.
        /// </summary>
        public static void End(IEnumerable<Node> nodes, IEnumerable<Link> links)
        {
            foreach (var node in nodes)
            {
                var vertex = (Vertex)node.Tag;
                node.Tag = vertex.Tag;
            }
            foreach (var link in links)
            {
                var edge = (Edge)link.Tag;
                link.Tag = edge.Tag;
            }
        }

        /// <summary>
        /// A graph is a directed acyclic graph exactly when the directed cycle test finds no back
        /// edge.
        /// </summary>
        public static bool IsDirectedAcyclicGraph(IEnumerable<Node> nodes)
        {
            return !IsCycleDirected(nodes);
        }

        /// <summary>
        /// Treats every link as undirected, so A→B together with B→A counts as a cycle here.
        /// </summary>
        public static bool IsAcyclicGraph(IEnumerable<Node> nodes)
        {
            return IsAcyclicGraphInt(nodes);
        }

        /// <summary>
        /// Only the part reachable from node is searched, so a cycle in another connected part is
        /// not reported.
        /// </summary>
        public static bool IsCycle(IEnumerable<Node> nodes, Node node)
        {
            return IsCycleInt(nodes, node);
        }

        public static bool IsCycleDirected(IEnumerable<Node> nodes)
        {
            return IsCycleDirectedInt(nodes);
        }

        public static List<Node> GetConnectedPart(IEnumerable<Node> nodes, Node node)
        {
            return GetConnectedPartInt(nodes, node);
        }

        public static List<Node> SeparateConnectedParts(IEnumerable<Node> nodes)
        {
            return SeparateConnectedPartsInt(nodes);
        }

        public static List<Node> GetArticulationPoints(IEnumerable<Node> nodes)
        {
            return GetArticulationPointsInt(nodes);
        }

        public static void SeparateBiconnectedParts(IEnumerable<Node> nodes)
        {
            SeparateBiconnectedPartsInt(nodes);
        }

        public static void FindSpanningTree(IEnumerable<Node> nodes, Node root)
        {
            FindSpanningTreeInt(nodes, root);
        }

        public static void FindShortestPath(IEnumerable<Node> nodes, Node root)
        {
            FindShortestPathInt(nodes, root);
        }

        /// <summary>
        /// Starts a search from every node still unvisited, so each disconnected part gets checked;
        /// the loop stops at the first cycle. The visited flags are cleared afterwards because
        /// later analyses rely on them starting false.
        /// </summary>
        private static bool IsAcyclicGraphInt(IEnumerable<Node> nodes)
        {
            bool isAcyclic = true;
            foreach (var node in nodes)
            {
                if (!GetIsVisited(node) && VisitIsAcyclicGraph(node))
                {
                    isAcyclic = false;
                    break;
                }
            }
            ResetIsVisited(nodes);
            return isAcyclic;
        }

        private static bool IsCycleInt(IEnumerable<Node> nodes, Node node)
        {
            bool isCycle = VisitIsAcyclicGraph(node);
            ResetIsVisited(nodes);
            return isCycle;
        }

        /// <summary>
        /// Undirected depth-first search. Each link is marked as it is crossed, so the link back to
        /// the parent is not crossed again and is not mistaken for a cycle. Reaching an already
        /// visited node over a fresh link means a cycle. Example: in triangle A-B-C, A goes to B, B
        /// goes to C, then C sees link CA unused with A visited, so the result is true. Two
        /// parallel links between the same pair of nodes also count as a cycle.
        /// </summary>
        private static bool VisitIsAcyclicGraph(Node node)
        {
            bool isCyclic = false;
            SetIsVisited(node, true);
            foreach (var link in node.Links)
            {
                if (link.Org != link.Dst && !GetIsVisited(link))
                {
                    SetIsVisited(link, true);
                    var nextNode = link.Org == node ? link.Dst : link.Org;
                    if (GetIsVisited(nextNode))
                    {
                        isCyclic = true;
                    }
                    else
                    {
                        isCyclic = VisitIsAcyclicGraph(nextNode);
                    }
                    if (isCyclic) break;
                }
            }
            return isCyclic;
        }

        /// <summary>
        /// Numbers every node in depth-first post-order, following outgoing links only, then looks
        /// for a link whose Dst has a higher number than its Org. Such a link can only point back
        /// to an ancestor, so it closes a cycle. Example: with A→B and B→A, starting at A gives B 0
        /// and A 1. The link B→A then has Dst 1 &gt; Org 0, so a cycle is found, while A→B alone
        /// would give 0 &gt; 1, false.
        /// </summary>
        private static bool IsCycleDirectedInt(IEnumerable<Node> nodes)
        {
            bool isCycle = false;
            // One counter is shared by all roots, so post-order numbers are unique across the
            // whole graph.
            int postOrderNumber = 0;
            foreach (var node in nodes)
            {
                if (!GetIsVisited(node))
                {
                    VisitIsCycleDirected(node, ref postOrderNumber);
                }
            }
            foreach (var node in nodes)
            {
                foreach (var link in node.Links)
                {
                    // node.Links may list a link from both of its ends, so a link can be checked
                    // twice; this does not change the result.
                    if (link.Org != link.Dst && GetPostOrderNumber(link.Dst) > GetPostOrderNumber(link.Org))
                    {
                        isCycle = true;
                        break;
                    }
                }
                if (isCycle) break;
            }
            ResetIsVisited(nodes);
            ResetPostOrderNumber(nodes);
            return isCycle;
        }

        private static void VisitIsCycleDirected(Node node, ref int postOrderNumber)
        {
            SetIsVisited(node, true);
            foreach (var link in node.Links)
            {
                // Follows a link only from its Org end, which gives the links their direction.
                if (link.Org != link.Dst && link.Org == node && !GetIsVisited(link))
                {
                    SetIsVisited(link, true);
                    var nextNode = link.Dst;
                    if (!GetIsVisited(nextNode))
                    {
                        VisitIsCycleDirected(nextNode, ref postOrderNumber);
                    }
                }
            }
            // Post-increment hands out the number after all descendants are finished, so a
            // descendant always has a lower number than its ancestor.
            SetPostOrderNumber(node, postOrderNumber++);
        }

        /// <summary>
        /// Returns the nodes reachable from node through non-loop links in depth-first order, with
        /// node first.
        /// </summary>
        private static List<Node> GetConnectedPartInt(IEnumerable<Node> nodes, Node node)
        {
            var connectedNodes = new List<Node>();
            VisitConnectedPart(connectedNodes, node);
            ResetIsVisited(nodes);
            return connectedNodes;
        }

        private static void VisitConnectedPart(List<Node> connectedNodes, Node node)
        {
            SetIsVisited(node, true);
            connectedNodes.Add(node);
            foreach (var link in node.Links)
            {
                if (link.Org != link.Dst && !GetIsVisited(link))
                {
                    SetIsVisited(link, true);
                    var nextNode = link.Org == node ? link.Dst : link.Org;
                    if (!GetIsVisited(nextNode))
                    {
                        VisitConnectedPart(connectedNodes, nextNode);
                    }
                }
            }
        }

        /// <summary>
        /// Labels each connected part in ConnectedPart as 0, 1, 2 and so on, and returns the first
        /// node found in each part. The index of a node in the returned list therefore equals its
        /// part number. Each pass restarts the enumeration and takes the first unvisited node as a
        /// new root. The passes end once visitedCount reaches the node count, so nodes must be
        /// re-enumerable and give the same items each time. Empty input returns an empty list.
        /// </summary>
        private static List<Node> SeparateConnectedPartsInt(IEnumerable<Node> nodes)
        {
            ResetConnectedPart(nodes);
            var topNodes = new List<Node>();
            var connectedPartCount = 0;
            int visitedCount = 0;
            int count = nodes.Count();
            while (visitedCount < count)
            {
                foreach (var node in nodes)
                {
                    if (!GetIsVisited(node))
                    {
                        topNodes.Add(node);
                        VisitSeparateConnectedParts(node, connectedPartCount, ref visitedCount);
                        connectedPartCount++;
                        break;
                    }
                }
            }
            ResetIsVisited(nodes);
            return topNodes;
        }

        /// <summary>
        /// Only node flags are checked here, so links are not marked; a node visited through one
        /// link is simply skipped when it is reached through another.
        /// </summary>
        private static void VisitSeparateConnectedParts(Node node, int connectedPartCount, ref int visitedCount)
        {
            SetIsVisited(node, true);
            SetConnectedPart(node, connectedPartCount);
            visitedCount++;
            foreach (var link in node.Links)
            {
                if (link.Org != link.Dst)
                {
                    var nextNode = link.Org == node ? link.Dst : link.Org;
                    if (!GetIsVisited(nextNode))
                    {
                        VisitSeparateConnectedParts(nextNode, connectedPartCount, ref visitedCount);
                    }
                }
            }
        }

        /// <summary>
        /// Uses the part roots from SeparateConnectedPartsInt as depth-first roots, so every
        /// connected part is searched. That call also resets IsVisited and rewrites ConnectedPart.
        /// VisitOrder is reset to 0 here, which marks a node as unvisited, because numbering starts
        /// at 1. The numbering restarts in each part, which is enough because orders are compared
        /// only within one part. The returned list can hold a node more than once.
        /// </summary>
        private static List<Node> GetArticulationPointsInt(IEnumerable<Node> nodes)
        {
            var articulationNodes = new List<Node>();
            var separatedNodes = SeparateConnectedPartsInt(nodes);
            ResetIsArticulation(nodes);
            ResetVisitOrder(nodes);
            foreach (var node in separatedNodes)
            {
                int visitedCount = 0;
                VisitArticulation(node, ref visitedCount, articulationNodes, true);
            }
            ResetIsVisited(nodes);
            return articulationNodes;
        }

        /// <summary>
        /// Returns the lowest visit order reachable from the subtree of node through at most one
        /// non-tree link. If a child's returned value is not below node's own order, the child's
        /// subtree can reach nothing above node, so node separates it and is recorded. The parent's
        /// own order also counts as reachable, which is why the test is &gt;= and not &gt;.
        /// Example: on path A-B-C from A, the orders are 1, 2, 3. C returns 2 and 2 &gt;= 2, so B
        /// is recorded. A receives 1 &gt;= 1 but has one child, so it is dropped again.
        /// </summary>
        private static int VisitArticulation(Node node, ref int visitedCount, List<Node> articulationNodes, bool isRoot)
        {
            // Only the top call sees isRoot true; it is cleared before the recursion so that
            // children use the normal rule.
            var isRootSaved = isRoot;
            isRoot = false;
            SetVisitOrder(node, ++visitedCount);
            int number = GetVisitOrder(node);
            int childrenCount = 0;
            foreach (var link in node.Links)
            {
                if (link.Org != link.Dst)
                {
                    var nextNode = link.Org == node ? link.Dst : link.Org;
                    if (GetVisitOrder(nextNode) == 0)
                    {
                        childrenCount++;
                        var num = VisitArticulation(nextNode, ref visitedCount, articulationNodes, isRoot);
                        if (num < number)
                        {
                            number = num;
                        }
                        // A node is added once for every child subtree it separates, so the list
                        // can hold duplicates.
                        if (num >= GetVisitOrder(node))
                        {
                            articulationNodes.Add(node);
                            SetIsArticulation(node, true);
                        }
                    }
                    else if (GetVisitOrder(nextNode) < number)
                    {
                        number = GetVisitOrder(nextNode);
                    }
                }
            }
            // The >= test always holds for a root, since no order is lower than a root's, so a
            // root is kept only when it has two or more depth-first children. With one child it
            // was added once, so a single Remove clears it.
            if (isRootSaved && childrenCount <= 1)
            {
                articulationNodes.Remove(node);
                SetIsArticulation(node, false);
            }
            return number;
        }

        /// <summary>
        /// Groups the nodes that are not articulation points into parts joined without passing
        /// through an articulation point, numbered from 1 in BiconnectedPart. Articulation points
        /// are never visited and keep 0. The loop target subtracts the distinct articulation nodes,
        /// because the list repeats a node for every subtree it separates. IsArticulation,
        /// VisitOrder and ConnectedPart are also rewritten as side effects.
        /// </summary>
        private static void SeparateBiconnectedPartsInt(IEnumerable<Node> nodes)
        {
            var articulationNodes = GetArticulationPointsInt(nodes);
            int biconnectedPartCount = 0, visitedCount = 0;
            int count = nodes.Count();
            ResetBiconnectedPart(nodes);
            while (visitedCount < count - articulationNodes.Distinct().Count())
            {
                foreach (var node in nodes)
                {
                    if (!GetIsVisited(node) && !GetIsArticulation(node))
                    {
                        // Incremented before the visit, so the first part gets number 1 and 0
                        // stays free for articulation points.
                        biconnectedPartCount++;
                        VisitSeparateBiconnectedParts(node, ref biconnectedPartCount, ref visitedCount);
                        break;
                    }
                }
            }
            ResetIsVisited(nodes);
        }

        private static void VisitSeparateBiconnectedParts(Node node, ref int biconnectedPartCount, ref int visitedCount)
        {
            visitedCount++;
            SetIsVisited(node, true);
            SetBiconnectedPart(node, biconnectedPartCount);
            foreach (var link in node.Links)
            {
                if (link.Org != link.Dst)
                {
                    var nextNode = link.Org == node ? link.Dst : link.Org;
                    if (!GetIsVisited(nextNode) && !GetIsArticulation(nextNode))
                    {
                        VisitSeparateBiconnectedParts(nextNode, ref biconnectedPartCount, ref visitedCount);
                    }
                }
            }
        }

        /// <summary>
        /// Grows a tree from root the way Prim's method does. links is the frontier of candidate
        /// links, and IsUsed stops a link from being added twice. Each round drops frontier links
        /// whose far end is already marked, takes the cheapest remaining link, marks it
        /// IsInSpanningTree and marks its far end. Only the part reachable from root gets tree
        /// links; the loop ends when the frontier runs out. A null root leaves all flags as they
        /// were.
        /// </summary>
        private static void FindSpanningTreeInt(IEnumerable<Node> nodes, Node root)
        {
            if (root == null)
                return;
            ResetInSpanningTree(nodes);
            ResetIsMarked(nodes);
            ResetIsUsed(nodes);
            List<Link> links = new List<Link>();
            SetIsMarked(root, true);
            var newNode = root;
            for (; ; )
            {
                foreach (var link in newNode.Links)
                {
                    if (link.Org != link.Dst)
                    {
                        if (!GetIsUsed(link))
                        {
                            links.Add(link);
                            SetIsUsed(link, true);
                        }
                    }
                }
                // Because the comparison is strict, the earliest of equally cheap links wins, and
                // a link whose cost equals int.MaxValue is never picked.
                int minIndex = -1;
                int minCost = int.MaxValue;
                for (int i = 0; i < links.Count;)
                {
                    var link = links[i];
                    // A frontier link always has at least one marked end, so the far end is Dst
                    // when Org is marked and Org otherwise.
                    var nextNode = GetIsMarked(link.Org) ? link.Dst : link.Org;
                    if (GetIsMarked(nextNode))
                    {
                        links.RemoveAt(i);
                        continue;
                    }
                    if (GetCost(link) < minCost)
                    {
                        minIndex = i;
                        minCost = GetCost(link);
                        // newNode changes only together with the current minimum, so after the
                        // scan it is the far end of the chosen link.
                        newNode = nextNode;
                    }
                    i++;
                }
                if (minIndex < 0)
                    return;
                var newLink = links[minIndex];
                SetIsInSpanningTree(newLink, true);
                links.RemoveAt(minIndex);
                SetIsMarked(newNode, true);
            }
        }

        /// <summary>
        /// Shortest paths from root by Dijkstra's method over link Cost, treating links as
        /// undirected. NotInList means the node has never been reached. NowInList is set both when
        /// a node is queued and when it is taken out, so taken-out nodes can still be compared
        /// against. The result is kept as each node's Dist and InLink, and at the end every InLink
        /// is flagged IsInPathTree. With non-negative costs, a node already taken out is never
        /// improved, because minDist plus a cost is at least its Dist.
        /// </summary>
        private static void FindShortestPathInt(IEnumerable<Node> nodes, Node root)
        {
            if (root == null)
                return;
            ResetInPathTree(nodes);
            ResetDist(nodes);
            ResetStatus(nodes);
            ResetInLink(nodes);
            // The root enters the queue with status NotInList; it is taken out first, being the
            // only entry, and then becomes NowInList.
            var queue = new List<Node> { root };
            int cost = 0;
            SetDist(root, 0);
            SetInLink(root, null);
            while (queue.Count > 0)
            {
                int minDist = int.MaxValue;
                int minIndex = -1;
                // A linear scan for the smallest Dist, so each step costs the queue length; on
                // ties the earliest queued node wins.
                for (int j = 0; j < queue.Count; j++)
                {
                    cost = GetDist(queue[j]);
                    if (cost < minDist)
                    {
                        minIndex = j;
                        minDist = cost;
                    }
                }
                var node = queue[minIndex];
                queue.RemoveAt(minIndex);
                SetStatus(node, ShortedPathStatus.NowInList);
                foreach (var link in node.Links)
                {
                    if (link.Org != link.Dst)
                    {
                        var nextNode = link.Org == node ? link.Dst : link.Org;
                        if (GetStatus(nextNode) == ShortedPathStatus.NotInList)
                        {
                            queue.Add(nextNode);
                            SetStatus(nextNode, ShortedPathStatus.NowInList);
                            // Example: a node taken out at Dist 4, reached over a link of Cost 3,
                            // gives its unreached neighbour Dist 7 and records that link as the
                            // neighbour's InLink.
                            SetDist(nextNode, minDist + GetCost(link));
                            SetInLink(nextNode, link);
                        }
                        else if (GetStatus(nextNode) == ShortedPathStatus.NowInList)
                        {
                            cost = minDist + GetCost(link);
                            if (cost < GetDist(nextNode))
                            {
                                SetDist(nextNode, cost);
                                SetInLink(nextNode, link);
                            }
                        }
                    }
                }
            }
            // Nodes never reached and the root keep a null InLink, so only links on the path tree
            // of reached nodes are flagged.
            foreach (var node in nodes)
            {
                var link = GetInLink(node);
                if (link != null)
                {
                    SetInPathTree(link, true);
                }
            }
        }

        /// <summary>
        /// Links are reached through node.Links, so a link shared by two listed nodes is cleared
        /// twice, and a link attached to no listed node is left as it is.
        /// </summary>
        private static void ResetIsVisited(IEnumerable<Node> nodes)
        {
            foreach (var node in nodes)
            {
                SetIsVisited(node, false);
                foreach (var link in node.Links)
                {
                    SetIsVisited(link, false);
                }
            }
        }

        private static void ResetVisitOrder(IEnumerable<Node> nodes)
        {
            foreach (var node in nodes)
            {
                SetVisitOrder(node, 0);
            }
        }

        private static void ResetPostOrderNumber(IEnumerable<Node> nodes)
        {
            foreach (var node in nodes)
            {
                SetPostOrderNumber(node, 0);
            }
        }

        private static void ResetConnectedPart(IEnumerable<Node> nodes)
        {
            foreach (var node in nodes)
            {
                SetConnectedPart(node, 0);
            }
        }

        private static void ResetBiconnectedPart(IEnumerable<Node> nodes)
        {
            foreach (var node in nodes)
            {
                SetBiconnectedPart(node, 0);
            }
        }

        private static void ResetIsArticulation(IEnumerable<Node> nodes)
        {
            foreach (var node in nodes)
            {
                SetIsArticulation(node, false);
            }
        }

        private static void ResetIsMarked(IEnumerable<Node> nodes)
        {
            foreach (var node in nodes)
            {
                SetIsMarked(node, false);
            }
        }

        /// <summary>
        /// Cost is the input of both the spanning tree and the shortest path searches, so clearing
        /// it makes every link equally cheap.
        /// </summary>
        private static void ResetCost(IEnumerable<Node> nodes)
        {
            foreach (var node in nodes)
            {
                foreach (var link in node.Links)
                {
                    SetCost(link, 0);
                }
            }
        }

        private static void ResetInSpanningTree(IEnumerable<Node> nodes)
        {
            foreach (var node in nodes)
            {
                foreach (var link in node.Links)
                {
                    SetIsInSpanningTree(link, false);
                }
            }
        }

        private static void ResetIsUsed(IEnumerable<Node> nodes)
        {
            foreach (var node in nodes)
            {
                foreach (var link in node.Links)
                {
                    SetIsUsed(link, false);
                }
            }
        }

        private static void ResetInPathTree(IEnumerable<Node> nodes)
        {
            foreach (var node in nodes)
            {
                foreach (var link in node.Links)
                {
                    SetInPathTree(link, false);
                }
            }
        }

        private static void ResetDist(IEnumerable<Node> nodes)
        {
            foreach (var node in nodes)
            {
                SetDist(node, 0);
            }
        }

        private static void ResetStatus(IEnumerable<Node> nodes)
        {
            foreach (var node in nodes)
            {
                SetStatus(node, ShortedPathStatus.NotInList);
            }
        }

        private static void ResetInLink(IEnumerable<Node> nodes)
        {
            foreach (var node in nodes)
            {
                SetInLink(node, null);
            }
        }
    }

    /// <summary>
    /// Per-node scratch record created by Begin. Tag holds the node's original Tag until End puts
    /// it back.
    /// </summary>
    public class Vertex
    {
        public Vertex()
        {
            ConnectedPart = 0;
            BiconnectedPart = 0;
            IsVisited = false;
            IsMarked = false;
            IsArticulation = false;
            InLink = null;
            Status = ShortedPathStatus.NotInList;
            PostOrderNumber = 0;
            VisitOrder = 0;
            Dist = 0;
            Tag = null;
        }
        public bool IsVisited { get; internal set; }
        public bool IsMarked { get; internal set; }
        public bool IsArticulation { get; internal set; }
        public int ConnectedPart { get; internal set; }
        public int BiconnectedPart { get; internal set; }
        public int PostOrderNumber { get; internal set; }
        public int VisitOrder { get; internal set; }
        public int Dist { get; internal set; }
        /// <summary>
        /// Shortest path bookkeeping; the default NotInList means the node has not been reached
        /// yet.
        /// </summary>
        public ShortedPathStatus Status { get; internal set; }
        /// <summary>
        /// Link through which the shortest path search last reached this node with its lowest Dist;
        /// null for the root and for unreached nodes.
        /// </summary>
        public Link InLink { get; set; }
        public object Tag { get; set; }
    }

    /// <summary>
    /// Per-link scratch record created by Begin; Tag holds the link's original Tag until End.
    /// </summary>
    public class Edge
    {
        public Edge()
        {
            IsVisited = false;
            IsInSpanningTree = false;
            IsInPathTree = false;
            IsUsed = false;
            Cost = 0;
            Tag = null;
        }
        public bool IsVisited { get; internal set; }
        /// <summary>
        /// Set once a link enters the spanning tree frontier, so it is queued there only once.
        /// </summary>
        public bool IsUsed { get; internal set; }
        public bool IsInSpanningTree { get; internal set; }
        public bool IsInPathTree { get; internal set; }
        /// <summary>
        /// Weight used by the spanning tree and shortest path searches. Begin always creates a
        /// fresh Edge with cost 0, so costs must be set after every Begin.
        /// </summary>
        public int Cost { get; internal set; }
        public object Tag { get; set; }
    }
}
