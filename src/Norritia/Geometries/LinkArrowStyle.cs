namespace Norritia.Geometries
{
	/// <summary>
	/// Specifies link arrow style
	/// </summary>
	public enum LinkArrowStyle
	{
        /// <summary>
        /// Style : None
        /// </summary>
        None,
        /// <summary>
        /// Style : Circle
        /// </summary>
        Circle = 1,
		/// <summary>
		/// Style : pointed
		/// </summary>
		Arrow = 2,
		/// <summary>
		/// Style : arrow with a fork
		/// </summary>
		Fork = 3,
		/// <summary>
		/// Style : fork closed
		/// </summary>
		ClosedFork = 4,
		/// <summary>
		/// Style : losange
		/// </summary>
		Losange = 5,
		/// <summary>
		/// Style : "many" relationship (in entity relationship diagrams)
		/// </summary>
		Many = 6,
		/// <summary>
		/// Style : "many optional" relationship (in entity relationship diagrams)
		/// </summary>
		ManyOptional = 7,
		/// <summary>
		/// Style : "one" relationship (in entity relationship diagrams)
		/// </summary>
		One = 8,
		/// <summary>
		/// Style : "one optional" relationship (in entity relationship diagrams)
		/// </summary>
		OneOptional = 9,
        /// <summary>
        /// Style : "one or many" relationship (in entity relationship diagrams)
        /// </summary>
        OneOrMany = 10,
        /// <summary>
        /// Style : opened arrow
        /// </summary>
        OpenedArrow = 11,
        /// <summary>
        /// Style : half arrow
        /// </summary>
        HalfArrow = 12,
        /// <summary>
        /// Style : opened half arrow
        /// </summary>
        OpenedHalfArrow = 13,
        /// <summary>
        /// Style : pointed,without the line connected at the end of the line
        /// </summary>
        Arrow2 = 14
	}

}
