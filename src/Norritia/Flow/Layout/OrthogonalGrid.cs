using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Norritia.Flow.Layout
{
	public static partial class LayoutFlow
	{
		/// <summary>
		/// Puts the nodes on the points of a grid of gridSize, two cells apart, each node
		/// nodeSizeRatio percent of a cell, and routes every link as horizontal and vertical
		/// segments along the grid lines and the lines halfway between them, with few bends and
		/// crossings. The sources lie toward the orientation side. The drawing's top-left corner
		/// goes to margin. Nodes whose "IsExcludedFromLayout"
		/// property is "true" and their links are left alone.
		/// </summary>
		/// <exception cref="ArgumentException">The grid size or the node size ratio is not positive</exception>
		public static void OrthogonalGridLayout(AddFlow addflow, Orientation orientation, SizeF gridSize, int nodeSizeRatio, SizeF margin)
		{
			if (gridSize.Width <= 0 || gridSize.Height <= 0 || nodeSizeRatio <= 0)
				throw new ArgumentException("The grid size and the node size ratio of the orthogonal layout must be positive.");
			List<Node> nodes;
			List<Link> links;
			OrientedDrawing.Collect(addflow, out nodes, out links);
			if (nodes.Count == 0)
				return;
			var grid = new GridRouter(nodes, links, nodeSizeRatio / 100f);
			bool across = orientation == Orientation.East || orientation == Orientation.West;
			// the lattice has two steps per grid cell
			float sx = (across ? gridSize.Height : gridSize.Width) / 2, sy = (across ? gridSize.Width : gridSize.Height) / 2;
			float w = sx * nodeSizeRatio / 50, h = sy * nodeSizeRatio / 50;
			var drawing = new OrientedDrawing();
			for (int i = 0; i < nodes.Count; i++)
			{
				Point c = grid.Center(i);
				drawing.Place(nodes[i], new RectangleF(c.X * sx - w / 2, c.Y * sy - h / 2, w, h));
			}
			for (int i = 0; i < links.Count; i++)
				drawing.Route(links[i], false, grid.Route(i).Select(p => new PointF(p.X * sx, p.Y * sy)).ToArray());
			drawing.Apply(addflow, orientation, margin);
		}

		/// <summary>
		/// Places the nodes of a graph on the points of a lattice four steps apart and routes
		/// the links along the lattice lines
		/// </summary>
		private sealed class GridRouter
		{
			// costs of a route, in lattice steps
			private const int Bend = 4, Cross = 8, Touch = 60, Overlap = 300, SharedSide = 60, Blocked = 2000;
			// costs of a placement, in grid steps: a bend a node's links likely need, a crossing
			private const double Side = 4, Crossing = 10;
			// free lattice lines around the nodes
			private const int Border = 3;
			private static readonly int[] DX = { 1, 0, -1, 0 }, DY = { 0, 1, 0, -1 };
			// the orders of the four sides
			private static readonly int[][] Orders = Enumerable.Range(0, 256).Select(n => new[] { n & 3, n >> 2 & 3, n >> 4 & 3, n >> 6 }).Where(o => o.Distinct().Count() == 4).ToArray();
			private readonly int count;
			private readonly int[] org, dst;
			private readonly List<int>[] adj;
			// grid point of each node, in grid steps two cells apart
			private int[] col, row;
			private List<int>[] routes;
			private int width, height;
			// node whose box covers a lattice point, or -1
			private int[] inside;
			// per lattice point: routes going straight across horizontally, vertically, or turning
			private int[] hPass, vPass, turns;
			// per lattice point: routes on the segment to its right, to below it
			private int[] hEdge, vEdge;
			// per node and direction (right, down, left, up): routes leaving or entering that side
			private int[] sides;

			internal GridRouter(List<Node> nodes, List<Link> links, float ratio)
			{
				count = nodes.Count;
				var index = new Dictionary<Node, int>();
				for (int i = 0; i < count; i++)
					index[nodes[i]] = i;
				org = links.Select(l => index[l.Org]).ToArray();
				dst = links.Select(l => index[l.Dst]).ToArray();
				adj = Enumerable.Range(0, count).Select(i => new List<int>()).ToArray();
				var hasIn = new bool[count];
				for (int i = 0; i < org.Length; i++)
				{
					if (org[i] == dst[i])
						continue;
					adj[org[i]].Add(dst[i]);
					adj[dst[i]].Add(org[i]);
					hasIn[dst[i]] = true;
				}
				// the placement (of a few tries) whose routes cost least
				int least = int.MaxValue;
				int[] bestCol = null, bestRow = null;
				List<int>[] bestRoutes = null;
				int bestWidth = 0;
				for (int seed = 1; seed <= 3; seed++)
				{
					Place(hasIn, seed);
					int total = RouteAll(ratio);
					if (total < least)
					{
						least = total;
						bestCol = col;
						bestRow = row;
						bestRoutes = routes;
						bestWidth = width;
					}
				}
				col = bestCol;
				row = bestRow;
				routes = bestRoutes;
				width = bestWidth;
			}

			/// <summary>Routes every link, then each again among all the others; gives the cost of all routes</summary>
			private int RouteAll(float ratio)
			{
				width = 4 * col.Max() + 2 * Border + 1;
				height = 4 * row.Max() + 2 * Border + 1;
				int size = width * height;
				inside = Enumerable.Repeat(-1, size).ToArray();
				int reach = Math.Min(3, (int)Math.Ceiling(ratio) - 1);
				for (int v = 0; v < count; v++)
				{
					Point c = Center(v);
					for (int y = Math.Max(0, c.Y - reach); y <= Math.Min(height - 1, c.Y + reach); y++)
						for (int x = Math.Max(0, c.X - reach); x <= Math.Min(width - 1, c.X + reach); x++)
							inside[y * width + x] = v;
				}
				for (int v = 0; v < count; v++)
					inside[Center(v).Y * width + Center(v).X] = v;
				hPass = new int[size];
				vPass = new int[size];
				turns = new int[size];
				hEdge = new int[size];
				vEdge = new int[size];
				sides = new int[count * 4];
				routes = new List<int>[org.Length];
				var costs = new int[org.Length];
				List<int> order = Enumerable.Range(0, org.Length).OrderBy(i => Math.Abs(col[org[i]] - col[dst[i]]) + Math.Abs(row[org[i]] - row[dst[i]])).ToList();
				for (int pass = 0; pass < 3; pass++)
					foreach (int i in order)
					{
						if (routes[i] != null)
							Mark(i, -1);
						routes[i] = Find(org[i], dst[i], out costs[i]);
						Mark(i, 1);
					}
				return costs.Sum();
			}

			/// <summary>The lattice point of the centre of a node</summary>
			internal Point Center(int v)
			{
				return new Point(4 * col[v] + Border, 4 * row[v] + Border);
			}

			/// <summary>The corners of the route of a link, from the origin centre to the destination centre</summary>
			internal List<Point> Route(int i)
			{
				List<int> r = routes[i];
				var corners = new List<Point>();
				for (int k = 0; k < r.Count; k++)
					if (k == 0 || k == r.Count - 1 || Dir(r[k - 1], r[k]) != Dir(r[k], r[k + 1]))
						corners.Add(new Point(r[k] % width, r[k] / width));
				return corners;
			}

			/// <summary>
			/// Places each connected part on the grid and puts the parts side by side: rows by
			/// breadth-first distance from the sources to start, then distances that match the
			/// link distances (stress majorization), then the nearest free grid points, then moves
			/// and swaps that shorten the links and remove crossings (simulated annealing).
			/// </summary>
			private void Place(bool[] hasIn, int seed)
			{
				col = Enumerable.Repeat(-1, count).ToArray();
				row = new int[count];
				var x = new double[count];
				var y = new double[count];
				int offset = 0;
				for (int first = 0; first < count; first++)
				{
					if (col[first] >= 0)
						continue;
					int[] near = Distances(new[] { first });
					List<int> part = Enumerable.Range(0, count).Where(v => near[v] >= 0).ToList();
					List<int> sources = part.Where(v => !hasIn[v]).DefaultIfEmpty(first).ToList();
					int[] depth = Distances(sources);
					foreach (IGrouping<int, int> r in part.GroupBy(v => depth[v]))
					{
						int i = 0;
						foreach (int v in r)
						{
							x[v] = i++ - r.Count() / 2.0;
							y[v] = r.Key;
						}
					}
					List<int> links = Enumerable.Range(0, org.Length).Where(i => org[i] != dst[i] && part.Contains(org[i])).ToList();
					Spread(part, links, x, y);
					Anneal(part, links, x, y, seed);
					// turn the part so that its sources lie above its middle
					double dx = sources.Average(v => x[v]) - part.Average(v => x[v]), dy = sources.Average(v => y[v]) - part.Average(v => y[v]);
					foreach (int v in part)
					{
						double vx = x[v];
						if (Math.Abs(dx) > Math.Abs(dy))
						{
							x[v] = dx < 0 ? -y[v] : y[v];
							y[v] = dx < 0 ? vx : -vx;
						}
						else if (dy > 0)
						{
							x[v] = -vx;
							y[v] = -y[v];
						}
					}
					int minX = (int)part.Min(v => x[v]), minY = (int)part.Min(v => y[v]);
					foreach (int v in part)
					{
						col[v] = (int)x[v] - minX + offset;
						row[v] = (int)y[v] - minY;
					}
					offset = part.Max(v => col[v]) + 2;
				}
			}

			/// <summary>The number of links from the nearest of some nodes to each node, -1 where none leads</summary>
			private int[] Distances(IEnumerable<int> from)
			{
				int[] d = Enumerable.Repeat(-1, count).ToArray();
				var queue = from.ToList();
				foreach (int v in queue)
					d[v] = 0;
				for (int i = 0; i < queue.Count; i++)
					foreach (int w in adj[queue[i]].Where(w => d[w] < 0))
					{
						d[w] = d[queue[i]] + 1;
						queue.Add(w);
					}
				return d;
			}

			/// <summary>
			/// Moves each node to where its distances to the others best match their distances
			/// in links (stress majorization), scales the drawing to about one grid step per link
			/// and puts each node on the nearest free grid point
			/// </summary>
			private void Spread(List<int> part, List<int> links, double[] x, double[] y)
			{
				Dictionary<int, int[]> dist = part.ToDictionary(v => v, v => Distances(new[] { v }));
				for (int step = 0; step < 300; step++)
					foreach (int v in part)
					{
						double sx = 0, sy = 0, sw = 0;
						foreach (int u in part)
						{
							double ex = x[v] - x[u], ey = y[v] - y[u], e = Math.Max(Math.Sqrt(ex * ex + ey * ey), 1e-6), d = dist[v][u], w = u == v ? 0 : 1 / (d * d);
							sx += w * (x[u] + d * ex / e);
							sy += w * (y[u] + d * ey / e);
							sw += w;
						}
						if (sw > 0)
						{
							x[v] = sx / sw;
							y[v] = sy / sw;
						}
					}
				double scale = links.Count == 0 ? 1 : 1.2 / links.Average(i => Math.Sqrt(Math.Pow(x[dst[i]] - x[org[i]], 2) + Math.Pow(y[dst[i]] - y[org[i]], 2)) + 1e-9);
				var taken = new HashSet<Point>();
				foreach (int v in part.OrderBy(v => y[v]).ThenBy(v => x[v]).ToList())
				{
					double px = x[v] * scale, py = y[v] * scale;
					Point? best = null;
					for (int r = 0; best == null; r++)
						for (int gy = (int)Math.Round(py) - r; gy <= (int)Math.Round(py) + r; gy++)
							for (int gx = (int)Math.Round(px) - r; gx <= (int)Math.Round(px) + r; gx++)
								if (!taken.Contains(new Point(gx, gy)) && (best == null || Math.Pow(gx - px, 2) + Math.Pow(gy - py, 2) < Math.Pow(best.Value.X - px, 2) + Math.Pow(best.Value.Y - py, 2)))
									best = new Point(gx, gy);
					taken.Add(best.Value);
					x[v] = best.Value.X;
					y[v] = best.Value.Y;
				}
			}

			/// <summary>
			/// Moves single nodes to grid points nearby, swapping with the node there, taking the
			/// moves that lower the cost and, less and less often, some that raise it; keeps the
			/// cheapest placement seen
			/// </summary>
			private void Anneal(List<int> part, List<int> links, double[] x, double[] y, int seed)
			{
				var random = new Random(seed);
				Point[] pos = Enumerable.Range(0, count).Select(v => new Point((int)x[v], (int)y[v])).ToArray(), best = (Point[])pos.Clone();
				var at = part.ToDictionary(v => pos[v]);
				var mine = new bool[org.Length];
				double cost = 0, least = 0;
				int steps = 400 * part.Count;
				for (int step = 0; step < steps && part.Count > 1; step++)
				{
					// cools from 3 grid steps to 0.03
					double heat = 3 * Math.Pow(0.01, (double)step / steps);
					int v = part[random.Next(part.Count)], w;
					Point from = pos[v], to = new Point(from.X + random.Next(-2, 3), from.Y + random.Next(-2, 3));
					if (to == from)
						continue;
					if (!at.TryGetValue(to, out w))
						w = -1;
					double before = Cost(v, w, part, links, pos, at, mine);
					Swap(at, pos, v, w, from, to);
					double change = Cost(v, w, part, links, pos, at, mine) - before;
					if (change > 0 && random.NextDouble() >= Math.Exp(-change / heat))
					{
						Swap(at, pos, v, w, to, from);
						continue;
					}
					cost += change;
					if (cost < least - 1e-9)
					{
						least = cost;
						best = (Point[])pos.Clone();
					}
				}
				foreach (int v in part)
				{
					x[v] = best[v].X;
					y[v] = best[v].Y;
				}
			}

			/// <summary>Moves node v from grid point a to b, and node w (or none, -1) from b to a</summary>
			private static void Swap(Dictionary<Point, int> at, Point[] pos, int v, int w, Point a, Point b)
			{
				at.Remove(a);
				at[b] = v;
				pos[v] = b;
				if (w >= 0)
				{
					at[a] = w;
					pos[w] = a;
				}
			}

			/// <summary>
			/// The part of the placement's cost that depends on where nodes v and w (or none, -1)
			/// are: the length of their links, a penalty for each crossing of their links with
			/// others and each link running over a node where one of them is theirs, and a smaller
			/// one for each two links leaving a node less than a right angle apart
			/// </summary>
			private double Cost(int v, int w, List<int> part, List<int> links, Point[] pos, Dictionary<Point, int> at, bool[] mine)
			{
				foreach (int i in links)
					mine[i] = org[i] == v || dst[i] == v || org[i] == w || dst[i] == w;
				double cost = 0;
				foreach (int i in links)
				{
					Point a = pos[org[i]], b = pos[dst[i]];
					foreach (int u in mine[i] ? part : (IEnumerable<int>)Moved(v, w))
						if (u != org[i] && u != dst[i] && Meet(a, b, pos[u], pos[u]))
							cost += Crossing;
					if (!mine[i])
						continue;
					cost += Math.Abs(a.X - b.X) + Math.Abs(a.Y - b.Y);
					if (a.X != b.X && a.Y != b.Y && at.ContainsKey(new Point(a.X, b.Y)) && at.ContainsKey(new Point(b.X, a.Y)))
						cost += Crossing;
					foreach (int j in links)
						if ((j > i || !mine[j]) && org[j] != org[i] && org[j] != dst[i] && dst[j] != org[i] && dst[j] != dst[i] && Meet(a, b, pos[org[j]], pos[dst[j]]))
							cost += Crossing;
				}
				// the moved nodes and their neighbours (some twice: the same before and after)
				foreach (int m in Moved(v, w))
				{
					cost += Side * Bends(m, pos);
					foreach (int u in adj[m])
						cost += Side * Bends(u, pos);
				}
				return cost;
			}

			/// <summary>Node v, and w unless it is -1</summary>
			private static int[] Moved(int v, int w)
			{
				return w < 0 ? new[] { v } : new[] { v, w };
			}

			/// <summary>
			/// How well the links of node u can leave it on different sides: for the best
			/// assignment of sides, the sum over its links of 0 when the neighbour lies straight
			/// out of the side, 1 when it lies ahead of it, 2 when beside, 3 when behind
			/// </summary>
			private int Bends(int u, Point[] pos)
			{
				var costs = new int[4, 4];
				int extra = 0;
				for (int k = 0; k < adj[u].Count; k++)
				{
					Point p = pos[adj[u][k]], c = pos[u];
					int least = 3;
					for (int d = 0; d < 4; d++)
					{
						int ahead = (p.X - c.X) * DX[d] + (p.Y - c.Y) * DY[d], aside = (p.X - c.X) * DY[d] - (p.Y - c.Y) * DX[d];
						int bends = ahead > 0 ? (aside == 0 ? 0 : 1) : ahead == 0 ? 2 : 3;
						least = Math.Min(least, bends);
						if (k < 4)
							costs[k, d] = bends;
					}
					// a node of more than four links shares sides
					extra += k < 4 ? 0 : least;
				}
				return extra + Orders.Min(o => costs[0, o[0]] + costs[1, o[1]] + costs[2, o[2]] + costs[3, o[3]]);
			}

			/// <summary>True when segments ab and cd touch</summary>
			private static bool Meet(Point a, Point b, Point c, Point d)
			{
				if (Math.Max(a.X, b.X) < Math.Min(c.X, d.X) || Math.Max(c.X, d.X) < Math.Min(a.X, b.X)
					|| Math.Max(a.Y, b.Y) < Math.Min(c.Y, d.Y) || Math.Max(c.Y, d.Y) < Math.Min(a.Y, b.Y))
					return false;
				int s1 = Turn(a, b, c), s2 = Turn(a, b, d);
				return s1 == 0 && s2 == 0 || s1 * s2 <= 0 && Turn(c, d, a) * Turn(c, d, b) <= 0;
			}

			/// <summary>The side of line pq where r lies: 1, -1, or 0 on the line</summary>
			private static int Turn(Point p, Point q, Point r)
			{
				return Math.Sign((q.X - p.X) * (r.Y - p.Y) - (q.Y - p.Y) * (r.X - p.X));
			}

			/// <summary>
			/// The cheapest route of a link over the lattice (shortest path over point and arrival
			/// direction): each step costs 1, each bend, crossing, shared segment or node side more.
			/// </summary>
			private List<int> Find(int a, int b, out int total)
			{
				Point pa = Center(a), pb = Center(b);
				int from = pa.Y * width + pa.X, to = pb.Y * width + pb.X;
				var cost = Enumerable.Repeat(int.MaxValue, width * height * 4).ToArray();
				var back = new int[cost.Length];
				var open = new SortedSet<(int, int)>();
				System.Action<int, int, int, int> relax = (prev, q, d, c) =>
				{
					if (q < 0 || (q != to && (q == from || inside[q] >= 0 && Center(inside[q]) == new Point(q % width, q / width))))
						return;
					c += q == to ? (sides[b * 4 + (d + 2) % 4] > 0 ? SharedSide : 0) : inside[q] >= 0 && inside[q] != a && inside[q] != b ? Blocked : 0;
					int s = q * 4 + d;
					if (c >= cost[s])
						return;
					open.Remove((cost[s], s));
					cost[s] = c;
					back[s] = prev;
					open.Add((c, s));
				};
				for (int d = 0; d < 4; d++)
					relax(-1, Next(from, d), d, 1 + (sides[a * 4 + d] > 0 ? SharedSide : 0));
				while (open.Count > 0)
				{
					(int c, int s) = open.Min;
					open.Remove(open.Min);
					int p = s / 4, d = s % 4;
					if (p == to)
					{
						total = c;
						var route = new List<int>();
						for (; s >= 0; s = back[s])
							route.Insert(0, s / 4);
						route.Insert(0, from);
						return route;
					}
					for (int e = 0; e < 4; e++)
					{
						if (e == (d + 2) % 4)
							continue;
						int q = Next(p, e), extra = 1;
						if (e != d)
							extra += Bend + (hPass[p] + vPass[p] + turns[p] > 0 ? Touch : 0);
						else
							extra += ((e % 2 == 0 ? vPass[p] : hPass[p]) > 0 ? Cross : 0) + (turns[p] > 0 ? Touch : 0);
						if (q >= 0 && (e % 2 == 0 ? hEdge[Math.Min(p, q)] : vEdge[Math.Min(p, q)]) > 0)
							extra += Overlap;
						relax(s, q, e, c + extra);
					}
				}
				total = 0;
				return new List<int> { from, to };
			}

			/// <summary>Adds (sign 1) or removes (sign -1) the route of link i from the lattice counts</summary>
			private void Mark(int i, int sign)
			{
				List<int> r = routes[i];
				for (int k = 1; k < r.Count; k++)
				{
					int p = r[k - 1], d = Dir(p, r[k]);
					(d % 2 == 0 ? hEdge : vEdge)[Math.Min(p, r[k])] += sign;
					if (k == 1)
						sides[org[i] * 4 + d] += sign;
					if (k == r.Count - 1)
						sides[dst[i] * 4 + (d + 2) % 4] += sign;
					else if (Dir(r[k], r[k + 1]) == d)
						(d % 2 == 0 ? hPass : vPass)[r[k]] += sign;
					else
						turns[r[k]] += sign;
				}
			}

			/// <summary>The lattice point one step from p in direction d, or -1 outside</summary>
			private int Next(int p, int d)
			{
				int x = p % width + DX[d], y = p / width + DY[d];
				return x < 0 || y < 0 || x >= width || y >= height ? -1 : y * width + x;
			}

			/// <summary>The direction of the step from p to the next point q</summary>
			private int Dir(int p, int q)
			{
				return q == p + 1 ? 0 : q == p + width ? 1 : q == p - 1 ? 2 : 3;
			}
		}

		/// <summary>
		/// Node boxes and link lines made for the North orientation, turned to another
		/// orientation and moved to the margin on the control as one undoable step
		/// </summary>
		private sealed class OrientedDrawing
		{
			private readonly List<KeyValuePair<Node, RectangleF>> boxes = new List<KeyValuePair<Node, RectangleF>>();
			private readonly List<KeyValuePair<Link, PointF[]>> lines = new List<KeyValuePair<Link, PointF[]>>();
			private readonly HashSet<Link> adjusted = new HashSet<Link>();

			/// <summary>The nodes a layout moves and the links between them</summary>
			internal static void Collect(AddFlow addflow, out List<Node> nodes, out List<Link> links)
			{
				nodes = addflow.Items.OfType<Node>().Where(n => !string.Equals(Convert.ToString(n.Properties["IsExcludedFromLayout"].Value), "true", StringComparison.OrdinalIgnoreCase)).ToList();
				var set = new HashSet<Node>(nodes);
				links = addflow.Items.OfType<Link>().Where(l => set.Contains(l.Org) && set.Contains(l.Dst)).ToList();
			}

			/// <summary>Gives a node its box</summary>
			internal void Place(Node node, RectangleF box)
			{
				boxes.Add(new KeyValuePair<Node, RectangleF>(node, box));
			}

			/// <summary>
			/// Gives a link its line from end to end, without repeated or straight-through points;
			/// adjusted ends stay where given, others go on the node outline toward the next point
			/// </summary>
			internal void Route(Link link, bool adjustEnds, params PointF[] points)
			{
				var line = new List<PointF>();
				foreach (PointF p in points)
				{
					int n = line.Count;
					if (n > 0 && line[n - 1] == p)
						continue;
					if (n > 1 && Math.Abs((line[n - 1].X - line[n - 2].X) * (p.Y - line[n - 1].Y) - (line[n - 1].Y - line[n - 2].Y) * (p.X - line[n - 1].X)) < 1e-3f)
						line.RemoveAt(n - 1);
					line.Add(p);
				}
				lines.Add(new KeyValuePair<Link, PointF[]>(link, line.ToArray()));
				if (adjustEnds)
					adjusted.Add(link);
			}

			/// <summary>Turns the drawing to the orientation, moves it to the margin and sets the nodes and links</summary>
			internal void Apply(AddFlow addflow, Orientation orientation, SizeF margin)
			{
				var rects = boxes.Select(b => Turn(b.Value, orientation)).ToList();
				var points = lines.Select(l => l.Value.Select(p => Turn(new RectangleF(p, SizeF.Empty), orientation).Location).ToArray()).ToList();
				IEnumerable<PointF> all = rects.Select(r => r.Location).Concat(points.SelectMany(p => p));
				SizeF shift = new SizeF(margin.Width - all.Min(p => p.X), margin.Height - all.Min(p => p.Y));
				addflow.BeginUpdate();
				addflow.TaskManager.BeginAction((int)Norritia.Flow.Action.cmLayout);
				try
				{
					for (int i = 0; i < rects.Count; i++)
					{
						boxes[i].Key.Size = rects[i].Size;
						boxes[i].Key.Location = rects[i].Location + shift;
					}
					for (int i = 0; i < points.Count; i++)
					{
						Link link = lines[i].Key;
						PointF[] line = points[i];
						bool adjust = adjusted.Contains(link);
						link.IsAdjustOrg = adjust;
						link.IsAdjustDst = adjust;
						link.ClearPoints();
						for (int k = 1; k < line.Length - 1; k++)
							link.AddPoint(line[k] + shift);
						if (adjust)
						{
							link.SetPoint(line[0] + shift, 0);
							link.SetPoint(line[line.Length - 1] + shift, link.CountPoints() - 1);
						}
					}
				}
				finally
				{
					addflow.TaskManager.EndAction();
					addflow.EndUpdate();
				}
			}

			/// <summary>A box of the North drawing turned so that its top faces the orientation side</summary>
			private static RectangleF Turn(RectangleF r, Orientation orientation)
			{
				switch (orientation)
				{
					case Orientation.East:
						return new RectangleF(-r.Bottom, r.X, r.Height, r.Width);
					case Orientation.South:
						return new RectangleF(-r.Right, -r.Bottom, r.Width, r.Height);
					case Orientation.West:
						return new RectangleF(r.Y, -r.Right, r.Height, r.Width);
				}
				return r;
			}
		}
	}
}
