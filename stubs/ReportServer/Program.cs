// Stand-in for a SQL Server Reporting Services report server, which can't be had here. It answers the
// SOAP calls that RSExplorer makes to ReportService.asmx (ListChildren, GetReportParameters, Render)
// and URL access (?/Folder/Report&rs:Command=Render&Name=Value) from the catalog in catalog.xml.
// It is no report renderer: a rendering is plain text naming the report, the format and each
// parameter's value; a parameter that the report lacks is refused.
// Start: mono ReportServer.exe [prefix, default http://localhost:80/] [catalog.xml]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using System.Xml.Linq;

namespace ReportServer
{
	public static class Program
	{
		private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
		private static readonly XNamespace Ns = "http://schemas.microsoft.com/sqlserver/2003/12/reporting/reportingservices";
		private static readonly Dictionary<string, string> MimeTypes = new Dictionary<string, string>
		{
			{ "HTML3.2", "text/html" }, { "HTML4.0", "text/html" }, { "Excel", "application/vnd.ms-excel" }, { "XML", "text/xml" },
			{ "CSV", "text/csv" }, { "PDF", "application/pdf" }, { "IMAGE", "image/tiff" }
		};

		public static void Main(string[] args)
		{
			Start(args.Length > 0 ? args[0] : "http://localhost:80/", args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "catalog.xml"));
			Thread.Sleep(Timeout.Infinite);
		}

		// Listens on the prefix and answers each request on a background thread.
		public static void Start(string prefix, string catalogPath)
		{
			List<XElement> catalog = XDocument.Load(catalogPath).Root.Elements("item").ToList();
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add(prefix);
			listener.Start();
			Console.WriteLine("Report server stand-in listening on " + prefix);
			Thread thread = new Thread(() =>
			{
				while (true)
					Serve(listener.GetContext(), catalog);
			});
			thread.IsBackground = true;
			thread.Start();
		}

		private static void Serve(HttpListenerContext context, List<XElement> catalog)
		{
			HttpListenerRequest request = context.Request;
			string method = (request.Headers["SOAPAction"] ?? "").Trim('"').Split('/').Last();
			Console.WriteLine("{0} {1} {2}", request.HttpMethod, request.Url.AbsolutePath, method);
			bool soap = request.HttpMethod == "POST";
			string body;
			try
			{
				if (soap)
					body = Envelope(Call(method, XDocument.Load(request.InputStream).Root.Element(Soap + "Body").Elements().First(), catalog));
				else
					body = "<html><body><pre>" + HttpUtility.HtmlEncode(UrlAccess(request.RawUrl, catalog)) + "</pre></body></html>";
			}
			catch (Exception ex)
			{
				context.Response.StatusCode = 500;
				// Faults carry only faultcode and faultstring in this stub, while the report
				// server adds a detail element with an error code.
				body = soap ? Envelope(new XElement(Soap + "Fault", new XElement("faultcode", "soap:Server"), new XElement("faultstring", ex.Message))) : HttpUtility.HtmlEncode(ex.Message);
			}
			byte[] bytes = Encoding.UTF8.GetBytes(body);
			context.Response.ContentType = (soap ? "text/xml" : "text/html") + "; charset=utf-8";
			context.Response.ContentLength64 = bytes.Length;
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}

