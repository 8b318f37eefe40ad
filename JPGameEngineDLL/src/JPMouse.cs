/*
 * Tracks a cursor position built from DirectInput mouse motion, clamped so a cursor of the given
 * size stays inside a restricted rectangle. The constructor sets the device to non-exclusive
 * foreground mode and starts the position at the form's centre. AcquireMouse is needed before
 * Update, which polls the device, keeps the state and button bytes, and adds the motion to the
 * position. CheckMousePressed reads the bytes Update stored, so at least one Update must come
 * first.
 */
using System.Windows.Forms ;
using System.Drawing;
using Microsoft.DirectX.DirectInput;
using Microsoft.DirectX;
namespace JPGameEngineDLL
{
	internal enum	JPMouseButtons : byte
	{ LMButton=0,RMButton=1,MMButton=2};	

	/// <summary>
	/// Summary description for JPMouse.
	/// </summary>
	internal class JPMouse
	{
		private Device					m_deviceMouse;
		private MouseState				m_mouseData;
		private byte[]					m_mouseButtons;
		private	int						m_XPos;
		private	int						m_YPos;
		private	int						m_MAXXPos;
		private	int						m_MAXYPos;
		private	bool					m_bMouseAcquired;
		private	Size					m_sizeMouse;
		private	Rectangle				m_recRestrictedArea;

		public JPMouse(Form form,Rectangle recRestrictedArea,Size sizeMouse)
		{
			m_deviceMouse = new Device(SystemGuid.Mouse);

			m_deviceMouse.SetCooperativeLevel(form, 
				CooperativeLevelFlags.NonExclusive | CooperativeLevelFlags.Foreground);

			m_deviceMouse.SetDataFormat(DeviceDataFormat.Mouse);
			m_bMouseAcquired=false;
			
			// This start point is not clamped to the restricted area until the first Update.
			m_XPos=form.Width/2;
			m_YPos=form.Height/2;

			m_recRestrictedArea	= new Rectangle(0,0,0,0);
			m_recRestrictedArea	= recRestrictedArea;

			m_sizeMouse					= sizeMouse;
			// The largest position is the area's right or bottom edge minus the cursor size, so
			// the whole cursor fits; e.g. Right 800 and width 32 give 768.
			m_MAXXPos					= m_recRestrictedArea.Right-m_sizeMouse.Width;
			m_MAXYPos					= m_recRestrictedArea.Bottom-m_sizeMouse.Height;
		}
		
		public bool			CheckMousePressed(JPMouseButtons mbutton)
		{
			// Bit 0x80 of a button byte is set while that button is held.
			if((m_mouseButtons[(byte)mbutton] & 0x80)!=0)
				return true;
			else
				return false;
		}

		//Returns the mouse state of the current device.
		public MouseState	GetMouseState
		{
			get{ return m_mouseData; }
		}

		public int			XPos		{ get{ return m_XPos; } }	
		public int			YPos		{ get{ return m_YPos; } }	

		public Device		MouseDevice	{ get{ return m_deviceMouse; }}

		public void			Update()
		{
			m_deviceMouse.Poll();
			m_mouseData			= m_deviceMouse.CurrentMouseState;
			m_mouseButtons		= m_mouseData.GetMouseButtons();	// actualise buttons of the mouse

			// X and Y in the state are motion since the last poll, so they are summed and then
			// clamped between the area's left or top edge and the computed maximum.
			m_XPos+=m_mouseData.X;
			if(m_XPos<m_recRestrictedArea.Left)
				m_XPos=m_recRestrictedArea.Left;
			if(m_XPos>m_MAXXPos)
				m_XPos=m_MAXXPos;

			m_YPos+=m_mouseData.Y;
			if(m_YPos<m_recRestrictedArea.Top)
				m_YPos=m_recRestrictedArea.Top;
			if(m_YPos>m_MAXYPos)
				m_YPos=m_MAXYPos;
		}

		public bool		MouseAcquired	{ get{ return m_bMouseAcquired; } }

		public void		AcquireMouse()
		{
			m_deviceMouse.Acquire();
			m_bMouseAcquired=true;
		}

		public void		UnAcquireMouse()
		{
			m_deviceMouse.Unacquire();
			m_bMouseAcquired=false;
		}

	}

}
