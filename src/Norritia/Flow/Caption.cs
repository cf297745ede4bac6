using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Norritia.Flow
{
	/// <summary>
	/// A caption: a box with text and image, free or owned by a node or a link. An owned caption
	/// follows its owner; docked, it fills a side of its owner node.
	/// </summary>
	public class Caption : BoxItem
	{
		private Item owner;
		private DockStyle dock = DockStyle.None;
		private float anchorPositionOnLink = 0.5f;
		/// <summary>Location less the owner's reference point</summary>
		private SizeF offset;
		private bool following;

		/// <summary>Creates a caption with the default look</summary>
		public Caption()
		{
		}

		/// <summary>
		/// Creates a caption with the look of the control's CaptionModel. The caption is not added to the control.
		/// </summary>
		public Caption(float left, float top, float width, float height, string text, Item owner, AddFlow addflow)
			: this(left, top, width, height, text, owner, addflow == null ? null : addflow.CaptionModel)
		{
		}

		/// <summary>
		/// Creates a caption with the look of a model caption
		/// </summary>
		public Caption(float left, float top, float width, float height, string text, Item owner, Caption model)
		{
			if (model != null)
				CopyFrom(model);
			Location = new PointF(left, top);
			Size = new SizeF(width, height);
			Text = text;
			this.owner = owner;
		}

		/// <summary>Gets or sets the node or link that owns the caption, or null</summary>
		[Browsable(false)]
		public Item Owner
		{
			get { return owner; }
			set
			{
				if (owner == value)
					return;
				if (addflow != null)
				{
					if (owner != null)
						owner.captions.Remove(this);
					if (value != null)
						value.captions.Add(this);
				}
				Set(ref owner, value);
				Attach();
			}
		}

		/// <summary>Gets or sets the side of the owner node the caption fills</summary>
		public DockStyle Dock
		{
			get { return dock; }
			set { Set(ref dock, value); Attach(); }
		}

		/// <summary>Gets or sets where on its owner link the caption is kept, from 0 (origin) to 1 (destination)</summary>
		public float AnchorPositionOnLink
		{
			get { return anchorPositionOnLink; }
			set
			{
				Set(ref anchorPositionOnLink, value);
				FollowOwner();
			}
		}

		/// <summary>
		/// Keeps the offset between the caption and its owner, and lays out the owner's docked
		/// captions. Called when the caption is added and when its owner or dock changes.
		/// </summary>
		internal void Attach()
		{
			if (addflow == null || owner == null)
				return;
			offset = new SizeF(Location.X - OwnerPoint().X, Location.Y - OwnerPoint().Y);
			if (owner is Node)
				((Node)owner).LayoutDockedCaptions();
		}

		/// <summary>Moves the caption with its owner</summary>
		internal void FollowOwner()
		{
			if (addflow == null || owner == null || (dock != DockStyle.None && owner is Node))
				return;
			PointF p = OwnerPoint();
			Place(new RectangleF(p.X + offset.Width, p.Y + offset.Height, Size.Width, Size.Height));
		}

		/// <summary>Moves the caption for its owner, keeping the offset</summary>
		internal void Place(RectangleF rc)
		{
			following = true;
			SetBounds(rc);
			following = false;
		}

		/// <summary>The owner's top left corner, or the anchor point on the owner link</summary>
		private PointF OwnerPoint()
		{
			Node node = owner as Node;
			if (node != null)
				return node.Location;
			PointF a, b;
			return Geometry.PointAt(((Link)owner).GetPathPoints(), anchorPositionOnLink, out a, out b);
		}

		internal override void OnBoundsChanged(PointF oldLocation)
		{
			if (!following)
				Attach();
		}

		internal override void CopyFrom(Item model)
		{
			base.CopyFrom(model);
			Caption caption = (Caption)model;
			dock = caption.dock;
			anchorPositionOnLink = caption.anchorPositionOnLink;
		}
	}
}
