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
		/// crossings. Rows follow the distance from the sources, which go to the orientation side.
		/// The drawing's top-left corner goes to margin. Nodes whose "IsExcludedFromLayout"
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
		/// Places the nodes of a graph on the points of a lattice four steps apart, in rows by
		/// distance from the sources, and routes the links along the lattice lines
		/// </summary>
		private sealed class GridRouter
		{
			// costs of a route, in lattice steps
			private const int Bend = 4, Cross = 8, Touch = 60, Overlap = 300, SharedSide = 60, Blocked = 2000;
			// free lattice lines around the nodes
			private const int Border = 3;
			private static readonly int[] DX = { 1, 0, -1, 0 }, DY = { 0, 1, 0, -1 };
			private readonly int count;
			private readonly int[] org, dst, col, row;
			private readonly List<int>[] adj;
			private readonly List<int>[] routes;
			private readonly int width, height;
			// node whose box covers a lattice point, or -1
			private readonly int[] inside;
			// per lattice point: routes going straight across horizontally, vertically, or turning
			private readonly int[] hPass, vPass, turns;
			// per lattice point: routes on the segment to its right, to below it
			private readonly int[] hEdge, vEdge;
			// per node and direction (right, down, left, up): routes leaving or entering that side
			private readonly int[] sides;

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
				col = new int[count];
				row = new int[count];
				Place(hasIn);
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
				List<int> order = Enumerable.Range(0, org.Length).OrderBy(i => Math.Abs(col[org[i]] - col[dst[i]]) + Math.Abs(row[org[i]] - row[dst[i]])).ToList();
				// route every link, then route each again among all the others
				for (int pass = 0; pass < 3; pass++)
					foreach (int i in order)
					{
						if (routes[i] != null)
							Mark(i, -1);
						routes[i] = Find(org[i], dst[i]);
						Mark(i, 1);
					}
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
			/// Gives each connected part rows by breadth-first distance from its sources and columns
			/// from its neighbours; the parts go side by side.
			/// </summary>
			private void Place(bool[] hasIn)
			{
				var seen = new bool[count];
				int offset = 0;
				for (int first = 0; first < count; first++)
				{
					if (seen[first])
						continue;
					var part = new List<int> { first };
					seen[first] = true;
					for (int i = 0; i < part.Count; i++)
						foreach (int w in adj[part[i]].Where(w => !seen[w]))
						{
							seen[w] = true;
							part.Add(w);
						}
					List<int> order = part.Where(v => !hasIn[v]).DefaultIfEmpty(first).ToList();
					foreach (int v in part)
						row[v] = order.Contains(v) ? 0 : -1;
					for (int i = 0; i < order.Count; i++)
						foreach (int w in adj[order[i]].Where(w => row[w] < 0))
						{
							row[w] = row[order[i]] + 1;
							order.Add(w);
						}
					Arrange(order.GroupBy(v => row[v]).Select(g => g.ToList()).ToList(), part);
					int min = part.Min(v => col[v]);
					foreach (int v in part)
						col[v] += offset - min;
					offset = part.Max(v => col[v]) + 2;
				}
			}

			/// <summary>
			/// Orders the rows and sets the columns by moving each node toward the mean column of
			/// its neighbours, row after row down and up; keeps the columns that score best.
			/// </summary>
			private void Arrange(List<List<int>> rows, List<int> part)
			{
				var x = new double[count];
				foreach (List<int> r in rows)
					for (int i = 0; i < r.Count; i++)
						x[r[i]] = i;
				var links = Enumerable.Range(0, org.Length).Where(i => part.Contains(org[i])).ToList();
				double best = double.MaxValue;
				for (int pass = 0; pass < 24; pass++)
				{
					for (int k = 0; k < rows.Count; k++)
					{
						List<int> r = rows[pass % 2 == 0 ? k : rows.Count - 1 - k];
						var want = r.ToDictionary(v => v, v => adj[v].Count == 0 ? x[v] : adj[v].Average(w => x[w]));
						r.Sort((a, b) => want[a] != want[b] ? want[a].CompareTo(want[b]) : x[a].CompareTo(x[b]));
						// the closest increasing integer columns (pool adjacent violators on want - index)
						var blocks = new List<double[]>();
						for (int i = 0; i < r.Count; i++)
						{
							blocks.Add(new[] { want[r[i]] - i, 1 });
							while (blocks.Count > 1 && blocks[blocks.Count - 2][0] / blocks[blocks.Count - 2][1] > blocks[blocks.Count - 1][0] / blocks[blocks.Count - 1][1])
							{
								blocks[blocks.Count - 2][0] += blocks[blocks.Count - 1][0];
								blocks[blocks.Count - 2][1] += blocks[blocks.Count - 1][1];
								blocks.RemoveAt(blocks.Count - 1);
							}
						}
						int j = 0;
						foreach (double[] b in blocks)
							for (int n = 0; n < b[1]; n++, j++)
								x[r[j]] = Math.Floor(b[0] / b[1] + 0.5) + j;
					}
					double score = Score(links, x);
					if (score < best)
					{
						best = score;
						foreach (int v in part)
							col[v] = (int)x[v];
					}
				}
			}

			/// <summary>
			/// The length of the straight links plus a penalty for each pair that meets away from
			/// their nodes and each node a link runs over
			/// </summary>
			private double Score(List<int> links, double[] x)
			{
				Func<int, PointF> at = v => new PointF((float)x[v], row[v]);
				double score = 0;
				foreach (int i in links)
				{
					PointF a = at(org[i]), b = at(dst[i]);
					score += Math.Abs(a.X - b.X) + Math.Abs(a.Y - b.Y);
					foreach (int j in links)
					{
						if (j > i && org[j] != org[i] && org[j] != dst[i] && dst[j] != org[i] && dst[j] != dst[i] && Meet(a, b, at(org[j]), at(dst[j])))
							score += 10;
					}
					for (int v = 0; v < count; v++)
						if (v != org[i] && v != dst[i] && row[v] >= 0 && Geometry.DistanceToSegment(at(v), a, b) < 0.01f)
							score += 10;
				}
				return score;
			}

			/// <summary>True when segments ab and cd touch</summary>
			private static bool Meet(PointF a, PointF b, PointF c, PointF d)
			{
				Func<PointF, PointF, PointF, int> side = (p, q, r) => Math.Sign((q.X - p.X) * (r.Y - p.Y) - (q.Y - p.Y) * (r.X - p.X));
				int s1 = side(a, b, c), s2 = side(a, b, d), s3 = side(c, d, a), s4 = side(c, d, b);
				if (s1 == 0 && s2 == 0)
					return Math.Max(a.X, b.X) >= Math.Min(c.X, d.X) && Math.Max(c.X, d.X) >= Math.Min(a.X, b.X)
						&& Math.Max(a.Y, b.Y) >= Math.Min(c.Y, d.Y) && Math.Max(c.Y, d.Y) >= Math.Min(a.Y, b.Y);
				return s1 * s2 <= 0 && s3 * s4 <= 0;
			}

			/// <summary>
			/// The cheapest route of a link over the lattice (shortest path over point and arrival
			/// direction): each step costs 1, each bend, crossing, shared segment or node side more.
			/// </summary>
			private List<int> Find(int a, int b)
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
