/*
 * Frame layout: pixel size, Bits per pixel and Stride, the padded bytes per row.
 */
using System.Drawing.Imaging;

namespace SYROFEN.Components
{
    public struct VideoInfo
    {
		#region "MEMBERS"
		public int Width;
		public int Height;
		public int Bits;
		public int Stride;
		public PixelFormat VideoPixelFormat;
		#endregion
    }
}
