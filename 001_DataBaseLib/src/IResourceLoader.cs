namespace DataBaseLib
{
    /// <summary>
    /// Reads and writes resource files by a path relative to the loader's own root.
    /// </summary>
    public interface IResourceLoader
    {
        bool Exists(string path);

        string ReadAllText(string path);

        byte[] ReadAllBytes(string path);

        void WriteAllText(string path, string contents);
    }
}
