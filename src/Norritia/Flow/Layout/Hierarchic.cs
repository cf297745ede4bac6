using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Norritia.Flow.Layout
{
	public static partial class LayoutFlow
	{
		/// <summary>
		/// Draws the graph in layers so that the links point away from the orientation side.
		/// Cycles are broken by turning back the links that close them; a link that spans several
		/// layers is bent through the layers it crosses; each layer is ordered to keep the crossings
		/// few.
		/// </summary>
		/// <param name="addflow">The control whose nodes are moved</param>
		/// <param name="layerDistance">The gap between two layers</param>
		/// <param name="vertexDistance">The gap between two neighbours in a layer</param>
		/// <param name="orientation">The side where the sources go</param>
		/// <param name="margin">Where the top left corner of the drawing goes</param>
		/// <param name="layerWidth">The most nodes in a layer, bends not counted; 0: no limit</param>
		public static void HierarchicLayout(AddFlow addflow, float layerDistance, float vertexDistance, Orientation orientation, SizeF margin, int layerWidth)
		{
			CheckDistances(layerDistance, vertexDistance);
			if (layerWidth < 0)
				throw new ArgumentException("The layer width must be 0 (no limit) or more.");
			LayoutGraph g = new LayoutGraph(addflow);
			int n = g.Nodes.Count, m = g.Links.Count;
			if (n == 0)
				return;
			bool[] reversed = FindBackLinks(g);
			int[] from = new int[m], to = new int[m];
			for (int k = 0; k < m; k++)
			{
				from[k] = reversed[k] ? g.Dst[k] : g.Org[k];
				to[k] = reversed[k] ? g.Org[k] : g.Dst[k];
			}
			int[] layerOf = AssignLayers(n, from, to, layerWidth);

			// The vertices: the nodes, then one bend for each layer a link crosses
			List<int> vLayer = new List<int>(layerOf);
			List<List<int>> above = Enumerable.Range(0, n).Select(i => new List<int>()).ToList();
			List<List<int>> below = Enumerable.Range(0, n).Select(i => new List<int>()).ToList();
			List<int>[] chains = new List<int>[m];
			for (int k = 0; k < m; k++)
			{
				chains[k] = new List<int>();
				int prev = from[k];
				for (int l = layerOf[from[k]] + 1; l <= layerOf[to[k]]; l++)
				{
					int v = to[k];
					if (l < layerOf[to[k]])
					{
						v = vLayer.Count;
						vLayer.Add(l);
						above.Add(new List<int>());
						below.Add(new List<int>());
						chains[k].Add(v);
					}
					below[prev].Add(v);
					above[v].Add(prev);
					prev = v;
				}
			}
			int count = vLayer.Count;
			List<List<int>> layers = Enumerable.Range(0, vLayer.Max() + 1).Select(i => new List<int>()).ToList();
			for (int v = 0; v < count; v++)
				layers[vLayer[v]].Add(v);
			int[] pos = new int[count];
			OrderLayers(layers, above, below, pos);

			// Coordinates in a drawing made for North
			float[] breadth = new float[count];
			float[] depths = new float[layers.Count];
			for (int v = 0; v < n; v++)
			{
				SizeF s = TurnSize(g.Nodes[v], orientation);
				breadth[v] = s.Width;
				depths[vLayer[v]] = Math.Max(depths[vLayer[v]], s.Height);
			}
			float[] x = PlaceInLayers(layers, above, below, breadth, n, vertexDistance);
			float[] y = GetLayerCentres(depths, layerDistance);
			PointF[] centres = new PointF[n];
			for (int v = 0; v < n; v++)
				centres[v] = Turn(new PointF(x[v], y[vLayer[v]]), orientation);
			List<List<PointF>> bends = new List<List<PointF>>();
			for (int k = 0; k < m; k++)
			{
				List<PointF> points = chains[k].Select(v => Turn(new PointF(x[v], y[vLayer[v]]), orientation)).ToList();
				if (reversed[k])
					points.Reverse();
				bends.Add(points);
			}
			Apply(addflow, g.Nodes, centres, g.Links, bends, margin);
		}

		/// <summary>
		/// Finds the links that close a cycle: a depth-first search from the sources (then from the
		/// other nodes in order) marks each link that leads back to a node on its path.
		/// </summary>
		private static bool[] FindBackLinks(LayoutGraph g)
		{
			int n = g.Nodes.Count;
			bool[] back = new bool[g.Links.Count];
			List<int>[] outLinks = Enumerable.Range(0, n).Select(i => new List<int>()).ToArray();
			bool[] hasIn = new bool[n];
			for (int k = 0; k < g.Links.Count; k++)
			{
				outLinks[g.Org[k]].Add(k);
				hasIn[g.Dst[k]] = true;
			}
			int[] state = new int[n];
			Action<int> visit = null;
			visit = u =>
			{
				state[u] = 1;
				foreach (int k in outLinks[u])
				{
					int v = g.Dst[k];
					if (state[v] == 1)
						back[k] = true;
					else if (state[v] == 0)
						visit(v);
				}
				state[u] = 2;
			};
			foreach (int u in Enumerable.Range(0, n).OrderBy(i => hasIn[i]))
			{
				if (state[u] == 0)
					visit(u);
			}
			return back;
		}

		/// <summary>
		/// Puts each node one layer below its lowest predecessor (at most layerWidth nodes a layer
		/// when it is not 0), then moves each source down to just above its highest successor
		/// where there is room; empty layers are removed.
		/// </summary>
		private static int[] AssignLayers(int n, int[] from, int[] to, int layerWidth)
		{
			List<int>[] preds = Enumerable.Range(0, n).Select(i => new List<int>()).ToArray();
			List<int>[] succs = Enumerable.Range(0, n).Select(i => new List<int>()).ToArray();
			for (int k = 0; k < from.Length; k++)
			{
				preds[to[k]].Add(from[k]);
				succs[from[k]].Add(to[k]);
			}
			// Longest path from the sources, in topological order
			int[] longest = new int[n];
			int[] missing = preds.Select(p => p.Count).ToArray();
			List<int> order = Enumerable.Range(0, n).Where(i => missing[i] == 0).ToList();
			for (int i = 0; i < order.Count; i++)
			{
				foreach (int v in succs[order[i]])
				{
					longest[v] = Math.Max(longest[v], longest[order[i]] + 1);
					if (--missing[v] == 0)
						order.Add(v);
				}
			}
			int limit = layerWidth == 0 ? int.MaxValue : layerWidth;
			int[] layerOf = new int[n];
			Dictionary<int, int> size = new Dictionary<int, int>();
			Func<int, int> sizeOf = l =>
			{
				int c;
				return size.TryGetValue(l, out c) ? c : 0;
			};
			foreach (int v in order.OrderBy(v => longest[v]))
			{
				int l = preds[v].Count == 0 ? 0 : preds[v].Max(u => layerOf[u]) + 1;
				while (sizeOf(l) >= limit)
					l++;
				layerOf[v] = l;
				size[l] = sizeOf(l) + 1;
			}
			foreach (int v in order)
			{
				if (preds[v].Count > 0 || succs[v].Count == 0)
					continue;
				int l = succs[v].Min(u => layerOf[u]) - 1;
				while (l > layerOf[v] && sizeOf(l) >= limit)
					l--;
				size[layerOf[v]]--;
				layerOf[v] = l;
				size[l] = sizeOf(l) + 1;
			}
			List<int> used = layerOf.Distinct().OrderBy(l => l).ToList();
			return layerOf.Select(l => used.IndexOf(l)).ToArray();
		}

		/// <summary>
		/// Orders the layers by sweeps down and up that sort each layer by the mean position of the
		/// neighbours in the layer before, and by swaps of neighbours that remove crossings; keeps
		/// the order with the fewest crossings.
		/// </summary>
		private static void OrderLayers(List<List<int>> layers, List<List<int>> above, List<List<int>> below, int[] pos)
		{
			System.Action number = () =>
			{
				foreach (List<int> layer in layers)
				{
					for (int i = 0; i < layer.Count; i++)
						pos[layer[i]] = i;
				}
			};
			number();
			int best = CountCrossings(layers, below, pos);
			List<List<int>> bestOrder = layers.Select(l => l.ToList()).ToList();
			for (int pass = 0; pass < 24 && best > 0; pass++)
			{
				bool down = pass % 2 == 0;
				List<List<int>> reference = down ? above : below;
				for (int j = 1; j < layers.Count; j++)
				{
					int i = down ? j : layers.Count - 1 - j;
					layers[i] = layers[i].OrderBy(v => reference[v].Count == 0 ? pos[v] : reference[v].Average(u => (double)pos[u])).ToList();
					for (int p = 0; p < layers[i].Count; p++)
						pos[layers[i][p]] = p;
				}
				Transpose(layers, above, below, pos);
				int crossings = CountCrossings(layers, below, pos);
				if (crossings < best)
				{
					best = crossings;
					bestOrder = layers.Select(l => l.ToList()).ToList();
				}
			}
			for (int i = 0; i < layers.Count; i++)
				layers[i] = bestOrder[i];
			number();
		}

		/// <summary>Swaps neighbours in a layer while that removes crossings</summary>
		private static void Transpose(List<List<int>> layers, List<List<int>> above, List<List<int>> below, int[] pos)
		{
			Func<int, int, int> crossings = (v, w) => CountInversions(above[v], above[w], pos) + CountInversions(below[v], below[w], pos);
			bool improved = true;
			for (int round = 0; round < 4 && improved; round++)
			{
				improved = false;
				foreach (List<int> layer in layers)
				{
					for (int i = 0; i + 1 < layer.Count; i++)
					{
						int v = layer[i], w = layer[i + 1];
						if (crossings(w, v) < crossings(v, w))
						{
							layer[i] = w;
							layer[i + 1] = v;
							pos[w] = i;
							pos[v] = i + 1;
							improved = true;
						}
					}
				}
			}
		}

		/// <summary>Counts the pairs of a neighbour of v and a neighbour of w where w's comes first</summary>
		private static int CountInversions(List<int> ofV, List<int> ofW, int[] pos)
		{
			int count = 0;
			foreach (int a in ofV)
			{
				foreach (int b in ofW)
				{
					if (pos[a] > pos[b])
						count++;
				}
			}
			return count;
		}

		/// <summary>
		/// Counts the pairs of links that cross between neighbouring layers: the links of a layer
		/// sorted by their upper then lower end, a link crosses each earlier one whose lower end
		/// is farther (counted with a binary indexed tree)
		/// </summary>
		private static int CountCrossings(List<List<int>> layers, List<List<int>> below, int[] pos)
		{
			int count = 0;
			for (int l = 0; l + 1 < layers.Count; l++)
			{
				int width = layers[l + 1].Count;
				int[] tree = new int[width + 1];
				int inserted = 0;
				foreach (int u in layers[l])
				{
					foreach (int lower in below[u].Select(v => pos[v]).OrderBy(p => p))
					{
						int notAfter = 0;
						for (int i = lower + 1; i > 0; i -= i & -i)
							notAfter += tree[i];
						count += inserted - notAfter;
						for (int i = lower + 1; i <= width; i += i & -i)
							tree[i]++;
						inserted++;
					}
				}
			}
			return count;
		}

		/// <summary>
		/// Places the vertices of each layer along it in their order, neighbours at least
		/// vertexDistance apart (half of it beside a bend): sweeps down and up move each layer as
		/// close as the order allows to the mean position of the neighbours in the layer before,
		/// bends pulled harder so that long links stay straight.
		/// </summary>
		private static float[] PlaceInLayers(List<List<int>> layers, List<List<int>> above, List<List<int>> below, float[] breadth, int realCount, float vertexDistance)
		{
			float[] x = new float[breadth.Length];
			Func<int, int, float> gap = (v, w) => (breadth[v] + breadth[w]) / 2 + (v < realCount && w < realCount ? vertexDistance : vertexDistance / 2);
			foreach (List<int> layer in layers)
			{
				for (int i = 1; i < layer.Count; i++)
					x[layer[i]] = x[layer[i - 1]] + gap(layer[i - 1], layer[i]);
			}
			for (int pass = 0; pass < 16; pass++)
			{
				bool down = pass % 2 == 0;
				List<List<int>> reference = down ? above : below;
				for (int j = 1; j < layers.Count; j++)
				{
					List<int> layer = layers[down ? j : layers.Count - 1 - j];
					float[] wanted = layer.Select(v => reference[v].Count == 0 ? x[v] : reference[v].Average(u => x[u])).ToArray();
					float[] weights = layer.Select(v => reference[v].Count == 0 ? 0.01f : v < realCount ? 1f : 8f).ToArray();
					float[] gaps = Enumerable.Range(0, layer.Count - 1).Select(i => gap(layer[i], layer[i + 1])).ToArray();
					float[] placed = FitInOrder(wanted, weights, gaps);
					for (int i = 0; i < layer.Count; i++)
						x[layer[i]] = placed[i];
				}
			}
			return x;
		}

		/// <summary>
		/// Gets the positions nearest to the wanted ones (least weighted squares) that keep the
		/// order and the gaps: pooling of adjacent violators on the positions less the gaps before.
		/// </summary>
		private static float[] FitInOrder(float[] wanted, float[] weights, float[] gaps)
		{
			int n = wanted.Length;
			float[] offset = new float[n];
			for (int i = 1; i < n; i++)
				offset[i] = offset[i - 1] + gaps[i - 1];
			// Blocks of consecutive items that share one value: weight, weighted sum, count
			List<double[]> blocks = new List<double[]>();
			for (int i = 0; i < n; i++)
			{
				blocks.Add(new double[] { weights[i], weights[i] * (wanted[i] - offset[i]), 1 });
				while (blocks.Count > 1)
				{
					double[] b = blocks[blocks.Count - 1], a = blocks[blocks.Count - 2];
					if (a[1] / a[0] <= b[1] / b[0])
						break;
					a[0] += b[0];
					a[1] += b[1];
					a[2] += b[2];
					blocks.RemoveAt(blocks.Count - 1);
				}
			}
			float[] result = new float[n];
			int index = 0;
			foreach (double[] b in blocks)
			{
				for (int c = 0; c < b[2]; c++, index++)
					result[index] = (float)(b[1] / b[0]) + offset[index];
			}
			return result;
		}
	}
}
