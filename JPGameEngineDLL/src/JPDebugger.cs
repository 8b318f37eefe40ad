using System.IO;
using System.Text;

namespace JPGameEngineDLL
{
	/// <summary>
	/// Summary description for JPDebugger.
	/// </summary>
	public class JPDebugger
	{
		private	bool			m_bDebugg;		// debugg mode on/off
		private	StreamWriter	m_obWriter;		// text file
		private	JPTime			m_JPTime;		// timer

		/// <summary>
		/// The file is overwritten, not appended, and the small buffer flushes output often.
		/// </summary>
		public JPDebugger(string strPath)
		{
			// open the file
			m_obWriter	= new StreamWriter(strPath,false,Encoding.UTF8,16);
			m_JPTime	= new JPTime();

			// The start line is always written, even while Debugg is false.
			m_obWriter.WriteLine("["+m_JPTime.Clock()+"]"+"Debugger Started");
		}

		public void	Close()
		{
			// After Close the writer is still set, so a second Close or a later write would use a
			// closed stream.
			if(m_obWriter != null)
			{
				// close down
				m_obWriter.WriteLine("["+m_JPTime.Clock()+"]"+"Debugger Closed");
				m_obWriter.Close();
			}
		}

		// debug property

		public bool	Debugg
		{
			get
			{
				return m_bDebugg;
			}
			set
			{
				m_bDebugg=value;
			}
		}

		// write to file methods

		public void Write(string strInfo)
		{
			// Write adds no time stamp, unlike WriteLine.
			if(m_bDebugg)
				m_obWriter.Write(strInfo);
		}

		public void WriteLine(string strInfo)
		{
			if(m_bDebugg)
				m_obWriter.WriteLine("["+m_JPTime.Clock()+"]"+strInfo);
		}
	}
}
