using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Norritia.Flow.Layout
{
	public static partial class LayoutFlow
	{
		/// <summary>
		/// Lays out a two-terminal series-parallel digraph (one source, one sink) from its
		/// decomposition into series and parallel parts: the nodes of a series follow each other
		/// layerDistance apart (gap between the boxes) away from the orientation side, where the
		/// source goes; parallel branches lie side by side at least vertexDistance apart; nodes take
		/// vertexSize (in the visibility drawing, the thickness of the bar that spans the node's
		/// branches). The drawing's top-left corner goes to margin. Nodes whose
		/// "IsExcludedFromLayout" property is "true" and their links are left alone.
		/// </summary>
		/// <exception cref="InvalidOperationException">The graph is not series-parallel</exception>
		public static void SeriesParallelLayout(AddFlow addflow, SPDrawingStyle style, Orientation orientation, float layerDistance, float vertexDistance, SizeF vertexSize, SizeF margin)
		{
			List<Node> nodes;
			List<Link> links;
			OrientedDrawing.Collect(addflow, out nodes, out links);
			if (nodes.Count == 0)
				return;
			SPPart root = SPPart.Decompose(nodes, links);
			bool across = orientation == Orientation.East || orientation == Orientation.West;
			// cross: along the parallel branches; along: along the series
			float cross = across ? vertexSize.Height : vertexSize.Width;
			float along = across ? vertexSize.Width : vertexSize.Height;
			float pitch = cross + vertexDistance, step = along + layerDistance;
			var column = new Dictionary<Node, float>();
			var layer = new Dictionary<Node, int>();
			var lane = new Dictionary<Link, float>();
			column[nodes[0]] = 0.5f;
			layer[nodes[0]] = 0;
			if (root != null)
			{
				column[root.To] = column[root.From] = root.Width / 2f;
				layer[root.From] = 0;
				layer[root.To] = root.Height + 1;
				root.Place(0, 0, column, layer, lane);
			}
			var drawing = new OrientedDrawing();
			foreach (Node node in nodes)
			{
				float lo = column[node], hi = lo;
				if (style == SPDrawingStyle.Visibility && lane.Count > 0)
				{
					IEnumerable<float> lanes = node.Links.Where(lane.ContainsKey).Select(l => lane[l]);
					lo = lanes.Min();
					hi = lanes.Max();
				}
				drawing.Place(node, new RectangleF(lo * pitch - cross / 2, layer[node] * step, (hi - lo) * pitch + cross, along));
			}
			foreach (Link link in links)
			{
				float x = lane[link] * pitch, ux = column[link.Org] * pitch, vx = column[link.Dst] * pitch;
				float bottom = layer[link.Org] * step + along, top = layer[link.Dst] * step;
				if (style == SPDrawingStyle.Visibility)
					drawing.Route(link, true, new PointF(x, bottom), new PointF(x, top));
				else if (style == SPDrawingStyle.StraightLine)
					drawing.Route(link, false, new PointF(ux, bottom), new PointF(vx, top));
				else
				{
					// down to the fork bus below the origin, along it to the lane, down to the join
					// bus above the destination, along it
					float fork = bottom + layerDistance / 3, join = top - layerDistance / 3;
					drawing.Route(link, false, new PointF(ux, bottom), new PointF(ux, fork), new PointF(x, fork),
						new PointF(x, join), new PointF(vx, join), new PointF(vx, top));
				}
			}
			drawing.Apply(addflow, orientation, margin);
		}

		/// <summary>
		/// A part of the decomposition of a series-parallel digraph between two nodes: a link, a
		/// series of parts joined at nodes, or parallel parts
		/// </summary>
		private sealed class SPPart
		{
			private readonly Link link;
			private bool isParallel;
			private readonly List<SPPart> parts = new List<SPPart>();
			private readonly List<Node> joints = new List<Node>();

			/// <summary>The start node</summary>
			internal Node From { get; private set; }
			/// <summary>The end node</summary>
			internal Node To { get; private set; }
			/// <summary>The number of columns the part takes across</summary>
			internal int Width { get; private set; }
			/// <summary>The number of layers between its start and end nodes</summary>
			internal int Height { get; private set; }

			private SPPart(Node from, Node to)
			{
				From = from;
				To = to;
			}

			private SPPart(Link link)
				: this(link.Org, link.Dst)
			{
				this.link = link;
				Width = 1;
			}

			/// <summary>The series a then b joined at node</summary>
			private static SPPart Series(SPPart a, Node node, SPPart b)
			{
				var s = new SPPart(a.From, b.To);
				foreach (SPPart p in new[] { a, b })
				{
					if (p.link == null && !p.isParallel)
					{
						s.parts.AddRange(p.parts);
						s.joints.AddRange(p.joints);
					}
					else
						s.parts.Add(p);
					if (p == a)
						s.joints.Add(node);
				}
				s.Width = s.parts.Max(p => p.Width);
				s.Height = s.parts.Sum(p => p.Height) + s.joints.Count;
				return s;
			}

			/// <summary>
			/// The parts side by side, shorter toward the middle, so that straight links from
			/// the ends of the short parts to the end node pass below the nodes of the longer ones
			/// </summary>
			private static SPPart Parallel(IEnumerable<SPPart> list)
			{
				var p = new SPPart(null, null) { isParallel = true };
				List<SPPart> flat = list.SelectMany(q => q.isParallel ? q.parts : new List<SPPart> { q }).OrderByDescending(q => q.Height).ToList();
				for (int i = 0; i < flat.Count; i++)
					p.parts.Insert(i % 2 == 0 ? i / 2 : p.parts.Count - i / 2, flat[i]);
				p.From = flat[0].From;
				p.To = flat[0].To;
				p.Width = p.parts.Sum(q => q.Width);
				p.Height = p.parts.Max(q => q.Height);
				return p;
			}

			/// <summary>
			/// Reduces the graph by series and parallel steps to a single part from the source to
			/// the sink; null for a single node without links.
			/// </summary>
			/// <exception cref="InvalidOperationException">The graph is not series-parallel</exception>
			internal static SPPart Decompose(List<Node> nodes, List<Link> links)
			{
				const string NotSP = "The graph is not series-parallel: ";
				var outs = nodes.ToDictionary(n => n, n => new List<SPPart>());
				var ins = nodes.ToDictionary(n => n, n => new List<SPPart>());
				foreach (Link link in links)
				{
					if (link.Org == link.Dst)
						throw new InvalidOperationException(NotSP + "a link goes from a node to itself.");
					var part = new SPPart(link);
					outs[link.Org].Add(part);
					ins[link.Dst].Add(part);
				}
				List<Node> sources = nodes.Where(n => ins[n].Count == 0).ToList();
				List<Node> sinks = nodes.Where(n => outs[n].Count == 0).ToList();
				if (sources.Count != 1 || sinks.Count != 1)
					throw new InvalidOperationException(NotSP + "it needs one source and one sink, and it has " + sources.Count + " source(s) and " + sinks.Count + " sink(s).");
				if (links.Count == 0)
					return null;
				Node source = sources[0], sink = sinks[0];
				var work = new Queue<Node>(nodes);
				while (work.Count > 0)
				{
					Node v = work.Dequeue();
					foreach (IGrouping<Node, SPPart> group in outs[v].GroupBy(p => p.To).Where(g => g.Count() > 1).ToList())
					{
						SPPart p = Parallel(group);
						outs[v].RemoveAll(group.Contains);
						ins[group.Key].RemoveAll(group.Contains);
						outs[v].Add(p);
						ins[group.Key].Add(p);
						work.Enqueue(group.Key);
					}
					if (v != source && v != sink && ins[v].Count == 1 && outs[v].Count == 1)
					{
						SPPart a = ins[v][0], b = outs[v][0];
						SPPart s = Series(a, v, b);
						ins[v].Clear();
						outs[v].Clear();
						outs[a.From].Remove(a);
						ins[b.To].Remove(b);
						outs[a.From].Add(s);
						ins[b.To].Add(s);
						work.Enqueue(a.From);
					}
				}
				if (outs[source].Count == 1 && outs[source][0].To == sink && nodes.All(n => n == source || outs[n].Count == 0))
					return outs[source][0];
				throw new InvalidOperationException(NotSP + "it cannot be split into series and parallel parts between its source and its sink.");
			}

			/// <summary>
			/// Gives the inner nodes of the part their column (centre, in columns) and layer, and
			/// its links their lane, from the part's first column and the layer of its start node
			/// </summary>
			internal void Place(float first, int start, Dictionary<Node, float> column, Dictionary<Node, int> layer, Dictionary<Link, float> lane)
			{
				float middle = first + Width / 2f;
				if (link != null)
					lane[link] = middle;
				for (int i = 0; i < parts.Count; i++)
				{
					SPPart p = parts[i];
					if (isParallel)
					{
						p.Place(first, start, column, layer, lane);
						first += p.Width;
						continue;
					}
					p.Place(middle - p.Width / 2f, start, column, layer, lane);
					start += p.Height + 1;
					if (i < joints.Count)
					{
						column[joints[i]] = middle;
						layer[joints[i]] = start;
					}
				}
			}
		}
	}
}
