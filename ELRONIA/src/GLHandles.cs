/*
 * Declares plain holders of int values, one class per set of named slots; none has logic, every
 * property is a public get/set auto-property, and each starts at zero until assigned. The only
 * link among them is that AlphaBlendGLTextureHandle extends BlendGLTextureHandle.
 */
using Android.OS;
using Android.Opengl;
using Android.Graphics;

namespace ELRONIA
{
	/// <summary>
	/// Unlike the texture holders, it has a color slot and no texture slot.
	/// </summary>
	public class BasicGLHandle{
		public BasicGLHandle ()
		{
		}

		public int a_Position {
			get;
			set;
		}

		public int a_Color {
			get;
			set;
		}

		public int a_TexCoordinate {
			get;
			set;
		}
	}

	public class BasicGLTextureHandle{
		public BasicGLTextureHandle(){
		}
		public int a_Position {
			get;
			set;
		}

		public int a_TexCoordinate {
			get;
			set;
		}

		public int u_Texture{ 
			get;
			set;
		}
	}

	/// <summary>
	/// Holds the same three slots as BasicGLTextureHandle plus u_Matrix.
	/// </summary>
	public class SurfaceGLTextureHandle{
		public SurfaceGLTextureHandle(){
		}
		public int a_Position {
			get;
			set;
		}

		public int a_TexCoordinate {
			get;
			set;
		}

		public int u_Matrix{ 
			get;
			set;
		}

		public int u_Texture{ 
			get;
			set;
		}
	}

	public class BlendGLTextureHandle{
		public BlendGLTextureHandle(){
		}
		public int a_Position {
			get;
			set;
		}

		public int a_TexCoordinate1 {
			get;
			set;
		}

		public int a_TexCoordinate2 {
			get;
			set;
		}

		public int u_Texture1{ 
			get;
			set;
		}

		public int u_Texture2{ 
			get;
			set;
		}
	}

	/// <summary>
	/// Inherits the five slots of BlendGLTextureHandle and adds u_Alpha, giving six; it can be
	/// passed wherever a BlendGLTextureHandle is expected.
	/// </summary>
	public class AlphaBlendGLTextureHandle : BlendGLTextureHandle{
		public AlphaBlendGLTextureHandle(){}

		public int u_Alpha{ 
			get;
			set;
		}
	}

	public class HSLTextureHandle{
		public HSLTextureHandle(){
		}
		public int a_Position {
			get;
			set;
		}

		public int a_TexCoordinate {
			get;
			set;
		}

		public int u_Texture{ 
			get;
			set;
		}

		public int u_HueSaturationBrigtness {
			get;
			set;
		}
	}

	public class MirrorTextureHandle{
		public MirrorTextureHandle(){
		}
		public int a_Position {
			get;
			set;
		}

		public int a_TexCoordinate {
			get;
			set;
		}

		public int u_Texture{ 
			get;
			set;
		}

		public int u_MirrorOffset {
			get;
			set;
		}
	}


	/// <summary>
	/// Has five slots like BlendGLTextureHandle, one position, two coordinates and two textures,
	/// but shares no base with it, so the two are not interchangeable.
	/// </summary>
	public class LinearBurnHandle{
		public LinearBurnHandle(){}
		public int position {
			get;
			set;
		}

		public int inputTextureCoordinate {
			get;
			set;
		}

		public int inputTextureCoordinate2 {
			get;
			set;
		}

		public int inputImageTexture{ 
			get;
			set;
		}

		public int inputImageTexture2{ 
			get;
			set;
		}
	}
}
