using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using JPGameEngineDLL;
using JPGameEngineExample;
using Microsoft.DirectX.Direct3D;
using Xunit;
using static JPGameEngineTests.LibraryTests;

namespace JPGameEngineTests
{
	public class GameTests
	{
		/// <summary>
		/// This holds the game seconds summed since the steps began, and Hold measures its timeout
		/// against it.
		/// </summary>
		static float s_seconds;

		static string LogPath { get { return Path.Combine(JPDirectory.getApplicationPath(), "debug.log"); } }

		static Form Window(JPGameEngine engine)
		{
			return Field<Form>(typeof(JPGameEngine), engine, "m_form");
		}

		static Device Device3D(JPGameEngine engine)
		{
			return Field<Device>(typeof(JPGameEngine), engine, "m_device3D");
		}

		/// <summary>
		/// Starts the game through its Main and takes one of the steps each frame, after the game's
		/// own loop; when they end (or after 20 s) it presses Escape. Returns what the game printed.
		/// </summary>
		static string RunGame(Func<IEnumerable> steps)
		{
			// Main and Placeholder open game files by relative paths such as Graphic/water32.jpg.
			Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
			TextWriter console = Console.Out;
			StringWriter output = new StringWriter();
			Console.SetOut(output);
			// A Windows Forms timer ticks only while messages are pumped, so this runs inside Main
			// after the engine exists.
			Timer timer = new Timer();
			timer.Interval = 1;
			timer.Tick += delegate
			{
				// The timer is stopped first, so the handler is attached only once.
				timer.Stop();
				IEnumerator step = steps().GetEnumerator();
				s_seconds = 0;
				// This handler is added after the game's own, so each step sees the frame's
				// result.
				myGameClass.theGameEngine.m_eventGameLoop += delegate(float elapsed)
				{
					s_seconds += elapsed;
					// Escape goes on being pressed every frame after the last step. The 20 s limit
					// stops a step that never ends from hanging the test.
					if(!step.MoveNext() || s_seconds > 20)
						PressKey(Window(myGameClass.theGameEngine), Keys.Escape, true);
				};
			};
			timer.Start();
			// Main is private and returns when the engine ends. An assert failing in a step comes
			// out of Invoke as a TargetInvocationException, and the console is restored either
			// way.
			try { typeof(myGameClass).GetMethod("Main", Private).Invoke(null, null); }
			finally { Console.SetOut(console); timer.Dispose(); }
			return output.ToString();
		}

		/// <summary>
		/// Holds the key down until done() or for a second at most.
		/// </summary>
		static IEnumerable Hold(Keys key, Func<bool> done)
		{
			Form window = Window(myGameClass.theGameEngine);
			PressKey(window, key, true);
			// The limit is one second of game time, not of wall-clock time.
			float end = s_seconds + 1;
			while(!done() && s_seconds < end)
				yield return null;
			PressKey(window, key, false);
			yield return null;
		}

		static int Count(string text, string part)
		{
			// This counts non-overlapping matches: "abab" and "ab" give (4 - 0) / 2 = 2.
			return (text.Length - text.Replace(part, "").Length) / part.Length;
		}

		static Color Placeholder(string file)
		{
			using(Bitmap bitmap = new Bitmap(file))
				return bitmap.GetPixel(16, 16);
		}

		static bool AnyPixel(Bitmap frame, Rectangle area, Func<Color, bool> test)
		{
			for(int x = area.Left; x < area.Right; x++)
				for(int y = area.Top; y < area.Bottom; y++)
					if(test(frame.GetPixel(x, y)))
						return true;
			return false;
		}

		static Hero TheHero { get { return myGameClass.theMap.theHero; } }

		[Fact]
		public void StartShowsMapObjectsHeroPanelAndFrameRateAndPlaysTheTrack()
		{
			File.Delete(LogPath);
			string output = RunGame(Start);
			Bitmap frame = Device3D(myGameClass.theGameEngine).BackBuffer;

			Assert.Equal(92u, TheHero.HP_Current);
			Assert.Equal(100u, TheHero.HP_Max);
			Assert.Equal(Placeholder("Graphic/water32.jpg"), frame.GetPixel(16, 208));
			Assert.Equal(Placeholder("Graphic/dirt32.jpg"), frame.GetPixel(48, 48));
			Assert.Equal(Placeholder("Graphic/grass32.jpg"), frame.GetPixel(144, 48));
			// Tile (2, 2) has its middle at 2 * 32 + 16 = 80.
			Assert.Equal(Placeholder("Graphic/Hero.bmp"), frame.GetPixel(2 * 32 + 16, 2 * 32 + 16));
			Color apple = Placeholder("Graphic/apple.bmp");
			Assert.Equal(apple, frame.GetPixel(3 * 32 + 16, 2 * 32 + 16));
			Assert.Equal(apple, frame.GetPixel(6 * 32 + 16, 4 * 32 + 16));
			Assert.Equal(apple, frame.GetPixel(146, 691));
			Assert.True(AnyPixel(frame, new Rectangle(10, 680, 110, 20), c => c.R > 128));
			Assert.True(AnyPixel(frame, new Rectangle(157, 680, 30, 20), c => c.R > 128));
			Assert.True(AnyPixel(frame, new Rectangle(5, 5, 60, 15), c => c.R > 128 && c.B > 128 && c.G > 128));
			Assert.Contains("AudioVideoPlayback: play Sounds/wow_legends.mp3", output);
			Assert.Equal(-1000, myGameClass.theGameEngine.MP3Juxebox.Volume);
			Assert.EndsWith("]Debugger Started", File.ReadAllLines(LogPath)[0]);
		}

