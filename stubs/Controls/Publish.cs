// Stand-in for System.EnterpriseServices.Internal.Publish.ParseUrl, which under Mono throws
// NotImplementedException for every address. A malformed address throws UriFormatException.
namespace System.EnterpriseServices.Internal
{
	public class Publish
	{
		public static void ParseUrl(string url, out string BaseUrl, out string VirtualRoot)
		{
			Uri uri = new Uri(url);
			string last = uri.Segments[uri.Segments.Length - 1];
			BaseUrl = uri.GetLeftPart(UriPartial.Path);
			BaseUrl = BaseUrl.Substring(0, BaseUrl.Length - last.Length);
			VirtualRoot = last.Trim('/');
		}
	}
}
