// Stand-in for the DeployLX Licensing v5 runtime (commercial, not to be had here): the host of the
// 004 plug-in and the licence source of LicenseHelper. Only the members those callers use. It holds
// no licence and grants none: asking it for a licence always fails.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using DeployLX.Licensing.v5.Model;

namespace DeployLX.Licensing.v5
{
	/// <summary>Result of validating a limit.</summary>
	public enum ValidationResult
	{
		Valid,
		ValidOffline,
		Invalid
	}

	/// <summary>How a licence and its limits are saved.</summary>
	public enum LicenseSaveType
	{
		/// <summary>Saved and signed: limits check what a signature needs.</summary>
		Signed,
		/// <summary>Saved as plain data, with no signature.</summary>
		DataOnly
	}

	public enum ErrorSeverity
	{
		Low
	}

	/// <summary>A limit whose count can be reset.</summary>
	public interface IResettable
	{
		void Reset(SecureLicenseContext context, int value);
	}

	/// <summary>A limit that may be extended.</summary>
	public interface IExtendableLimit
	{
		bool CanExtend { get; set; }
	}

	/// <summary>Names the editor of a limit in the licence designer.</summary>
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class LimitEditorAttribute : Attribute
	{
		public LimitEditorAttribute(string editorType)
		{
			EditorType = editorType;
		}

		public string EditorType { get; }
		public string Category { get; set; }
		public string IconResource { get; set; }
	}

	/// <summary>
	/// A licence. The stand-in never makes one from a licence source; the host only builds one
	/// around its limits.
	/// </summary>
	public class SecureLicense
	{
		public LimitCollection Limits { get; } = new LimitCollection();
		public string LicensedTo { get; internal set; }
		public string SerialNumber { get; internal set; }
		/// <summary>UTC; DateTime.MinValue when the licence never expires.</summary>
		public DateTime Expires { get; internal set; }
		public LicenseValuesDictionary Values { get; } = new LicenseValuesDictionary();
	}

	/// <summary>The licence source.</summary>
	public static class SecureLicenseManager
	{
		/// <summary>
		/// Looks for a valid licence of <paramref name="type"/>. This stand-in has no licence to
		/// give, so it always throws.
		/// </summary>
		public static SecureLicense Validate(Type type)
		{
			throw new SecureLicenseException(nameof(Validate), null, ErrorSeverity.Low, type);
		}
	}

	/// <summary>The state of one validation or signature check.</summary>
	public class SecureLicenseContext : IDisposable
	{
		private readonly string _authorizationData;

		public SecureLicenseContext() : this(null)
		{
		}

		/// <param name="authorizationData">Base-64 of the certificate whose public key checks signatures.</param>
		protected SecureLicenseContext(string authorizationData)
		{
			_authorizationData = authorizationData;
		}

		public List<SecureLicenseException> Errors { get; } = new List<SecureLicenseException>();

		/// <summary>Records the error of <paramref name="limit"/> and refuses it.</summary>
		public ValidationResult ReportError(string errorId, Limit limit)
		{
			Errors.Add(new SecureLicenseException(errorId, null, ErrorSeverity.Low, limit.Name));
			return ValidationResult.Invalid;
		}

		/// <summary>
		/// Checks that <paramref name="signature"/> is an RSA/SHA-256 signature of the UTF-8 text
		/// <paramref name="data"/> by the key of the authorization certificate. Throws when there is
		/// no such certificate or the signature doesn't match.
		/// </summary>
		public void VerifySalt(string data, byte[] signature)
		{
			X509Certificate2 issuer;
			try
			{
				issuer = new X509Certificate2(Convert.FromBase64String(_authorizationData));
			}
			catch (Exception ex)
			{
				throw new SecureLicenseException(nameof(_authorizationData), ex, ErrorSeverity.Low);
			}

			using (RSA rsa = issuer.GetRSAPublicKey())
			{
				if (rsa == null || !rsa.VerifyData(Encoding.UTF8.GetBytes(data), signature, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1))
					throw new SecureLicenseException(nameof(signature), null, ErrorSeverity.Low);
			}
		}

		public void Dispose()
		{
			Errors.Clear();
		}
	}

	/// <summary>A licensing error. Its message is its error id: the stand-in carries no texts.</summary>
	[Serializable]
	public class SecureLicenseException : Exception
	{
		public SecureLicenseException()
		{
		}

		public SecureLicenseException(string errorId, Exception innerException, ErrorSeverity severity, params object[] args)
			: base(errorId, innerException)
		{
			ErrorId = errorId;
			Severity = severity;
			Arguments = args;
		}

		protected SecureLicenseException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
			ErrorId = info.GetString(nameof(ErrorId));
		}

		public string ErrorId { get; }
		public ErrorSeverity Severity { get; }
		public object[] Arguments { get; }

		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue(nameof(ErrorId), ErrorId);
		}
	}
}
