using System;
using IXLAVO.Integration.Common;
using IXLAVO.Integration.Common.Mqtt;
using Xunit;

namespace Security.Tests
{
    public class IntegrationCommonTests
    {
        [Fact]
        public void EasyCryptoRoundTripsAndRejectsAWrongKey()
        {
            var crypto = new EasyCrypto(Guid.NewGuid());
            string cipher = crypto.Encrypt("door 7 open", "k1");

            Assert.NotEqual("door 7 open", cipher);
            Assert.True(crypto.TryDecrypt(cipher, out string plain, "k1"));
            Assert.Equal("door 7 open", plain);
            Assert.False(crypto.TryDecrypt(cipher, out _, "k2"));
        }

        [Fact]
        public void MqttOptionsTakeOnlyBrokerSchemes()
        {
            Assert.Equal(1883, new MqttConnectionOptions("tcp://127.0.0.1:1883").BrokerUri.Port);
            Assert.Throws<ArgumentException>(() => new MqttConnectionOptions("http://127.0.0.1:1883"));
        }
    }
}
