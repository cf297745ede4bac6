using System;
using System.ComponentModel;
using System.Drawing;

namespace Norritia.Flow
{
	/// <summary>
	/// Data of the SelectionChange event
	/// </summary>
	public class SelectionChangeArgs : EventArgs
	{
	}

	/// <summary>
	/// Data of the BeforeAddNode event: the node the user is drawing. Cancel it to add nothing,
	/// or change Size to give the new node another size.
	/// </summary>
	public class BeforeAddNodeEventArgs : EventArgs
	{
		/// <summary>Creates the data of a node drawn at location with size</summary>
		public BeforeAddNodeEventArgs(PointF location, SizeF size)
		{
			Cancel = new CancelEventArgs();
			Location = location;
			Size = size;
		}

		/// <summary>Gets the cancel flag</summary>
		public CancelEventArgs Cancel { get; private set; }

		/// <summary>Gets the top left corner of the new node</summary>
		public PointF Location { get; private set; }

		/// <summary>Gets or sets the size of the new node</summary>
		public SizeF Size { get; set; }
	}

	/// <summary>
	/// Data of the AfterAddLink event
	/// </summary>
	public class AfterAddLinkEventArgs : EventArgs
	{
		/// <summary>Creates the data of an added link</summary>
		public AfterAddLinkEventArgs(Link link)
		{
			Link = link;
		}

		/// <summary>Gets the link the user added</summary>
		public Link Link { get; private set; }
	}

	/// <summary>
	/// Data of the OwnerDraw event: the item to draw and the Graphics to draw it on, in diagram
	/// coordinates
	/// </summary>
	public class OwnerDrawEventArgs : EventArgs
	{
		/// <summary>Creates the data for an item</summary>
		public OwnerDrawEventArgs(Graphics graphics, Item item)
		{
			Graphics = graphics;
			Item = item;
		}

		/// <summary>Gets the Graphics to draw on</summary>
		public Graphics Graphics { get; private set; }

		/// <summary>Gets the item to draw</summary>
		public Item Item { get; private set; }
	}
}
