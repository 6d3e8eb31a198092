using System;
using System.ComponentModel;
using System.Collections;
using System.IO;
using System.Xml;

namespace DeployLX.Licensing.Nlm.v5
{
	/// <summary>
	/// Contains settings for a Network License Envoy. Network License Envoys act as intermediate license servers, caching entitlements from remote network licenses so that they can be brokered locally and avoid costly WAN connections.
	/// </summary>
	/// <remarks>
	/// A Network License Envoy can require periodic re-validation from the parent server and can optionally be required to perform a "server-side validation" against the parent. WHen a Network License Envoy is server-side validated it will cancel all entitlements it is brokering once every fixed period (by recommendation, about once daily) and will not grant entitlements until it is server-side validated, even if it is already caching entitlements.
	/// </remarks>
	[LimitEditor("DeployLX.Licensing.Nlm.DlxAddIn.v5.NetworkLicenseEnvoyLimitEditor,DeployLX.Licensing.Nlm.DlxAddIn.v5",
		Category="Network License Limits",
		IconResource="asmres://DeployLX.Licensing.Nlm.DlxAddIn.v5/DeployLX.Licensing.Nlm.DlxAddIn.v5.Resources.Limits.NetworkClient.png"),
	Serializable]
	public class NetworkLicenseEnvoyLimit : ResetLimit
	{

		/// <summary>
		/// Only written to XML when true; ReadFromXml treats a missing attribute as false.
		/// </summary>
		internal bool serverSide = false;
		/// <summary>
		/// Stays null until SetResetData is called. Validate reads each key as a child limit name
		/// and each value as an integer string.
		/// </summary>
		internal LicenseValuesDictionary resetData = null;

		/// <summary>
		/// Initializes a new instance of the <see cref="NetworkLicenseEnvoyLimit"/> class.
		/// </summary>
		public NetworkLicenseEnvoyLimit() : base()
		{
			
		}

		/// <summary>
		/// When overridden in a derived class, returns a description for this limit.
		/// </summary>
		public override string Description
		{
			get
			{
				return SR.GetString(SRID.NetworkLicenseEnvoyDescription);
			}
		}

		/// <summary>
		/// Returns the name of this limit formatted as a usable string.
		/// </summary>
		public override string Name
		{
			get
			{
				return SRID.NetworkLicenseEnvoyName;
			}
		}

		// <summary>
		// Returns the qualified (namespace + "." + typeName) or just the type name of this top-level class.
		// </summary>
		// <returns>The type name of this top-level class.</returns>
		public override string QualifiedTypeName
		{
			get
			{
				return SRID.NetworkEnvoyTypeName;
			}
		}


		/// <summary>
		/// Gets or sets a value indicating whether this Network License Envoy requires server-side validation.
		/// </summary>
		/// <value><c>true</c> if server-side; otherwise, <c>false</c>.</value>
		/// <remarks>
		/// When <see cref="ServerSide"/> is <c>true</c> the Network License Envoy will cancel all entitlements it is brokering once every fixed period (by recommendation, about once daily) and will not grant entitlements until it is server-side validated, even if it is already caching entitlements.
		/// </remarks>
		public bool ServerSide
		{
			get { return serverSide; }
			set
			{
				AssertNotReadOnly();
				serverSide = value;
				OnChanged(SRID.ServerSide);
			}
		}

		/// <summary>
		/// Performs standard validation for this top-level component. Resets any <see cref="IResettableLimit"/>s within this license and calls <see cref="Limit.Validate(SecureLicenseContext)"/>.
		/// </summary>
		/// <param name="context">The parent <see cref="SecureLicenseContext"/>.</param>
		/// <returns>The summarized <see cref="ValidationResult"/>.</returns>
		public override ValidationResult Validate(SecureLicenseContext context)
		{
			// A server-side envoy returns ValidOffline at once. Its child limits are neither reset
			// nor validated.
			if (serverSide)
				return ValidationResult.ValidOffline;

			if (resetData != null && !serverSide)
			{
				Limit lim;
				// Each entry resets the child limit with that name to the parsed count. Names with
				// no matching limit, or limits that are not IResettable, are skipped. A value that
				// is not an integer makes int.Parse throw.
				foreach (DictionaryEntry kvp in resetData)
				{
					lim = Limits[kvp.Key as string];
					if (lim != null && lim is IResettable)
						(lim as IResettable).Reset(context, int.Parse(kvp.Value as string));
				}
			}

			// Base validation runs after the resets, so child limits are checked against the reset
			// counters.
			return base.Validate(context);
		}

