/*
 * Receives the image bytes from a camera capture, decodes them into a Bitmap and passes it to the
 * main activity; any failure is only written to the console.
 */
using Android.Content;
using Android.Graphics;
using Android.Hardware;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Java.IO;
using Java.Lang;
using System;


namespace ELRONIA
{
    /// <summary>
    /// Derives from Java.Lang.Object so it can implement the Java callback interface and be handed
    /// to the camera.
    /// </summary>
    class PictureHandler : Java.Lang.Object, Android.Hardware.Camera.IPictureCallback
    {
        MainNornelioActivity _mainNornelioActivity;

        public PictureHandler(MainNornelioActivity mainNornelioActivity)
        {
            _mainNornelioActivity = mainNornelioActivity;
        }

        /// <summary>
        /// A picture has been taken
        /// </summary>
        /// <param name="data"></param>
        /// <param name="camera"></param>
        public void OnPictureTaken(byte[] data, Android.Hardware.Camera camera)
        {
            try
            {
                // DecodeByteArray returns null for bytes it cannot decode, and that null reaches
                // TakenPhoto unchanged.
                Bitmap selectedimage = BitmapFactory.DecodeByteArray(data, 0, data.Length);
                data = null;
                
                System.Console.WriteLine("OnPictureTaken");
                _mainNornelioActivity.TakenPhoto(selectedimage, true);
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine("OnPictureTaken Error: "+ex.Message);
            }
        }
    }

    
}
