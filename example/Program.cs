/*
 * Selects and initialises the first camera of a fake source and prints its video format. It then
 * counts the frames that the update event delivers during one second of capture.
 */
using System;
using System.Threading;
using SYROFEN.Components;

namespace Example
{
    public static class Program
    {
		public static void Main()
		{
			CamCom cam = new CamCom_Fake();
			Console.WriteLine("Cameras: " + string.Join(", ", cam.GetCamNames()));
			cam.SetSelectedIndex(0);
			cam.Init(640, 480, 30);
			VideoInfo info = cam.camVideoInfo;
			Console.WriteLine("Format: " + info.Width + "x" + info.Height + " " + info.VideoPixelFormat + ", stride " + info.Stride);
			int frames = 0;
			byte[] frame = null;
			// Subscribed before StartCapture so the handler sees every frame, and it keeps only
			// the first buffer.
			cam.CameraUpdateEvent += buffer =>
			{
				// Interlocked because the handler may run on a capture thread.
				Interlocked.Increment(ref frames);
				frame = frame ?? buffer;
			};
			cam.StartCapture();
			Thread.Sleep(1000);
			cam.StopCapture();
			Console.WriteLine("Frames in a second: " + frames + ", " + frame.Length + " bytes each");
			Console.WriteLine("First pixel (B, G, R): " + frame[0] + ", " + frame[1] + ", " + frame[2]);
		}
    }
}