		/// <summary>
		/// Extends <see cref="Limit.WriteToXml(XmlWriter, LicenseSaveType)"/>. Writes custom attributes for this <see cref="Limit"/>.
		/// </summary>
		/// <param name="writer">The System.Xml.XmlWriter to write to.</param>
		/// <param name="signing">If <c>true</c>, then the inheriting child class may write a signature.</param>
		/// <returns><c>true</c> if the signature was written. If <c>false</c> then the Limit did not sign and will need to be encapsulated with <see cref="Limit.GetPayload"/>. <see cref="Limit.ReadFromXml(XmlReader)"/> guarantees that <see cref="Limit"/>s will always be read in the order that they were signed, regardless of their order on the <see cref="SecureLicense"/>.</returns>
		protected override bool WriteToXml(XmlWriter writer, LicenseSaveType signing)
		{
			// A false value is left out of the XML, and the reader restores it as false.
			if (serverSide)
				writer.WriteAttributeString(StringTable.ServerSide, Boolean.TrueString);

			// Always reports true.
			return true;
		}

		/// <summary>
		/// Writes child <see cref="Limit"/>s belonging to this object. Should call <see cref="System.Xml.XmlWriter.WriteEndElement()"/> for every open child after the child <see cref="Limit"/>s are written.
		/// </summary>
		/// <param name="writer">The System.Xml.XmlWriter to write to.</param>
		/// <param name="signing">If <c>true</c>, the license is being writen and signed.</param>
		/// <returns></returns>
		protected override bool WriteChildLimitsToXml(XmlWriter writer, LicenseSaveType signing)
		{
			// Only DataOnly saves check constraints and write the child limits here. Every other
			// save type returns true without writing any child limits.
			if (signing != LicenseSaveType.DataOnly)
				return true;

			// The whole child tree is checked before anything is written, so a disallowed limit
			// throws before any child XML is produced.
			RecurseCheckConstraints(Limits);

			return base.WriteChildLimitsToXml(writer, signing);
		}

		/// <summary>
		/// Every limit at every depth must be an IExtendableLimit or a ResetLimit. The first one
		/// that is not throws InvalidChildEnvoyLimit. An empty collection passes.
		/// </summary>
		private void RecurseCheckConstraints(LimitCollection limits)
		{
			foreach (Limit limit in limits)
			{
				if (limit is IExtendableLimit || limit is ResetLimit) // acceptable somewhere below
					RecurseCheckConstraints(limit.Limits);
				else
					throw new NetworkLicenseException(SRID.InvalidChildEnvoyLimit);
			}
		}

		/// <summary>
		/// Reads optional <see cref="Limit"/> settings from the produced <see cref="SecureLicense"/>.
		/// </summary>
		/// <param name="reader">The System.Xml.XmlReader to read from.</param>
		/// <returns><c>true</c> if successful.</returns>
		protected override bool ReadFromXml(XmlReader reader)
		{
			// String.Equals is ordinal and case-sensitive, so only the exact text "True" turns
			// this on.
			serverSide = String.Equals(reader.GetAttribute(StringTable.ServerSide), Boolean.TrueString);

			return base.ReadChildLimits(reader);
		}

