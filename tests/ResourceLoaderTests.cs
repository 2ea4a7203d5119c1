/*
 * Stacks two SystemResourceLoaders in a fresh temporary folder under AlternativeResourceLoader.
 * Reads try the first loader and fall back to the second, and writes go only to the first.
 */
using System;
using System.IO;
using DataBaseLib;
using Xunit;

namespace Tests
{
    public class ResourceLoaderTests
    {
        [Fact]
        public void AlternativeLoaderReadsFirstThenSecondAndWritesFirst()
        {
            // A GUID folder gives each run its own empty files.
            var root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            var first = new SystemResourceLoader(root + "/first/");
            var second = new SystemResourceLoader(root + "/second/");
            var loader = new AlternativeResourceLoader(first, second);

            second.WriteAllText("a.txt", "second a");
            second.WriteAllText("sub/b.txt", "second b");
            first.WriteAllText("sub/b.txt", "first b");
            // Writing to a path with a subfolder creates that folder on disk.
            Assert.True(File.Exists(root + "/first/sub/b.txt"));

            Assert.Equal("second a", loader.ReadAllText("a.txt"));
            Assert.Equal("first b", loader.ReadAllText("sub/b.txt"));
            Assert.Equal((byte)'f', loader.ReadAllBytes("sub/b.txt")[0]);
            Assert.False(loader.Exists("c.txt"));
            // When neither loader has the file, the error names the second loader's path.
            Assert.Contains("second/c.txt", Assert.Throws<Exception>(() => loader.ReadAllText("c.txt")).Message);

            // The write lands in the first loader and leaves the second loader's copy untouched.
            loader.WriteAllText("a.txt", "written");
            Assert.Equal("written", first.ReadAllText("a.txt"));
            Assert.Equal("second a", second.ReadAllText("a.txt"));
        }
    }
}
