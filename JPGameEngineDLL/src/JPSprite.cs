using System.Drawing;
using System.Windows.Forms;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
namespace JPGameEngineDLL
{
	/// <summary>
	/// Summary description for JPSprite.
	/// </summary>
	/// 
	public abstract class JPSprite
	{
		/// <summary>
		/// One Sprite and one Device are shared by every sprite, so InitSprites must run before any
		/// sprite is built or drawn.
		/// </summary>
		protected	static Sprite		m_spriteDevice=null;
		protected static Device			m_device3D=null;
		protected	Microsoft.DirectX.Direct3D.Texture		m_spriteTexture;
		protected	Rectangle			m_textureSize;
		private		Vector3				m_Center=new Vector3(0.0f,0.0f,1.0f);
		private		Vector3				m_Position=new Vector3(0.0f,0.0f,1.0f);
		private		Color				m_TransparentColor;
		public JPSprite(string strPic,TextureSizes width,TextureSizes height,Color TransparentColor)
		{
			// In case any form of transparency is desired, set the fourth byte.
			Color c = Color.FromArgb(255,TransparentColor.R,
										 TransparentColor.G,
										 TransparentColor.B);

			// Alpha is forced to 255 above, so texels matching the colour key's RGB become
			// transparent whatever alpha the caller passed.
			m_spriteTexture = TextureLoader.FromFile(m_device3D,
				strPic,
				(int) width,
				(int) height,
				D3DX.Default,
				0,
				Format.Unknown,
				Pool.Managed,
				Filter.Point,
				Filter.Point,
				c.ToArgb());

			// The size is read back from level 0 because the loaded texture may differ from the
			// requested width and height.
			using(Surface s = m_spriteTexture.GetSurfaceLevel(0))
			{ 
				SurfaceDescription description = s.Description;
				m_textureSize	= new Rectangle(0, 0, description.Width, description.Height);
			}
			
			// The caller's colour is kept as given, not the opaque copy used as the colour key.
			m_TransparentColor=TransparentColor;
		}
		~JPSprite()
		{
		}

		//[ CLASS PROPERTIES ]----------------------------------------------------

		public float	PosX	{ get{ return m_Position.X; } set{ m_Position.X=value; } }
		public float	PosY	{ get{ return m_Position.Y; } set{ m_Position.Y=value; } }

		//[ STATIC METHODS ]------------------------------------------------------

		public static void	InitSprites(Device device3D)
		{
			m_device3D=device3D;
			m_spriteDevice=new Sprite(device3D);
		}

		/// <summary>
		/// Every Draw call must sit between Begin and End on the shared sprite.
		/// </summary>
		public static void	Begin()
		{
			// this method sets up some state, and can assist with rendering
			// the sprites with greater speed.
			m_spriteDevice.Begin(SpriteFlags.AlphaBlend);
		}

		public Color		TransparentColor	{ get{ return m_TransparentColor; }}

		/// <summary>
		/// The whole texture is drawn at the current position, untinted because white is used as
		/// the colour.
		/// </summary>
		public void		Draw()
		{
			// SpriteFlags to use...
			//
			//	AlphaBlend				Uses alpha channel of textures for alpha blending.
			//	Billboard				Rotates sprites to face the camera.
			//	DoNotAddRefTexture		No reference is added to textures.
			//	DoNotModifyRenderState	Disables setting the device (state) properteis.
			//	ObjectSpace				Transforms sprites in object space in local space).
			//	SortDepthBackToFront	(default) Draws objects from back to front.  This flag has a performance impact.
			//	SortDepthFrontToBack	Draws objects from front to back.  This flag has a potentially large performance penalty.
			//	SortTexture				Renders textures grouped together for better performance.  Apps should not depend on a draw order with this flag.
			m_spriteDevice.Draw(m_spriteTexture,
				m_textureSize,
				m_Center,
				m_Position,
				Color.White.ToArgb());
		}

		public static void	End()
		{
			// This method signals the sprite lib that is has completed it's work.  This method also makes
			// the actual device calls to render the sprites.
			m_spriteDevice.End();
		}



		//[ SUBTYPES ]------------------------------------------------------------

		public enum TextureSizes
		{
			/// <summary>
			/// Sizes are powers of two from 4 to 256.
			/// </summary>
			T004=4,
			T008=8,
			T016=16,
			T032=32,
			T064=64,
			T128=128,
			T256=256
		}
	}
}
