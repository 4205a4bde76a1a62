/*
 * Declares a SOAP client for three Reporting Services calls, which list catalog items, read report
 * parameters and render a report, together with the XML-serialized types they exchange. Each
 * method passes its arguments, in declaration order, to SoapHttpClientProtocol.Invoke. Invoke
 * sends a document/literal wrapped request whose action is the namespace plus the method name. It
 * returns the response parts as an object array, with the return value first and then the out
 * parameters. No Url is set here, so callers must assign one before any call.
 */
using System;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace RSExplorer.RServ
{
	// Web reference to the report server's SOAP web service, ReportService.asmx.
	[WebServiceBinding(Name="ReportingServiceSoap", Namespace=ReportingService.Ns)]
	public class ReportingService : SoapHttpClientProtocol
	{
		/// <summary>
		/// Requests, responses and every type below are qualified with this namespace, so it must
		/// match the server's exactly or the elements are not recognized.
		/// </summary>
		public const string Ns = "http://schemas.microsoft.com/sqlserver/2003/12/reporting/reportingservices";

		[SoapDocumentMethod(Ns + "/ListChildren", RequestNamespace=Ns, ResponseNamespace=Ns, Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		[return: XmlArray("CatalogItems")]
		public CatalogItem[] ListChildren(string Item, bool Recursive)
		{
			return (CatalogItem[])Invoke("ListChildren", new object[] {Item, Recursive})[0];
		}

		[SoapDocumentMethod(Ns + "/GetReportParameters", RequestNamespace=Ns, ResponseNamespace=Ns, Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		[return: XmlArray("Parameters")]
		public ReportParameter[] GetReportParameters(string Report, string HistoryID, bool ForRendering, ParameterValue[] Values, DataSourceCredentials[] Credentials)
		{
			return (ReportParameter[])Invoke("GetReportParameters", new object[] {Report, HistoryID, ForRendering, Values, Credentials})[0];
		}

		[SoapDocumentMethod(Ns + "/Render", RequestNamespace=Ns, ResponseNamespace=Ns, Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		[return: XmlElement("Result", DataType="base64Binary")]
		public byte[] Render(string Report, string Format, string HistoryID, string DeviceInfo, ParameterValue[] Parameters, DataSourceCredentials[] Credentials, string ShowHideToggle, out string Encoding, out string MimeType, out ParameterValue[] ParametersUsed, out Warning[] Warnings, out string[] StreamIds)
		{
			// Parts come back as the return value followed by the out parameters: Result at index
			// 0, then Encoding, MimeType, ParametersUsed, Warnings and StreamIds at 1 to 5.
			object[] results = Invoke("Render", new object[] {Report, Format, HistoryID, DeviceInfo, Parameters, Credentials, ShowHideToggle});
			Encoding = (string)results[1];
			MimeType = (string)results[2];
			ParametersUsed = (ParameterValue[])results[3];
			Warnings = (Warning[])results[4];
			StreamIds = (string[])results[5];
			return (byte[])results[0];
		}
	}

	/// <summary>
	/// Values are serialized by member name, so a Type element reading Folder maps to Folder; a
	/// name missing from this enum makes deserialization throw.
	/// </summary>
	public enum ItemTypeEnum
	{
		Unknown,
		Folder,
		Report,
		Resource,
		LinkedReport,
		DataSource
	}

	[XmlType(Namespace=ReportingService.Ns)]
	public class CatalogItem
	{
		public string Name;
		public string Path;
		public string Description;
		public ItemTypeEnum Type;
	}

	[XmlType(Namespace=ReportingService.Ns)]
	public class ReportParameter
	{
		public string Name;
		/// <summary>
		/// Each default is read from a Value element inside the DefaultValues wrapper.
		/// </summary>
		[XmlArrayItem("Value")]
		public string[] DefaultValues;
	}

	[XmlType(Namespace=ReportingService.Ns)]
	public class ParameterValue
	{
		public string Name;
		public string Value;
	}

	/// <summary>
	/// These types have no members, so XmlSerializer skips whatever content the server puts inside
	/// them.
	/// </summary>
	[XmlType(Namespace=ReportingService.Ns)]
	public class Warning
	{
	}

	[XmlType(Namespace=ReportingService.Ns)]
	public class DataSourceCredentials
	{
	}
}
