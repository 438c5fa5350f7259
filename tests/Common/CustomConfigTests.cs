using System;
using System.IO;
using VALNOTRA.Common;
using Xunit;

namespace Backend.Tests.Common
{
    public class CustomConfigTests
    {
        [Fact]
        public void SavedValuesSurviveANewInstance()
        {
            // A new folder per run means no earlier file can supply the values.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "config.xml");
            DateTime start = new DateTime(2026, 1, 2, 3, 4, 5);
            CustomConfig config = new CustomConfig(file);
            Assert.Equal(6, config.Get("VALNOTRADataReport_DefaultSkinSettingIndex", 6));
            config.Set("VALNOTRADataReport_DefaultSkinSettingIndex", 3);
            config.Set("FirstStartDaldaNoDataReportToolTime", start);
            config.Save();

            // A second instance has to read the file, so this checks what was written and not only
            // what one instance holds. The DateTime must come back equal to the second.
            CustomConfig reloaded = new CustomConfig(file);
            Assert.Equal(3, reloaded.Get("VALNOTRADataReport_DefaultSkinSettingIndex", 6));
            Assert.Equal(start, reloaded.Get("FirstStartDaldaNoDataReportToolTime", DateTime.MinValue));
            Assert.False(reloaded.Contains("missing"));
        }
    }
}
