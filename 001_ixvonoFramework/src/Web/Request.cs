using System.IO;
using System.Net;

namespace ixvono.Framework.Web
{
	public class Request
	{
		public virtual string GetHtml(string url)
		{

			if(!url.StartsWith("http"))
			{
				url = "http://" + url;
			}

			string html;


			var request = WebRequest.Create(url);
			using (var response = request.GetResponse())
			{
				// The body is read with the StreamReader's default encoding, whatever charset the
				// response declares.
				using (var reader = new StreamReader(response.GetResponseStream()))
				{
					html = reader.ReadToEnd();
				}
			}

			return html;
		}
	}
}
