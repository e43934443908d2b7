/*
 * Checks that Log.Record appends each message as its own line to a per-day text file. The working
 * directory is pointed at a fresh temporary folder so the log is written in isolation.
 */
using System;
using System.IO;
using Wpf_App;
using Xunit;

namespace Wpf_App.Tests
{
    public class LogTests
    {
        [Fact]
        public void RecordAppendsADatedLineToTodaysFile()
        {
            string before = Directory.GetCurrentDirectory();
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // The test builds the LOG path from the working directory, so switching it here keeps
            // output out of the real folder; the finally block switches it back.
            Directory.SetCurrentDirectory(dir);
            try
            {
                // The same name Log builds: today's date under LOG in the working directory.
                string file = dir + "\\LOG\\" + DateTime.Today.ToString("yyyy-MM-dd") + ".TXT";
                Log.Record("Apply for tea  ID:4");
                Log.Record("Cancel for tea  ID:4");

                string[] lines = File.ReadAllLines(file);
                // Two records must give exactly two lines, which holds only because the folder
                // starts empty.
                Assert.Equal(2, lines.Length);
                Assert.StartsWith(DateTime.Today.ToShortDateString(), lines[0]);
                Assert.EndsWith("：  Apply for tea  ID:4", lines[0]);
                Assert.EndsWith("：  Cancel for tea  ID:4", lines[1]);
            }
            finally
            {
                Directory.SetCurrentDirectory(before);
            }
        }
    }
}
