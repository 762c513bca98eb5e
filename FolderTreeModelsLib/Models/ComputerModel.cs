using System.Collections.Generic;

namespace FolderTreeModelsLib.Models
{
    /// <summary>
    /// One computer of an export: its name and its drives, each a folder named like "C:".
    /// </summary>
    public class ComputerModel
    {
        public ComputerModel(string name)
        {
            this.Name = name;
            this.Drives = new List<FolderModel>();
        }

        public string Name { get; private set; }

        public List<FolderModel> Drives { get; private set; }
    }
}
