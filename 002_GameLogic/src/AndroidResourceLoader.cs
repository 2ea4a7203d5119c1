/*
 * Builds an AlternativeResourceLoader from a SystemResourceLoader over the persistent path and a
 * UnityResourceLoader over the resource path.
 */
using DataBaseLib;

namespace GameLogic
{
    public class AndroidResourceLoader : AlternativeResourceLoader
    {
        public AndroidResourceLoader(string persistentPath, string resourcePath, LogMessager logMessager) : base(new SystemResourceLoader(persistentPath), new UnityResourceLoader(resourcePath, logMessager))
        {
        }
    }
}