		static IEnumerable Start()
		{
			yield return null;
			Form window = Window(myGameClass.theGameEngine);
			Assert.Equal(FormBorderStyle.None, window.FormBorderStyle);
			Assert.Equal(Screen.PrimaryScreen.Bounds, window.Bounds);
			Assert.Equal(PresentInterval.Immediate, Device3D(myGameClass.theGameEngine).PresentationParameters.PresentationInterval);
		}

		[Fact]
		public void ArrowsWalkOntoLandButNotIntoWater()
		{
			string output = RunGame(Walk);
			Assert.Equal(1, Count(output, "DirectSound: play Sounds/step.wav"));
		}

		static IEnumerable Walk()
		{
			// Left is held the full second and the hero stays on x 2. The one step sound counted
			// comes from the move down.
			foreach(object frame in Hold(Keys.Left, () => false))
				yield return frame;
			Assert.Equal(2, TheHero.XPos);
			// Down is released as soon as the hero has left row 2, so the hero takes one step.
			foreach(object frame in Hold(Keys.Down, () => TheHero.YPos != 2))
				yield return frame;
			Assert.Equal(2, TheHero.XPos);
			Assert.Equal(3, TheHero.YPos);
		}

		[Fact]
		public void WalkingOntoAnApplePicksItUp()
		{
			string output = RunGame(PickUp);
			Assert.Equal(1, Count(output, "DirectSound: play Sounds/pickup.wav"));
		}

		static IEnumerable PickUp()
		{
			Assert.NotNull(myGameClass.theMap.getMapObject(3, 2));
			foreach(object frame in Hold(Keys.Right, () => TheHero.XPos != 2))
				yield return frame;
			Assert.Equal(3, TheHero.XPos);
			Assert.Equal(1u, TheHero.Fruits);
			Assert.Null(myGameClass.theMap.getMapObject(3, 2));
		}

		[Fact]
		public void EEatsAnApple()
		{
			RunGame(Eat);
		}

		static IEnumerable Eat()
		{
			TheHero.Fruits = 1;
			foreach(object frame in Hold(Keys.E, () => TheHero.HP_Current != 92))
				yield return frame;
			Assert.Equal(97u, TheHero.HP_Current);
			Assert.Equal(0u, TheHero.Fruits);
		}

		[Fact]
		public void ATeleporterPutsTheHeroOnItsTarget()
		{
			string output = RunGame(Teleport);
			Assert.Equal(1, Count(output, "DirectSound: play Sounds/bounce.wav"));
			Assert.Equal(0, Count(output, "DirectSound: play Sounds/step.wav"));
		}

		static IEnumerable Teleport()
		{
			foreach(object frame in Hold(Keys.Up, () => TheHero.YPos != 2))
				yield return frame;
			Assert.Equal(12, TheHero.XPos);
			Assert.Equal(9, TheHero.YPos);
		}

		[Fact]
		public void LevelExitsLoadMap2AndBackMap1()
		{
			RunGame(ChangeLevel);
		}

		static IEnumerable ChangeLevel()
		{
			TheHero.XPos = 13;
			TheHero.YPos = 10;
			foreach(object frame in Hold(Keys.Right, () => myGameClass.theMap.MaxPos_X != 16))
				yield return frame;
			Assert.Equal(10, myGameClass.theMap.MaxPos_X);
			Assert.Equal(8, myGameClass.theMap.MaxPos_Y);
			Assert.Equal(2, TheHero.XPos);
			Assert.Equal(2, TheHero.YPos);
			TheHero.XPos = 7;
			TheHero.YPos = 6;
			foreach(object frame in Hold(Keys.Right, () => myGameClass.theMap.MaxPos_X != 10))
				yield return frame;
			Assert.Equal(16, myGameClass.theMap.MaxPos_X);
			Assert.Equal(13, TheHero.XPos);
			Assert.Equal(10, TheHero.YPos);
			Assert.NotNull(myGameClass.theMap.getMapObject(3, 2));
		}

