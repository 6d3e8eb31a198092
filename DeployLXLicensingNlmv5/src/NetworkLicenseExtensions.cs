using System.Linq;

namespace DeployLX.Licensing.Nlm.v5
{
	/// <summary>
	/// Provides extension methods for network licensing derived from a particular generation of the NLM licensing library (but may still stick around.)
	/// </summary>
	/// <exclude/>
	public static class NetworkLicenseExtensions
	{
		/// <summary>
		/// Grabs a monitor for the network license, if one is available. You should call Dispose or InvalidateFloatingInstance when termination the monitor.
		/// </summary>
		/// <param name="license">The result of a validation from a network license source.</param>
		/// <returns>A network license monitor, if the license is a network license.</returns>
		public static NetworkLicenseClientMonitor GetNetworkMonitor(this DeployLX.Licensing.v5.SecureLicense license)
		{
			// Returns the NetworkLicenseClientLimit found under the license. If none is found, the
			// method returns null instead of throwing.
			NetworkLicenseClientLimit nlc = license.Limits.FindLimitByType(typeof(NetworkLicenseClientLimit), true) as NetworkLicenseClientLimit;

			if (nlc == null)
				return null;
			
			// The monitor is requested with a null argument. The caller owns it and disposes it.
			return nlc.GetMonitor(null);
		}
	}
}
