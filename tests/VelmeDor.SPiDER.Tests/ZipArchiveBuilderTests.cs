/*
 * Tests ZipArchiveBuilder writing to an output that cannot seek, as a response stream cannot.
 * Build runs the given additions, disposes the builder to finish the archive, then reopens the
 * written bytes with ZipArchive for checking. Folder makes a temporary folder with a 'sub'
 * subfolder and fills each named file with 4000 characters, 'abcdefgh' repeated 500 times.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using VelmeDor.SPiDER.Compression;
using Xunit;

namespace VelmeDor.SPiDER.Tests
{
    public class ZipArchiveBuilderTests
    {
        /// <summary>An output that can neither seek nor tell its position, as an HTTP response.</summary>
        private sealed class ForwardOnlyStream : MemoryStream
        {
            public override bool CanSeek => false;
            /// <summary>
            /// Position throws, so any attempt by the builder to read or set the position fails the
            /// test.
            /// </summary>
            public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
            /// <summary>
            /// Dispose does nothing, so the buffer survives the builder's disposal and ToArray can
            /// still read it.
            /// </summary>
            protected override void Dispose(bool disposing) { }
        }

        private static ZipArchive Build(Action<ZipArchiveBuilder> add)
        {
            var output = new ForwardOnlyStream();
            // The archive is read only after the using block, once disposing the builder has
            // finished writing it.
            using (var builder = new ZipArchiveBuilder(output))
            {
                add(builder);
            }
            return new ZipArchive(new MemoryStream(output.ToArray()));
        }

        private static string Folder(params string[] files)
        {
            var folder = Path.Combine(Path.GetTempPath(), "zip-" + Guid.NewGuid());
            Directory.CreateDirectory(Path.Combine(folder, "sub"));
            foreach (var file in files)
            {
                File.WriteAllText(Path.Combine(folder, file), String.Concat(Enumerable.Repeat("abcdefgh", 500)));
            }
            return folder;
        }

        [Fact]
        public void LevelComesFromTheExtensionElseOptimal()
        {
            // Level follows the source file's extension regardless of case: .MP4 and .png get
            // NoCompression, .txt and a name with no extension get Optimal. The entry name does
            // not count, so notes.txt added as named.mp4 is still Optimal.
            var folder = Folder("video.MP4", "image.png", "notes.txt", "README");
            using (var builder = new ZipArchiveBuilder(new ForwardOnlyStream()))
            {
                foreach (var file in new[] { "video.MP4", "image.png", "notes.txt", "README" }) builder.AddFile(Path.Combine(folder, file));
                builder.AddFile(Path.Combine(folder, "notes.txt"), "named.mp4");

                // Mono's deflate ignores the level, so it is read from the entries themselves.
                var flags = BindingFlags.NonPublic | BindingFlags.Instance;
                // Levels are read through private fields of the builder, ZipArchive and
                // ZipArchiveEntry, so this test depends on those field names.
                var archive = typeof(ZipArchiveBuilder).GetField("_ZipArchive", flags).GetValue(builder);
                var entries = (IEnumerable<ZipArchiveEntry>)typeof(ZipArchive).GetField("_entries", flags).GetValue(archive);
                var levels = entries.ToDictionary(o => o.FullName, o => (CompressionLevel?)typeof(ZipArchiveEntry).GetField("_compressionLevel", flags).GetValue(o));
                Assert.Equal(CompressionLevel.NoCompression, levels["video.MP4"]);
                Assert.Equal(CompressionLevel.NoCompression, levels["image.png"]);
                Assert.Equal(CompressionLevel.Optimal, levels["notes.txt"]);
                Assert.Equal(CompressionLevel.Optimal, levels["README"]);
                Assert.Equal(CompressionLevel.Optimal, levels["named.mp4"]);
            }
        }

        [Fact]
        public void EntriesAreNamedAndFilledFromPathsStreamsAndFolders()
        {
            var folder = Folder("a.txt", "b.zip", "sub/deep.txt");
            var zip = Build(builder =>
            {
                builder.AddFile(Path.Combine(folder, "a.txt"), CompressionLevel.NoCompression);
                builder.AddFile(Path.Combine(folder, "a.txt"), "docs/renamed.txt", CompressionLevel.Optimal);
                // The stream is added from its current position, so the first five bytes, 'skip:',
                // are left out.
                var input = new MemoryStream(Encoding.UTF8.GetBytes("skip:kept"));
                input.Position = 5;
                builder.AddFile(input, "stream.txt", CompressionLevel.Optimal);
                builder.AddDirectory(folder);
            });
            // Entries keep the order they were added in, and the same name, a.txt, may appear
            // again later.
            Assert.Equal(new[] { "a.txt", "docs/renamed.txt", "stream.txt" }, zip.Entries.Take(3).Select(o => o.FullName));
            // AddDirectory adds only the folder's top-level files, named without the folder path;
            // sub/deep.txt is not included. They are sorted because the directory listing order is
            // not fixed.
            Assert.Equal(new[] { "a.txt", "b.zip" }, zip.Entries.Skip(3).Select(o => o.FullName).OrderBy(o => o));
            // The renamed entry holds the whole 4000-character file.
            Assert.Equal(4000, zip.GetEntry("docs/renamed.txt").Length);
            using (var reader = new StreamReader(zip.GetEntry("stream.txt").Open()))
            {
                Assert.Equal("kept", reader.ReadToEnd());
            }
        }
    }
}
