// Stand-in for Managed DirectX (Microsoft.DirectX.DirectSound), not a sound device: buffers read
// their wave file and print one line naming it when they play or stop.
using System;
using System.IO;
using System.Windows.Forms;

namespace Microsoft.DirectX.DirectSound
{
	public enum CooperativeLevel { Priority }
	public enum BufferPlayFlags { Default }

	public class Device
	{
		public void SetCooperativeLevel(Control owner, CooperativeLevel level)
		{
		}
	}

	public class BufferDescription
	{
		public bool ControlEffects;
	}

	public class Buffer
	{
		string m_fileName;
		byte[] m_data;

		internal Buffer(string fileName)
		{
			m_data = File.ReadAllBytes(fileName);
			m_fileName = fileName;
		}

		public void Play(int priority, BufferPlayFlags flags)
		{
			Console.WriteLine("DirectSound: play " + m_fileName);
		}

		public void Stop()
		{
			Console.WriteLine("DirectSound: stop " + m_fileName);
		}
	}

	public class SecondaryBuffer : Buffer
	{
		public SecondaryBuffer(string fileName, BufferDescription desc, Device parent)
			: base(fileName)
		{
		}
	}
}
