using System;
using Xunit;
using ZenraNix.DataAPI.XenithServices.Authorization.EikonBus;

namespace ZenraNix.DataAPI.Tests
{
    /// <summary>
    /// The consumer of the desktop's bus services, over the desktop stand-in of the collection.
    /// </summary>
    [Collection("Desktop")]
    public class EikonBusConsumerTests
    {
        [Fact]
        public void ConsumerReadsTheDesktopSettingsAndEntitlements()
        {
            using (var wrapper = new EikonBusWrapper())
            {
                var consumer = new EikonBusConsumer(wrapper);
                Assert.True(consumer.Connect());
                Assert.Equal("/opt/desktop/bin/TSI6.DLL", consumer.GetSettingStringValue("KOBRA.APPLICATION.TSI6.FULLPATHNAME", "TSI6.DLL"));
                Assert.False(consumer.GetVersionPropertyBoolValue("ZENRANIX.TSI6.OOP"));
                Assert.True(consumer.IsEntitlementEnabled("ZENRANIX.DATAAPI"));
                Assert.False(consumer.IsEntitlementEnabled("ZENRANIX.PIXL.LEVEL2"));
                Assert.Equal(42, consumer.GetSettingValue("NO.SUCH.SETTING", 42));
                Assert.True(consumer.Disconnect());
            }
        }
    }
}
