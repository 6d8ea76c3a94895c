/*
 * xUnit checks of the fake camera. Init must report a 64 by 48, 24-bit format from the shipped
 * image, and capture must deliver at least three frames within two seconds. Padded strides must
 * survive odd widths, and removed handlers and StopCapture must stop delivery.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using Xunit;

namespace SYROFEN.Components.Tests
{
    public class CamComFakeTests
    {
		[Fact]
		public void InitAndCaptureHandFramesOfTheImage()
		{
			CamCom cam = new CamCom_Fake();
			cam.Init(640, 480, 30);
			int frames = 0;
			byte[] frame = null;
			cam.CameraUpdateEvent += buffer =>
			{
				frame = frame ?? buffer;
				Interlocked.Increment(ref frames);
			};
			cam.StartCapture();
			// Polls the shared counter for up to two seconds instead of sleeping a fixed time.
			Assert.True(SpinWait.SpinUntil(() => frames >= 3, 2000));
			cam.StopCapture();

			Assert.Equal(new[] { "Fake_Image" }, cam.GetCamNames());
			VideoInfo info = cam.camVideoInfo;
			Assert.Equal(new[] { 64, 48, 24, 192 }, new[] { info.Width, info.Height, info.Bits, info.Stride });
			Assert.Equal(PixelFormat.Format24bppRgb, info.VideoPixelFormat);
			// Buffer length is Stride times Height, 192 * 48 = 9216, and pixel (10, 2) starts at 2
			// * 192 + 10 * 3 = 414.
			Assert.Equal(192 * 48, frame.Length);
			// Pixel (10, 2) of the shipped image is B = 4x, G = 5y, R = 200, rows top-down.
			Assert.Equal(new byte[] { 40, 10, 200 }, new[] { frame[414], frame[415], frame[416] });
		}

		[Fact]
		public void InitKeepsThePaddedRowsOfAnOddImage()
		{
			string cwd = Directory.GetCurrentDirectory();
			// Works in a temp folder so Init finds the 5 by 2 image written as data/fakeImg.bmp
			// instead of the shipped one.
			Directory.SetCurrentDirectory(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "camcom", "data")).Parent.FullName);
			new Bitmap(5, 2).Save("data/fakeImg.bmp");
			CamCom cam = new CamCom_Fake();
			cam.Init(640, 480, 30);
			// Restores the working directory so other tests find the shipped image again.
			Directory.SetCurrentDirectory(cwd);
			// A 32-bit image 5 wide is handed as 24-bit rows of 15 bytes, padded to 16.
			Assert.Equal(16, cam.camVideoInfo.Stride);
		}

		[Fact]
		public void RemovedHandlerAndStopCaptureEndTheFrames()
		{
			CamCom cam = new CamCom_Fake();
			cam.Init(640, 480, 30);
			int removed = 0, kept = 0;
			Coordinator.CameraUpdateHandler gone = buffer => Interlocked.Increment(ref removed);
			cam.CameraUpdateEvent += gone;
			cam.CameraUpdateEvent += buffer => Interlocked.Increment(ref kept);
			cam.CameraUpdateEvent -= gone;
			cam.StartCapture();
			Assert.True(SpinWait.SpinUntil(() => kept >= 3, 2000));
			Assert.Equal(0, removed);

			cam.StopCapture();
			// Lets any frame already in flight land before the count is sampled.
			Thread.Sleep(100);
			int afterStop = kept;
			Thread.Sleep(200);
			Assert.Equal(afterStop, kept);
		}
    }
}
