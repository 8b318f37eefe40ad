// Stand-in for Managed DirectX (Microsoft.DirectX.AudioVideoPlayback), not a player: Audio keeps
// its state and prints one line naming its file on Play, Pause and Stop; it decodes nothing.
using System;
using System.IO;

namespace Microsoft.DirectX.AudioVideoPlayback
{
	public enum StateFlags { Stopped, Running, Paused }

	public class Audio : IDisposable
	{
		string m_fileName;

		public Audio(string fileName)
		{
			if(!File.Exists(fileName))
				throw new FileNotFoundException("Audio file not found", fileName);
			m_fileName = fileName;
		}

		public event EventHandler Ending;

		public StateFlags State { get; private set; }

		public int Volume { get; set; }

		public double CurrentPosition { get; set; }

		public void Play()
		{
			SetState(StateFlags.Running, "play");
		}

		public void Pause()
		{
			SetState(StateFlags.Paused, "pause");
		}

		public void Stop()
		{
			SetState(StateFlags.Stopped, "stop");
		}

		void SetState(StateFlags state, string strWhat)
		{
			State = state;
			Console.WriteLine("AudioVideoPlayback: " + strWhat + " " + m_fileName);
		}

		/// <summary>
		/// Ends the track as a decoder does when it reaches the end, for a caller that stands in for it.
		/// </summary>
		public void EndTrack()
		{
			State = StateFlags.Stopped;
			if(Ending != null)
				Ending(this, EventArgs.Empty);
		}

		public void Dispose()
		{
		}
	}
}
