using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;

namespace Norritia.Flow.Layout
{
	public static partial class LayoutFlow
	{
		/// <summary>
		/// Places the nodes with a spring model: every pair of nodes is held by a spring as long as
		/// the shortest path between them, a link being vertexDistance long between the node
		/// outlines, so that the drawing shows the symmetries of the graph. The links are made
		/// straight.
		/// </summary>
		/// <param name="addflow">The control whose nodes are moved</param>
		/// <param name="vertexDistance">The length of a link between the node outlines</param>
		/// <param name="margin">Where the top left corner of the drawing goes</param>
		/// <param name="separateComponents">Lays out each connected part on its own and puts the
		/// parts in rows vertexDistance apart; otherwise the parts push each other away in one
		/// drawing</param>
		/// <param name="removeOverlaps">At the end, pushes apart the nodes whose boxes come closer
		/// than a quarter of vertexDistance</param>
		/// <param name="fromCurrentPositions">Starts from the positions the nodes have; otherwise
		/// from a circle in the order the nodes were added</param>
		/// <param name="animate">Shows each step as it is computed</param>
		public static void SymmetricLayout(AddFlow addflow, float vertexDistance, SizeF margin, bool separateComponents, bool removeOverlaps, bool fromCurrentPositions, bool animate)
		{
			if (!(vertexDistance > 0))
				throw new ArgumentException("The vertex distance must be more than 0.");
			LayoutGraph g = new LayoutGraph(addflow);
			int n = g.Nodes.Count;
			if (n == 0)
				return;
			List<int>[] neighbours = g.GetNeighbours();
			int[] part = new int[n];
			int parts = FindParts(neighbours, part);
			int[] group = separateComponents ? part : new int[n];
			double[,] length = GetSpringLengths(g, neighbours, vertexDistance);
			PointF[] p = new PointF[n];
			double circle = n * (vertexDistance + g.Nodes.Max(node => node.Size.Width + node.Size.Height) / 2) / (2 * Math.PI);
			for (int i = 0; i < n; i++)
			{
				// Nodes in a row would stay in a row: a small turn apart lets them leave it
				p[i] = fromCurrentPositions ? Geometry.Center(g.Nodes[i].Bounds) + new SizeF((float)(vertexDistance / 10 * Math.Cos(2.4 * i)), (float)(vertexDistance / 10 * Math.Sin(2.4 * i)))
					: new PointF((float)(circle * Math.Cos(2 * Math.PI * i / n)), (float)(circle * Math.Sin(2 * Math.PI * i / n)));
			}
			RectangleF[] before = g.Nodes.Select(node => node.Bounds).ToArray();
			for (int step = 0; step < 500; step++)
			{
				double moved = MoveToSprings(p, length, group);
				if (animate)
				{
					SizeF shift = GetShift(g.Nodes, p, new PointF[0], margin);
					for (int i = 0; i < n; i++)
						g.Nodes[i].SetBounds(new RectangleF(Corner(g.Nodes[i], p[i] + shift), g.Nodes[i].Size));
					addflow.Refresh();
					Thread.Sleep(25);
				}
				if (moved < vertexDistance / 1000)
					break;
			}
			if (animate)
			{
				for (int i = 0; i < n; i++)
					g.Nodes[i].SetBounds(before[i]);
			}
			if (removeOverlaps)
				RemoveOverlaps(g.Nodes, p, group, vertexDistance / 4);
			if (separateComponents && parts > 1)
				PackParts(g.Nodes, p, part, parts, vertexDistance);
			Apply(addflow, g.Nodes, p, g.Links, g.Links.Select(l => new List<PointF>()).ToList(), margin);
		}

		/// <summary>Numbers the connected parts; returns how many there are</summary>
		private static int FindParts(List<int>[] neighbours, int[] part)
		{
			int parts = 0;
			for (int i = 0; i < part.Length; i++)
				part[i] = -1;
			for (int s = 0; s < part.Length; s++)
			{
				if (part[s] >= 0)
					continue;
				Queue<int> queue = new Queue<int>(new[] { s });
				part[s] = parts;
				while (queue.Count > 0)
				{
					foreach (int v in neighbours[queue.Dequeue()].Where(v => part[v] < 0))
					{
						part[v] = parts;
						queue.Enqueue(v);
					}
				}
				parts++;
			}
			return parts;
		}

