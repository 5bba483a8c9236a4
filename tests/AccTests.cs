/*
 * Checks that acSystem.LogReport writes to stderr only between SystemInitialize and
 * SystemFinalize, each line being the level name, the tag in brackets and the message.
 */
using Garvetra.Acc;
using Xunit;

namespace Garvetra.Aio.Tests
{
    public class AccTests
    {
        // Job 2: only the reports made while the log is open are written, each with its level name.
        [Fact]
        public void LogReport_WritesWhileTheLogIsOpen()
        {
            // Capture starts before the first report, so a report made while the log is closed
            // would show up in m_Text.
            StderrCapture capture = new StderrCapture();
            acSystem.LogReport(acSystem.AC_LOG_LEVEL.AC_LOG_LEVEL_WARN, "boot", "before the log is open");
            acSystem.SystemInitialize();
            acSystem.LogReport(acSystem.AC_LOG_LEVEL.AC_LOG_LEVEL_FATAL, "io", "board lost");
            acSystem.LogReport(acSystem.AC_LOG_LEVEL.AC_LOG_LEVEL_MISC, "game", "coin inserted");
            acSystem.SystemFinalize();
            acSystem.LogReport(acSystem.AC_LOG_LEVEL.AC_LOG_LEVEL_INFO, "boot", "after the log is closed");
            capture.Dispose();

            Assert.Equal("FATAL [io] board lost\nMISC [game] coin inserted\n", capture.m_Text);
        }
    }
}
