namespace Norritia.Flow
{
	/// <summary>
	/// Specifies what the mouse does in the control
	/// </summary>
	public enum MouseAction
	{
		/// <summary>Selects, moves and resizes items, stretches and reconnects links</summary>
		maSelect,
		/// <summary>Scrolls the view</summary>
		maPan,
		/// <summary>Zooms in (out with the Shift key)</summary>
		maZoom,
		/// <summary>Draws nodes on empty space and links from node to node</summary>
		maNode,
		/// <summary>Draws captions</summary>
		maCaption
	}

	/// <summary>
	/// Specifies how the grid is drawn
	/// </summary>
	public enum GridStyle
	{
		/// <summary>Small dots at each grid point</summary>
		Dots,
		/// <summary>A single pixel at each grid point</summary>
		Dot,
		/// <summary>Solid lines</summary>
		Lines,
		/// <summary>Dotted lines</summary>
		Ruled,
		/// <summary>Small crosses at each grid point</summary>
		Cross,
		/// <summary>Larger square points at each grid point</summary>
		Point,
	}

	/// <summary>
	/// Specifies the shape of a node or a caption
	/// </summary>
	public enum ShapeFamily
	{
		/// <summary>Rectangle</summary>
		Rectangle,
		/// <summary>Rectangle with rounded corners</summary>
		RoundedRectangle,
		/// <summary>Ellipse</summary>
		Ellipse,
		/// <summary>Rectangle with slightly rounded corners</summary>
		RectangularArea,
		/// <summary>Rectangle whose short sides are half circles</summary>
		Roundness,
		/// <summary>Rectangle filled without outline</summary>
		Plain,
		/// <summary>Rectangle outline without fill</summary>
		Frame,
		/// <summary>The item's GraphicsPath</summary>
		Shape,
		/// <summary>Text and image only</summary>
		Label,
		/// <summary>The item's GraphicsPath</summary>
		UserDefined
	}

	/// <summary>
	/// Specifies the shadow of an item
	/// </summary>
	public enum ShadowStyle
	{
		/// <summary>No shadow</summary>
		NoShadow,
		/// <summary>A shadow lying on the ground behind the item</summary>
		Ground,
		/// <summary>A shadow shifted to the right and the bottom</summary>
		RightBottom
	}

	/// <summary>
	/// Specifies how the text background is drawn
	/// </summary>
	public enum BackMode
	{
		/// <summary>The item's own background</summary>
		Normal,
		/// <summary>A box of the fill colour behind the text</summary>
		Opaque,
		/// <summary>No background behind the text</summary>
		Transparent
	}

	/// <summary>
	/// Specifies where the text is drawn in an item
	/// </summary>
	public enum TextPosition
	{
		/// <summary>Left top</summary>
		LeftTop,
		/// <summary>Left middle</summary>
		LeftMiddle,
		/// <summary>Left bottom</summary>
		LeftBottom,
		/// <summary>Right top</summary>
		RightTop,
		/// <summary>Right middle</summary>
		RightMiddle,
		/// <summary>Right bottom</summary>
		RightBottom,
		/// <summary>Center top</summary>
		CenterTop,
		/// <summary>Center middle</summary>
		CenterMiddle,
		/// <summary>Center bottom</summary>
		CenterBottom,
		/// <summary>Centered at the top, with the image in the space below the text</summary>
		InsideTop
	}

	/// <summary>
	/// Specifies where the image is drawn in an item
	/// </summary>
	public enum ImagePosition
	{
		/// <summary>Left top</summary>
		LeftTop,
		/// <summary>Left middle</summary>
		LeftMiddle,
		/// <summary>Left bottom</summary>
		LeftBottom,
		/// <summary>Right top</summary>
		RightTop,
		/// <summary>Right middle</summary>
		RightMiddle,
		/// <summary>Right bottom</summary>
		RightBottom,
		/// <summary>Center top</summary>
		CenterTop,
		/// <summary>Center middle</summary>
		CenterMiddle,
		/// <summary>Center bottom</summary>
		CenterBottom
	}

	/// <summary>
	/// Specifies how a link is drawn through its points
	/// </summary>
	public enum LineStyle
	{
		/// <summary>Straight segments</summary>
		Normal,
		/// <summary>Straight segments</summary>
		Polyline,
		/// <summary>Bezier curves: each inner pair of points are control points</summary>
		Bezier,
		/// <summary>A smooth curve through every point</summary>
		Spline,
		/// <summary>A vertical then a horizontal segment</summary>
		VH,
		/// <summary>Horizontal and vertical segments</summary>
		Orthogonal,
		/// <summary>Horizontal and vertical segments set by the caller</summary>
		OrthogonalSegment,
		/// <summary>Straight segments through at least two inner points</summary>
		CompatibilityLink,
		/// <summary>A circular arc</summary>
		Arc
	}

	/// <summary>
	/// Identifies an undoable action
	/// </summary>
	public enum Action
	{
		/// <summary>No action</summary>
		cmNone = 0,
		/// <summary>Change of a link's origin</summary>
		cmOrgLink,
		/// <summary>Deletion</summary>
		cmDelete,
		/// <summary>Creation of a link</summary>
		cmCreateLink,
		/// <summary>Change of a link's destination</summary>
		cmDestLink,
		/// <summary>Creation of a node</summary>
		cmCreateNode,
		/// <summary>Change of a link's points</summary>
		cmStretchLink,
		/// <summary>Layout of the nodes</summary>
		cmLayout,
		/// <summary>Paste</summary>
		cmPaste,
		/// <summary>Items sent to the back</summary>
		cmZOrderSendToBack,
		/// <summary>Items brought to the front</summary>
		cmZOrderBringToFront,
		/// <summary>Creation of a caption</summary>
		cmCreateCaption,
		/// <summary>Items moved</summary>
		cmMove,
		/// <summary>Item resized</summary>
		cmResize,
		/// <summary>Change of an item property</summary>
		cmModify
	}
}
