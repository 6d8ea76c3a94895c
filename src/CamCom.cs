/*
 * Abstract camera source: pick a camera by index, call Init with a requested size and frame rate
 * to fill camVideoInfo, then start capture to receive buffers through CameraUpdateEvent.
 */
namespace SYROFEN.Components
{
    public abstract class CamCom
    {
		#region "MEMBERS"
		protected int selectedIndex;
		public VideoInfo camVideoInfo;
		#endregion

		#region "EVENTS"
		public abstract event Coordinator.CameraUpdateHandler CameraUpdateEvent;
		#endregion

		#region "FUNCTIONS"
		public abstract string[] GetCamNames();
		public abstract void Init(int screenWidth, int screenHeight, int frameRate);
		public abstract void SetSelectedIndex(int _sel);
		public abstract void StartCapture();
		public abstract void StopCapture();
		#endregion
    }
}
