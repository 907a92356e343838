// Stand-in for the web server that hosts the dynamic campaign images (not a real server): answers a URL with the file
// of the same name in Resources/Images beside the assembly, and counts the requests.
using System;
using System.IO;

namespace OnlineService
{
	public static class ImageServer
	{
		public static int Requests;

		// When set, every request fails with this error, as while the server is unreachable.
		public static string Error;

		public static byte[] Get(string url)
		{
			Requests++;
			if (Error != null)
			{
				throw new Exception(Error);
			}
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", "Images", Path.GetFileName(new Uri(url).AbsolutePath));
			if (!File.Exists(file))
			{
				throw new Exception("404 Not Found: " + url);
			}
			return File.ReadAllBytes(file);
		}
	}
}
