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


			var _request = WebRequest.Create(url);
			using (var _response = _request.GetResponse())
			{
				// The body is read with the StreamReader's default encoding, whatever charset the
				// response declares.
				using (var _sr = new StreamReader(_response.GetResponseStream()))
				{
					html = _sr.ReadToEnd();
				}
			}

			return html;
		}
	}
}
