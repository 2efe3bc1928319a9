/*
 * Hosts an OpenGL ES 2.0 surface and forwards every editing setting to a MultiTextureRenderer that
 * it creates and owns. The view draws only when asked, so each setter that changes the picture
 * calls the renderer and then RequestRender. Camera start and restart are instead queued with
 * QueueEvent so they run on the renderer's thread. The view is always measured as a square, and it
 * stops or restarts the camera on pause and resume only while the renderer is in camera mode.
 */
using System;

using Android.Content;
using Android.Opengl;
using Android.Hardware;
using Android.Graphics;
using Android.Util;

using Java.Lang;
using Javax.Microedition.Khronos.Egl;

namespace ELRONIA
{
	class MultiTextureSurfaceView : GLSurfaceView
	{
		MultiTextureRenderer _renderer;
		int _size;
		MainNornelioActivity _mainNornelioActivity;

		public MultiTextureRenderer Renderer
		{
			get
			{
				return _renderer;
			}
		}

		public MultiTextureRenderMode MultiTextureRenderMode
		{
			get
			{
				return _renderer.MultiTextureRenderMode;
			}
			set
			{
				_renderer.MultiTextureRenderMode = value;
			}
		}

		public MainNornelioActivity MainNornelioActivity
		{
			get
			{
				return _mainNornelioActivity;
			}
		}

		public MultiTextureSurfaceView(MainNornelioActivity mainNornelioActivity)
			: base(mainNornelioActivity)
		{
			_mainNornelioActivity = mainNornelioActivity;

			// create an OpenGL ES 2.0 context
			SetEGLContextClientVersion(2);

			// the renderer
			_renderer = new MultiTextureRenderer(this);
			SetRenderer(_renderer);

			// The drawing buffer stays 640 by 640 whatever size the view is laid out at, and the
			// surface scales it to the view.
			Holder.SetFixedSize(640, 640);

			// Nothing redraws on its own: a frame is produced only after RequestRender, which is
			// why the setters below call it.
			RenderMode = Rendermode.WhenDirty;
		}

		protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
		{
			base.OnMeasure(widthMeasureSpec, heightMeasureSpec);

			int width = MeasureSpec.GetSize(widthMeasureSpec);
			int height = MeasureSpec.GetSize(heightMeasureSpec);

			// The view is made square from its smaller side, so a 1080 by 1500 space gives 1080,
			// and the renderer is told the same value.
			_size = System.Math.Min(width, height);
			_renderer.MinDimension = _size;

			SetMeasuredDimension(_size, _size);
		}

		public override void OnPause()
		{
			base.OnPause();

			// The camera is stopped only if it was in use; in other modes, pausing leaves the
			// renderer alone.
			if (_renderer.MultiTextureRenderMode == MultiTextureRenderMode.Camera)
			{
				_renderer.StopCamera();
			}
		}

		public override void OnResume()
		{
			base.OnResume();

			if (_renderer.MultiTextureRenderMode == MultiTextureRenderMode.Camera)
			{
				_renderer.InitCamera();
			}
		}

		public Bitmap Capture()
		{
			return null;
		}

		public void SetHSL(float hue, float sat, float lit)
		{
			_renderer.SetHSL(hue, sat, lit);

			RequestRender();
		}

		public void SetMirrorType(MirrorType mirrorType)
		{
			// Choosing a mirror clears any overlay first, so after this call the mirror is drawn
			// without an overlay.
			_renderer.SetOverlayType(OverlayType.None);
			_renderer.SetMirrorType(mirrorType);

			RequestRender();
		}

		public void SetMirrorOffset(float mirrorOffset)
		{
			_renderer.SetMirrorOffset(mirrorOffset);

			RequestRender();
		}

		public void SetBitmap(Bitmap bitmap, int index)
		{
			_renderer.SetBitmap(bitmap, index);
		}

		public void SetFrame(string assetString)
		{
			_renderer.SetFrame(assetString);

			RequestRender();
		}

		public void SetFilter(string assetString, FilterBlend filterBlend)
		{
			_renderer.SetFilter(assetString, filterBlend);

			RequestRender();
		}

		public void SetFilterHue(float hue)
		{
			_renderer.SetFilterHue(hue);

			RequestRender();
		}

		public void RestartCamera()
		{
			// QueueEvent runs the restart on the renderer's thread rather than the UI thread.
			QueueEvent(() =>
			{
				_renderer.RestartCamera();
			});
		}

		public void SetOverlayType(OverlayType overlayType)
		{
			_renderer.SetOverlayType(overlayType);

			RequestRender();
		}

		public void SetOverlayAlpha(float overlayAlpha)
		{
			_renderer.SetOverlayAlpha(overlayAlpha);

			RequestRender();
		}

		public void SaveBitmap()
		{
			_renderer.SaveBitmap();

			RequestRender();
		}

		public void TakePhoto()
		{
			_renderer.TakePhoto();
		}

		public void InitCamera()
		{
			QueueEvent(() =>
			{
				_renderer.InitCamera();
				// The mode switches to Camera only after InitCamera returns, and from then on
				// OnPause and OnResume stop and start the camera.
				_renderer.MultiTextureRenderMode = MultiTextureRenderMode.Camera;
			});
		}
	}
}
