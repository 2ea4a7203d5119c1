/*
 * Serves files from a folder on disk by joining a fixed Path prefix to each requested name.
 */
using System;
using System.IO;

using Utils;


namespace DataBaseLib
{
    public class SystemResourceLoader : IResourceLoader
    {
        /// <summary>
        /// The prefix is joined by plain concatenation, so it must end with a separator: "Data/"
        /// plus "LevelTable.txt" gives "Data/LevelTable.txt", while "Data" would give
        /// "DataLevelTable.txt".
        /// </summary>
        readonly string Path;

        public SystemResourceLoader(string path)
        {
            Path = path;
        }

        public bool Exists(string file)
        {
            return File.Exists(Path + file);
        }

        public string ReadAllText(string file)
        {
            // A missing file throws a plain Exception that names the full path.
            if (File.Exists(Path + file))
            {
                return File.ReadAllText(Path + file);
            }
            else
                throw new Exception(string.Format("File '{0}' not found", Path + file));
        }

        public byte[] ReadAllBytes(string file)
        {
            if (File.Exists(Path + file))
            {
                return File.ReadAllBytes(Path + file);
            }
            else
                throw new Exception(string.Format("File '{0}' not found", Path + file));
        }

        public void WriteAllText(string path, string contents)
        {
            var filePath = Path + path;
            // The directory that FilePathHelper.GetPath yields for the full path is created first,
            // so writes can target folders that do not exist yet; File.WriteAllText then
            // overwrites any existing file.
            Directory.CreateDirectory(FilePathHelper.GetPath(filePath));

            File.WriteAllText(filePath, contents);
        }
    }
}
