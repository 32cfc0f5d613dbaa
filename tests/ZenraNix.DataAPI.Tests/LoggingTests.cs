using System;
using System.IO;
using Xunit;
using ZenraNix.DataAPI.Logging;

namespace ZenraNix.DataAPI.Tests
{
    public class LoggingTests
    {
        [Fact]
        public void Log4NetLogFactory_WritesTheUserLogBesideTheLibrary()
        {
            string marker = "marker-" + Guid.NewGuid();
            LoggerFactory.Current.GetLogger(typeof(LoggingTests)).InfoFormat("{0}", marker);

            string folder = Path.GetDirectoryName(typeof(LoggerFactory).Assembly.Location);
            string log = Path.Combine(folder, "Logs", "DataAPILog.log");
            using (var reader = new StreamReader(new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                Assert.Contains(marker, reader.ReadToEnd());
            }
        }
    }
}
