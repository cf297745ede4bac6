using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Norritia.Flow.Layout
{
	public static partial class LayoutFlow
	{
		/// <summary>
		/// Draws a tree whose root is the node that no link enters. Layered: the depths are
		/// layerDistance apart, a parent centred over its children, subtrees vertexDistance apart,
		/// the root on the orientation side. Radial: the root at the centre and depth d on circle d,
		/// the circles layerDistance apart (more when the nodes of a circle need room), the
		/// orientation turning the drawing. Throws when the graph is not a tree.
		/// </summary>
		/// <param name="addflow">The control whose nodes are moved</param>
		/// <param name="layerDistance">The gap between two depths</param>
		/// <param name="vertexDistance">The gap between two neighbouring subtrees</param>
		/// <param name="style">Layered or Radial</param>
		/// <param name="orientation">The side where the root goes</param>
		/// <param name="margin">Where the top left corner of the drawing goes</param>
		public static void TreeLayout(AddFlow addflow, float layerDistance, float vertexDistance, TreeDrawingStyle style, Orientation orientation, SizeF margin)
		{
			CheckDistances(layerDistance, vertexDistance);
			LayoutGraph g = new LayoutGraph(addflow);
			int n = g.Nodes.Count;
			if (n == 0)
				return;
			int[] parent = Enumerable.Repeat(-1, n).ToArray();
			List<int>[] children = Enumerable.Range(0, n).Select(i => new List<int>()).ToArray();
			for (int k = 0; k < g.Links.Count; k++)
			{
				if (parent[g.Dst[k]] >= 0)
					throw new InvalidOperationException("The graph is not a tree: two links enter the node " + Describe(g.Nodes[g.Dst[k]]) + ".");
				parent[g.Dst[k]] = g.Org[k];
				children[g.Org[k]].Add(g.Dst[k]);
			}
			List<int> roots = Enumerable.Range(0, n).Where(i => parent[i] < 0).ToList();
			if (roots.Count == 0)
				throw new InvalidOperationException("The graph is not a tree: a link enters every node, so there is no root.");
			if (roots.Count > 1)
				throw new InvalidOperationException("The graph is not a tree: no link enters the nodes " + string.Join(", ", roots.Select(i => Describe(g.Nodes[i]))) + "; a tree has one root.");
			// Breadth-first order from the root; a node it misses is on a cycle
			List<int> order = new List<int> { roots[0] };
			int[] depth = new int[n];
			for (int i = 0; i < order.Count; i++)
			{
				foreach (int c in children[order[i]])
				{
					depth[c] = depth[order[i]] + 1;
					order.Add(c);
				}
			}
			if (order.Count < n)
				throw new InvalidOperationException("The graph is not a tree: the links form a cycle.");
			SizeF[] sizes = g.Nodes.Select(node => TurnSize(node, orientation)).ToArray();
			PointF[] centres = style == TreeDrawingStyle.Radial
				? PlaceRadial(order, children, depth, sizes, layerDistance, vertexDistance)
				: PlaceLayered(order, parent, children, depth, sizes, layerDistance, vertexDistance);
			Apply(addflow, g.Nodes, centres.Select(p => Turn(p, orientation)).ToList(), g.Links, g.Links.Select(l => new List<PointF>()).ToList(), margin);
		}

		/// <summary>
		/// Places each subtree, from the leaves up, as close to its left sibling as their outlines
		/// at each depth allow, and its root centred over its first and last children.
		/// </summary>
		private static PointF[] PlaceLayered(List<int> order, int[] parent, List<int>[] children, int[] depth, SizeF[] sizes, float layerDistance, float vertexDistance)
		{
			int n = order.Count;
			float[] offset = new float[n];
			// Left and right outline of each subtree, one entry a depth, from its root's centre
			List<float>[] left = new List<float>[n], right = new List<float>[n];
			for (int i = n - 1; i >= 0; i--)
			{
				int v = order[i];
				List<float> l = new List<float>(), r = new List<float>();
				float[] shifts = new float[children[v].Count];
				for (int c = 0; c < children[v].Count; c++)
				{
					int child = children[v][c];
					for (int d = 0; d < Math.Min(r.Count, left[child].Count); d++)
						shifts[c] = Math.Max(shifts[c], r[d] - left[child][d] + vertexDistance);
					for (int d = 0; d < left[child].Count; d++)
					{
						if (d >= l.Count)
						{
							l.Add(left[child][d] + shifts[c]);
							r.Add(0);
						}
						r[d] = right[child][d] + shifts[c];
					}
				}
				float middle = shifts.Length == 0 ? 0 : (shifts[0] + shifts[shifts.Length - 1]) / 2;
				for (int c = 0; c < children[v].Count; c++)
					offset[children[v][c]] = shifts[c] - middle;
				left[v] = new[] { -sizes[v].Width / 2 }.Concat(l.Select(x => x - middle)).ToList();
				right[v] = new[] { sizes[v].Width / 2 }.Concat(r.Select(x => x - middle)).ToList();
			}
			float[] depths = new float[depth.Max() + 1];
			foreach (int v in order)
				depths[depth[v]] = Math.Max(depths[depth[v]], sizes[v].Height);
			float[] y = GetLayerCentres(depths, layerDistance);
			PointF[] centres = new PointF[n];
			foreach (int v in order)
			{
				centres[v] = new PointF((parent[v] < 0 ? 0 : centres[parent[v]].X) + offset[v], y[depth[v]]);
			}
			return centres;
		}

		/// <summary>
		/// Places the root at the centre and each subtree in a wedge of its parent's, sized by the
		/// leaves it holds, its root on the middle of the wedge at its depth's circle. The circles
		/// are layerDistance plus the largest node apart, or more when the nodes of a circle would
		/// come closer than vertexDistance.
		/// </summary>
		private static PointF[] PlaceRadial(List<int> order, List<int>[] children, int[] depth, SizeF[] sizes, float layerDistance, float vertexDistance)
		{
			int n = order.Count;
			int[] leaves = new int[n];
			for (int i = n - 1; i >= 0; i--)
				leaves[order[i]] = Math.Max(1, children[order[i]].Sum(c => leaves[c]));
			double[] start = new double[n], angle = new double[n];
			start[order[0]] = -Math.PI / 2;
			angle[order[0]] = Math.PI / 2;
			foreach (int v in order)
			{
				double from = start[v];
				foreach (int c in children[v])
				{
					double wedge = (v == order[0] ? 2 * Math.PI : 2 * (angle[v] - start[v])) * leaves[c] / leaves[v];
					start[c] = from;
					angle[c] = from + wedge / 2;
					from += wedge;
				}
			}
			float[] size = sizes.Select(s => Math.Max(s.Width, s.Height)).ToArray();
			double step = layerDistance + size.Max();
			foreach (IGrouping<int, int> circle in order.Skip(1).GroupBy(v => depth[v]))
			{
				List<int> ring = circle.OrderBy(v => angle[v]).ToList();
				for (int i = 0; i < ring.Count && ring.Count > 1; i++)
				{
					int v = ring[i], w = ring[(i + 1) % ring.Count];
					double apart = (angle[w] - angle[v] + 2 * Math.PI) % (2 * Math.PI);
					double chord = 2 * circle.Key * Math.Sin(Math.Min(apart, Math.PI) / 2);
					step = Math.Max(step, ((size[v] + size[w]) / 2 + vertexDistance) / Math.Max(chord, 1e-6));
				}
			}
			PointF[] centres = new PointF[n];
			foreach (int v in order)
			{
				double radius = depth[v] * step;
				centres[v] = new PointF((float)(radius * Math.Cos(angle[v])), (float)(radius * Math.Sin(angle[v])));
			}
			return centres;
		}
	}
}
