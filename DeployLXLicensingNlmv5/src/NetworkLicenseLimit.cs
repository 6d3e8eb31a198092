using System;
using System.ComponentModel;
using System.IO;
using System.Xml;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;

namespace DeployLX.Licensing.Nlm.v5
{
	/// <summary>
	/// A <see cref="Limit"/> object containing settings for a Network License.
	/// </summary>
	[LimitEditor("DeployLX.Licensing.Nlm.DlxAddIn.v5.NetworkLicenseLimitEditor,DeployLX.Licensing.Nlm.DlxAddIn.v5",
        Category = "Network License Limits",
        IconResource="asmres://DeployLX.Licensing.Nlm.DlxAddIn.v5/DeployLX.Licensing.Nlm.DlxAddIn.v5.Resources.Limits.Network.png"),
	Serializable]
	public sealed class NetworkLicenseLimit : Limit , INetworkLimit
	{
		internal NetworkLicenseCertificate cert = null;
		internal bool forceCheckins = false;
		internal string licensePoolId = null;
		internal int graceMachines = 0;
		/// <summary>
		/// Default of 15 minutes. ReadFromXml restores the same value when the attribute is
		/// missing, so keep the two defaults in step.
		/// </summary>
		internal TimeSpan disconnectedTimeout = TimeSpan.FromMinutes(15);
		internal UseLimit uses = null;
		/// <summary>
		/// Default of 80. WriteToXml leaves out 0 and 80, and ReadFromXml reads a missing port as
		/// 80.
		/// </summary>
		internal int defPort = 80;
		internal TimeSpan checkoutLength = TimeSpan.Zero;
		internal NetworkLicenseTrackingMethod method = NetworkLicenseTrackingMethod.UseLimit;

		#region properties

		/// <summary>
		/// Gets or sets a value indicating whether forced checkins are allowed.
		/// </summary>
		/// <value><c>true</c> if forced checkins are allowed; otherwise, <c>false</c>.</value>
		public bool AllowForcedCheckins
		{
			get { return forceCheckins; }
			set 
			{
				AssertNotReadOnly();
				if (forceCheckins == value)
					return;

				forceCheckins = value;
				OnChanged(SRID.AllowForcedCheckins);
			}
		}

		/// <summary>
		/// The signed certificate for this network license. This object cannot be <c>null</c>.
		/// </summary>
		public NetworkLicenseCertificate Certificate
		{
			get { return cert; }
			set
			{
				AssertNotReadOnly();
				if (cert == value)
					return;

				cert = value;
				OnChanged(StringTable.Certificate);
			}
		}

		/// <summary>
		/// Gets or sets the default TCP port used to connect to a License Server, sent to the clients. If using firewalls, this port should be opened up to allow inbound connections.
		/// </summary>
		/// <value>
		/// The default network port, default 80.
		/// </value>
		public int DefaultPort
		{
			get { return defPort; }
			set 
			{
				AssertNotReadOnly();
				if (defPort == value)
					return;

				if(value < 1 || value > 65535)
					throw new NetworkLicenseException(StringTable.InvalidPort);

				defPort = value;
				OnChanged(SRID.DefaultPort);
			}
		}

		/// <summary>
		/// When overridden in a derived class, returns a description for this limit.
		/// </summary>
		public override string Description
		{
			get
			{
				return SR.GetString(SRID.NetworkLicenseLimitDescription);
			}
		}

		/// <summary>
		/// Returns <see cref="StringTable.NetworkTypeName"/>. Gets the qualified (namespace + "." + typeName) or just the type name of this top-level class.
		/// </summary>
		/// <returns>The type name of this top-level class.</returns>
		public override string QualifiedTypeName
		{
			get
			{
				return StringTable.NetworkTypeName;
			}
		}

