using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using App.Mqtt;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.Common.Licensing;
using IXLAVO.Integriti.SharedTypes.Exceptions;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using Xunit;

namespace Security.Tests
{
    public class CommonLayerTests
    {
        [Fact]
        public void LicensedTierUpgradesTheEditionWithinItsFamily()
        {
            Assert.Equal(SoftwareEdition.CorporateEdition, EditionRules.ApplyEditionUpgrade(LicenseTier.Corporate, SoftwareEdition.ExpressEdition));
            Assert.Equal(SoftwareEdition.EnterpriseBusinessEdition, EditionRules.ApplyEditionUpgrade(LicenseTier.Business, SoftwareEdition.InfinitiExpressEdition));
        }

        [Fact]
        public void LowerLicensedTierNeverDowngradesTheEdition()
        {
            Assert.Equal(SoftwareEdition.CorporateEdition, EditionRules.ApplyEditionUpgrade(LicenseTier.Express, SoftwareEdition.CorporateEdition));
            Assert.Equal(SoftwareEdition.BusinessEdition, EditionRules.ApplyEditionUpgrade(LicenseTier.Business, SoftwareEdition.BusinessEdition));
        }

        [Fact]
        public void MidTierStartsAtProfessional()
        {
            Assert.False(EditionRules.IsAtLeastMidTier(SoftwareEdition.ExpressEdition));
            Assert.True(EditionRules.IsAtLeastMidTier(SoftwareEdition.EnterpriseEdition));
            Assert.True(EditionRules.IsAtLeastMidTier(SoftwareEdition.CorporateEdition));
            Assert.False(EditionRules.IsAtLeastMidTier(SoftwareEdition.None));
        }

        public class SettingsHolder
        {
            public XmlDictionary<string, int> Values { get; set; }
        }

        [Fact]
        public void XmlDictionarySettingsSurviveARoundTrip()
        {
            var serializer = new XmlSerializer(typeof(SettingsHolder));
            var settings = new SettingsHolder { Values = new XmlDictionary<string, int> { ["Port"] = 1883, ["Retries"] = 3 } };
            var writer = new StringWriter();
            serializer.Serialize(writer, settings);

            var read = (SettingsHolder)serializer.Deserialize(new StringReader(writer.ToString()));

            Assert.Equal(2, read.Values.Count);
            Assert.Equal(1883, read.Values["Port"]);
            Assert.Equal(3, read.Values["Retries"]);
        }
    
        [Fact]
        public void FeatureNeedsALicensedDimensionWithQuantity()
        {
            const FeatureType feature = FeatureType.VingCardSlaveIntegration;
            var license = new SoftwareLicenseInfo
            {
                FeatureDimensions = new List<FeatureDimensionSummary> { new FeatureDimensionSummary("Ving", new[] { (ushort)feature }, 0) },
            };

            Assert.False(license.HasFeature(feature));
            Assert.Throws<LicensingException>(() => license.RequireFeature(feature));

            license.FeatureDimensions[0].Quantity = 1;
            Assert.True(license.HasFeature(feature));
        }

        [Fact]
        public void LatestExpiryAmongAFeaturesKeysApplies()
        {
            const FeatureType feature = FeatureType.VingCardSlaveIntegration;
            var license = new SoftwareLicenseInfo
            {
                LicenseKeys = new List<LicenseKeyInfo>
                {
                    new LicenseKeyInfo { FeatureType = (ushort)feature, ExpiryDate = new DateTime(2027, 1, 1) },
                    new LicenseKeyInfo { FeatureType = (ushort)feature, ExpiryDate = new DateTime(2028, 6, 30) },
                    new LicenseKeyInfo { FeatureType = (ushort)(feature + 1), ExpiryDate = new DateTime(2030, 1, 1) },
                },
            };

            Assert.Equal(new DateTime(2028, 6, 30), license.GetLatestExpiry(feature));
            Assert.Equal(DateTime.MinValue, license.GetLatestExpiry(feature + 2));
        }
    }
}
