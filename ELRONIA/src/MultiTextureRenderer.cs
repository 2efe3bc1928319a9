/*
 * Draws the editor's square surface (a 640 by 640 buffer) on the GL thread. In Camera mode it shows
 * the camera preview that the camera writes into a SurfaceTexture, turned by the camera's
 * orientation (and mirrored for the front camera) and cropped square. In OpenGL mode it composes
 * the picture: the photo through HSL and then the mirror, the second photo blended over it by the
 * overlay type, the filter texture blended Screen or Multiply and tinted by its hue, then the frame.
 * The watermark (top-right corner) and, in OpenGL mode, the lock are drawn on top while asked for.
 * Setters only store values; textures are made or replaced when the next frame is drawn. SaveBitmap
 * reads that next frame back and hands it upright to the activity.
 */
using System;
using System.IO;

using Android.Graphics;
using Android.Hardware;
using Android.Opengl;
using Java.Nio;
using Javax.Microedition.Khronos.Egl;
using Javax.Microedition.Khronos.Opengles;

namespace ELRONIA
{
	class MultiTextureRenderer : Java.Lang.Object, GLSurfaceView.IRenderer, SurfaceTexture.IOnFrameAvailableListener
	{
		const int PictureSize = 640;

		readonly MultiTextureSurfaceView _view;
		readonly object _cameraLock = new object ();

		// Settings, set from the UI thread or through QueueEvent.
		float _hue = 0.0f, _saturation = 1.0f, _lightness = 1.0f, _filterHue = 0.0f;
		float _mirrorOffset = 0.25f, _overlayAlpha = 0.5f;
		MirrorType _mirrorType = MirrorType.None;
		OverlayType _overlayType = OverlayType.None;
		readonly Bitmap[] _newPhotos = new Bitmap[2];
		string _filterAsset = string.Empty, _frameAsset = string.Empty;
		bool _filterChanged, _frameChanged, _saveRequested, _renderWatermark, _renderLock;
		volatile bool _frameAvailable;

		// Camera
		Camera _camera;
		int _cameraId = 0;
		bool _frontFacing;
		int _previewWidth = 1, _previewHeight = 1;

		// GL objects, made on the GL thread.
		SurfaceTexture _surfaceTexture;
		int _cameraTexture;
		bool _hasPreviewFrame;
		readonly float[] _surfaceMatrix = new float[16];
		readonly int[] _photoTextures = new int[2];
		int _filterTexture, _frameTexture, _watermarkTexture, _lockTexture;
		readonly int[] _framebuffers = new int[2];
		readonly int[] _framebufferTextures = new int[2];

		int _basicProgram, _hslProgram, _surfaceProgram;
		BasicGLTextureHandle _basicHandle;
		HSLTextureHandle _hslHandle;
		SurfaceGLTextureHandle _surfaceHandle;
		readonly int[] _mirrorPrograms = new int[4];
		readonly MirrorTextureHandle[] _mirrorHandles = new MirrorTextureHandle[4];
		readonly int[] _overlayPrograms = new int[7];
		readonly BlendGLTextureHandle[] _overlayHandles = new BlendGLTextureHandle[7];

		// The whole surface; texture coordinates for GL's bottom-up textures (the photos and the
		// passes between programs) and for pictures uploaded top row first (assets).
		readonly FloatBuffer _quad = GLES20Helper.BuildFloatBuffer (new float[] { -1, -1, 1, -1, -1, 1, 1, 1 });
		readonly FloatBuffer _texCoords = GLES20Helper.BuildFloatBuffer (new float[] { 0, 0, 1, 0, 0, 1, 1, 1 });
		readonly FloatBuffer _assetTexCoords = GLES20Helper.BuildFloatBuffer (new float[] { 0, 1, 1, 1, 0, 0, 1, 0 });
		// The watermark takes the top-right fifth of the picture (x >= 0.8, y <= 0.2), where a touch
		// opens the unlock screen; the lock sits in the middle.
		readonly FloatBuffer _watermarkQuad = GLES20Helper.BuildFloatBuffer (new float[] { 0.6f, 0.6f, 1, 0.6f, 0.6f, 1, 1, 1 });
		readonly FloatBuffer _lockQuad = GLES20Helper.BuildFloatBuffer (new float[] { -0.25f, -0.25f, 0.25f, -0.25f, -0.25f, 0.25f, 0.25f, 0.25f });

