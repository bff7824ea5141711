using BLL.Alerting;
using Entities;
using Xunit;

namespace BLL.Tests
{
    public class StorageAlertTests
    {
        /// <summary>
        /// A storage alert (type 4, "Storage % Used") is stored as XML; each state carries its spike
        /// percent and, apart from it, the device's total capacity.
        /// </summary>
        [Fact]
        public void TheStoredAlertCarriesTheStateTotalApartFromItsSpike()
        {
            var alert = (AlertStorage)AlertConfigFactory.CreateAlertConfig(4, new AlertConfig { AlertConfigId = 12 }, 0).GetAlert();
            alert.States.Add(new AlertStorageState { MediapoolId = 3, Percent = 15.5m, Total = 1000m, Signaled = true });

            // The alert's class is internal to BLL; its presentation method is public.
            var xml = (string)alert.GetType().GetMethod("BuildXMLPresentation").Invoke(alert, null);

            Assert.Contains("<spike>15.5</spike>", xml);
            Assert.Contains("<total>1000</total>", xml);
        }
    }
}
