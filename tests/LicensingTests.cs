/*
 * Checks two parts of licensing. The first is the demonstration-mode gate that decides which cases
 * may run and which features exist. The second is the DeployLX network limits: their settings must
 * survive an XML save and load, and bad values must be refused. Save and Load make up the round
 * trip, and NetworkLimit supplies a limit filled with settings to compare afterwards.
 */
using System;
using System.IO;
using System.Xml;
using DeployLX.Licensing.Nlm.v5;
using DeployLX.Licensing.v5;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.Licensing;
using VELVETRO.CYVAVIO.Types;
using Xunit;

namespace CYVAVIO.Tests
{
    public class LicensingTests
    {
        /// <summary>
        /// The demonstration check looks only at the section and flaw type, so nothing else is
        /// filled in.
        /// </summary>
        private static AssessmentCase Case(GeometryType section, FlawType flaw)
        {
            return new AssessmentCase { Geometry = new FlawMixin(section, flaw) };
        }

        [Fact]
        public void DemonstrationModeRunsOnlyFlatPlateSurfaceCases()
        {
            // Only a flat plate with a surface flaw passes; changing either the flaw or the
            // section is refused.
            Assert.True(LicenseHelper.Instance.CaseOkToRun(Case(GeometryType.FlatPlate, FlawType.Surface)));
            Assert.False(LicenseHelper.Instance.CaseOkToRun(Case(GeometryType.FlatPlate, FlawType.ThroughThickness)));
            Assert.False(LicenseHelper.Instance.CaseOkToRun(Case(GeometryType.PipesCylindersAxial, FlawType.InternalSurface)));
        }

        [Fact]
        public void DemonstrationModeHasNoFeatureAndNoActivation()
        {
            Assert.False(LicenseHelper.Instance.IsActivated);
            Assert.False(LicenseHelper.Instance.HasFeature(LicenseFeatures.CommandFileRunner));
            Assert.False(LicenseHelper.Instance.HasFeature(LicenseFeatures.VELVETRO_Specific));
        }

        private static string Save(Limit limit, LicenseSaveType saveType)
        {
            using (var text = new StringWriter())
            {
                // The writer is disposed before the text is read, so everything it buffered has
                // reached the StringWriter.
                using (XmlWriter writer = XmlWriter.Create(text))
                    limit.Save(writer, saveType);
                return text.ToString();
            }
        }

        private static Limit Load(string xml)
        {
            // Load returns the concrete limit subtype, which the callers cast back.
            using (XmlReader reader = XmlReader.Create(new StringReader(xml)))
                return Limit.Load(reader);
        }

        private static NetworkLicenseLimit NetworkLimit()
        {
            var limit = new NetworkLicenseLimit
            {
                Certificate = new NetworkLicenseCertificate { IssuedTo = "Works lab", MaxMachines = 12, Expires = new DateTime(2030, 1, 2, 0, 0, 0, DateTimeKind.Utc), Signature = Convert.ToBase64String(new byte[] { 1, 2, 3 }) },
                GraceMachines = 2,
                LicensePoolId = "pool",
                DisconnectedTimeout = TimeSpan.Zero,
                AllowForcedCheckins = true,
                MaximumCheckoutLength = TimeSpan.FromHours(8),
                DefaultPort = 8080
            };
            // Set on the nested machine limit, which already exists once the limit is constructed.
            limit.LicensedMachines.Uses = 10;
            return limit;
        }

