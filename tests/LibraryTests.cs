using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using JPGameEngineDLL;
using Microsoft.DirectX;
using Microsoft.DirectX.AudioVideoPlayback;
using Microsoft.DirectX.Direct3D;
using Xunit;
using Key = Microsoft.DirectX.DirectInput.Key;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace JPGameEngineTests
{
	/// <summary>
	/// The tests run one at a time, because they share the console, the current folder and static
	/// state such as JPTime and the engine's device fields.
	/// </summary>
	public class LibraryTests
	{
		internal const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

		internal static T Field<T>(Type type, object owner, string name)
		{
			return (T)type.GetField(name, Private).GetValue(owner);
		}

		/// <summary>
		/// The window's key event, which the stand-in keyboard reads.
		/// </summary>
		internal static void PressKey(Control control, Keys key, bool down)
		{
			// OnKeyDown and OnKeyUp are protected, so they are called by reflection and no real
			// key is needed.
			typeof(Control).GetMethod(down ? "OnKeyDown" : "OnKeyUp", Private).Invoke(control, new object[] { new KeyEventArgs(key) });
		}

		static string TempFile(string name)
		{
			string folder = Path.Combine(Path.GetTempPath(), "JPGameEngineTests");
			Directory.CreateDirectory(folder);
			return Path.Combine(folder, name);
		}

		/// <summary>
		/// A sound file; the stand-in only reads it, so a few empty bytes do.
		/// </summary>
		static string SoundFile(string name)
		{
			string path = TempFile(name);
			File.WriteAllBytes(path, new byte[44]);
			return path;
		}

		/// <summary>
		/// A picture of the given width and height, red on the left and black on the right half.
		/// </summary>
		static string RedAndBlackPicture(string name, int width, int height)
		{
			string path = TempFile(name);
			using(Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format24bppRgb))
			{
				using(Graphics g = Graphics.FromImage(bitmap))
				{
					g.Clear(Color.Red);
					// The black half starts at width / 2, so for width 8 it covers x 4 to 7 and
					// for width 2 only x 1.
					g.FillRectangle(Brushes.Black, width / 2, 0, width / 2, height);
				}
				bitmap.Save(path, ImageFormat.Bmp);
			}
			return path;
		}

		static Device NewDevice()
		{
			PresentParameters presentParams = new PresentParameters();
			presentParams.BackBufferWidth = 64;
			presentParams.BackBufferHeight = 64;
			return new Device(0, DeviceType.Hardware, new Control(), CreateFlags.SoftwareVertexProcessing, presentParams);
		}

		static string Output(Action action)
		{
			TextWriter console = Console.Out;
			StringWriter output = new StringWriter();
			Console.SetOut(output);
			try { action(); }
			finally { Console.SetOut(console); }
			return output.ToString();
		}

		[Fact]
		public void SpriteDrawsItsPictureAtItsPlaceWithTheColourKeyTransparent()
		{
			string path = RedAndBlackPicture("sprite.bmp", 8, 8);
			Device device = NewDevice();
			JPSprite.InitSprites(device);
			// the key's alpha doesn't count: black of any alpha is the key
			JPSpriteSingle sprite = new JPSpriteSingle(path, JPSprite.TextureSizes.T008, JPSprite.TextureSizes.T008, Color.FromArgb(0, Color.Black));
			// The background is blue, so keyed-out pixels show blue.
			device.Clear(ClearFlags.Target, Color.Blue, 1.0f, 0);
			sprite.PosX = 10;
			sprite.PosY = 20;
			JPSprite.Begin();
			sprite.Draw();
			JPSprite.End();

			// The 8 x 8 sprite covers x 10 to 17 and y 20 to 27. (11, 21) is red and (16, 21) is
			// keyed black, while (9, 21) and (11, 28) lie outside.
			Assert.Equal(Color.Red.ToArgb(), device.BackBuffer.GetPixel(11, 21).ToArgb());
			Assert.Equal(Color.Blue.ToArgb(), device.BackBuffer.GetPixel(16, 21).ToArgb());
			Assert.Equal(Color.Blue.ToArgb(), device.BackBuffer.GetPixel(9, 21).ToArgb());
			Assert.Equal(Color.Blue.ToArgb(), device.BackBuffer.GetPixel(11, 28).ToArgb());
		}

		[Fact]
		public void SoundFXContainerPlaysAndStopsByIdFromOne()
		{
			string first = SoundFile("first.wav"), second = SoundFile("second.wav");
			JPSoundFXContainer container = new JPSoundFXContainer(new Control());
			// Ids start at 1, in the order the sounds are added.
			Assert.Equal(1, container.AddSoundFX(first));
			Assert.Equal(2, container.AddSoundFX(second));

			string output = Output(delegate { container.PlayFX(2); container.StopFX(1); });
			Assert.Equal("DirectSound: play " + second + Environment.NewLine + "DirectSound: stop " + first + Environment.NewLine, output);
		}

		static Audio CurrentTrack(JPMP3Jukebox jukebox)
		{
			return Field<Audio>(typeof(JPMP3Jukebox), jukebox, "m_CurrentTrack");
		}

		[Fact]
		public void JukeboxPlaysATrackAtItsVolumeAndStartsItAgainWhenItEnds()
		{
			string one = SoundFile("one.mp3"), two = SoundFile("two.mp3");
			JPMP3Jukebox jukebox = new JPMP3Jukebox();
			Assert.Equal(1, jukebox.AddMP3Track(one));
			Assert.Equal(2, jukebox.AddMP3Track(two));
			Assert.Equal(two, jukebox.GetTrackPath(2));

			jukebox.Play(2, -500);
			Audio track = CurrentTrack(jukebox);
			Assert.Equal(StateFlags.Running, track.State);
			Assert.Equal(-500, jukebox.Volume);

			track.CurrentPosition = 3;
			// When the track ends, it is started again from position 0.
			track.EndTrack();
			Assert.Equal(StateFlags.Running, track.State);
			Assert.Equal(0, track.CurrentPosition);

			jukebox.Pause();
			Assert.Equal(StateFlags.Paused, track.State);
			jukebox.Resume();
			Assert.Equal(StateFlags.Running, track.State);
			jukebox.Volume = -100;
			Assert.Equal(-100, track.Volume);
		}

		[Fact]
		public void IdsOutOfRangeAreIgnoredAndTrack256IsRefused()
		{
			string wave = SoundFile("first.wav"), track = SoundFile("one.mp3");
			JPSoundFXContainer container = new JPSoundFXContainer(new Control());
			container.AddSoundFX(wave);
			Assert.Equal("", Output(delegate { container.PlayFX(0); container.PlayFX(2); container.StopFX(0); container.StopFX(2); }));

			JPMP3Jukebox jukebox = new JPMP3Jukebox();
			Assert.Equal(666, jukebox.Volume);
			// 255 tracks fit, and the 256th gets 0.
			for(int i = 1; i <= 255; i++)
				Assert.Equal(i, jukebox.AddMP3Track(track));
			Assert.Equal(0, jukebox.AddMP3Track(track));
			Audio loaded = CurrentTrack(jukebox);
			// Playing an id with no track leaves the current track as it was, stopped.
			jukebox.Play(0, -1);
			Assert.Same(loaded, CurrentTrack(jukebox));
			Assert.Equal(StateFlags.Stopped, loaded.State);
			Assert.Equal("error", jukebox.GetTrackPath(0));
			Assert.Equal(track, jukebox.GetTrackPath(255));
			jukebox = new JPMP3Jukebox();
			jukebox.AddMP3Track(track);
			jukebox.Play(2, -1);
			Assert.Equal(StateFlags.Stopped, CurrentTrack(jukebox).State);
			Assert.Equal("error", jukebox.GetTrackPath(2));
		}

		[Fact]
		public void KeyboardReadsKeyStatesByCallOrByItsThread()
		{
			Form form = new Form();
			JPKeyboard keyboard = new JPKeyboard();
			keyboard.InitializeKeyboard(form, false);
			PressKey(form, Keys.E, true);
			// A press is seen only after ReadKeyboard takes the key states.
			Assert.False(keyboard.ReadKey(Key.E));
			keyboard.ReadKeyboard();
			Assert.True(keyboard.ReadKey(Key.E));
			Assert.False(keyboard.ReadKey(Key.Escape));

			JPKeyboard threaded = new JPKeyboard();
			threaded.keyboardInterval = 11;
			threaded.InitializeKeyboard(form, true);
			PressKey(form, Keys.Escape, true);
			Thread.Sleep(200);
			Assert.True(threaded.ReadKey(Key.Escape));
			threaded.Disconnect();
			// This waits up to about a second for the thread to stop.
			for(int i = 0; i < 100 && !threaded.ThreadTerminated; i++)
				Thread.Sleep(10);
			Assert.True(threaded.ThreadTerminated);
		}

		[Fact]
		public void KeyboardIntervalKeepsOnly11To999()
		{
			JPKeyboard keyboard = new JPKeyboard();
			keyboard.keyboardInterval = 10;
			// 10 gives 40 and 1000 keeps 999, so values outside 11 to 999 are not taken.
			Assert.Equal(40, keyboard.keyboardInterval);
			keyboard.keyboardInterval = 11;
			Assert.Equal(11, keyboard.keyboardInterval);
			keyboard.keyboardInterval = 999;
			keyboard.keyboardInterval = 1000;
			Assert.Equal(999, keyboard.keyboardInterval);
		}

		[Fact]
		public void DebuggerWritesStartAndCloseAlwaysAndTimeStampedLinesOnlyWhileDebuggIsOn()
		{
			string path = TempFile("debug.log");
			JPTime.Init();
			JPDebugger debugger = new JPDebugger(path);
			debugger.WriteLine("hidden");
			debugger.Write("hidden");
			debugger.Debugg = true;
			debugger.WriteLine("shown");
			debugger.Write("raw");
			debugger.Close();

			string[] lines = File.ReadAllLines(path);
			Assert.Equal(3, lines.Length);
			Assert.Matches(@"^\[\d\d:\d\d:\d\d\]Debugger Started$", lines[0]);
			Assert.Matches(@"^\[\d\d:\d\d:\d\d\]shown$", lines[1]);
			// Write adds no line end, so the closing line follows "raw" on the same line.
			Assert.Matches(@"^raw\[\d\d:\d\d:\d\d\]Debugger Closed$", lines[2]);
		}

		[Fact]
		public void TimeIsOneSharedClockWithElapsedResetAndClock()
		{
			JPTime.Init();
			JPTime first = new JPTime();
			Thread.Sleep(50);
			JPTime second = new JPTime();
			Assert.Equal(first.Milliseconds(), second.Milliseconds());
			Assert.InRange(first.Elapsed(), 50, 5000);
			// Elapsed counts from creation or from the last Reset.
			Assert.Equal(0, second.Elapsed());
			Assert.True(first.Elapsed(40));
			Assert.False(first.Elapsed(10000));
			first.Reset();
			Assert.Equal(0, first.Elapsed());
			Assert.Equal("00:00:00", first.Clock());

			FieldInfo elapsed = typeof(JPTime).GetField("m_iMillisecondsElapsed", Private);
			// 3725000 ms = 3600000 + 120000 + 5000, which is 1 h 2 min 5 s.
			elapsed.SetValue(null, 3725000L);
			Assert.Equal("01:02:05", first.Clock());
			elapsed.SetValue(null, 360000000L);
			// 360000000 ms is 100 h, so hours can take more than two digits.
			Assert.Equal("100:00:00", first.Clock());
			// This sets the shared clock back for the tests that follow.
			JPTime.Init();
		}

		[Fact]
		public void FlagsAreNumbered1To32AndEveryOptionStartsOnAndStandsAlone()
		{
			_32BitFlag flag = new _32BitFlag();
			flag[1] = true;
			flag[32] = true;
			Assert.True(flag[1]);
			Assert.False(flag[2]);
			Assert.True(flag[32]);
			flag[1] = false;
			Assert.False(flag[1]);
			Assert.True(flag[32]);
			// Assert.Throws needs the exact type, so the flag must throw a plain Exception for
			// indexes outside 1 to 32.
			Assert.Throws<Exception>(() => flag[0]);
			Assert.Throws<Exception>(() => { flag[33] = true; });

			PropertyInfo[] options = typeof(JPInitGameEngineInfo).GetProperties();
			Assert.Equal(7, options.Length);
			foreach(PropertyInfo option in options)
			{
				JPInitGameEngineInfo info = new JPInitGameEngineInfo();
				Assert.All(options, o => Assert.True((bool)o.GetValue(info)));
				option.SetValue(info, false);
				// Every option starts true, and turning one off changes no other.
				Assert.Equal(new[] { option.Name }, options.Where(o => !(bool)o.GetValue(info)).Select(o => o.Name));
			}
		}

		[Fact]
		public void DirectoryGivesTheApplicationFolderAndSubFolderNames()
		{
			Assert.Equal(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar), JPDirectory.getApplicationPath());

			string root = TempFile("folders");
			Directory.CreateDirectory(Path.Combine(root, "Maps"));
			Directory.CreateDirectory(Path.Combine(root, "Sounds"));
			ArrayList names = JPDirectory.getSubDirectories(root);
			// The order of the folders is not relied on.
			names.Sort();
			Assert.Equal(new object[] { "Maps", "Sounds" }, names.ToArray());
		}

		[Fact]
		public void TextureRectangleIsATexturedStripMovedByItsWorldMatrix()
		{
			string path = RedAndBlackPicture("quad.bmp", 2, 1);
			Device device = NewDevice();
			JPTextureRectangle.Init(device);
			JPTextureRectangle rectangle = new JPTextureRectangle(path, new Vector3(1, 2, 3), new Vector2(4, 5), Color.Black);
			rectangle.MoveTo(new Vector3(7, 8, 9));
			rectangle.Draw();

			// The world matrix is the translation to the new place, while the vertices keep the
			// first position.
			Assert.Equal(Matrix.Translation(7, 8, 9), device.Transform.World);
			Assert.Equal(PrimitiveType.TriangleStrip, device.LastPrimitiveType);
			Assert.Equal(2, device.LastPrimitiveCount);
			Assert.Equal(CustomVertex.PositionTextured.Format, device.VertexFormat);
			CustomVertex.PositionTextured[] verts = (CustomVertex.PositionTextured[])device.StreamSource.Lock(0, 0);
			// Corner (1, 2, 3) and size (4, 5) give x 1 and 1 + 4 = 5 and y 2 and 2 - 5 = -3. They
			// come in strip order: left-top, left-bottom, right-top, right-bottom.
			Assert.Equal(new float[] { 1, 1, 5, 5 }, verts.Select(v => v.X));
			Assert.Equal(new float[] { 2, -3, 2, -3 }, verts.Select(v => v.Y));
			Assert.Equal(new float[] { 0, 0, 1, 1 }, verts.Select(v => v.Tu));
			Assert.Equal(new float[] { 0, 1, 0, 1 }, verts.Select(v => v.Tv));
			Assert.All(verts, v => Assert.Equal(3, v.Z));
			Bitmap texture = device.Texture0.Bitmap;
			Assert.Equal(new Size(2, 1), texture.Size);
			// The black right pixel is keyed out and the red left pixel is kept.
			Assert.Equal(255, texture.GetPixel(0, 0).A);
			Assert.Equal(0, texture.GetPixel(1, 0).A);

			// the given colour is the key, not always black
			new JPTextureRectangle(path, new Vector3(1, 2, 3), new Vector2(4, 5), Color.Red).Draw();
			texture = device.Texture0.Bitmap;
			Assert.Equal(0, texture.GetPixel(0, 0).A);
			Assert.Equal(255, texture.GetPixel(1, 0).A);
		}

		[Fact]
		public void TriangleIsDrawnAtItsPlaceOrOnItsCirclingPathsScaledByElapsedTime()
		{
			Device device = NewDevice();
			_3DTriangle.InitTriangles(device);
			_3DTriangle triangle = new _3DTriangle(new Vector3(1, 2, 3), Color.Red, Color.Lime, Color.Blue);
			triangle.Render();
			Assert.Equal(Matrix.Translation(1, 2, 3), device.Transform.World);
			Assert.Equal(PrimitiveType.TriangleList, device.LastPrimitiveType);
			Assert.Equal(1, device.LastPrimitiveCount);
			CustomVertex.PositionNormalColored[] verts = (CustomVertex.PositionNormalColored[])device.LastUserPrimitives;
			Assert.Equal(new[] { Color.Red.ToArgb(), Color.Lime.ToArgb(), Color.Blue.ToArgb() }, verts.Select(v => v.Color));

			try
			{
				_3DTriangle.ElapsedTime = 0.5f;
				triangle.Render_LargeLoop_NoPlaceRotation();
				float angle = triangle.angle;
				// Starting from 0 with ElapsedTime 0.5, the angle is 0.45.
				Assert.Equal(0.45f, angle, 5);
				// The triangle is turned back by the angle, moved 5 to the left, turned by the
				// angle and then moved -10 on z.
				Assert.Equal(Matrix.Identity * Matrix.RotationY(-angle) * Matrix.Translation(-5, 0, 0) * Matrix.RotationY(angle) * Matrix.Translation(0, 0, -10), device.Transform.World);
				// past a full turn it starts again at 0
				triangle.angle = 6.3f;
				triangle.Render_LargeLoop_NoPlaceRotation();
				// 6.3 is more than 2π, which is about 6.283.
				Assert.Equal(0, triangle.angle);

				triangle.Render_LargeLoop_withPlaceRotation(2);
				angle = triangle.angle;
				Assert.Equal(0.2f, angle, 5);
				Assert.Equal(Matrix.Identity * Matrix.Translation(-1, 1.5f, 0) * Matrix.RotationX(angle), device.Transform.World);
			}
			finally
			{
				// ElapsedTime is static, and it is set back even when an assert fails, so later
				// tests don't see 0.5.
				_3DTriangle.ElapsedTime = 1;
			}
		}
	}
}