		/// <summary>
		/// Gets the <see cref="System.TimeSpan"/> of how long to wait for the NLS to respond to a heartbeat. If not responded then the checkout will be temporarily entered into the disconnected cache.
		/// </summary>
		public TimeSpan DisconnectedTimeout
		{
			get { return disconnectedTimeout; }
			set 
			{
				AssertNotReadOnly();
				if (disconnectedTimeout == value)
					return;

				disconnectedTimeout = value;
				OnChanged(SRID.DisconnectedTimeout);
			}
		}

		/// <summary>
		/// Gets or sets the number of grace machines available. They may or may not use this value depending on the Network License Server grace machine policy.
		/// </summary>
		/// <value>
		/// The number of grace machines available, default 0.
		/// </value>
		public int GraceMachines
		{
			get
			{
				return graceMachines;
			}
			set
			{
				AssertNotReadOnly();
				if (graceMachines == value)
					return;

				graceMachines = value;
				OnChanged(SRID.GraceMachines);
			}
		}

		/// <summary>
		/// Gets the use limit for how many machines may be licensed to use this network license.
		/// </summary>
		/// <value>The licensed machines.</value>
		public UseLimit LicensedMachines
		{
			get
			{
				// Looked up lazily and cached. If no UseLimit exists, the first read creates one
				// with Uses = 1 and adds it to Limits, so this getter can change the child tree.
				if (uses == null)
				{
					uses = Limits.FindLimitByType(typeof(UseLimit),false) as UseLimit;
					if (uses == null)
					{
						uses = new UseLimit();
						uses.Name = StringTable.Uses;
						uses.Uses = 1;
						uses.UseLimitType = UseLimitType.EntireLifetime;
						uses.AutoUseOnValidate = false;
						uses.CanExtend = true; 
						uses.CanExtendByCode = true;
						Limits.Add(uses);
					}
				}

				return uses;
			}
		}

		/// <summary>
		/// Gets or sets the license pool id. This is the license pool entry that will show up in the NLS web administration interface, though it is not required when using the NLA to administer the NLS. It cannot contain any '/' or '\' characters.
		/// </summary>
		/// <value>
		/// The license pool id.
		/// </value>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public string LicensePoolId
		{
			get { return licensePoolId; }
			set 
			{
				AssertNotReadOnly();
				if (licensePoolId == value)
					return;

				licensePoolId = value;
				OnChanged(SRID.LicensePoolId);
			}
		}

		/// <summary>
		/// Gets a <see cref="System.TimeSpan"/> containing the maximum amount that any single network entitlement may be checked out.
		/// </summary>
		public TimeSpan MaximumCheckoutLength
		{
			get { return checkoutLength; }
			set 
			{
				AssertNotReadOnly();
				if (checkoutLength == value)
					return;

				checkoutLength = value;
				OnChanged(StringTable.Length);
			}
		}

		/// <summary>
		/// Returns the name of this limit formatted as a usable string.
		/// </summary>
		public override string Name
		{
			get
			{
				return SRID.NetworkLicenseLimitName;
			}
		}

		/// <summary>
		/// Gets or sets the method of tracking how machines are counted towards a <see cref="Certificate"/>'s <see cref="NetworkLicenseCertificate.MaxMachines"/> setting (NLM v5.3.5.131+ only).
		/// </summary>
		/// <value>
		/// The method of counting machines towards a network license.
		/// </value>
		public NetworkLicenseTrackingMethod TrackingMethod
		{
			get { return method; }
			set
			{
				AssertNotReadOnly();
				if (method == value)
					return;

				method = value;
				OnChanged(SRID.TrackingMethod);
			}
		}


		#endregion

		#region overrides

		/// <summary>
		/// Validates this license limit's policy in accordance with a <see cref="SecureLicenseContext"/> object.
		/// </summary>
		/// <param name="context">The current <see cref="SecureLicenseContext"/>, typically a <see cref="NetworkLicenseContext"/> when validating a NetworkLicenseLimit. However a NetworkLicenseLimit may be encountered during normal operation of a standard hardware, expiration, or other limit context, in which case <c>context.GetValue()</c> should be used to encapsulate a platform-specific selection of values.</param>
		/// <returns><see cref="ValidationResult.Valid">ValidationResult.Valid</see> if the license valid limit passes validation in accordance with the specified validation context; <see cref="ValidationResult.Invalid">ValidationResult.Invalid</see> otherwise.</returns>
		public override ValidationResult Validate(SecureLicenseContext context)
		{
			if (cert == null)
				return context.ReportError(StringTable.MissingCertificate,this);

			return base.Validate(context);
		}

