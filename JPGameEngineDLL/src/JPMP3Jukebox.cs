/*
 * Plays MP3 files through DirectX AudioVideoPlayback by 1-based track number, keeping the list of
 * paths plus one Audio object for the loaded track. AddMP3Track registers paths and loads the
 * first one without playing it. Play swaps in a fresh Audio for the chosen number. The Ending
 * handler rewinds and replays, so a track loops until another is chosen. Pause, Resume and Volume
 * act on whatever track is loaded and do nothing while none is.
 */
using System;
using Microsoft.DirectX.AudioVideoPlayback;
using System.Collections;


namespace JPGameEngineDLL
{
	public class JPMP3Jukebox
	{
		ArrayList m_TrackPaths;
		Audio m_CurrentTrack;
		byte m_CurrentID;


		public JPMP3Jukebox()
		{
			//Attributes
			m_TrackPaths = new ArrayList();
			m_CurrentID = 0;
		}

		public byte AddMP3Track(string strTrackPath)
		{
			// Track IDs are bytes and 0 means failure, so at most 255 paths fit. With 255 already
			// stored, a further add returns 0.
			if(m_TrackPaths.Count >= 255)
				return 0;

			m_TrackPaths.Add(strTrackPath);

			if(m_CurrentTrack == null)
			{
				m_CurrentTrack = new Audio((string)m_TrackPaths[0]);
				//TrackFinished comes when a track is finished
				m_CurrentTrack.Ending += new EventHandler(this.CurrentTrack_Ending);
				// Only the first add loads a track: after one path, Count is 1, so the current ID
				// becomes 1.
				m_CurrentID = (byte)m_TrackPaths.Count;
			}

			return (byte)m_TrackPaths.Count;

		}

		public void Play(byte byNr, int Volume)
		{

			if(byNr < 1)
				return;

			if(byNr > m_TrackPaths.Count)
				return;

			// The old track is stopped and disposed before it is replaced, so only the newest
			// Audio object keeps playing.
			if(m_CurrentTrack != null)
			{
				m_CurrentTrack.Stop();
				m_CurrentTrack.Dispose();
			}

			// byNr is 1-based: track 3 reads list index 2.
			m_CurrentTrack = new Audio((string)m_TrackPaths[byNr - 1]);
			m_CurrentTrack.Ending += new EventHandler(this.CurrentTrack_Ending);
			m_CurrentID = byNr;

			m_CurrentTrack.Play();
			m_CurrentTrack.Volume = Volume;

		}

		private void CurrentTrack_Ending(object ob, EventArgs e)
		{
			m_CurrentTrack.CurrentPosition = 0;
			m_CurrentTrack.Play();
		}

		public string GetTrackPath(byte byNr)
		{
			// A number of 0 or one above the count returns the literal "error" instead of a path.
			string strPath = "error";

			if(byNr < 1)
				return strPath;

			if(byNr > m_TrackPaths.Count)
				return strPath;


			return (string)m_TrackPaths[byNr - 1];


		}

		public void Pause()
		{

			if(m_CurrentTrack != null)
			{
				m_CurrentTrack.Pause();
			}

		}

		public void Resume()
		{

			if(m_CurrentTrack != null)
			{
				m_CurrentTrack.Play();
			}

		}


		public int Volume
		{
			get
			{
				// With no track loaded, the getter returns 666 instead of a volume.
				if(m_CurrentTrack != null)
					return m_CurrentTrack.Volume;
				else
					return 666;
			}

			set
			{
				if(m_CurrentTrack != null)
					m_CurrentTrack.Volume = value;
			}

		}



	}
}
