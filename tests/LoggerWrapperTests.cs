/*
 * Checks that the logger wrapper writes warnings and errors to the shared log file under the
 * DllChecker name, with the text unformatted.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.MainApplication.Tests
{
    public class LoggerWrapperTests
    {
        [Fact]
        public void SignatureMessagesReachTheDllCheckerLogAsWritten()
        {
            // The log file is shared across runs, so a fresh marker picks out only this test's two
            // lines.
            var marker = Guid.NewGuid().ToString("N");
            var wrapper = new LoggerWrapper();
            // The literal {0} must reach the log unchanged, which shows the message is not run
            // through string formatting.
            wrapper.Warn("untrusted {0} " + marker);
            wrapper.Error("failed " + marker, new IOException("disk"));

            var lines = File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SoMachineBasic.log")).Where(l => l.Contains(marker)).ToList();
            Assert.Equal(2, lines.Count);
            Assert.Contains("WARN  DllChecker: untrusted {0} " + marker, lines[0]);
            // The exception follows the message as its type and text.
            Assert.Contains("ERROR DllChecker: failed " + marker + " System.IO.IOException: disk", lines[1]);
        }
    }
}
