namespace Utils
{
    public static class FilePathHelper
    {
        /// <summary>
        /// The folder part of a file path: "Data/Levels/a.txt" gives "Data/Levels".
        /// </summary>
        public static string GetPath(string filePath)
        {
            return System.IO.Path.GetDirectoryName(filePath);
        }
    }
}
