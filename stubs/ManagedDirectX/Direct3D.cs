// Stand-in for Managed DirectX (Microsoft.DirectX.Direct3D), not a renderer: the device draws 2D
// with System.Drawing onto a back-buffer bitmap and shows it in its window on Present; the 3D
// calls only keep their state and draw nothing.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.DirectX.Direct3D
{
	public enum DeviceType { Hardware }
	public enum CreateFlags { SoftwareVertexProcessing }
	public enum SwapEffect { Discard }
	public enum PresentInterval { Default, One, Immediate }
	public enum ClearFlags { Target }
	public enum Format { Unknown }
	public enum Pool { Managed }
	public enum Filter { None, Point }
	public enum Usage { }
	public enum LockFlags { }
	public enum SpriteFlags { AlphaBlend }
	public enum PrimitiveType { TriangleList, TriangleStrip }
	public enum TextureOperation { SelectArg1 }
	public enum TextureArgument { TextureColor }
	[Flags] public enum VertexFormats { Position = 2, Texture1 = 256 }

	public static class D3DX
	{
		public const int Default = -1;
	}

	public class PresentParameters
	{
		public bool Windowed;
		public SwapEffect SwapEffect;
		public int BackBufferWidth;
		public int BackBufferHeight;
		public PresentInterval PresentationInterval;
	}

	public class Transforms
	{
		public Matrix World = Matrix.Identity;
	}

	public class TextureStage
	{
		public TextureOperation AlphaOperation;
		public TextureArgument AlphaArgument1;
	}

	public class Device
	{
		Control m_renderWindow;
		internal Graphics m_graphics;

		public Device(int adapter, DeviceType deviceType, Control renderWindow, CreateFlags behaviorFlags, params PresentParameters[] presentationParameters)
		{
			m_renderWindow = renderWindow;
			PresentationParameters = presentationParameters[0];
			BackBuffer = new Bitmap(PresentationParameters.BackBufferWidth, PresentationParameters.BackBufferHeight);
			m_graphics = Graphics.FromImage(BackBuffer);
		}

		public PresentParameters PresentationParameters { get; private set; }

		/// <summary>
		/// What the frame is drawn on; Present copies it into the window.
		/// </summary>
		public Bitmap BackBuffer { get; private set; }

		// The 3D state, kept as it is set; nothing is drawn from it.
		public Transforms Transform = new Transforms();
		public TextureStage[] TextureState = { new TextureStage() };
		public VertexFormats VertexFormat;
		public Texture Texture0;
		public VertexBuffer StreamSource;
		public PrimitiveType LastPrimitiveType;
		public int LastPrimitiveCount;
		public object LastUserPrimitives;

		public void Clear(ClearFlags flags, Color color, float zdepth, int stencil)
		{
			m_graphics.Clear(color);
		}

		public void BeginScene()
		{
		}

		public void EndScene()
		{
		}

		public void Present()
		{
			// The bitmap is drawn unscaled at the top left, whereas Direct3D in a window stretches
			// the back buffer over the client area.
			using(Graphics g = m_renderWindow.CreateGraphics())
				g.DrawImageUnscaled(BackBuffer, 0, 0);
		}

		public void SetTexture(int stage, Texture texture)
		{
			Texture0 = texture;
		}

		public void SetStreamSource(int streamNumber, VertexBuffer streamData, int offsetInBytes)
		{
			StreamSource = streamData;
		}

		public void DrawPrimitives(PrimitiveType primitiveType, int startVertex, int primitiveCount)
		{
			LastPrimitiveType = primitiveType;
			LastPrimitiveCount = primitiveCount;
		}

		public void DrawUserPrimitives(PrimitiveType primitiveType, int primitiveCount, object vertexStreamZeroData)
		{
			DrawPrimitives(primitiveType, 0, primitiveCount);
			LastUserPrimitives = vertexStreamZeroData;
		}
	}

	public class Texture
	{
		public readonly Bitmap Bitmap;

		internal Texture(Bitmap bitmap)
		{
			Bitmap = bitmap;
		}

		public Surface GetSurfaceLevel(int level)
		{
			return new Surface(Bitmap.Size);
		}
	}

	public struct SurfaceDescription
	{
		public int Width, Height;
	}

	public class Surface : IDisposable
	{
		public readonly SurfaceDescription Description;

		internal Surface(Size size)
		{
			Description.Width = size.Width;
			Description.Height = size.Height;
		}

		public void Dispose()
		{
		}
	}

	public static class TextureLoader
	{
		/// <summary>
		/// A width or height of 0 or D3DX.Default takes the file's own; the colour key becomes transparent.
		/// </summary>
		public static Texture FromFile(Device device, string srcFile, int width, int height, int mipLevels, Usage usage,
			Format format, Pool pool, Filter filter, Filter mipFilter, int colorKey)
		{
			using(Image image = Image.FromFile(srcFile))
			{
				Bitmap bitmap = new Bitmap(image, width > 0 ? width : image.Width, height > 0 ? height : image.Height);
				bitmap.MakeTransparent(Color.FromArgb(colorKey));
				return new Texture(bitmap);
			}
		}
	}

	public class Sprite
	{
		Device m_device;

		public Sprite(Device device)
		{
			m_device = device;
		}

		/// <summary>
		/// The flags are ignored, so alpha always blends here, whereas Direct3D blends only with
		/// AlphaBlend.
		/// </summary>
		public void Begin(SpriteFlags flags)
		{
		}

		/// <summary>
		/// The colour is ignored here, whereas Direct3D tints the texture by it.
		/// </summary>
		public void Draw(Texture srcTexture, Rectangle srcRectangle, Vector3 center, Vector3 position, int color)
		{
			m_device.m_graphics.DrawImage(srcTexture.Bitmap,
				new RectangleF(position.X - center.X, position.Y - center.Y, srcRectangle.Width, srcRectangle.Height),
				srcRectangle, GraphicsUnit.Pixel);
		}

		public void End()
		{
		}
	}

	public class Font
	{
		Device m_device;
		System.Drawing.Font m_font;

		public Font(Device device, System.Drawing.Font font)
		{
			m_device = device;
			m_font = font;
		}

		public void DrawText(Sprite sprite, string text, int x, int y, Color color)
		{
			using(SolidBrush brush = new SolidBrush(color))
				m_device.m_graphics.DrawString(text, m_font, brush, x, y);
		}
	}

	public class CustomVertex
	{
		public struct PositionTextured
		{
			public const VertexFormats Format = VertexFormats.Position | VertexFormats.Texture1;
			public float X, Y, Z, Tu, Tv;
		}

		public struct PositionNormalColored
		{
			public Vector3 Position, Normal;
			public int Color;
		}
	}

	public class VertexBuffer
	{
		Array m_vertices;

		/// <summary>
		/// Raised when a lost device recreates the buffer, which never happens here.
		/// </summary>
#pragma warning disable 67
		public event EventHandler Created;
#pragma warning restore 67

		public VertexBuffer(Type typeVertexType, int numVerts, Device device, Usage usage, VertexFormats vertexFormat, Pool pool)
		{
			m_vertices = Array.CreateInstance(typeVertexType, numVerts);
		}

		public Array Lock(int offsetToLock, LockFlags flags)
		{
			return m_vertices;
		}

		public void Unlock()
		{
		}
	}
}
