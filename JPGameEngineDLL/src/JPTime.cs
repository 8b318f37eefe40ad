using System;

namespace JPGameEngineDLL
{
	/// <summary>
	/// Summary description for JPTime.
	/// </summary>
	public class JPTime
	{
		/// <summary>
		/// These fields are static, so every JPTime reads the same clock, which only moves when
		/// Update is called.
		/// </summary>
		private static	DateTime	m_datetimeCurrent;		// current time is ticks
		private static	DateTime	m_datetimeInit;			// init time in ticks
		private static	long		m_iMillisecondsElapsed;	// time elapsed from init in milliseconds
	
		private long		m_iStartTime;

		/// <summary>
		/// The constructor refreshes the shared clock and takes it as this instance's reset point.
		/// </summary>
		public  JPTime()
		{
			Update();
			m_iStartTime=m_iMillisecondsElapsed;
		}

		/////////////////////		
		// Get current time as
		//		simple count
		//		count in Milliseconds
		//		count in Seconds
		//		count in Minutes
		//		count in Hours

		public long		Milliseconds()
		{
			return m_iMillisecondsElapsed;
		}

		public long		Seconds()
		{
			return m_iMillisecondsElapsed / 1000;
		}

		public long		Minutes()
		{
			return m_iMillisecondsElapsed / 60000;
		}

		public long		Hours()
		{
			return m_iMillisecondsElapsed / 3600000;
		}

		/////////////////////////
		// Returns current time as 
		// hour:minute:second

		public string	Clock()
		{
			long hr;			// hours
			long mn=0;			// minutes
			long sc=0;			// seconds

			// Example: 3725 seconds gives hr 1, mn 2, sc 5, shown as "01:02:05".
			hr		= Seconds()/3600;
			mn		= Seconds()/60-(hr*60);
			sc		= Seconds()-(hr*3600)-(mn*60);

			string strHR;		// hours text
			string strMN;		// minutes text
			string strSC;		// seconds text

			// Hours are padded to two digits but are never wrapped, so 100 hours shows as "100".
			if(hr<10)	strHR = "0"+hr.ToString();
			else	strHR = hr.ToString();

			if(mn<10)	strMN = "0"+mn.ToString();
			else	strMN = mn.ToString();

			if(sc<10)	strSC = "0"+sc.ToString();
			else	strSC = sc.ToString();

			return strHR+":"+strMN+":"+strSC;
		}	
	
		//////////////////////
		// Return true if specified
		// number of millisecond
		// elapsed from last
		// reset

		public bool		Elapsed(int iMilliseconds)
		{
			// time for something special !
			if(m_iStartTime+iMilliseconds < m_iMillisecondsElapsed)
				return true;
			else
				return false;
		}

		/// <summary>
		/// Measured against the last Update, not against the real current time.
		/// </summary>
		public long	Elapsed()
		{
			// tell us how long since we last reset
			return m_iMillisecondsElapsed-m_iStartTime;
		}

		public void		Reset()
		{
			m_iStartTime=m_iMillisecondsElapsed;
		}
	
		////////////////////////// We use static methods / variables here to grand
		////////////////////////// universal timing functions

		/// <summary>
		/// Initialize global clock .. call as the app bootstraps
		/// </summary>
		public	static void		Init()
		{
			// Init must run before the first Update; until then the start time is the default
			// DateTime and elapsed time is huge.
			m_datetimeCurrent		= DateTime.Now;
			m_datetimeInit			= m_datetimeCurrent;
			m_iMillisecondsElapsed	= 0;
		}

		/// <summary>
		/// Update Global Clock each game loop cycle
		/// </summary>
		public	static	void	Update()
		{
			m_datetimeCurrent		= DateTime.Now;
			// Example: 25,000,000 ticks elapsed divided by 10,000 ticks per millisecond gives 2500
			// ms.
			m_iMillisecondsElapsed	= (m_datetimeCurrent.Ticks-m_datetimeInit.Ticks) / TimeSpan.TicksPerMillisecond;
		}
	}
}
