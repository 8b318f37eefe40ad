/*
 * Draws a textured rectangle as a two-triangle strip on one Direct3D device shared by all
 * instances. Init must store that device before any instance is built, because the constructor
 * loads the texture and creates the vertex buffer on it. OnCreateVertexBuffer fills four vertices
 * from the stored position and size; it runs once directly and is also hooked to the buffer's
 * Created event. Draw sets the texture, alpha source, vertex format, stream and world matrix, then
 * draws.
 */
using System;
using System.Drawing;
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX;

namespace JPGameEngineDLL
{
	/// <summary>
	/// Summary description for JPTextureRectangle.
	/// </summary>
	public class JPTextureRectangle
	{
		private		static	Device					tdDevice=null;	// permanent until we are finished !
		private				VertexBuffer			VertexBuffer=null;
		private				Texture					Texture=null;
		private				Vector3					m_position;
		private				Vector2					m_size;
		private				Color					m_Transparent;
		private				string					textureFile;
		private				Matrix					localMatrix;

		/// <summary>
		/// Constructor for Texture Rectangle
		/// </summary>
		/// <param name="thePosition">Vector3(X(left),Y(top),Z(in 3D space))</param>
		/// <param name="theSize">Vector2(Width,Height)</param>
		public JPTextureRectangle(string strPath,Vector3 thePosition,Vector2 theSize,Color Transparent)
		{
			localMatrix=Matrix.Identity;

			textureFile	=strPath;
			m_position	=thePosition;
			m_size		=theSize;
			m_Transparent=Transparent;

			// create necessary buffers / textures / states / etc
			CreateVertexBuffer();
		}

		public static	void	Init(Device inDevice)
		{
			tdDevice=inDevice;
		}

		// Draw it
		public	void		Draw()
		{
			tdDevice.SetTexture(0,  Texture);
			// Alpha comes only from the texture, where texels matching the colour key were given
			// zero alpha at load.
			tdDevice.TextureState[0].AlphaOperation =TextureOperation.SelectArg1;
			tdDevice.TextureState[0].AlphaArgument1 = TextureArgument.TextureColor;
			tdDevice.VertexFormat=CustomVertex.PositionTextured.Format;

			tdDevice.SetStreamSource(0, VertexBuffer,0);
			
			// Transform
			tdDevice.Transform.World=localMatrix;

			// A triangle strip of four vertices starting at 0 gives two triangles, (0,1,2) and
			// (1,2,3).
			tdDevice.DrawPrimitives(PrimitiveType.TriangleStrip,0,2);
		}

		public	Vector3	Position3D
		{
			get{ return m_position;}
		}

		/// <summary>
		/// Only the world matrix changes here; Draw applies this translation on top of vertices
		/// built from the constructor's position.
		/// </summary>
		public	void	MoveTo(Vector3 position)
		{
			m_position	=position;
			localMatrix =Matrix.Identity;
			localMatrix.Translate(position);
		}

		public void	CreateVertexBuffer()
		{
			// Width and height of 0 take the image file's size, with one mip level; the given
			// transparent colour is the colour key.
			Texture = TextureLoader.FromFile(tdDevice,textureFile , 0,0, 1, 0, Format.Unknown,  Pool.Managed,Filter.None,Filter.None,m_Transparent.ToArgb());
			
			VertexBuffer=new VertexBuffer(typeof(CustomVertex.PositionTextured),
				4,tdDevice,0,CustomVertex.PositionTextured.Format,
				Pool.Managed);
			VertexBuffer.Created +=new EventHandler(this.OnCreateVertexBuffer);
			OnCreateVertexBuffer(VertexBuffer,null);
		}

		public void OnCreateVertexBuffer(object sender, EventArgs e)
		{
			VertexBuffer buffer = (VertexBuffer)sender;
			// Locking with offset 0 and size 0 maps the whole buffer as an array of four vertices.
			CustomVertex.PositionTextured[] verts=(CustomVertex.PositionTextured[])buffer.Lock(0,0);
	
			// Corners go top-left, bottom-left, top-right, bottom-right, with Y falling by the
			// height; e.g. position (0,0) and size (2,1) give (0,0), (0,-1), (2,0), (2,-1), each
			// mapped to the matching texture corner.
			verts[0].X=m_position.X;
			verts[0].Y=m_position.Y;
			verts[0].Z=m_position.Z;
			verts[0].Tu=0;
			verts[0].Tv=0;

			verts[1].X=m_position.X;
			verts[1].Y=m_position.Y-m_size.Y;	
			verts[1].Z=m_position.Z;
			verts[1].Tu=0;
			verts[1].Tv=1;

			verts[2].X=m_position.X+m_size.X;	
			verts[2].Y=m_position.Y;
			verts[2].Z=m_position.Z;
			verts[2].Tu=1;
			verts[2].Tv=0;

			verts[3].X=m_position.X+m_size.X;	
			verts[3].Y=m_position.Y-m_size.Y;	
			verts[3].Z=m_position.Z;
			verts[3].Tu=1;
			verts[3].Tv=1;

			buffer.Unlock();
		}

	}
}