		public MultiTextureRenderer (MultiTextureSurfaceView view)
		{
			_view = view;
		}

		MultiTextureRenderMode _renderMode;

		/// <summary>Camera shows the preview; OpenGL shows the picture, and the camera is let go until InitCamera.</summary>
		public MultiTextureRenderMode MultiTextureRenderMode {
			get { return _renderMode; }
			set {
				_renderMode = value;
				if (value == MultiTextureRenderMode.OpenGL)
					StopCamera ();
			}
		}

		/// <summary>The side of the square view in pixels; the picture itself stays 640 by 640.</summary>
		public int MinDimension { get; set; }

		public bool FlashOn { get; private set; }

		/// <summary>The open camera's CameraInfo.Orientation: how far its image turns clockwise to stand upright.</summary>
		public int CameraOrientation { get; private set; }

		public FilterBlend FilterBlend { get; private set; }

		public bool RenderWatermark {
			get { return _renderWatermark; }
			set { _renderWatermark = value; _view.RequestRender (); }
		}

		public bool RenderLock {
			get { return _renderLock; }
			set { _renderLock = value; _view.RequestRender (); }
		}

		#region Settings

		/// <summary>Index 0 is the photo, 1 the overlay's second photo; the bitmap is flipped vertically, as GL textures are stored.</summary>
		public void SetBitmap (Bitmap bitmap, int index)
		{
			lock (_newPhotos)
				_newPhotos[index] = bitmap;
		}

		public void SetHSL (float hue, float saturation, float lightness)
		{
			_hue = hue;
			_saturation = saturation;
			_lightness = lightness;
		}

		public void SetMirrorType (MirrorType mirrorType)
		{
			_mirrorType = mirrorType;
		}

		public void SetMirrorOffset (float mirrorOffset)
		{
			_mirrorOffset = mirrorOffset;
		}

		public void SetOverlayType (OverlayType overlayType)
		{
			_overlayType = overlayType;
		}

		public void SetOverlayAlpha (float overlayAlpha)
		{
			_overlayAlpha = overlayAlpha;
		}

		/// <summary>An empty asset removes the filter.</summary>
		public void SetFilter (string assetString, FilterBlend filterBlend)
		{
			_filterAsset = assetString ?? string.Empty;
			FilterBlend = _filterAsset.Length == 0 ? FilterBlend.None : filterBlend;
			_filterChanged = true;
		}

		public void SetFilterHue (float hue)
		{
			_filterHue = hue;
		}

		/// <summary>An empty asset removes the frame.</summary>
		public void SetFrame (string assetString)
		{
			_frameAsset = assetString ?? string.Empty;
			_frameChanged = true;
		}

		/// <summary>The next frame drawn is read back and handed to MainNornelioActivity.SaveAndShareBitmap.</summary>
		public void SaveBitmap ()
		{
			_saveRequested = true;
		}

		#endregion

		#region Camera

		/// <summary>Opens the chosen camera (the back one, id 0, at first) and starts its preview into the surface texture.</summary>
		public void InitCamera ()
		{
			lock (_cameraLock) {
				StopCamera ();
				// Before the GL surface exists there is no texture to preview into;
				// OnSurfaceCreated starts the camera then.
				if (_surfaceTexture == null)
					return;
				Camera.CameraInfo info = new Camera.CameraInfo ();
				Camera.GetCameraInfo (_cameraId, info);
				_camera = Camera.Open (_cameraId);
				CameraOrientation = info.Orientation;
				_frontFacing = info.Facing == CameraFacing.Front;

				if (FlashOn && !_frontFacing) {
					Camera.Parameters parameters = _camera.GetParameters ();
					parameters.FlashMode = Camera.Parameters.FlashModeTorch;
					_camera.SetParameters (parameters);
				}

				_camera.SetPreviewTexture (_surfaceTexture);
				_camera.StartPreview ();
			}
		}

		public void StopCamera ()
		{
			lock (_cameraLock) {
				if (_camera == null)
					return;
				_camera.StopPreview ();
				_camera.Release ();
				_camera = null;
			}
		}

