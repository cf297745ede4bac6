namespace Norritia.Geometries
{
	/// <summary>
	/// Specifies node visual shape
	/// </summary>
	public enum NodeShapeStyle
	{
        /// <summary>
        /// Style : AlternateProcess
        /// </summary>
        AlternateProcess = 0,
        /// <summary>
        /// Style : Card
        /// </summary>
        Card = 1,
		/// <summary>
		/// Style : Collate
		/// </summary>
		Collate = 2,
		/// <summary>
		/// Style : Connector
		/// </summary>
		Connector = 3,
		/// <summary>
		/// Style : Data
		/// </summary>
		Data = 4,
		/// <summary>
		/// Style : Decision
		/// </summary>
		Decision = 5,
		/// <summary>
		/// Style : Delay
		/// </summary>
		Delay = 6,
		/// <summary>
		/// Style : DirectAccessStorage
		/// </summary>
		DirectAccessStorage = 7,
		/// <summary>
		/// Style : Display
		/// </summary>
		Display = 8,
		/// <summary>
		/// Style : Document
		/// </summary>
		Document = 9,
		/// <summary>
		/// Style : circe or ellipse
		/// </summary>
		Ellipse = 10,
		/// <summary>
		/// Style : Extract
		/// </summary>
		Extract = 11,
		/// <summary>
		/// Style : hexagon
		/// </summary>
		Hexagon = 12,
		/// <summary>
		/// Style : InternalStorage
		/// </summary>
		InternalStorage = 13,
		/// <summary>
		/// Style : losange
		/// </summary>
		Losange = 14,
		/// <summary>
		/// Style : MagneticDisk
		/// </summary>
		MagneticDisk = 15,
		/// <summary>
		/// Style : ManualInput
		/// </summary>
		ManualInput = 16,
		/// <summary>
		/// Style : ManualOperation
		/// </summary>
		ManualOperation = 17,
		/// <summary>
		/// Style : Merge
		/// </summary>
		Merge = 18,
		/// <summary>
		/// Style : MultiDocument
		/// </summary>
		MultiDocument = 19,
		/// <summary>
		/// Style : octogon
		/// </summary>
		Octogon = 20,
		/// <summary>
		/// Style : OffPageConnection
		/// </summary>
		OffPageConnection = 21,
		/// <summary>
		/// Style : Or
		/// </summary>
		Or = 22,
		/// <summary>
		/// Style : OrGate
		/// </summary>
		OrGate = 23,
		/// <summary>
		/// Style : pentagon
		/// </summary>
		Pentagon = 24,
		/// <summary>
		/// Style : PredefinedProcess
		/// </summary>
		PredefinedProcess = 25,
		/// <summary>
		/// Style : Preparation
		/// </summary>
		Preparation = 26,
		/// <summary>
		/// Style : Process
		/// </summary>
		Process = 27,
		/// <summary>
		/// Style : ProcessIso9000
		/// </summary>
		ProcessIso9000 = 28,
		/// <summary>
		/// Style : PunchedTape
		/// </summary>
		PunchedTape = 29,
		/// <summary>
		/// Style : Rectangle
		/// </summary>
		Rectangle = 30,
		/// <summary>
		/// Style : RoundRect or PILL
		/// </summary>
		RoundRect = 31,
		/// <summary>
		/// Style : SequentialAccessStorage
		/// </summary>
		SequentialAccessStorage = 32,
		/// <summary>
		/// Style : StoredData
		/// </summary>
		StoredData = 33,
		/// <summary>
		/// Style : SummingJunction
		/// </summary>
		SummingJunction = 34,
		/// <summary>
		/// Style : Sort
		/// </summary>
		Sort = 35,
		/// <summary>
		/// Style : Termination
		/// </summary>
		Termination = 36,
		/// <summary>
		/// Style : Transport
		/// </summary>
		Transport = 37,
		/// <summary>
		/// Style : Triangle
		/// </summary>
		Triangle = 38,
		/// <summary>
		/// Style : TriangleRectangle
		/// </summary>
		TriangleRectangle = 39
	}
}
