using System.Windows.Forms;
using Microsoft.DirectX.DirectInput;
using Microsoft.DirectX;
using System.Threading;

namespace JPGameEngineDLL
{
	/// <summary>
	/// Summary description for JPKeyboard.
	/// </summary>
	public class JPKeyboard
	{
		private Device			m_keyBoard=null;
		private	KeyboardState	m_keys;
		/// <summary>
		/// Sleep time between reads in the background thread.
		/// </summary>
		private	short			m_keyboardWaitIntervalMilliseconds=40;	// 40 milliseconds
		private	bool			m_bThreadTerminated=false;				// thread is terminated
		private	Thread			m_threadUpdateInput;					// thread for update


		// constructor
		public JPKeyboard()
		{
		}

		// disconnect from device

		public void		Disconnect()
		{
			// Valid only after InitializeKeyboard; the device is null before it.
			if(m_threadUpdateInput!=null)
				m_threadUpdateInput.Abort();		// need to terminate thread
			m_keyBoard.Unacquire();
		}

		public void InitializeKeyboard(Form form,bool bBackgroundThread)
		{
			m_keyBoard = new Device(SystemGuid.Keyboard);

			// Background mode keeps reading keys while the form is not in the foreground.
			m_keyBoard.SetCooperativeLevel(form, 
				CooperativeLevelFlags.Background |
				CooperativeLevelFlags.NonExclusive);

			m_keyBoard.Acquire();

			// do a thread ?
			if(bBackgroundThread)
			{
				// thread to constantly update input state data
				m_threadUpdateInput=new Thread(new ThreadStart(this.threadReadKeyboard));
				m_threadUpdateInput.Priority=ThreadPriority.Normal;
				m_threadUpdateInput.Start();
			}
			else
				// no thread, then we must call ReadKeyboard() to update
				ReadKeyboard();
		}

		public void		ReAcquire()
		{
			m_keyBoard.Acquire();
		}

		public short		keyboardInterval
		{
			// Only values from 11 to 999 are kept; anything else is ignored, not clamped.
			set
			{
				// clamp values
				if(value>10 && value<1000)
					m_keyboardWaitIntervalMilliseconds=value;
			}
			get
			{	return m_keyboardWaitIntervalMilliseconds;
			}
		}

		// read the current input state of the keyboard
		public	void ReadKeyboard()
		{
			m_keys=m_keyBoard.GetCurrentKeyboardState();
		}

		// This is a thread that  updates the keyboard state at regular intervals
		private	void	threadReadKeyboard()
		{
		 	// The loop only ends when the thread is aborted.
		 	try{
				while(true)
				{
					// update keyboard state data
					m_keys=m_keyBoard.GetCurrentKeyboardState();
					// wait a while
					Thread.Sleep(m_keyboardWaitIntervalMilliseconds);
				}
			}
			catch(ThreadAbortException)
			{
				m_bThreadTerminated=true;
			}
		}

		// Property for something outside the class to know when this thread has terminated
		// This thread can be terminated when the input device is disconnected

		public	bool		ThreadTerminated
		{
			get{ return m_bThreadTerminated;}		// check before reading keystate data
		}

		// Call this method to query the status of any particular key...

		public bool ReadKey(Key theKey)
		{
			// Needs at least one read first; before it the key state is empty.
			if (m_keys[theKey]) 
				return true;
			else
				return false;
		}

	}
}