		/// <summary>Back to the preview for a new picture: the editing settings of the last one are dropped.</summary>
		public void RestartCamera ()
		{
			_mirrorType = MirrorType.None;
			_overlayType = OverlayType.None;
			SetFilter (string.Empty, FilterBlend.None);
			SetFrame (string.Empty);
			MultiTextureRenderMode = MultiTextureRenderMode.Camera;
			InitCamera ();
			_view.RequestRender ();
		}

		public void ToggleCameraFacing ()
		{
			lock (_cameraLock) {
				_cameraId = _cameraId == 0 ? 1 : 0;
				if (_camera != null)
					InitCamera ();
			}
		}

		/// <summary>Turns the torch on or off and returns the new FlashOn; the front camera has none to turn on.</summary>
		public bool ToggleFlash ()
		{
			lock (_cameraLock) {
				FlashOn = !FlashOn;
				if (_camera != null && !_frontFacing) {
					Camera.Parameters parameters = _camera.GetParameters ();
					parameters.FlashMode = FlashOn ? Camera.Parameters.FlashModeTorch : Camera.Parameters.FlashModeOff;
					_camera.SetParameters (parameters);
				}
				return FlashOn;
			}
		}

		public void TakePhoto ()
		{
			lock (_cameraLock) {
				if (_camera != null)
					_camera.TakePicture (new ShutterHandler (), null, new PictureHandler (_view.MainNornelioActivity));
			}
		}

		public void OnFrameAvailable (SurfaceTexture surfaceTexture)
		{
			_frameAvailable = true;
			_view.RequestRender ();
		}

		#endregion

		#region GLSurfaceView.IRenderer

		public void OnSurfaceCreated (IGL10 gl, EGLConfig config)
		{
			_basicProgram = GLES20Helper.GetBasicTextureProgramHandle ();
			_basicHandle = GLES20Helper.BuildBasicTextureHandle (_basicProgram);
			_hslProgram = GLES20Helper.GetHSLTextureProgramHandle ();
			_hslHandle = GLES20Helper.BuildHSLTextureHandle (_hslProgram);
			_surfaceProgram = GLES20Helper.GetSurfaceTextureProgramHandle ();
			_surfaceHandle = GLES20Helper.BuildSurfaceViewTextureHandle (_surfaceProgram);

			_mirrorPrograms[(int)MirrorType.Horizontal] = GLES20Helper.GetMirrorHorizontalTextureProgramHandle ();
			_mirrorPrograms[(int)MirrorType.Vertical] = GLES20Helper.GetMirrorVerticalTextureProgramHandle ();
			_mirrorPrograms[(int)MirrorType.Concertina] = GLES20Helper.GetMirrorConcertinaTextureProgramHandle ();
			_mirrorPrograms[(int)MirrorType.CornerQuad] = GLES20Helper.GetMirrorCornerQuadTextureProgramHandle ();
			for (int i = 0; i < _mirrorPrograms.Length; i++)
				_mirrorHandles[i] = GLES20Helper.BuildMirrorTextureHandle (_mirrorPrograms[i]);

			for (int i = 0; i < _overlayPrograms.Length; i++) {
				_overlayPrograms[i] = GLES20Helper.GetOverlayTextureProgramHandle ((OverlayType)i);
				_overlayHandles[i] = (OverlayType)i == OverlayType.Alpha
					? GLES20Helper.BuildAlphaBlendTextureHandle (_overlayPrograms[i])
					: GLES20Helper.BuildBlendTextureHandle (_overlayPrograms[i]);
			}

			// Two 640 by 640 targets that the passes draw into in turn.
			GLES20.GlGenFramebuffers (2, _framebuffers, 0);
			GLES20.GlGenTextures (2, _framebufferTextures, 0);
			for (int i = 0; i < 2; i++) {
				GLES20.GlBindTexture (GLES20.GlTexture2d, _framebufferTextures[i]);
				GLES20.GlTexImage2D (GLES20.GlTexture2d, 0, GLES20.GlRgba, PictureSize, PictureSize, 0, GLES20.GlRgba, GLES20.GlUnsignedByte, null);
				SetTextureParameters (GLES20.GlTexture2d);
				GLES20.GlBindFramebuffer (GLES20.GlFramebuffer, _framebuffers[i]);
				GLES20.GlFramebufferTexture2D (GLES20.GlFramebuffer, GLES20.GlColorAttachment0, GLES20.GlTexture2d, _framebufferTextures[i], 0);
			}
			GLES20.GlBindFramebuffer (GLES20.GlFramebuffer, 0);

			_watermarkTexture = LoadAsset ("watermark.png");
			_lockTexture = LoadAsset ("lock.png");

			int[] textures = new int[1];
			GLES20.GlGenTextures (1, textures, 0);
			_cameraTexture = textures[0];
			GLES20.GlBindTexture (GLES11Ext.GlTextureExternalOes, _cameraTexture);
			SetTextureParameters (GLES11Ext.GlTextureExternalOes);
			_surfaceTexture = new SurfaceTexture (_cameraTexture);
			_surfaceTexture.SetOnFrameAvailableListener (this);

			if (MultiTextureRenderMode == MultiTextureRenderMode.Camera)
				InitCamera ();
		}