		/// <summary>
		/// Extends <see cref="Limit.WriteToXml(XmlWriter,LicenseSaveType)"/>.
		/// </summary>
		/// <param name="writer">The <see cref="System.Xml.XmlWriter"/> to write raw properties to.</param>
		/// <param name="signing">The <see cref="LicenseSaveType"/> of write.</param>
		/// <returns><c>true</c> if successful.</returns>
		/// <exception cref="System.ArgumentNullException">The <paramref name="writer"/> parameter is a null reference (Nothing in Visual Basic).</exception>
		/// <exception cref="NetworkLicenseException">An unexpected exception was encountered when checking the validity of the network license certificate. The license was most likely serialized by someone without the appropriate certificate.</exception>
		/// <exception cref="NetworkLicenseException">This network license limit does not provide enough machines to support the appropriate grace machines.</exception>
		/// <exception cref="NetworkLicenseException">This network license's certificate has expired.</exception>
		protected override bool WriteToXml(XmlWriter writer, LicenseSaveType signing)
		{
			if (writer == null)
				throw new ArgumentNullException(StringTable.WriterName);

			// Certificate checks run only for Signed saves. Any failure, including a false result,
			// is rethrown as InvalidCert with the cause as the inner exception.
			if (signing == LicenseSaveType.Signed)
			{
				try
				{
					if (!CheckCertValidity())
						throw new NetworkLicenseException(StringTable.InvalidCert);
				}
				catch(Exception ex)
				{
					throw new NetworkLicenseException(StringTable.InvalidCert,ex);
				}

				if (cert != null)
				{
					// Licensed uses plus grace machines must not exceed MaxMachines. For example,
					// with Uses 10, grace 2 and MaxMachines 11, 12 > 11 throws.
					if (LicensedMachines.Uses + graceMachines > cert.MaxMachines)
						throw new NetworkLicenseException(StringTable.MisconfiguredNetLic, cert.MaxMachines, LicensedMachines.Uses + GraceMachines);

					// DateTime.MinValue means the certificate never expires. The comparison uses
					// UtcNow, so Expires is taken as UTC.
					if (cert.Expires != DateTime.MinValue && cert.Expires < DateTime.UtcNow)
						throw new NetworkLicenseException(StringTable.CertificateExpired, cert.IssuedTo);
				}
			}

			// Each attribute below is written only when it differs from the default that
			// ReadFromXml restores.
			if (licensePoolId != null)
				writer.WriteAttributeString(StringTable.LicensePoolId, licensePoolId);

			if (graceMachines != 0)
				writer.WriteAttributeString(StringTable.GraceMachines, graceMachines.ToString());

			if (disconnectedTimeout != TimeSpan.FromMinutes(15))
				writer.WriteAttributeString(StringTable.DisconnectedTimeout, disconnectedTimeout.ToString());

			if (forceCheckins)
				writer.WriteAttributeString(StringTable.AllowForcedCheckins, Boolean.TrueString);

			if (checkoutLength != TimeSpan.Zero)
				writer.WriteAttributeString(StringTable.CheckoutLength, checkoutLength.ToString());

			if (defPort != 0 && defPort != 80)
				writer.WriteAttributeString(StringTable.Port, defPort.ToString());

			// Stored as the enum's integer value. ReadFromXml casts it back without checking the
			// range.
			if (method != NetworkLicenseTrackingMethod.UseLimit)
				writer.WriteAttributeString(StringTable.TrackingMethod, ((int)method).ToString());

			// Written after all attributes, because XmlWriter accepts attributes only before child
			// content.
			if (cert != null)
				cert.WriteToXml(writer, true); // writes a signature.

			return true;
		}

