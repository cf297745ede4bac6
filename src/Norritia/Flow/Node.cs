using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Norritia.Flow
{
	/// <summary>
	/// A node of a diagram: a box with a shape, text and image, joined to other nodes by links
	/// </summary>
	public class Node : BoxItem
	{
		private List<PointF> pins;
		private bool isInLinkable = true;
		private bool isOutLinkable = true;
		private bool isCaptionsHilighted = true;
		private readonly NodePropertyCollection properties = new NodePropertyCollection();
		/// <summary>Links at the node, each once per end</summary>
		internal readonly List<Link> links = new List<Link>();

		internal Node()
		{
		}

		/// <summary>
		/// Creates a node with the look of the control's NodeModel. The node is not added to the control.
		/// </summary>
		public Node(float left, float top, float width, float height, string text, AddFlow addflow)
			: this(left, top, width, height, text, addflow == null ? null : addflow.NodeModel)
		{
		}

		/// <summary>
		/// Creates a node with the look of a model node
		/// </summary>
		public Node(float left, float top, float width, float height, string text, Node model)
		{
			if (model != null)
				CopyFrom(model);
			Location = new PointF(left, top);
			Size = new SizeF(width, height);
			Text = text;
		}

		/// <summary>Gets the links at the node, incoming and outgoing</summary>
		[Browsable(false)]
		public IEnumerable<Link> Links
		{
			get { return links.AsReadOnly(); }
		}

		/// <summary>Gets the named values attached to the node</summary>
		[Browsable(false)]
		public NodePropertyCollection Properties
		{
			get { return properties; }
		}

		/// <summary>
		/// Gets or sets the connection points of the node, in percent of its box (0 to 100)
		/// </summary>
		public List<PointF> Pins
		{
			get { return pins; }
			set
			{
				Set(ref pins, value);
				UpdateLinks();
			}
		}

		/// <summary>Gets or sets whether links can end at the node</summary>
		public bool IsInLinkable
		{
			get { return isInLinkable; }
			set { Set(ref isInLinkable, value); }
		}

		/// <summary>Gets or sets whether links can start from the node</summary>
		public bool IsOutLinkable
		{
			get { return isOutLinkable; }
			set { Set(ref isOutLinkable, value); }
		}

		/// <summary>Gets or sets whether the node's captions are shown selected with it</summary>
		public bool IsCaptionsHilighted
		{
			get { return isCaptionsHilighted; }
			set { Set(ref isCaptionsHilighted, value); }
		}

		/// <summary>True when the node has pins</summary>
		public bool ShouldSerializePins()
		{
			return pins != null && pins.Count > 0;
		}

		/// <summary>Gets the node at the other end of a link of this node</summary>
		public Node GetLinkedNode(Link link)
		{
			return link.Org == this ? link.Dst : link.Org;
		}

		/// <summary>Gets the position of a pin in diagram coordinates</summary>
		internal PointF GetPinPoint(int index)
		{
			PointF pin = pins[index];
			RectangleF r = Bounds;
			return new PointF(r.X + r.Width * pin.X / 100, r.Y + r.Height * pin.Y / 100);
		}

		/// <summary>True when index is a pin of this node</summary>
		internal bool HasPin(int index)
		{
			return pins != null && index >= 0 && index < pins.Count;
		}

		/// <summary>
		/// Gets the point where the line from the centre of the node towards target leaves its
		/// outline; the centre when target is inside.
		/// </summary>
		internal PointF GetOutlinePoint(PointF target)
		{
			RectangleF r = Bounds;
			PointF c = new PointF(r.X + r.Width / 2, r.Y + r.Height / 2);
			PointF best = c;
			float bestT = -1;
			using (GraphicsPath path = GetShapePath())
			{
				path.Flatten();
				PointF[] pts = path.PathPoints;
				byte[] types = path.PathTypes;
				int start = 0;
				for (int i = 0; i < pts.Length; i++)
				{
					bool last = i == pts.Length - 1 || (types[i + 1] & 0x7) == 0;
					PointF b = last ? pts[start] : pts[i + 1];
					float t;
					if (Geometry.Intersect(c, target, pts[i], b, out t) && t > bestT)
					{
						bestT = t;
						best = new PointF(c.X + (target.X - c.X) * t, c.Y + (target.Y - c.Y) * t);
					}
					if (last)
						start = i + 1;
				}
			}
			return best;
		}

		internal override void OnBoundsChanged(PointF oldLocation)
		{
			UpdateLinks();
			foreach (Caption caption in captions)
				caption.FollowOwner();
			LayoutDockedCaptions();
		}

		internal override void OnShapeChanged()
		{
			UpdateLinks();
		}

		/// <summary>Puts the ends of the node's links on its outline or pins</summary>
		internal void UpdateLinks()
		{
			foreach (Link link in links)
				link.UpdateEnds();
		}

		/// <summary>
		/// Places the docked captions inside the box in the order they were added; the Fill
		/// captions take what is left.
		/// </summary>
		internal void LayoutDockedCaptions()
		{
			RectangleF rest = Bounds;
			foreach (Caption c in captions)
			{
				SizeF s = c.Size;
				switch (c.Dock)
				{
					case System.Windows.Forms.DockStyle.Top:
						c.Place(new RectangleF(rest.X, rest.Y, rest.Width, s.Height));
						rest.Y += s.Height;
						rest.Height -= s.Height;
						break;
					case System.Windows.Forms.DockStyle.Bottom:
						c.Place(new RectangleF(rest.X, rest.Bottom - s.Height, rest.Width, s.Height));
						rest.Height -= s.Height;
						break;
					case System.Windows.Forms.DockStyle.Left:
						c.Place(new RectangleF(rest.X, rest.Y, s.Width, rest.Height));
						rest.X += s.Width;
						rest.Width -= s.Width;
						break;
					case System.Windows.Forms.DockStyle.Right:
						c.Place(new RectangleF(rest.Right - s.Width, rest.Y, s.Width, rest.Height));
						rest.Width -= s.Width;
						break;
				}
			}
			foreach (Caption c in captions)
			{
				if (c.Dock == System.Windows.Forms.DockStyle.Fill)
					c.Place(rest);
			}
		}

		internal override void CopyFrom(Item model)
		{
			base.CopyFrom(model);
			Node node = (Node)model;
			pins = node.pins == null ? null : new List<PointF>(node.pins);
			isInLinkable = node.isInLinkable;
			isOutLinkable = node.isOutLinkable;
			isCaptionsHilighted = node.isCaptionsHilighted;
		}
	}

	/// <summary>
	/// A named value of a node
	/// </summary>
	public class NodeProperty
	{
		/// <summary>Gets or sets the value</summary>
		public object Value { get; set; }
	}

	/// <summary>
	/// The named values of a node; reading a missing name creates it with a null value.
	/// Every node starts with "IsNotObstacle" set to "false".
	/// </summary>
	public class NodePropertyCollection
	{
		private readonly Dictionary<string, NodeProperty> values = new Dictionary<string, NodeProperty>();

		internal NodePropertyCollection()
		{
			this["IsNotObstacle"].Value = "false";
		}

		/// <summary>Gets the value of a name</summary>
		public NodeProperty this[string name]
		{
			get
			{
				NodeProperty property;
				if (!values.TryGetValue(name, out property))
				{
					property = new NodeProperty();
					values.Add(name, property);
				}
				return property;
			}
		}
	}
}
