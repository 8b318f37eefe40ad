/*
 * Holds seven on/off start-up options for the engine in one _32BitFlag, and exposes each as a bool
 * property that reads or writes its own index. A new instance starts with every option switched
 * on, so callers clear only the options they do not want.
 */
namespace JPGameEngineDLL
{
	public class JPInitGameEngineInfo
	{

		/// <summary>
		/// These are indices into m_flagsInitialize1, not bit masks. Each option needs a distinct
		/// index so that no two properties share a slot.
		/// </summary>
		const int	JP_FULLSCREEN = 1;
		const int	JP_SHOW_FPS = 2;
		const int	JP_WAIT_FOR_V_SYNC = 3;
		const int   JP_WRITE_DEBUGGINFO = 4;
		const int   JP_SPRITE_SUPPORT = 5;
		const int	JP_MP3JUKEBOX_SUPPORT = 6;
		const int   JP_SOUNDFX_SUPPORT = 7;

		_32BitFlag m_flagsInitialize1;


		public JPInitGameEngineInfo()
		{
			// Every option defaults to true. For example, a caller that wants a window rather than
			// full screen sets Fullscreen = false after construction.
			m_flagsInitialize1 = new _32BitFlag();

			m_flagsInitialize1[JP_FULLSCREEN] = true;
			m_flagsInitialize1[JP_SHOW_FPS] = true;
			m_flagsInitialize1[JP_WAIT_FOR_V_SYNC] = true;
			m_flagsInitialize1[JP_WRITE_DEBUGGINFO] = true;
			m_flagsInitialize1[JP_SPRITE_SUPPORT] = true;
			m_flagsInitialize1[JP_MP3JUKEBOX_SUPPORT] = true;
			m_flagsInitialize1[JP_SOUNDFX_SUPPORT] = true;

		}

		public bool SoundFXSupport
		{
			get{return m_flagsInitialize1[JP_SOUNDFX_SUPPORT];}
			set{m_flagsInitialize1[JP_SOUNDFX_SUPPORT] = value;}

		}

		public bool MP3JukeboxSupport
		{
			get{return m_flagsInitialize1[JP_MP3JUKEBOX_SUPPORT];}
			set{m_flagsInitialize1[JP_MP3JUKEBOX_SUPPORT] = value;}

		}

		public bool SpriteSupport
		{
			get{return m_flagsInitialize1[JP_SPRITE_SUPPORT];}
			set{m_flagsInitialize1[JP_SPRITE_SUPPORT] = value;}
	    }

		public bool WriteDebuggInfo
		{
			get{return m_flagsInitialize1[JP_WRITE_DEBUGGINFO];}
			set{m_flagsInitialize1[JP_WRITE_DEBUGGINFO] = value;}
		}


		public bool Fullscreen
		{
			get{return m_flagsInitialize1[JP_FULLSCREEN];}
			set{m_flagsInitialize1[JP_FULLSCREEN] = value;}
		}

		public bool ShowFPS
		{
			get{return m_flagsInitialize1[JP_SHOW_FPS];}
			set{m_flagsInitialize1[JP_SHOW_FPS] = value;}
		}

		public bool WaitForVSync
		{
			get{return m_flagsInitialize1[JP_WAIT_FOR_V_SYNC];}
			set{m_flagsInitialize1[JP_WAIT_FOR_V_SYNC] = value;}
		}
	}
}
