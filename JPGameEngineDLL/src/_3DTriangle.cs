using System.Drawing;
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX;
namespace JPGameEngineDLL
{
	/// <summary>
	/// Summary description for _3DTriangle.
	/// </summary>

	public class _3DTriangle
	{
		/// <summary>
		/// The device is shared by all triangles, so InitTriangles must run before any render.
		/// </summary>
		private	static		Device		m_Direct3DDevice=null;
		private				CustomVertex.PositionNormalColored[]	verts=null;
		private				Matrix		m_MatrixWorld;	// where the triangle lives in 3D space
		/// <summary>
		/// Scales the angle step per frame; starts at 1 so the step applies as written until set.
		/// </summary>
		private static		float		m_fElapsedTime=1;


		public	float		angle;

		public _3DTriangle(Color c1,Color c2,Color c3)
		{
			angle=0;
			m_MatrixWorld=Matrix.Identity;	// default to world coordinates

			// define the verticies

			verts	= new CustomVertex.PositionNormalColored[3];
			
			// All three vertices lie in the z=0 plane with normals facing -Z, toward a camera
			// looking along +Z.
			verts[0].Position	= new Vector3(-1,1, 0);  
			verts[0].Normal		= new Vector3(0,0,-1);
			verts[0].Color		= c1.ToArgb();

			verts[1].Position	= new Vector3(1,1, 0); 
			verts[1].Normal		= new Vector3(0,0,-1);
			verts[1].Color		= c2.ToArgb();

			verts[2].Position	= new Vector3(1,-1,0);  
			verts[2].Normal		= new Vector3(0,0,-1);
			verts[2].Color		= c3.ToArgb();
		}


		public _3DTriangle(Vector3 Position,Color c1,Color c2,Color c3)
		{
			angle=0;
			// MoveTo builds the world matrix, so this constructor needs no Identity first.
			MoveTo(Position);	// we have to derive a matrix world from this info

			// define the verticies

			verts	= new CustomVertex.PositionNormalColored[3];
			
			verts[0].Position	= new Vector3(-1,1, 0);  
			verts[0].Normal		= new Vector3(0,0,-1);
			verts[0].Color		= c1.ToArgb();

			verts[1].Position	= new Vector3(1,1, 0); 
			verts[1].Normal		= new Vector3(0,0,-1);
			verts[1].Color		= c2.ToArgb();

			verts[2].Position	= new Vector3(1,-1,0);  
			verts[2].Normal		= new Vector3(0,0,-1);
			verts[2].Color		= c3.ToArgb();
		}

		// property for elasped time
		public	static	float		ElapsedTime	{get{ return m_fElapsedTime; } set{ m_fElapsedTime=value; } }

		// init triangle stuff
		public static void	InitTriangles(Device direct3DDevice)
		{
			m_Direct3DDevice	= direct3DDevice;
		}

		/// <summary>
		/// Each frame rebuilds the world from identity so rotations do not build up between frames.
		/// </summary>
		public void	Render_LargeLoop_NoPlaceRotation()
		{
			// update rotation angle
			angle+=0.9f*m_fElapsedTime;
			// Wraps just past a full turn, about 2π, to keep the angle small.
			if(angle>6.3f)
				angle=0;

			m_Direct3DDevice.Transform.World	=Matrix.Identity;

			// world spin here
			m_Direct3DDevice.Transform.World*=Matrix.RotationY (-angle);
	
			m_Direct3DDevice.Transform.World *= Matrix.Translation  (-5.0f,0,0);

			m_Direct3DDevice.Transform.World*=Matrix.RotationY (angle);

			m_Direct3DDevice.Transform.World *= Matrix.Translation  (0,0,-10);

			m_Direct3DDevice.DrawUserPrimitives(PrimitiveType.TriangleList,1,verts);
		}

		public void	Render_LargeLoop_withPlaceRotation(float f)
		{
			// update rotation angle
			angle	+=0.1f*f;

			m_Direct3DDevice.Transform.World	=Matrix.Identity;

			// update positon to make large rotation
			m_Direct3DDevice.Transform.World *= Matrix.Translation  (-1.0f,1.5f,0);

			// spin here
			m_Direct3DDevice.Transform.World*=Matrix.RotationX (angle);
			

			m_Direct3DDevice.DrawUserPrimitives(PrimitiveType.TriangleList,1,verts);
		}

		// move into position
		public void	MoveTo(Vector3 vector)
		{
			m_MatrixWorld		= Matrix.Identity;
			m_MatrixWorld.Translate(vector);
		}


		// render the triangle
		public void	Render()
		{
			m_Direct3DDevice.Transform.World	=m_MatrixWorld;
			// Uses the matrix from MoveTo or identity, with no per-frame rotation.
			m_Direct3DDevice.DrawUserPrimitives(PrimitiveType.TriangleList,1,verts);
		}
	}
}
