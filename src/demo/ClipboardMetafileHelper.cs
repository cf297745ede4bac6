using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

namespace demo
{
    /// <summary>
    /// Puts an exported diagram on the clipboard through WinForms' Clipboard
    /// </summary>
    internal static class ClipboardMetafileHelper
    {
        /// <summary>
        /// Puts the metafile on the clipboard as an enhanced metafile where the platform can carry
        /// it, and always as a bitmap drawn from it. Returns false when the metafile cannot be drawn
        /// or the clipboard refuses the data.
        /// </summary>
        /// <param name="hWnd">Window asking for the copy; WinForms' Clipboard needs no owner window.</param>
        /// <param name="mf">The metafile to copy</param>
        public static bool PutEnhMetafileOnClipboard(IntPtr hWnd, Metafile mf)
        {
            if (mf == null)
            {
                return false;
            }
            try
            {
                DataObject data = new DataObject();
                data.SetData(DataFormats.Bitmap, new Bitmap(mf));
                // Mono's X11 clipboard serializes what it holds whenever the clipboard is read, and
                // it cannot save a Metafile: such a value would throw in the message loop at every
                // later read. So the metafile goes on only where it serializes.
                if (CanSerialize(mf))
                {
                    data.SetData(DataFormats.EnhancedMetafile, mf);
                }
                Clipboard.SetDataObject(data, true);
                return Clipboard.ContainsImage();
            }
            catch (Exception e) when (IsDrawingFailure(e))
            {
                return false;
            }
        }

        /// <summary>
        /// GDI+ reports its failures as ArgumentException or ExternalException; the clipboard as
        /// ExternalException.
        /// </summary>
        private static bool IsDrawingFailure(Exception e)
        {
            return e is ArgumentException || e is ExternalException;
        }

        private static bool CanSerialize(Metafile mf)
        {
            try
            {
                new BinaryFormatter().Serialize(Stream.Null, mf);
                return true;
            }
            catch (Exception e) when (IsDrawingFailure(e))
            {
                return false;
            }
        }
    }
}
