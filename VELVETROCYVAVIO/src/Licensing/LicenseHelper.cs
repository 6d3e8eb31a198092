using System;
using Common.Logging;
using DeployLX.Licensing.v5;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.Licensing
{
    /// <summary>
    /// The program's licence, asked for once from the licensing library. Without one the program
    /// runs in demonstration mode: only flat-plate surface-flaw cases run and no feature is on.
    /// </summary>
    public sealed class LicenseHelper
    {
        private const string DemonstrationUser = "Demonstration mode";
        private static readonly ILog _logger = LogManager.GetLogger("LicenseHelper");
        private SecureLicense _license;

        private LicenseHelper()
        {
            try
            {
                _license = SecureLicenseManager.Validate(typeof(LicenseHelper));
            }
            catch (SecureLicenseException ex)
            {
                _logger.Info("No licence (" + ex.ErrorId + "): demonstration mode.");
            }
        }

        public static LicenseHelper Instance { get; } = new LicenseHelper();

        public bool IsActivated
        {
            get { return _license != null; }
        }

        public string UserID
        {
            get { return _license == null ? DemonstrationUser : _license.LicensedTo; }
        }

        public string ProductID
        {
            get { return _license == null ? string.Empty : _license.SerialNumber; }
        }

        /// <summary>
        /// Demonstration mode runs flat-plate surface-flaw cases only.
        /// </summary>
        public bool CaseOkToRun(AssessmentCase assessmentCase)
        {
            return _license != null
                || (assessmentCase.Geometry.Section == GeometryType.FlatPlate && assessmentCase.Geometry.Flaw == FlawType.Surface);
        }

        /// <summary>
        /// The licence's features are the flags in its value named LicenseFeatures.
        /// </summary>
        public bool HasFeature(LicenseFeatures feature)
        {
            if (_license == null)
                return false;
            string features = _license.Values[nameof(LicenseFeatures)];
            return features != null && ((LicenseFeatures)int.Parse(features) & feature) == feature;
        }

        /// <summary>
        /// Warns when the licence ends within <paramref name="days"/> days.
        /// </summary>
        public void ShowLicenseExpiryWarning(int days)
        {
            if (_license == null || _license.Expires == DateTime.MinValue)
                return;
            double left = (_license.Expires - DateTime.UtcNow).TotalDays;
            if (left <= days)
                _logger.WarnFormat("The licence expires in {0:0} days.", left);
        }

        /// <summary>
        /// Gives up the licence on this machine: the program goes back to demonstration mode.
        /// </summary>
        public void Deactivate()
        {
            _license = null;
        }
    }
}
