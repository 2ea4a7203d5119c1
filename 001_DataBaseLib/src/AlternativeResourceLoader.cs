/*
 * Combines two resource loaders so that reads fall back from the first to the second. A file
 * counts as present if either loader has it, it is read from the first whenever the first has it,
 * and writes go only to the first.
 */
namespace DataBaseLib
{
    public class AlternativeResourceLoader : IResourceLoader
    {
        readonly IResourceLoader FirstResourceLoader;
        readonly IResourceLoader SecondResourceLoader;

        public AlternativeResourceLoader(IResourceLoader firstResourceLoader, IResourceLoader secondResourceLoader)
        {
            FirstResourceLoader = firstResourceLoader;
            SecondResourceLoader = secondResourceLoader;
        }

        public bool Exists(string path)
        {
            return FirstResourceLoader.Exists(path) || SecondResourceLoader.Exists(path);
        }

        public string ReadAllText(string path)
        {
            // The second loader is asked even when it also lacks the file, so what happens on a
            // missing file is up to the second loader; SystemResourceLoader, for one, throws.
            if (FirstResourceLoader.Exists(path))
                return FirstResourceLoader.ReadAllText(path);
            else
                return SecondResourceLoader.ReadAllText(path);
        }

        public byte[] ReadAllBytes(string file)
        {
            if (FirstResourceLoader.Exists(file))
                return FirstResourceLoader.ReadAllBytes(file);
            else
                return SecondResourceLoader.ReadAllBytes(file);
        }

        public void WriteAllText(string path, string contents)
        {
            FirstResourceLoader.WriteAllText(path, contents);
        }
    }
}
