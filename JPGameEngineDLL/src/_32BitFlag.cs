using System;

namespace JPGameEngineDLL
{
	/// <summary>
	/// Summary description for _32BitFlag.
	/// </summary>
	public class _32BitFlag
	{
		//[ VARIABLES ]-----------------------------------------------------------

		private	int		m_iFlags;


		//[ METHODS ]-------------------------------------------------------------

		// constructor
		public _32BitFlag()
		{
			m_iFlags=0;
		}

		// INDEX PROPERTY FOR BIT ACCESS
		public	bool	this[int iIndex]
		{
			get
			{
				// Bits are numbered 1 to 32, so index 1 is bit 0.
				if(iIndex<1 || iIndex>32)
					throw new Exception("Index out of scope, should be [1...32]");

				// test the bit
				return (m_iFlags&(0x01<<(iIndex-1)))==0 ? false : true;
			}

			set
			{
				// validate range
				if(iIndex<1 || iIndex>32)
					throw new Exception("Index out of scope, should be [1...32]");

				// set / reset
				if(value==true)
					m_iFlags|=(0x01<<(iIndex-1));
				else
					m_iFlags &= ~(0x01<<(iIndex-1));
			}
		}
	}
}
