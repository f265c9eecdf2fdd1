/*
 * Tests helpers of the common library: byte and percentage formatting, XML serialization with
 * defaults for missing or blank files, the application folder, and tracing to a log file or, when
 * the folder is missing, without throwing. Each test runs in the environment that TestAppFolder's
 * static constructor sets up under a fresh temporary root.
 */
namespace Common.Tests
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using JalraNo.DiskMgt.Common;
    using JalraNo.DiskMgt.Common.Helper;
    using JalraNo.DiskMgt.Common.Io;
    using JalraNo.DiskMgt.Common.Log;
    using Microsoft.HomeServer.SDK.Interop.v1;
    using Xunit;

    public class Sample
    {
        public string Name { get; set; } = "default";

        public int Count { get; set; }
    }

    public class CommonLibraryTests
    {
        public CommonLibraryTests()
        {
            // Use has an empty body. Calling it runs TestAppFolder's static constructor, so the
            // folder and event-log variables are set before any library code reads them.
            TestAppFolder.Use();
            // Fixes the decimal point, so "1.5 Kb" and "2.5 Gb" compare as written.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        }

        [Fact]
        public void ByteFormatterPicksTheUnitAndReadsItsNameFromTheResources()
        {
            Assert.Equal("512 b", ByteFormatter.GetFormattedString(512));
            // Units step by 1024: 1536 / 1024 = 1.5 gives Kb. Likewise 2.5 × 2^30 gives Gb, 1.25 ×
            // 2^40 gives Tb, and 3 × 2^20 is named Megabytes.
            Assert.Equal("1.5 Kb", ByteFormatter.GetFormattedString(1536));
            Assert.Equal("2.5 Gb", ByteFormatter.GetFormattedString(2.5f * 1073741824));
            Assert.Equal("1.25 Tb", ByteFormatter.GetFormattedString(1.25f * 1099511627776f));
            Assert.Equal("Megabytes", ByteFormatter.GetByteFormatter(3 * 1048576).LongName);
        }

        [Fact]
        public void PercentagesAreZeroOutsideTheRange()
        {
            Assert.Equal("25%", ByteFormatter.GetPercentageString(25, 100));
            // One part of three is 33.3 percent, which comes back as the whole number 33.
            Assert.Equal(33, ByteFormatter.GetPercentage(1, 3));
            // A part above the total gives "0.00%" rather than 150%. A zero total gives 0 instead
            // of a division by zero.
            Assert.Equal("0.00%", ByteFormatter.GetPercentageString(150, 100));
            Assert.Equal(0, ByteFormatter.GetPercentage(5, 0));
        }

        [Fact]
        public void SerializeRoundTripsAndWritesDefaultsForAMissingFile()
        {
            string dir = Directory.CreateDirectory(Path.Combine(TestAppFolder.Root, "xml")).FullName;
            string file = Path.Combine(dir, "sample.xml");
            Serialize<Sample>.ToXml(new Sample { Name = "disk", Count = 3 }, file);
            Sample back = Serialize<Sample>.FromXml(file);
            Assert.Equal("disk", back.Name);
            Assert.Equal(3, back.Count);

            string missing = Path.Combine(dir, "missing.xml");
            // A missing file yields a new Sample with its defaults, and that file is then written,
            // so it exists afterwards.
            Assert.Equal("default", Serialize<Sample>.FromXml(missing).Name);
            Assert.True(File.Exists(missing));

            string blank = Path.Combine(dir, "blank.xml");
            File.WriteAllText(blank, string.Empty);
            // An empty file also falls back to the defaults instead of failing to parse.
            Assert.Equal("default", Serialize<Sample>.FromXml(blank).Name);
        }

        [Fact]
        public void ApplicationFolderIsCreatedOnceAndThenFound()
        {
            // The folder is expected directly under the test root, named by the application GUID
            // in its hyphenated "D" form.
            string expected = Path.Combine(TestAppFolder.Root, new Guid(Constants.ApplicationGuid).ToString("D"));
            Assert.Equal(expected, ApplicationFolders.AppFolder(new WHSInfoClass()).Path);
            Assert.True(Directory.Exists(expected));
        }

        [Fact]
        public void TracingWritesItsLogFileInTheGivenFolder()
        {
            string dir = Directory.CreateDirectory(Path.Combine(TestAppFolder.Root, "trace")).FullName;
            Tracing tracing = new Tracing(dir, LogType.ConsoleTab);
            tracing.WriteLine("traced message");
            // Single also asserts that exactly one log file of this type was written in the
            // folder.
            string log = Directory.GetFiles(dir, "ConsoleTab.*.log").Single();
            Assert.Contains("traced message", File.ReadAllText(log));
        }

        [Fact]
        public void TracingInAMissingFolderReportsToAnUnregisteredEventLogWithoutThrowing()
        {
            // TestAppFolder points Mono's event log at an empty folder, so the failure report goes
            // to an unregistered log. The test only requires that nothing throws.
            Assert.Null(Record.Exception(() => new Tracing(Path.Combine(TestAppFolder.Root, "missing"), LogType.ConsoleTab).WriteLine("lost")));
        }
    }
}