		public void OnSurfaceChanged (IGL10 gl, int width, int height)
		{
			GLES20.GlViewport (0, 0, width, height);
		}

		public void OnDrawFrame (IGL10 gl)
		{
			UpdateTextures ();

			GLES20.GlBindFramebuffer (GLES20.GlFramebuffer, 0);
			GLES20.GlViewport (0, 0, PictureSize, PictureSize);
			GLES20.GlClearColor (0.0f, 0.0f, 0.0f, 1.0f);
			GLES20.GlClear (GLES20.GlColorBufferBit);

			if (MultiTextureRenderMode == MultiTextureRenderMode.Camera) {
				DrawPreview ();
			} else {
				DrawPicture ();
				if (_renderLock)
					DrawBlended (_lockTexture, _lockQuad);
			}
			if (_renderWatermark)
				DrawBlended (_watermarkTexture, _watermarkQuad);

			if (_saveRequested) {
				_saveRequested = false;
				_view.MainNornelioActivity.SaveAndShareBitmap (ReadPicture ());
			}
		}

		#endregion

		#region Drawing

		void UpdateTextures ()
		{
			for (int i = 0; i < 2; i++) {
				Bitmap bitmap;
				lock (_newPhotos) {
					bitmap = _newPhotos[i];
					_newPhotos[i] = null;
				}
				if (bitmap != null) {
					DeleteTexture (_photoTextures[i]);
					_photoTextures[i] = GLES20Helper.LoadTexture (bitmap);
				}
			}
			if (_filterChanged) {
				_filterChanged = false;
				DeleteTexture (_filterTexture);
				_filterTexture = LoadAsset (_filterAsset);
			}
			if (_frameChanged) {
				_frameChanged = false;
				DeleteTexture (_frameTexture);
				_frameTexture = LoadAsset (_frameAsset);
			}
			if (_frameAvailable) {
				_frameAvailable = false;
				_surfaceTexture.UpdateTexImage ();
				_surfaceTexture.GetTransformMatrix (_surfaceMatrix);
				_hasPreviewFrame = true;
				// The preview size follows what the camera sees.
				lock (_cameraLock) {
					if (_camera != null) {
						Camera.Size size = _camera.GetParameters ().PreviewSize;
						_previewWidth = size.Width;
						_previewHeight = size.Height;
					}
				}
			}
		}

		int LoadAsset (string asset)
		{
			if (asset.Length == 0)
				return 0;
			using (Stream stream = _view.MainNornelioActivity.Assets.Open (asset))
				return GLES20Helper.LoadTexture (stream);
		}

		static void DeleteTexture (int texture)
		{
			if (texture != 0)
				GLES20.GlDeleteTextures (1, new int[] { texture }, 0);
		}

		static void SetTextureParameters (int target)
		{
			GLES20.GlTexParameteri (target, GLES20.GlTextureMinFilter, GLES20.GlLinear);
			GLES20.GlTexParameteri (target, GLES20.GlTextureMagFilter, GLES20.GlLinear);
			GLES20.GlTexParameteri (target, GLES20.GlTextureWrapS, GLES20.GlClampToEdge);
			GLES20.GlTexParameteri (target, GLES20.GlTextureWrapT, GLES20.GlClampToEdge);
		}

