using System.Collections.Generic;

namespace FolderTreeModelsLib.Models
{
    /// <summary>
    /// A drive or folder: its name, the bytes of the files directly in it, and its subfolders.
    /// </summary>
    public class FolderModel
    {
        public FolderModel(string name, long size)
        {
            this.Name = name;
            this.Size = size;
            this.Folders = new List<FolderModel>();
        }

        public string Name { get; private set; }

        public long Size { get; private set; }

        public List<FolderModel> Folders { get; private set; }
    }
}
