// Stand-in for the DeployLX Licensing NLM v5 runtime (commercial, not to be had here): the network
// licensing types that the 004 plug-in uses from its host library. The string tables hide their
// texts: each member gives only its own name, and the authorization data holds no key.
using System;
using System.Globalization;
using System.Xml;
using DeployLX.Licensing.v5;

namespace DeployLX.Licensing.Nlm.v5
{
	/// <summary>How machines are counted towards a network licence.</summary>
	public enum NetworkLicenseTrackingMethod
	{
		UseLimit
	}

	/// <summary>A limit that belongs to a network licence.</summary>
	public interface INetworkLimit
	{
	}

	/// <summary>
	/// The certificate of a network licence: whom it is issued to, how many machines, until when,
	/// and the signature (base-64) of its XML without the signature.
	/// </summary>
	[Serializable]
	public sealed class NetworkLicenseCertificate
	{
		public const string elementName = nameof(NetworkLicenseCertificate);

		public NetworkLicenseCertificate()
		{
		}

		/// <summary>Reads the certificate element at the reader, and moves past it.</summary>
		public NetworkLicenseCertificate(XmlReader reader)
		{
			IssuedTo = reader.GetAttribute(nameof(IssuedTo));
			MaxMachines = XmlConvert.ToInt32(reader.GetAttribute(nameof(MaxMachines)));
			string expires = reader.GetAttribute(nameof(Expires));
			if (expires != null)
				Expires = DateTime.Parse(expires, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);

			if (reader.IsEmptyElement)
			{
				reader.Read();
				return;
			}
			reader.Read();
			while (reader.IsStartElement())
			{
				if (reader.LocalName == nameof(Signature))
					Signature = reader.ReadElementContentAsString();
				else
					reader.Skip();
			}
			reader.Read();
		}

		public string IssuedTo { get; set; }
		public int MaxMachines { get; set; }
		/// <summary>UTC; DateTime.MinValue when it never expires.</summary>
		public DateTime Expires { get; set; }
		public string Signature { get; set; }

		public void WriteToXml(XmlWriter writer, bool includeSignature)
		{
			WriteToXml(writer, includeSignature, false);
		}

		/// <param name="includeSignature">Writes the signature, if any, as the last child.</param>
		/// <param name="leaveOpen">Stops before the signature and leaves the element open: the text that the signature signs.</param>
		public void WriteToXml(XmlWriter writer, bool includeSignature, bool leaveOpen)
		{
			writer.WriteStartElement(elementName);
			if (IssuedTo != null)
				writer.WriteAttributeString(nameof(IssuedTo), IssuedTo);
			writer.WriteAttributeString(nameof(MaxMachines), XmlConvert.ToString(MaxMachines));
			if (Expires != DateTime.MinValue)
				writer.WriteAttributeString(nameof(Expires), Expires.ToString("o", CultureInfo.InvariantCulture));
			if (leaveOpen)
				return;
			if (includeSignature && Signature != null)
				writer.WriteElementString(nameof(Signature), Signature);
			writer.WriteEndElement();
		}
	}

	/// <summary>
	/// The context in which a network licence limit checks the signature of its certificate,
	/// with the authorization data whose certificate holds the checking key.
	/// </summary>
	public class NetworkLicenseContext : SecureLicenseContext
	{
		public NetworkLicenseContext(Limit limit, string authorizationData) : base(authorizationData)
		{
			Limit = limit;
		}

		public Limit Limit { get; }
	}

	/// <summary>The client side of a network licence: a licence holding it was checked out from a licence server.</summary>
	[Serializable]
	public class NetworkLicenseClientLimit : Limit, INetworkLimit
	{
		public override string Description
		{
			get { return nameof(NetworkLicenseClientLimit); }
		}

		/// <summary>A monitor of this limit's checkout; the caller disposes it.</summary>
		public NetworkLicenseClientMonitor GetMonitor(SecureLicenseContext context)
		{
			return new NetworkLicenseClientMonitor(this);
		}

		protected override bool WriteToXml(XmlWriter writer, LicenseSaveType signing)
		{
			return true;
		}

		protected override bool ReadFromXml(XmlReader reader)
		{
			return ReadChildLimits(reader);
		}
	}

	/// <summary>Watches the checkout of a network client limit until disposed.</summary>
	public sealed class NetworkLicenseClientMonitor : IDisposable
	{
		public NetworkLicenseClientMonitor(NetworkLicenseClientLimit limit)
		{
			Limit = limit;
		}

		public NetworkLicenseClientLimit Limit { get; private set; }

		public void Dispose()
		{
			Limit = null;
		}
	}

	/// <summary>Gives the text of a string id. The texts are hidden: the id stands for itself.</summary>
	public static class SR
	{
		public static string GetString(string id)
		{
			return id;
		}
	}

	/// <summary>String ids; each gives its own name.</summary>
	public static class SRID
	{
		public const string AllowForcedCheckins = nameof(AllowForcedCheckins);
		public const string DefaultPort = nameof(DefaultPort);
		public const string DisconnectedTimeout = nameof(DisconnectedTimeout);
		public const string GraceMachines = nameof(GraceMachines);
		public const string InvalidChildEnvoyLimit = nameof(InvalidChildEnvoyLimit);
		public const string LicensePoolId = nameof(LicensePoolId);
		public const string NetworkEnvoyTypeName = nameof(NetworkEnvoyTypeName);
		public const string NetworkLicenseEnvoyDescription = nameof(NetworkLicenseEnvoyDescription);
		public const string NetworkLicenseEnvoyName = nameof(NetworkLicenseEnvoyName);
		public const string NetworkLicenseLimitDescription = nameof(NetworkLicenseLimitDescription);
		public const string NetworkLicenseLimitName = nameof(NetworkLicenseLimitName);
		public const string ServerSide = nameof(ServerSide);
		public const string TrackingMethod = nameof(TrackingMethod);
	}

	/// <summary>Hidden strings; each gives its own name.</summary>
	public static class StringTable
	{
		public const string AllowForcedCheckins = nameof(AllowForcedCheckins);
		public const string Certificate = nameof(Certificate);
		public const string CertificateExpired = nameof(CertificateExpired);
		public const string CheckoutLength = nameof(CheckoutLength);
		public const string DisconnectedTimeout = nameof(DisconnectedTimeout);
		public const string GraceMachines = nameof(GraceMachines);
		public const string InvalidCert = nameof(InvalidCert);
		public const string InvalidPort = nameof(InvalidPort);
		public const string Length = nameof(Length);
		public const string LicensePoolId = nameof(LicensePoolId);
		public const string Limit = nameof(Limit);
		public const string MisconfiguredNetLic = nameof(MisconfiguredNetLic);
		public const string MissingCertificate = nameof(MissingCertificate);
		public const string NetworkAuthorizationData = nameof(NetworkAuthorizationData);
		public const string NetworkTypeName = nameof(NetworkTypeName);
		public const string Port = nameof(Port);
		public const string ReaderName = nameof(ReaderName);
		public const string ServerSide = nameof(ServerSide);
		public const string TrackingMethod = nameof(TrackingMethod);
		public const string Uses = nameof(Uses);
		public const string WriterName = nameof(WriterName);
	}
}
