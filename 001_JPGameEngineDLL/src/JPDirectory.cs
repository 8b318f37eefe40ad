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
			// CodeBase is a URI, so its folder name begins with a scheme prefix.
			string path				= Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase);
			string refinedpath		="";	// refined path
			// Example: "file:\C:\Game" gives "C:\Game".
			for(int i=6;i<path.Length;i++)	// skip first six characters which are file:\
				refinedpath		=refinedpath+path[i];
			
			return refinedpath;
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
				// Scans back to the last backslash to keep only the folder's own name; the first
				// character is never checked.
				for(int i=length-1;i>0;i--)
				{					
					if(lookedAt[i]=='\\')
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
