/*
 * Checks that Storage.FromZipXml reads the sample export's drives, nesting and byte sizes. It also
 * checks that a missing zip or a missing entry throws FileNotFoundException.
 */
using FolderTreeModelsLib.Xml;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace SpaceNaviBitmapExTest.Tests
{
    public class StorageTests
    {
        /// <summary>
        /// The sample export shipped with the program, as the build copies it.
        /// </summary>
        internal static readonly string SampleZip = Path.Combine(AppContext.BaseDirectory, "Resources", "DataExport_Small.zip");

        [Fact]
        public async Task FromZipXml_ReadsTheSampleTreeWithSizes()
        {
            var computer = await Storage.FromZipXml(SampleZip, "DataExport.xml");

            Assert.Equal(new[] { "C:", "D:" }, computer.Drives.Select(d => d.Name));
            var windows = computer.Drives[0].Folders.Single(f => f.Name == "Windows");
            var winSxS = windows.Folders.Single(f => f.Name == "WinSxS");
            Assert.Equal(524288, winSxS.Size);
            Assert.Equal(7, winSxS.Folders.Count);
            Assert.Equal(412876800, winSxS.Folders[0].Size);
        }

        [Theory]
        [InlineData("Missing.zip", "DataExport.xml")]
        [InlineData(null, "Missing.xml")]
        public async Task FromZipXml_ThrowsForAMissingZipOrEntry(string zipFile, string entryName)
        {
            // A null zipFile stands for the sample zip, so that case opens a real zip that lacks
            // the named entry.
            var exception = await Assert.ThrowsAsync<FileNotFoundException>(() => Storage.FromZipXml(zipFile ?? SampleZip, entryName));

            // EndsWith lets FileName carry a directory before the missing zip's name. For a
            // missing entry, Storage passes the entry name itself.
            Assert.EndsWith(zipFile ?? entryName, exception.FileName);
        }
    }
}