		[Fact]
		public void EscapeClosesTheWindowAndTheLog()
		{
			Form window = null;
			// There are no steps, so Escape is pressed on the first frame.
			RunGame(delegate { window = Window(myGameClass.theGameEngine); return new object[0]; });
			Assert.True(window.IsDisposed);
			string[] log = File.ReadAllLines(LogPath);
			Assert.EndsWith("]Game engine ended", log[log.Length - 2]);
			Assert.EndsWith("]Debugger Closed", log[log.Length - 1]);
		}

		[Fact]
		public void HeroStepsAndEatsOnlyAfterItsTimersAndHpStopsAtTheMax()
		{
			RunGame(HeroRules);
		}

		static IEnumerable HeroRules()
		{
			yield return null;
			Hero hero = TheHero;
			hero.UpdateHeroTimers(1);
			// This move is blocked, yet it still starts the step wait, so the move down right
			// after it is refused.
			hero.Move(-1, 0);
			Assert.Equal(2, hero.XPos);
			hero.Move(0, 1);
			Assert.Equal(2, hero.YPos);
			// A move 0.18 s after the last is too early, while 0.19 s is enough.
			hero.UpdateHeroTimers(0.18f);
			hero.Move(0, 1);
			Assert.Equal(2, hero.YPos);
			hero.UpdateHeroTimers(0.01f);
			hero.Move(0, 1);
			Assert.Equal(3, hero.YPos);
			hero.Move(0, 1);
			Assert.Equal(3, hero.YPos);

			hero.Fruits = 3;
			hero.EatFruit();
			// Eating gives 92 + 5 = 97. A second fruit straight away is refused by the eat wait.
			Assert.Equal(97u, hero.HP_Current);
			hero.EatFruit();
			Assert.Equal(97u, hero.HP_Current);
			hero.UpdateHeroTimers(0.51f);
			hero.EatFruit();
			// 97 + 5 stops at the maximum of 100.
			Assert.Equal(100u, hero.HP_Current);
			Assert.Equal(1u, hero.Fruits);
			hero.UpdateHeroTimers(1);
			hero.EatFruit();
			Assert.Equal(1u, hero.Fruits);
			hero.HP_Current = 50;
			hero.Fruits = 0;
			hero.UpdateHeroTimers(1);
			hero.EatFruit();
			Assert.Equal(50u, hero.HP_Current);
		}

		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void EngineOptionsTakeEffectAndTheLoopGetsSeconds(bool on)
		{
			File.Delete(LogPath);
			JPInitGameEngineInfo info = new JPInitGameEngineInfo();
			// All seven options are either on or all off.
			foreach(PropertyInfo option in typeof(JPInitGameEngineInfo).GetProperties())
				option.SetValue(info, on);
			JPGameEngine engine = new JPGameEngine(new Size(320, 240), info);
			int inits = 0, frames = 0, renders = 0;
			float seconds = 0;
			Form window = null;
			Rectangle bounds = Rectangle.Empty;
			engine.m_eventInitializeGraphic += delegate { inits++; window = Window(engine); };
			engine.m_eventRenderDX += delegate { renders++; };
			engine.m_eventGameLoop += delegate(float elapsed)
			{
				Assert.Equal(elapsed, _3DTriangle.ElapsedTime);
				// Full screen sets the window bounds, while windowed sets the client area.
				bounds = on ? window.Bounds : window.ClientRectangle;
				frames++;
				seconds += elapsed;
				if(seconds >= 0.3f)
					engine.EndGameEngine();
			};
			Stopwatch watch = Stopwatch.StartNew();
			engine.StartGameEngine();
			// The seconds summed are at least 0.3 and no more than the wall-clock time, so they
			// are real seconds.
			Assert.InRange(seconds, 0.3, watch.Elapsed.TotalSeconds);
			Assert.Equal(1, inits);
			Assert.Equal(frames, renders);
			Assert.True(window.IsDisposed);

			Device device = Device3D(engine);
			Assert.Equal(on, window.FormBorderStyle == FormBorderStyle.None);
			Assert.Equal(on ? Screen.PrimaryScreen.Bounds : new Rectangle(0, 0, 320, 240), bounds);
			// Red shows here only from the white FPS text.
			Assert.Equal(on, AnyPixel(device.BackBuffer, new Rectangle(0, 0, 100, 25), c => c.R > 128));
			Assert.Equal(on ? PresentInterval.One : PresentInterval.Immediate, device.PresentationParameters.PresentationInterval);
			Assert.Equal(on, File.Exists(LogPath));
			// The sprite device is set only with SpriteSupport, while the rectangle and triangle
			// devices are always set.
			Assert.Equal(on, Field<Device>(typeof(JPSprite), null, "m_device3D") == device);
			Assert.Equal(on, engine.SoundFXContainer != null);
			Assert.Equal(on, engine.MP3Juxebox != null);
			Assert.Same(device, Field<Device>(typeof(JPTextureRectangle), null, "tdDevice"));
			Assert.Same(device, Field<Device>(typeof(_3DTriangle), null, "m_Direct3DDevice"));
		}
	}
}