		private static string Envelope(XElement content)
		{
			return new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap), new XElement(Soap + "Body", content)).ToString();
		}

		private static XElement Find(List<XElement> catalog, string path)
		{
			return catalog.FirstOrDefault(i => (string)i.Attribute("path") == path) ?? throw new ArgumentException("The item '" + path + "' cannot be found.");
		}

		private static XElement Call(string method, XElement call, List<XElement> catalog)
		{
			XElement response = new XElement(Ns + (method + "Response"));
			switch (method)
			{
				case "ListChildren":
					string parent = ((string)call.Element(Ns + "Item")).TrimEnd('/');
					if (parent != "")
						Find(catalog, parent);
					bool recursive = (bool)call.Element(Ns + "Recursive");
					// Items carry only name, path, description and type in this stub, while the
					// report server also sends the ID, dates, size and other fields.
					response.Add(new XElement(Ns + "CatalogItems", catalog
						.Select(i => new { Item = i, Path = (string)i.Attribute("path") })
						.Where(i => i.Path.StartsWith(parent + "/") && (recursive || i.Path.LastIndexOf('/') == parent.Length))
						.Select(i => new XElement(Ns + "CatalogItem",
							new XElement(Ns + "Name", i.Path.Substring(i.Path.LastIndexOf('/') + 1)),
							new XElement(Ns + "Path", i.Path),
							i.Item.Attribute("description") == null ? null : new XElement(Ns + "Description", (string)i.Item.Attribute("description")),
							new XElement(Ns + "Type", (string)i.Item.Attribute("type"))))));
					break;
				case "GetReportParameters":
					// Each parameter carries only its name and default in this stub, while the
					// report server also sends its type, prompt, nullability and valid values.
					response.Add(new XElement(Ns + "Parameters", Find(catalog, (string)call.Element(Ns + "Report")).Elements("parameter")
						.Select(p => new XElement(Ns + "ReportParameter",
							new XElement(Ns + "Name", (string)p.Attribute("name")),
							p.Attribute("default") == null ? null : new XElement(Ns + "DefaultValues", new XElement(Ns + "Value", (string)p.Attribute("default")))))));
					break;
				case "Render":
					string format = (string)call.Element(Ns + "Format");
					if (!MimeTypes.ContainsKey(format))
						throw new ArgumentException("The rendering extension '" + format + "' is not supported.");
					Dictionary<string, string> values = new Dictionary<string, string>();
					foreach (XElement value in call.Elements(Ns + "Parameters").Elements(Ns + "ParameterValue"))
						values[(string)value.Element(Ns + "Name")] = (string)value.Element(Ns + "Value");
					List<KeyValuePair<string, string>> used;
					string text = Render(catalog, (string)call.Element(Ns + "Report"), format, values, out used);
					response.Add(new XElement(Ns + "Result", Convert.ToBase64String(Encoding.UTF8.GetBytes(text))),
						new XElement(Ns + "Encoding", "utf-8"),
						new XElement(Ns + "MimeType", MimeTypes[format]),
						new XElement(Ns + "ParametersUsed", used.Select(u => new XElement(Ns + "ParameterValue", new XElement(Ns + "Name", u.Key), new XElement(Ns + "Value", u.Value)))));
					break;
				default:
					throw new ArgumentException("The method '" + method + "' is not supported.");
			}
			return response;
		}

		// URL access: "/ReportServer?/Folder/Report+Name&rs:Command=Render&Name=Value", rendered as HTML 4.0.
		private static string UrlAccess(string rawUrl, List<XElement> catalog)
		{
			string[] parts = rawUrl.Substring(rawUrl.IndexOf('?') + 1).Split('&');
			Dictionary<string, string> values = new Dictionary<string, string>();
			foreach (string part in parts.Skip(1).Where(p => !p.StartsWith("rs:") && p.Contains("=")))
				values[HttpUtility.UrlDecode(part.Substring(0, part.IndexOf('=')))] = HttpUtility.UrlDecode(part.Substring(part.IndexOf('=') + 1));
			List<KeyValuePair<string, string>> used;
			// URL access always renders as HTML 4.0 in this stub, whatever rs:Format asks for,
			// unlike the report server, which honors rs:Format.
			return Render(catalog, HttpUtility.UrlDecode(parts[0]), "HTML4.0", values, out used);
		}

		private static string Render(List<XElement> catalog, string path, string format, Dictionary<string, string> values, out List<KeyValuePair<string, string>> used)
		{
			XElement report = Find(catalog, path);
			if ((string)report.Attribute("type") != "Report")
				throw new ArgumentException("The item '" + path + "' is not a report.");
			foreach (string name in values.Keys)
				if (!report.Elements("parameter").Any(p => (string)p.Attribute("name") == name))
					throw new ArgumentException("The report parameter '" + name + "' is not defined for the report '" + path + "'.");
			used = new List<KeyValuePair<string, string>>();
			StringBuilder text = new StringBuilder("Report: " + path + "\r\nFormat: " + format + "\r\n");
			foreach (XElement parameter in report.Elements("parameter"))
			{
				string name = (string)parameter.Attribute("name"), value;
				if (!values.TryGetValue(name, out value))
					value = (string)parameter.Attribute("default") ?? "";
				used.Add(new KeyValuePair<string, string>(name, value));
				text.Append(name + " = " + value + "\r\n");
			}
			return text.ToString();
		}
	}
}
