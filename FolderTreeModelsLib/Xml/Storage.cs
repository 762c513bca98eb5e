using FolderTreeModelsLib.Models;
using System.IO;
using System.IO.Compression;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace FolderTreeModelsLib.Xml
{
    /// <summary>
    /// Reads a computer's folder tree from an XML export: a Computer element holding its drives
    /// as nested Folder elements, each with a Name and the Size of its own files in bytes.
    /// </summary>
    public static class Storage
    {
        /// <summary>
        /// Opens the zip, reads the named XML entry and returns the computer it describes. A
        /// missing zip or entry throws FileNotFoundException naming it.
        /// </summary>
        public static async Task<ComputerModel> FromZipXml(string zipFile, string entryName)
        {
            using (var archive = ZipFile.OpenRead(zipFile))
            {
                var entry = archive.GetEntry(entryName);
                if (entry == null)
                    throw new FileNotFoundException("The zip holds no entry " + entryName + ".", entryName);

                using (var stream = entry.Open())
                {
                    var document = await XDocument.LoadAsync(stream, LoadOptions.None, CancellationToken.None);
                    var computer = new ComputerModel((string)document.Root.Attribute("Name"));
                    foreach (var drive in document.Root.Elements("Folder"))
                    {
                        computer.Drives.Add(ReadFolder(drive));
                    }

                    return computer;
                }
            }
        }

        /// <summary>
        /// Reads a Folder element and its nested Folder elements, to any depth.
        /// </summary>
        private static FolderModel ReadFolder(XElement element)
        {
            var folder = new FolderModel((string)element.Attribute("Name"), (long)element.Attribute("Size"));
            foreach (var child in element.Elements("Folder"))
            {
                folder.Folders.Add(ReadFolder(child));
            }

            return folder;
        }
    }
}