		static void BindTexture (int unit, int target, int texture, int uniform)
		{
			GLES20.GlActiveTexture (GLES20.GlTexture0 + unit);
			GLES20.GlBindTexture (target, texture);
			GLES20.GlUniform1i (uniform, unit);
		}

		/// <summary>Draws a quad with the attributes given and no other attribute array enabled.</summary>
		void DrawQuad (FloatBuffer vertices, int position, int texCoord, FloatBuffer texCoords, int texCoord2 = -1)
		{
			for (int i = 0; i < 4; i++)
				GLES20.GlDisableVertexAttribArray (i);
			EnableAttribute (position, vertices);
			EnableAttribute (texCoord, texCoords);
			if (texCoord2 >= 0)
				EnableAttribute (texCoord2, texCoords);
			GLES20.GlDrawArrays (GLES20.GlTriangleStrip, 0, 4);
		}

		static void EnableAttribute (int location, FloatBuffer buffer)
		{
			GLES20.GlEnableVertexAttribArray (location);
			GLES20.GlVertexAttribPointer (location, 2, GLES20.GlFloat, false, 0, buffer);
		}

		/// <summary>The preview: the sensor image turned clockwise by the camera orientation, the square middle of it filling the surface.</summary>
		void DrawPreview ()
		{
			if (!_hasPreviewFrame)
				return;
			float side = Math.Min (_previewWidth, _previewHeight);
			float s = side / _previewWidth * 0.5f, t = side / _previewHeight * 0.5f;
			float[] coords = { 0.5f - s, 0.5f - t, 0.5f + s, 0.5f - t, 0.5f - s, 0.5f + t, 0.5f + s, 0.5f + t };
			// The surface texture's own transform, applied to each coordinate.
			float[] m = _surfaceMatrix;
			for (int i = 0; i < 8; i += 2) {
				float x = coords[i], y = coords[i + 1];
				coords[i] = m[0] * x + m[4] * y + m[12];
				coords[i + 1] = m[1] * x + m[5] * y + m[13];
			}
			double angle = -CameraOrientation * Math.PI / 180.0;
			float cos = (float)Math.Cos (angle), sin = (float)Math.Sin (angle);
			float mirror = _frontFacing ? -1.0f : 1.0f;
			float[] rotation = { mirror * cos, sin, 0, 0, -mirror * sin, cos, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 };

			GLES20.GlUseProgram (_surfaceProgram);
			GLES20.GlUniformMatrix4fv (_surfaceHandle.u_Matrix, 1, false, rotation, 0);
			BindTexture (0, GLES11Ext.GlTextureExternalOes, _cameraTexture, _surfaceHandle.u_Texture);
			DrawQuad (_quad, _surfaceHandle.a_Position, _surfaceHandle.a_TexCoordinate, GLES20Helper.BuildFloatBuffer (coords));
		}

		/// <summary>Makes framebuffer index the target of the next pass and returns its texture.</summary>
		int Target (int index)
		{
			GLES20.GlBindFramebuffer (GLES20.GlFramebuffer, _framebuffers[index]);
			return _framebufferTextures[index];
		}