		internal void SetResetData(string data)
		{
			// The dictionary is created on the first call and the same instance is reused on later
			// calls.
			if (resetData == null)
				resetData = new LicenseValuesDictionary();

			// data must be XML that LicenseValuesDictionary.ReadFromXml accepts. Both readers are
			// disposed even if parsing throws.
			using (StringReader sr = new StringReader(data))
				using (XmlTextReader xr = new XmlTextReader(sr))
				resetData.ReadFromXml(xr);
		}
	}

	/// <summary>
	/// An exception that occurred while performing network licensing.
	/// </summary>
	[Serializable]
	public class NetworkLicenseException : SecureLicenseException
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="NetworkLicenseException"/> class.
		/// </summary>
		public NetworkLicenseException() : base() 
		{}

		/// <summary>
		/// Initializes a new instance of the <see cref="NetworkLicenseException"/> class with an error id, an inner exception, custom data to represent the error, and a custom message extender.
		/// </summary>
		/// <param name="errorId">The error id of the exception.</param>
		/// <param name="innerException">The inner exception object, or <c>null</c> if there is no inner exception.</param>
		/// <param name="severity">The severity of the exception.</param>
		/// <param name="args">The error arguments to follow the custom <c>object</c> data.</param>
		public NetworkLicenseException(string errorId, Exception innerException, ErrorSeverity severity, params object[] args)
			: base(errorId, innerException, severity, args)
		{}

		/// <summary>
		/// Initializes a new instance of the <see cref="NetworkLicenseException"/> class with an error id, an inner exception, custom data to represent the error, and a custom message extender.
		/// </summary>
		/// <param name="errorId">The error id of the exception.</param>
		/// <param name="innerException">The inner exception object, or <c>null</c> if there is no inner exception.</param>
		/// <param name="args">The error arguments to follow the custom <c>object</c> data.</param>
		public NetworkLicenseException(string errorId, Exception innerException, params object[] args)
			: this(errorId, innerException, ErrorSeverity.Low, args)
		{}

		/// <summary>
		/// Initializes a new instance of the <see cref="NetworkLicenseException"/> class with an error id and an inner exception.
		/// </summary>
		/// <param name="errorId">The error id of the exception.</param>
		/// <param name="innerException">The inner exception object, or <c>null</c> if there is no inner exception.</param>
		public NetworkLicenseException(string errorId, Exception innerException)
			: this(errorId, innerException, ErrorSeverity.Low)
		{}

		/// <summary>
		/// Initializes a new instance of the <see cref="NetworkLicenseException"/> class with an error id, custom data to represent the error, and a custom message extender.
		/// </summary>
		/// <param name="errorId">The error id of the exception.</param>
		/// <param name="args">The error arguments to follow the custom <c>object</c> data.</param>
		public NetworkLicenseException(string errorId, params object[] args)
			: this(errorId, null, ErrorSeverity.Low, args)
		{}


		/// <summary>
		/// Initializes a new instance of the <see cref="NetworkLicenseException"/> class with an error id.
		/// </summary>
		/// <param name="errorId">The error id of the exception.</param>
		public NetworkLicenseException(string errorId)
			: this(errorId, null, ErrorSeverity.Low)
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="NetworkLicenseException"/> class with serialized data.
		/// </summary>
		/// <param name="info">The System.Runtime.Serialization.SerializationInfo that holds the serialized object data about the exception being thrown.</param>
		/// <param name="context">The System.Runtime.Serialization.StreamingContext that contains contextual information about the source or destination.</param>
		protected NetworkLicenseException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{

		}

		/// <summary>When overridden in a derived class, sets the <see cref="SerializationInfo"/> with information about the exception.</summary>
		/// <param name="info">The <see cref="SerializationInfo" /> that holds the serialized object data about the exception being thrown.</param>
		/// <param name="context">The <see cref="StreamingContext" /> that contains contextual information about the source or destination.</param>
		/// <exception cref="ArgumentNullException">The <paramref name="info" /> parameter is a null reference (Nothing in Visual Basic).</exception>
		[System.Security.SecurityCritical]
		[System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			base.GetObjectData(info, context);
		}
	}
}
