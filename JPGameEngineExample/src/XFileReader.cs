/*
 * Base for the hero and map file readers: a line-based parser of [Name] ... [/Name] sections whose
 * lines read name: value, value;. FindTAG positions the reader just after a section's opening line
 * and records its end tag. getIdentifier then reads one line and returns its name. getString and
 * getValue read that line's values left to right through a shared cursor.
 */
using System;
using System.IO;
using JPGameEngineDLL;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX.DirectInput;

namespace JPGameEngineExample
{
	internal abstract class XFileReader
	{
		public XFileReader(string strFilepath)
		{
			m_reader = new StreamReader(new FileStream(strFilepath, FileMode.Open, FileAccess.Read));
			m_strFilepath = strFilepath;
		}

		~XFileReader()
		{
			if (m_reader != null)
			{
				m_reader.Close();
			}
		}

		public bool FindTAG(string strTAG)
		{
			if (m_reader != null)
			{
				m_reader.Close();
			}
			// Reopening from the start lets sections be found in any order, and more than once.
			m_reader = new StreamReader(new FileStream(m_strFilepath, FileMode.Open, FileAccess.Read));
			while (!m_reader.EndOfStream)
			{
				string strLine = m_reader.ReadLine();
				if (strLine == strTAG)
				{
					string strTagName = "";
					// Example: "[Map]" yields "Map" and the end tag "[/Map]".
					for (int i = 1; i < strTAG.Length; i++)
					{
						if (strTAG[i] == ']')
						{
							break;
						}
						strTagName += strTAG[i];
					}
					m_strEndTAG = "[/" + strTagName + "]";
					return true;
				}
			}
			return false;
		}

		public string getEndTag()
		{
			return m_strEndTAG;
		}

		public string getIdentifier()
		{
			// Precondition: the section is closed by its end tag, and every other line has a ':'
			// before its values. The name is taken verbatim, spaces included.
			m_strTextToSearchIn = m_reader.ReadLine();
			if (m_strTextToSearchIn == m_strEndTAG)
			{
				return m_strEndTAG;
			}
			string strIdentifier = "";
			m_iPos = 0;
			while (m_strTextToSearchIn[m_iPos] != ':')
			{
				strIdentifier += m_strTextToSearchIn[m_iPos++];
			}
			m_iPos++;
			return strIdentifier;
		}

		public string getString()
		{
			string strResult = "";
			// Spaces are dropped, and the value ends at ',' or ';', which is then skipped. So each
			// line's last value needs a closing ';'.
			while (m_strTextToSearchIn[m_iPos] != ',' && m_strTextToSearchIn[m_iPos] != ';')
			{
				if (m_strTextToSearchIn[m_iPos] != ' ')
				{
					strResult += m_strTextToSearchIn[m_iPos++];
				}
				else
				{
					m_iPos++;
				}
			}
			m_iPos++;
			return strResult;
		}

		public int getValue()
		{
			string strResult = "";
			while (m_strTextToSearchIn[m_iPos] != ',' && m_strTextToSearchIn[m_iPos] != ';')
			{
				if (m_strTextToSearchIn[m_iPos] != ' ')
				{
					strResult += m_strTextToSearchIn[m_iPos++];
				}
				else
				{
					m_iPos++;
				}
			}
			m_iPos++;
			// Example: " -3," gives -3. Non-numeric text makes Convert.ToInt32 throw.
			return Convert.ToInt32(strResult);
		}

		protected StreamReader m_reader;

		protected string m_strFilepath;

		protected string m_strTextToSearchIn;

		protected string m_strEndTAG;

		protected int m_iPos;
	}
}