		void DrawPicture ()
		{
			if (_photoTextures[0] == 0)
				return;

			// HSL pass
			int result = Target (0);
			GLES20.GlUseProgram (_hslProgram);
			GLES20.GlUniform3f (_hslHandle.u_HueSaturationBrigtness, _hue, _saturation, _lightness);
			BindTexture (0, GLES20.GlTexture2d, _photoTextures[0], _hslHandle.u_Texture);
			DrawQuad (_quad, _hslHandle.a_Position, _hslHandle.a_TexCoordinate, _texCoords);

			if (_mirrorType != MirrorType.None) {
				MirrorTextureHandle handle = _mirrorHandles[(int)_mirrorType];
				int source = result;
				result = Target (1);
				GLES20.GlUseProgram (_mirrorPrograms[(int)_mirrorType]);
				GLES20.GlUniform1f (handle.u_MirrorOffset, _mirrorOffset);
				BindTexture (0, GLES20.GlTexture2d, source, handle.u_Texture);
				DrawQuad (_quad, handle.a_Position, handle.a_TexCoordinate, _texCoords);
			}

			if (_overlayType != OverlayType.None && _photoTextures[1] != 0) {
				BlendGLTextureHandle handle = _overlayHandles[(int)_overlayType];
				int source = result;
				result = Target (source == _framebufferTextures[0] ? 1 : 0);
				GLES20.GlUseProgram (_overlayPrograms[(int)_overlayType]);
				if (handle is AlphaBlendGLTextureHandle)
					GLES20.GlUniform1f (((AlphaBlendGLTextureHandle)handle).u_Alpha, _overlayAlpha);
				BindTexture (0, GLES20.GlTexture2d, source, handle.u_Texture1);
				BindTexture (1, GLES20.GlTexture2d, _photoTextures[1], handle.u_Texture2);
				DrawQuad (_quad, handle.a_Position, handle.a_TexCoordinate1, _texCoords, handle.a_TexCoordinate2);
			}

			GLES20.GlBindFramebuffer (GLES20.GlFramebuffer, 0);
			GLES20.GlUseProgram (_basicProgram);
			BindTexture (0, GLES20.GlTexture2d, result, _basicHandle.u_Texture);
			DrawQuad (_quad, _basicHandle.a_Position, _basicHandle.a_TexCoordinate, _texCoords);

			if (_filterTexture != 0 && FilterBlend != FilterBlend.None) {
				// Screen: 1 - (1 - filter)(1 - picture); Multiply: filter * picture.
				GLES20.GlEnable (GLES20.GlBlend);
				if (FilterBlend == FilterBlend.Multiply)
					GLES20.GlBlendFunc (GLES20.GlDstColor, GLES20.GlZero);
				else
					GLES20.GlBlendFunc (GLES20.GlOne, GLES20.GlOneMinusSrcColor);
				GLES20.GlUseProgram (_hslProgram);
				GLES20.GlUniform3f (_hslHandle.u_HueSaturationBrigtness, _filterHue, 1.0f, 1.0f);
				BindTexture (0, GLES20.GlTexture2d, _filterTexture, _hslHandle.u_Texture);
				DrawQuad (_quad, _hslHandle.a_Position, _hslHandle.a_TexCoordinate, _assetTexCoords);
				GLES20.GlDisable (GLES20.GlBlend);
			}

			DrawBlended (_frameTexture, _quad);
		}

		/// <summary>Draws an asset picture (premultiplied) over what is there.</summary>
		void DrawBlended (int texture, FloatBuffer vertices)
		{
			if (texture == 0)
				return;
			GLES20.GlEnable (GLES20.GlBlend);
			GLES20.GlBlendFunc (GLES20.GlOne, GLES20.GlOneMinusSrcAlpha);
			GLES20.GlUseProgram (_basicProgram);
			BindTexture (0, GLES20.GlTexture2d, texture, _basicHandle.u_Texture);
			DrawQuad (vertices, _basicHandle.a_Position, _basicHandle.a_TexCoordinate, _assetTexCoords);
			GLES20.GlDisable (GLES20.GlBlend);
		}

		/// <summary>Reads the drawn picture back as an upright bitmap.</summary>
		Bitmap ReadPicture ()
		{
			ByteBuffer buffer = ByteBuffer.AllocateDirect (PictureSize * PictureSize * 4).Order (ByteOrder.NativeOrder ());
			GLES20.GlReadPixels (0, 0, PictureSize, PictureSize, GLES20.GlRgba, GLES20.GlUnsignedByte, buffer);
			Bitmap rows = Bitmap.CreateBitmap (PictureSize, PictureSize, Bitmap.Config.Argb8888);
			rows.CopyPixelsFromBuffer (buffer);

			// glReadPixels gives the rows bottom-up; turn them upright.
			Matrix flip = new Matrix ();
			flip.SetScale (1, -1);
			Bitmap picture = Bitmap.CreateBitmap (rows, 0, 0, PictureSize, PictureSize, flip, false);
			rows.Recycle ();
			return picture;
		}

		#endregion
	}
}
