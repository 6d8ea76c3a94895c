/*
 * Receives one captured frame as raw pixel bytes, laid out as camVideoInfo describes.
 */
namespace SYROFEN.Components.Coordinator
{
    public delegate void CameraUpdateHandler(byte[] buffer);
}