		/// <summary>
		/// Gets the shortest path lengths between nodes, a link being vertexDistance plus the half
		/// sizes of its nodes; nodes of different parts get the longest of them plus one link.
		/// </summary>
		private static double[,] GetSpringLengths(LayoutGraph g, List<int>[] neighbours, float vertexDistance)
		{
			int n = g.Nodes.Count;
			double[] half = g.Nodes.Select(node => (double)(node.Size.Width + node.Size.Height) / 4).ToArray();
			double[,] d = new double[n, n];
			for (int i = 0; i < n; i++)
			{
				for (int j = 0; j < n; j++)
					d[i, j] = i == j ? 0 : double.PositiveInfinity;
				foreach (int j in neighbours[i])
					d[i, j] = vertexDistance + half[i] + half[j];
			}
			for (int k = 0; k < n; k++)
			{
				for (int i = 0; i < n; i++)
				{
					for (int j = 0; j < n; j++)
						d[i, j] = Math.Min(d[i, j], d[i, k] + d[k, j]);
				}
			}
			double longest = d.Cast<double>().Where(x => !double.IsInfinity(x)).Max();
			for (int i = 0; i < n; i++)
			{
				for (int j = 0; j < n; j++)
				{
					if (double.IsInfinity(d[i, j]))
						d[i, j] = longest + vertexDistance + half[i] + half[j];
				}
			}
			return d;
		}

		/// <summary>
		/// Moves each node in turn to where the springs to the other nodes of its group pull it
		/// (a step of stress majorization, springs weighted by their length to the power -2);
		/// returns the longest move.
		/// </summary>
		private static double MoveToSprings(PointF[] p, double[,] length, int[] group)
		{
			double moved = 0;
			for (int i = 0; i < p.Length; i++)
			{
				double x = 0, y = 0, weights = 0;
				for (int j = 0; j < p.Length; j++)
				{
					if (j == i || group[j] != group[i])
						continue;
					double dx = p[i].X - p[j].X, dy = p[i].Y - p[j].Y;
					double distance = Math.Sqrt(dx * dx + dy * dy);
					if (distance < 1e-3)
					{
						// Nodes on top of each other: part them in a direction of their own
						double a = Math.Min(i, j) * 2.4 + Math.Max(i, j);
						dx = Math.Sign(i - j) * Math.Cos(a);
						dy = Math.Sign(i - j) * Math.Sin(a);
						distance = 1;
					}
					double w = 1 / (length[i, j] * length[i, j]);
					x += w * (p[j].X + length[i, j] * dx / distance);
					y += w * (p[j].Y + length[i, j] * dy / distance);
					weights += w;
				}
				if (weights == 0)
					continue;
				PointF next = new PointF((float)(x / weights), (float)(y / weights));
				moved = Math.Max(moved, Geometry.Distance(p[i], next));
				p[i] = next;
			}
			return moved;
		}

		/// <summary>
		/// Pushes apart, along the axis where they overlap least, the nodes of a group whose boxes
		/// come closer than gap
		/// </summary>
		private static void RemoveOverlaps(List<Node> nodes, PointF[] p, int[] group, float gap)
		{
			bool overlap = true;
			for (int round = 0; round < 100 && overlap; round++)
			{
				overlap = false;
				for (int i = 0; i < p.Length; i++)
				{
					for (int j = i + 1; j < p.Length; j++)
					{
						float dx = p[j].X - p[i].X, dy = p[j].Y - p[i].Y;
						float ox = (nodes[i].Size.Width + nodes[j].Size.Width) / 2 + gap - Math.Abs(dx);
						float oy = (nodes[i].Size.Height + nodes[j].Size.Height) / 2 + gap - Math.Abs(dy);
						if (group[i] != group[j] || ox <= 0.01f || oy <= 0.01f)
							continue;
						overlap = true;
						SizeF half = ox < oy ? new SizeF((dx < 0 ? -ox : ox) / 2, 0) : new SizeF(0, (dy < 0 ? -oy : oy) / 2);
						p[i] -= half;
						p[j] += half;
					}
				}
			}
		}

		/// <summary>Puts the connected parts in rows, largest first, vertexDistance apart</summary>
		private static void PackParts(List<Node> nodes, PointF[] p, int[] part, int parts, float vertexDistance)
		{
			RectangleF[] boxes = new RectangleF[parts];
			for (int i = 0; i < p.Length; i++)
			{
				RectangleF box = new RectangleF(Corner(nodes[i], p[i]), nodes[i].Size);
				boxes[part[i]] = boxes[part[i]].IsEmpty ? box : RectangleF.Union(boxes[part[i]], box);
			}
			double area = boxes.Sum(b => (b.Width + vertexDistance) * (b.Height + vertexDistance));
			float rowWidth = Math.Max(boxes.Max(b => b.Width), (float)Math.Sqrt(area));
			SizeF[] shift = new SizeF[parts];
			float x = 0, y = 0, rowHeight = 0;
			foreach (int c in Enumerable.Range(0, parts).OrderByDescending(c => part.Count(k => k == c)))
			{
				if (x > 0 && x + boxes[c].Width > rowWidth)
				{
					x = 0;
					y += rowHeight + vertexDistance;
					rowHeight = 0;
				}
				shift[c] = new SizeF(x - boxes[c].X, y - boxes[c].Y);
				x += boxes[c].Width + vertexDistance;
				rowHeight = Math.Max(rowHeight, boxes[c].Height);
			}
			for (int i = 0; i < p.Length; i++)
				p[i] += shift[part[i]];
		}
	}
}
