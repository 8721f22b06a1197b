/*
 * Loads a manifest resource embedded in this assembly and returns its whole content decoded as
 * ASCII, throwing ApplicationException with the resource name when no resource matches; Renderer
 * uses it for the calendar's output template.
 */
using System;
using System.Reflection;
using System.IO;
using System.Text;

namespace Qualezo
{
	/// <summary>
	/// Summary description for ResourceHelper.
	/// </summary>
	internal class ResourceHelper
	{
		public static string GetString(string path)
		{
			Assembly assembly = typeof(ResourceHelper).Assembly;			
			Stream stream = assembly.GetManifestResourceStream(path);
			if(stream==null)
			{
				throw new ApplicationException("Resource not found. Path=" + path);
			}
			StreamReader reader = new StreamReader(stream,Encoding.ASCII);
			string outText = reader.ReadToEnd();
			reader.Close();
			stream.Close();
			return outText;
		}
	}//end class
}//end namespace
