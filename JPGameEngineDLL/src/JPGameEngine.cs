using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.DirectX.Direct3D;
using Key = Microsoft.DirectX.DirectInput.Key;

namespace JPGameEngineDLL
{
	/// <summary>
	/// Owns the window, the Direct3D device and the engine parts that JPInitGameEngineInfo asks for,
	/// and runs the game loop, raising the game's events, until EndGameEngine.
	/// </summary>
	public class JPGameEngine
	{
		private	Size					m_size;
		private	JPInitGameEngineInfo	m_initInfo;
		private	Form					m_form;
		private	Device					m_device3D;
		private	Microsoft.DirectX.Direct3D.Font	m_font;
		private	JPKeyboard				m_keyboard;
		private	JPDebugger				m_debugger;
		private	JPSoundFXContainer		m_soundFXContainer;
		private	JPMP3Jukebox			m_mp3Jukebox;
		private	bool					m_bRunning;

		public	event	Action			m_eventInitializeGraphic;	// once, after the engine parts exist
		public	event	Action			m_eventRenderDX;			// each frame, inside the scene
		public	event	Action<float>	m_eventGameLoop;			// each frame, seconds since the last one

		public JPGameEngine(Size size, JPInitGameEngineInfo initInfo)
		{
			m_size		= size;
			m_initInfo	= initInfo;
		}

		public JPSoundFXContainer	SoundFXContainer	{ get{ return m_soundFXContainer; } }
		public JPMP3Jukebox			MP3Juxebox			{ get{ return m_mp3Jukebox; } }

		public void StartGameEngine()
		{
			// The shared clock is set up first, because the loop's JPTime objects read it.
			JPTime.Init();
			if(m_initInfo.WriteDebuggInfo)
			{
				m_debugger			= new JPDebugger(Path.Combine(JPDirectory.getApplicationPath(), "debug.log"));
				m_debugger.Debugg	= true;
			}

			// the window: full screen covers the screen without a border, else the client area is the size
			m_form = new Form();
			if(m_initInfo.Fullscreen)
			{
				m_form.FormBorderStyle	= FormBorderStyle.None;
				m_form.StartPosition	= FormStartPosition.Manual;
				m_form.Bounds			= Screen.PrimaryScreen.Bounds;
			}
			else
				m_form.ClientSize = m_size;

			PresentParameters presentParams		= new PresentParameters();
			presentParams.Windowed				= !m_initInfo.Fullscreen;
			presentParams.SwapEffect			= SwapEffect.Discard;
			// The back buffer always takes the given size, even in full screen, where the window
			// covers the whole screen.
			presentParams.BackBufferWidth		= m_size.Width;
			presentParams.BackBufferHeight		= m_size.Height;
			presentParams.PresentationInterval	= m_initInfo.WaitForVSync ? PresentInterval.One : PresentInterval.Immediate;
			m_device3D = new Device(0, DeviceType.Hardware, m_form, CreateFlags.SoftwareVertexProcessing, presentParams);

			if(m_initInfo.SpriteSupport)
				JPSprite.InitSprites(m_device3D);
			if(m_initInfo.SoundFXSupport)
				m_soundFXContainer = new JPSoundFXContainer(m_form);
			if(m_initInfo.MP3JukeboxSupport)
				m_mp3Jukebox = new JPMP3Jukebox();
			JPTextureRectangle.Init(m_device3D);
			_3DTriangle.InitTriangles(m_device3D);

			m_keyboard = new JPKeyboard();
			m_keyboard.InitializeKeyboard(m_form, false);
			m_font = new Microsoft.DirectX.Direct3D.Font(m_device3D, new System.Drawing.Font("Arial", 12));
			WriteDebuggLine("Game engine started: " + m_size.Width + "x" + m_size.Height);

			// This runs once, before the window is shown and the loop starts, so handlers can
			// already use the device and every part asked for. StartGameEngine returns only after
			// EndGameEngine, so this handler must be attached before the call.
			if(m_eventInitializeGraphic != null)
				m_eventInitializeGraphic();
			m_form.Show();

			GameLoop();

			WriteDebuggLine("Game engine ended");
			m_keyboard.Disconnect();
			if(m_debugger != null)
				m_debugger.Close();
			m_form.Close();
		}

		private void GameLoop()
		{
			JPTime	frameTime	= new JPTime();
			JPTime	fpsTime		= new JPTime();
			int		iFrames		= 0;
			int		iFPS		= 0;

			m_bRunning = true;
			while(m_bRunning)
			{
				JPTime.Update();
				// Elapsed gives milliseconds, so 16 ms becomes 0.016 s. The triangles get the same
				// value before any event runs.
				float fElapsedTime		= frameTime.Elapsed() / 1000.0f;
				frameTime.Reset();
				_3DTriangle.ElapsedTime	= fElapsedTime;

				// frames counted over each second
				iFrames++;
				// iFPS holds the count of the last full second, so it reads 0 during the first
				// one.
				if(fpsTime.Elapsed(1000))
				{
					iFPS	= iFrames;
					iFrames	= 0;
					fpsTime.Reset();
				}

				// Keys are read before the game's loop event, so ReadKey reports this frame's
				// state.
				m_keyboard.ReadKeyboard();
				if(m_eventGameLoop != null)
					m_eventGameLoop(fElapsedTime);

				m_device3D.Clear(ClearFlags.Target, Color.Black, 1.0f, 0);
				m_device3D.BeginScene();
				if(m_eventRenderDX != null)
					m_eventRenderDX();
				if(m_initInfo.ShowFPS)
					Text_Draw2D("FPS: " + iFPS, 5, 5, Color.White);
				m_device3D.EndScene();
				m_device3D.Present();

				// The loop runs on the window's thread, so key presses and other window messages
				// are only handled here.
				Application.DoEvents();
			}
		}

		public void EndGameEngine()
		{
			// This takes effect once the current frame has finished.
			m_bRunning = false;
		}

		public bool ReadKey(Key theKey)
		{
			return m_keyboard.ReadKey(theKey);
		}

		public void Text_Draw2D(string strText, int x, int y, Color color)
		{
			m_font.DrawText(null, strText, x, y, color);
		}

		private void WriteDebuggLine(string strInfo)
		{
			if(m_debugger != null)
				m_debugger.WriteLine(strInfo);
		}
	}
}
