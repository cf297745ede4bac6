using System;
using System.Drawing.Imaging;

namespace Norritia.Flow
{
	public partial class AddFlow
	{
		/// <summary>Returns a metafile of the diagram, or of the selected items when selectedOnly is true</summary>
		public Metafile ExportMetafile(bool selectedOnly, bool a, bool b)
		{
			throw new NotImplementedException();
		}

		/// <summary>Returns a metafile of the diagram, or of the selected items when selectedOnly is true</summary>
		public Metafile ExportMetafile(bool selectedOnly, bool a, bool b, bool c)
		{
			throw new NotImplementedException();
		}
	}
}
