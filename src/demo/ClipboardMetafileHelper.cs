using System;
using System.Drawing;
using System.Drawing.Imaging;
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
        /// it, and always as a bitmap drawn from it. Returns whether the clipboard holds the picture.
        /// </summary>
        /// <param name="hWnd">Window asking for the copy; WinForms' Clipboard needs no owner window.</param>
        /// <param name="mf">The metafile to copy</param>
        public static bool PutEnhMetafileOnClipboard(IntPtr hWnd, Metafile mf)
        {
            DataObject data = new DataObject();
            data.SetData(DataFormats.Bitmap, new Bitmap(mf));
            // Mono's X11 clipboard serializes what it holds whenever the clipboard is read, and it
            // cannot save a Metafile: such a value would throw at every later read.
            if (Type.GetType("Mono.Runtime") == null)
                data.SetData(DataFormats.EnhancedMetafile, mf);
            Clipboard.SetDataObject(data, true);
            return Clipboard.ContainsImage();
        }
    }
}
