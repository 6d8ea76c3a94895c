/*
 * Stands in for a camera by loading one bitmap from the data folder in Init, copying its 24-bit
 * pixels into a byte buffer, and then, once StartCapture starts a timer, passing that same buffer
 * to the subscribed handlers on each tick, roughly 30 times a second. Init has to run before
 * StartCapture, or the handlers receive null. StopCapture clears the buffer, so a restart needs
 * another Init.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Timers;
using SYROFEN.Components;
using System.Runtime.InteropServices;
using System.IO;
using SYROFEN.Components.Coordinator;

namespace SYROFEN.Components
{
    public class CamCom_Fake : CamCom
    {
		#region "MEMBERS"
		private Coordinator.CameraUpdateHandler cameraUpdateHandler;
		private byte[] vidBuffer;
		private System.Timers.Timer fakeTimer;
		#endregion

		#region "EVENTS"
		override public event Coordinator.CameraUpdateHandler CameraUpdateEvent
		{ 
			// Synchronized locks on the instance, so concurrent subscribe and unsubscribe calls
			// cannot lose a handler.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { cameraUpdateHandler += value; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { cameraUpdateHandler -= value; }
		}
		#endregion
		
		#region "FUNCTIONS"
		public override string[] GetCamNames()
		{
			string[] s = { "Fake_Image" };
			return s;
		}

		public override void Init(int screenWidth, int screenHeight, int frameRate)
		{
			Bitmap fakeBmp = new Bitmap(Path.Combine(Directory.GetCurrentDirectory(), "data", "fakeImg.bmp"));
			camVideoInfo.Height = fakeBmp.Height;
			camVideoInfo.VideoPixelFormat = PixelFormat.Format24bppRgb;
			camVideoInfo.Width = fakeBmp.Width;
			camVideoInfo.Bits = 24;

			// Locking with Format24bppRgb converts the file's pixels to 24-bit rows, matching the
			// Bits value set above.
			BitmapData lockedBits = fakeBmp.LockBits(new Rectangle(0, 0, fakeBmp.Width, fakeBmp.Height), System.Drawing.Imaging.ImageLockMode.ReadOnly, camVideoInfo.VideoPixelFormat);
			// Stride is the locked 24-bit row with its padding; e.g. width 639 gives 1920
			// bytes per row.
			camVideoInfo.Stride = lockedBits.Stride;
			// The size includes row padding: height times stride, not width times three.
			vidBuffer = new byte[camVideoInfo.Stride * camVideoInfo.Height];
			Marshal.Copy(lockedBits.Scan0, vidBuffer, 0, vidBuffer.Length);
			fakeBmp.UnlockBits(lockedBits);
			fakeBmp.Dispose();
		}

		public override void SetSelectedIndex(int _sel)
		{
			selectedIndex = _sel;
		}

		public override void StartCapture()
		{
			fakeTimer.Start();
		}

		public override void StopCapture()
		{
			fakeTimer.Stop();
			vidBuffer = null;
		}
		#endregion

		#region "CONSTRUCTOR"
		public CamCom_Fake()
		{
			// A 33.33 ms interval gives about 30 ticks per second. Elapsed fires on a thread-pool
			// thread, so handlers run off the caller's thread.
			fakeTimer = new System.Timers.Timer(33.33);
			fakeTimer.Elapsed += new ElapsedEventHandler(fakeTimer_Elapsed);
		}
		#endregion

		#region "EVENTHANDLERS"
		private void fakeTimer_Elapsed(object sender, ElapsedEventArgs e)
		{
			if (cameraUpdateHandler != null)
			{
				cameraUpdateHandler?.Invoke(vidBuffer);
			}
		}
		#endregion
    }
}
