/*
 * Loads WAV files into DirectSound secondary buffers on one device tied to an owning control, then
 * plays or stops each sound by the 1-based ID returned when it was added.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Microsoft.DirectX;
using Microsoft.DirectX.DirectSound;
using Buffer = Microsoft.DirectX.DirectSound.Buffer;

namespace JPGameEngineDLL
{
	public class JPSoundFXContainer
	{
		Device	m_soundDevice;
		ArrayList m_sounds;


		public JPSoundFXContainer(Control owner)
		{
			m_soundDevice = new Device(); 

			if(m_soundDevice != null)
			{
				// The cooperative level binds the device to the owner control, and every buffer
				// AddSoundFX creates uses this device.
				m_soundDevice.SetCooperativeLevel(owner, CooperativeLevel.Priority);
				m_sounds = new ArrayList();
			}

		}


		public ushort AddSoundFX(string strWaveFile)
		{
			BufferDescription soundDesc = new BufferDescription();
			soundDesc.ControlEffects = false;

			Buffer actSound = new SecondaryBuffer(strWaveFile, soundDesc, m_soundDevice);
			m_sounds.Add(actSound);

			// The ID is the new count, so the first sound gets 1 and the second gets 2.
			return (ushort)m_sounds.Count;
		}


		public void PlayFX(ushort id)
		{
			// IDs outside 1..Count are ignored without an error.
			if(id < 1)
				return;

			if(id > m_sounds.Count)
				return;

			((Buffer)m_sounds[id - 1]).Play(0, BufferPlayFlags.Default);

		}


		public void StopFX(ushort id)
		{
			if(id < 1)
				return;

			if(id > m_sounds.Count)
				return;

			((Buffer)m_sounds[id - 1]).Stop();
		}





	}
}
