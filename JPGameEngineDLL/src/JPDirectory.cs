using System.IO;

namespace JPGameEngineDLL
{
	/// <summary>
	/// Summary description for JPDirectory.
	/// </summary>
	public class JPDirectory
	{
		// Get this app directory path
		public static string getApplicationPath()
		{
			// CodeBase is a URI; its local path is the file's path on Windows and under Mono alike.
			return Path.GetDirectoryName(new System.Uri(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath);
		}

		// Get sub directories
		public	static	System.Collections.ArrayList	getSubDirectories(string path)
		{
			string[]	data	= Directory.GetDirectories(path);	// get data from directories function
			System.Collections.ArrayList	refinedData	= new	System.Collections.ArrayList();

			for(int x=0;x<data.Length;x++)
			{
				// Get Highest Folder
				int	length	= data.GetValue(x).ToString().Length;
				string	lookedAt= data.GetValue(x).ToString();
				string	refinedString	="";
				// Scans back to the last directory separator to keep only the folder's own name; the
				// first character is never checked.
				for(int i=length-1;i>0;i--)
				{					
					if(lookedAt[i]==Path.DirectorySeparatorChar)
						break;
					else
					{
						refinedString	=lookedAt[i]+refinedString;
					}	
				}

				refinedData.Add(refinedString);
			}
			return refinedData;
		}
	}
}
