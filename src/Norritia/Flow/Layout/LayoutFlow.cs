using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Norritia.Flow.Layout
{
	/// <summary>
	/// Automatic layouts of the nodes of a diagram. Each layout moves the nodes of the control as
	/// one undoable step, leaves alone a node whose Properties["IsExcludedFromLayout"] is "true",
	/// shifts the drawing so that its top left corner is at the margin, and throws an exception
	/// with a readable message when the graph does not suit it.
	/// </summary>
	public static partial class LayoutFlow
	{
		/// <summary>
		/// The nodes a layout moves, and the links that join two different ones of them
		/// </summary>
		internal sealed class LayoutGraph
		{
			internal readonly List<Node> Nodes;
			internal readonly List<Link> Links = new List<Link>();
			/// <summary>Index of each node in Nodes</summary>
			internal readonly Dictionary<Node, int> Index = new Dictionary<Node, int>();
			/// <summary>Index in Nodes of the origin and destination of each link</summary>
			internal readonly List<int> Org = new List<int>(), Dst = new List<int>();

			internal LayoutGraph(AddFlow addflow)
			{
				Nodes = addflow.Items.OfType<Node>().Where(n => !IsExcluded(n)).ToList();
				for (int i = 0; i < Nodes.Count; i++)
					Index[Nodes[i]] = i;
				foreach (Link link in addflow.Items.OfType<Link>())
				{
					int org, dst;
					if (link.Org != null && link.Dst != null && Index.TryGetValue(link.Org, out org) && Index.TryGetValue(link.Dst, out dst) && org != dst)
					{
						Links.Add(link);
						Org.Add(org);
						Dst.Add(dst);
					}
				}
			}

			/// <summary>Gets the nodes joined to each node, once per link</summary>
			internal List<int>[] GetNeighbours()
			{
				List<int>[] result = Enumerable.Range(0, Nodes.Count).Select(i => new List<int>()).ToArray();
				for (int k = 0; k < Links.Count; k++)
				{
					result[Org[k]].Add(Dst[k]);
					result[Dst[k]].Add(Org[k]);
				}
				return result;
			}
		}

		/// <summary>True when the layouts leave the node where it is</summary>
		internal static bool IsExcluded(Node node)
		{
			return string.Equals(Convert.ToString(node.Properties["IsExcludedFromLayout"].Value), "true", StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>Names a node in a message</summary>
		internal static string Describe(Node node)
		{
			if (!string.IsNullOrEmpty(node.Text))
				return "\"" + node.Text + "\"";
			return string.Format("at ({0}, {1})", node.Location.X, node.Location.Y);
		}

		/// <summary>Throws when a distance is negative</summary>
		internal static void CheckDistances(float layerDistance, float vertexDistance)
		{
			if (!(layerDistance >= 0) || !(vertexDistance >= 0))
				throw new ArgumentException("The layer distance and the vertex distance must be 0 or more.");
		}

		/// <summary>
		/// Turns a point of a drawing made for North (x along the layers, y away from the sources)
		/// to the orientation
		/// </summary>
		internal static PointF Turn(PointF p, Orientation orientation)
		{
			switch (orientation)
			{
				case Orientation.South:
					return new PointF(p.X, -p.Y);
				case Orientation.West:
					return new PointF(p.Y, p.X);
				case Orientation.East:
					return new PointF(-p.Y, p.X);
				default:
					return p;
			}
		}

		/// <summary>The size of a node in a drawing made for North: Width along the layers</summary>
		internal static SizeF TurnSize(Node node, Orientation orientation)
		{
			SizeF s = node.Size;
			return orientation == Orientation.North || orientation == Orientation.South ? s : new SizeF(s.Height, s.Width);
		}

		/// <summary>
		/// Gets the centre line of each layer when the layers are as deep as given and distance
		/// apart, the first one starting at 0
		/// </summary>
		internal static float[] GetLayerCentres(float[] depths, float distance)
		{
			float[] centres = new float[depths.Length];
			float top = 0;
			for (int i = 0; i < depths.Length; i++)
			{
				centres[i] = top + depths[i] / 2;
				top += depths[i] + distance;
			}
			return centres;
		}

		/// <summary>
		/// Gets what to add to the centres and points so that the top left corner of the drawing
		/// (node boxes and points) is at the margin
		/// </summary>
		internal static SizeF GetShift(IList<Node> nodes, IList<PointF> centres, IEnumerable<PointF> points, SizeF margin)
		{
			float left = float.MaxValue, top = float.MaxValue;
			for (int i = 0; i < nodes.Count; i++)
			{
				left = Math.Min(left, centres[i].X - nodes[i].Size.Width / 2);
				top = Math.Min(top, centres[i].Y - nodes[i].Size.Height / 2);
			}
			foreach (PointF p in points)
			{
				left = Math.Min(left, p.X);
				top = Math.Min(top, p.Y);
			}
			return new SizeF(margin.Width - left, margin.Height - top);
		}

		/// <summary>
		/// Moves the nodes so that their centres are at the given points and gives each link the
		/// given inner points (straight when there are none), the whole drawing shifted so that its
		/// top left corner is at the margin; one undoable step and one repaint.
		/// </summary>
		internal static void Apply(AddFlow addflow, IList<Node> nodes, IList<PointF> centres, IList<Link> links, IList<List<PointF>> bends, SizeF margin)
		{
			SizeF shift = GetShift(nodes, centres, bends.SelectMany(b => b), margin);
			addflow.BeginUpdate();
			addflow.TaskManager.BeginAction((int)Action.cmLayout);
			try
			{
				for (int i = 0; i < nodes.Count; i++)
					nodes[i].Location = Corner(nodes[i], centres[i] + shift);
				for (int k = 0; k < links.Count; k++)
					SetInnerPoints(links[k], bends[k].Select(p => p + shift).ToList());
			}
			finally
			{
				addflow.TaskManager.EndAction();
				addflow.EndUpdate();
			}
		}

		/// <summary>The top left corner of a node centred on a point</summary>
		internal static PointF Corner(Node node, PointF centre)
		{
			return new PointF(centre.X - node.Size.Width / 2, centre.Y - node.Size.Height / 2);
		}

		/// <summary>
		/// Gives a link inner points: straight segments through them for the Normal and Polyline
		/// styles; none, or the points its style starts with, otherwise
		/// </summary>
		internal static void SetInnerPoints(Link link, List<PointF> inner)
		{
			if (inner.Count > 0 && (link.LineStyle == LineStyle.Normal || link.LineStyle == LineStyle.Polyline))
			{
				link.EditPoints(list =>
				{
					PointF a = list[0], b = list[list.Count - 1];
					list.Clear();
					list.Add(a);
					list.AddRange(inner);
					list.Add(b);
				});
			}
			else
				link.ResetPoints();
		}
	}
}