        [Fact]
        public void NetworkLicenseLimitIsReadBackWithItsSettings()
        {
            var read = (NetworkLicenseLimit)Load(Save(NetworkLimit(), LicenseSaveType.DataOnly));

            Assert.Equal("Works lab", read.Certificate.IssuedTo);
            Assert.Equal(12, read.Certificate.MaxMachines);
            // Converted to UTC so the comparison holds whatever DateTimeKind the reader gives
            // back.
            Assert.Equal(new DateTime(2030, 1, 2, 0, 0, 0, DateTimeKind.Utc), read.Certificate.Expires.ToUniversalTime());
            // AQID is the Base64 form of the bytes 1, 2, 3.
            Assert.Equal("AQID", read.Certificate.Signature);
            Assert.Equal(2, read.GraceMachines);
            Assert.Equal("pool", read.LicensePoolId);
            Assert.Equal(TimeSpan.Zero, read.DisconnectedTimeout);
            Assert.True(read.AllowForcedCheckins);
            Assert.Equal(TimeSpan.FromHours(8), read.MaximumCheckoutLength);
            Assert.Equal(8080, read.DefaultPort);
            Assert.Equal(10, read.LicensedMachines.Uses);
        }

        [Fact]
        public void DefaultPortOutOfRangeIsRefused()
        {
            var limit = new NetworkLicenseLimit();
            // 70000 is above the largest TCP port, 65535. The setter throws, and the port keeps
            // its default of 80.
            var ex = Assert.Throws<NetworkLicenseException>(() => limit.DefaultPort = 70000);
            Assert.Equal(StringTable.InvalidPort, ex.ErrorId);
            Assert.Equal(80, limit.DefaultPort);
        }

        [Fact]
        public void NetworkLicenseEnvoyLimitIsReadBackWithItsSettings()
        {
            var envoy = new NetworkLicenseEnvoyLimit { ServerSide = true };
            envoy.Limits.Add(new UseLimit { Name = "seats", Uses = 3 });

            var read = (NetworkLicenseEnvoyLimit)Load(Save(envoy, LicenseSaveType.DataOnly));

            Assert.True(read.ServerSide);
            // The child use limit comes back under its name, seats, with its use count.
            Assert.Equal(3, ((UseLimit)read.Limits["seats"]).Uses);
        }

        [Fact]
        public void EnvoyRefusesAChildLimitThatCanNotBeExtendedOrReset()
        {
            var envoy = new NetworkLicenseEnvoyLimit();
            // Adding a network limit as a child is accepted; the refusal comes only when the envoy
            // is saved.
            envoy.Limits.Add(new NetworkLicenseLimit());

            var ex = Assert.Throws<NetworkLicenseException>(() => Save(envoy, LicenseSaveType.DataOnly));
            Assert.Equal(SRID.InvalidChildEnvoyLimit, ex.ErrorId);
        }

        [Fact]
        public void ValidateRefusesALimitWithoutCertificate()
        {
            using (var context = new SecureLicenseContext())
            {
                // Validate returns Invalid and records the reason in the context; the first error
                // names the missing certificate.
                Assert.Equal(ValidationResult.Invalid, new NetworkLicenseLimit().Validate(context));
                Assert.Equal(StringTable.MissingCertificate, context.Errors[0].ErrorId);
            }
        }

        [Fact]
        public void SignedSaveChecksTheCertificate()
        {
            NetworkLicenseLimit limit = NetworkLimit();

            // A signed save verifies the certificate. The made-up signature fails with
            // InvalidCert, wrapping a SecureLicenseException. With no signature at all, the save
            // fails with the same error id.
            var ex = Assert.Throws<NetworkLicenseException>(() => Save(limit, LicenseSaveType.Signed));
            Assert.Equal(StringTable.InvalidCert, ex.ErrorId);
            // The signature is checked, and no key of the authorization data accepts it.
            Assert.IsType<SecureLicenseException>(ex.InnerException);

            limit.Certificate.Signature = null;
            ex = Assert.Throws<NetworkLicenseException>(() => Save(limit, LicenseSaveType.Signed));
            Assert.Equal(StringTable.InvalidCert, ex.ErrorId);
        }

        [Fact]
        public void GetNetworkMonitorGivesNullWithoutClientLimit()
        {
            var license = new SecureLicense();
            license.Limits.Add(new NetworkLicenseLimit());

            // A license whose only limit is a network limit yields no monitor.
            Assert.Null(license.GetNetworkMonitor());
        }
    }
}