		/// <summary>
		/// Extends <see cref="Limit.ReadFromXml(XmlReader)"/>.
		/// </summary>
		/// <param name="reader">The <see cref="System.Xml.XmlReader"/> from which to read raw properties.</param>
		/// <returns><c>true</c> if successful.</returns>
		/// <exception cref="System.ArgumentNullException">The <paramref name="reader"/> parameter is a null reference (Nothing in Visual Basic).</exception>
		protected override bool ReadFromXml(XmlReader reader)
		{
			if(reader == null)
				throw new ArgumentNullException(StringTable.ReaderName);

			forceCheckins = String.Equals(reader.GetAttribute(StringTable.AllowForcedCheckins), Boolean.TrueString);
			licensePoolId = reader.GetAttribute(StringTable.LicensePoolId);
			string x = reader.GetAttribute(StringTable.GraceMachines);
			// Int32.Parse and TimeSpan.Parse below throw on malformed attribute text.
			graceMachines = x == null ? 0 : Int32.Parse(x);
			x = reader.GetAttribute(StringTable.DisconnectedTimeout);
			disconnectedTimeout = x == null ? TimeSpan.FromMinutes(15) : TimeSpan.Parse(x);
			x = reader.GetAttribute(StringTable.CheckoutLength);
			checkoutLength = x == null ? TimeSpan.Zero : TimeSpan.Parse(x);
			x = reader.GetAttribute(StringTable.Port);
			defPort = x == null ? 80 : Int32.Parse(x);
			x = reader.GetAttribute(StringTable.TrackingMethod);
			method = x == null ? NetworkLicenseTrackingMethod.UseLimit : (NetworkLicenseTrackingMethod)Int32.Parse(x);

			// An empty element has no certificate or child limits, and the method returns false.
			if(reader.IsEmptyElement)
				return false;

			reader.Read();

			// Start elements are handled in turn. The first node that is not a start element,
			// normally the closing tag, is consumed and ends the loop.
			while (!reader.EOF)
			{
				if (reader.IsStartElement())
				{
					switch (reader.LocalName)
					{
						case NetworkLicenseCertificate.elementName:
							cert = new NetworkLicenseCertificate(reader);
							break;
						case StringTable.Limit:
							// A child limit that fails to read stops the whole read with false.
							if (!base.ReadChildLimit(reader))
								return false;
							break;
						default:
							//skip to the next element
							reader.Skip();
							break;
					}
				}
				else
				{
					reader.Read();
					break;
				}
			}

			return true;
		}

		#endregion

		#region utils

		// check the validity of the cert
		private bool CheckCertValidity()
		{
			// A missing or empty signature returns false without throwing. A signature that is not
			// valid base-64 makes FromBase64String throw.
			if (cert == null || cert.Signature == null || cert.Signature.Length == 0)
				return false;

			byte[] signature = Convert.FromBase64String(cert.Signature);
			string sw = null;
			
			using (StringWriter ms = new StringWriter())
			{
				using (XmlTextWriter xw = new XmlTextWriter(ms))
				{
					// The certificate is written to a string, and WriteEndElement closes its
					// element so the text can be checked against the signature.
					cert.WriteToXml(xw, true, true);
					xw.WriteEndElement();
					sw = ms.ToString();
				}
			}

			SecureLicenseContext nlc = GetAuthContext();
				try
				{
					// Reaching the return means verification passed. A failed check surfaces as an
					// exception, which WriteToXml wraps as InvalidCert.
					nlc.VerifySalt(sw, signature);
					return true;
				}
				finally
				{
					// The context is disposed whether verification passes or throws.
					if (nlc != null)
						nlc.Dispose();
				}
		}

		private SecureLicenseContext GetAuthContext()
		{
			return new NetworkLicenseContext(this, StringTable.NetworkAuthorizationData);
		}


		#endregion
	}
}
