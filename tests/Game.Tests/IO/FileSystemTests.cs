/*
 * Tests the Daltalia.IO wrappers: virtual prefixes such as ($persistent), ($builddata) and
 * ($cache) are mapped onto Unity's real folders, and a folder can be packed into a stream and
 * unpacked elsewhere. Both tests work under the shared Root folder and delete it when they finish.
 */
using System.IO;
using System.Text;
using Daltalia.IO;
using Xunit;
using Directory = Daltalia.IO.Directory;
using File = Daltalia.IO.File;
using Path = Daltalia.IO.Path;

namespace Game.Tests.IO
{
    public class FileSystemTests
    {
        const string Root = "($persistent)/IOTests";

        [Fact]
        public void VirtualPathsMapToRealFoldersAndTheWrappersUseThem()
        {
            var persistent = UnityEngine.Application.persistentDataPath;
            Assert.Equal(persistent + "/BuildData/a.json", Path.ConvertPath("($builddata)/a.json"));
            Assert.Equal("($builddata)/a.json", Path.RevertConvertPath(persistent + "/BuildData/a.json"));
            Assert.Equal(UnityEngine.Application.temporaryCachePath + "/x", Path.ConvertPath("($cache)/x"));

            Directory.CreateDirectory(Root + "/sub");
            File.WriteAllText(Root + "/sub/a.txt", "текст");
            // Reading through System.IO instead of the wrapper shows the text landed in the mapped
            // real folder, with its non-ASCII characters intact.
            Assert.Equal("текст", System.IO.File.ReadAllText(persistent + "/IOTests/sub/a.txt"));
            // GetFiles returns virtual paths, not the real ones.
            Assert.Equal(new[] { Root + "/sub/a.txt" }, Directory.GetFiles(Root + "/sub"));
            // Append keeps the existing text and writes the single '!' byte after it.
            using (var stream = File.Open(Root + "/sub/a.txt", FileMode.Append))
                stream.WriteByte((byte) '!');
            Assert.Equal("текст!", File.ReadAllText(Root + "/sub/a.txt"));
            Directory.Delete(Root, true);
            Assert.False(Directory.Exists(Root));
        }

        [Fact]
        public void PackageFormatPacksAFolderAndUnpacksItInsideTheDestinationOnly()
        {
            Directory.CreateDirectory(Root + "/src/inner");
            File.WriteAllText(Root + "/src/top.txt", "top");
            File.WriteAllText(Root + "/src/inner/deep.txt", "deep");
            var package = new MemoryStream();
            new FileSystemEncoder(package).AddDirectoryRecursive(Root + "/src");
            package.Position = 0;
            new Daltalia.IO.FileSystemDecoder(package).ExtractAll(Root + "/dst");
            Assert.Equal("top", File.ReadAllText(Root + "/dst/top.txt"));
            Assert.Equal("deep", File.ReadAllText(Root + "/dst/inner/deep.txt"));

            var evil = new MemoryStream();
            // The entry's name climbs out of the destination with "..". Extraction must throw
            // IOException, and nothing may appear next to dst.
            new FileSystemEncoder(evil).AddFile("../escaped.txt", new MemoryStream(Encoding.UTF8.GetBytes("x")));
            evil.Position = 0;
            Assert.Throws<IOException>(() => new Daltalia.IO.FileSystemDecoder(evil).ExtractAll(Root + "/dst"));
            Assert.False(File.Exists(Root + "/escaped.txt"));
            Directory.Delete(Root, true);
        }
    }
}
