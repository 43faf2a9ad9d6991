/*
 * Writes files and streams into a new zip archive, choosing each entry's compression level from
 * the file extension unless the caller passes one. Every path or stream overload ends in creating
 * one entry and copying bytes into it, and path overloads without a name use the bare file name.
 * The caller's stream is wrapped before the archive is built on it, and Dispose must run to finish
 * the archive.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace VelmeDor.SPiDER.Compression
{
    public class ZipArchiveBuilder : IDisposable
    {
        /// <summary>
        /// Matches extensions ignoring case; an extension not in the map gets Optimal.
        /// </summary>
        private static Dictionary<string, CompressionLevel> CompressionLevelMap = null;

        static ZipArchiveBuilder()
        {
            CompressionLevelMap = new Dictionary<string, CompressionLevel>(StringComparer.OrdinalIgnoreCase);
            CompressionLevelMap[".mp4"] = CompressionLevel.NoCompression;
            CompressionLevelMap[".png"] = CompressionLevel.NoCompression;
            CompressionLevelMap[".zip"] = CompressionLevel.NoCompression;
        }

        public ZipArchiveBuilder(Stream stream)
        {
            _ZipArchive = new ZipArchive(new ZipStreamWrapper(stream), ZipArchiveMode.Create);
        }
              
        public ZipArchiveBuilder(Stream stream, bool leaveOpen)
        {
            _ZipArchive = new ZipArchive(new ZipStreamWrapper(stream), ZipArchiveMode.Create, leaveOpen);
        }
        
        public void AddFile(string path)
        {
            // Path.GetExtension keeps the dot, so "clip.MP4" gives ".MP4", which matches ".mp4"
            // and is stored uncompressed, while "notes.txt" falls back to Optimal.
            if (!CompressionLevelMap.TryGetValue(Path.GetExtension(path), out var compressionLevel))
            {
                compressionLevel = CompressionLevel.Optimal;
            }

            AddFile(path, compressionLevel);
        }

        public void AddFile(string path, CompressionLevel compressionLevel)
        {
            var entryName = Path.GetFileName(path);
            AddFile(path, entryName, compressionLevel);
        }

        public void AddFile(string path, string entryName)
        {
            if (!CompressionLevelMap.TryGetValue(Path.GetExtension(path), out var compressionLevel))
            {
                compressionLevel = CompressionLevel.Optimal;
            }
            AddFile(path, entryName, compressionLevel);
        }
        
        public void AddFile(string path, string entryName, CompressionLevel compressionLevel)
        {
            // In create mode only one entry can be open at a time, so the entry stream is closed
            // before this method returns.
            var entry = _ZipArchive.CreateEntry(entryName, compressionLevel);

            using (var entryStream = entry.Open())
            {
                using (var fileStream = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.Read)) 
                {
                    fileStream.CopyTo(entryStream);
                }
            }
        }

        public void AddFile(Stream inputStream, string entryName, CompressionLevel compressionLevel)
        {
            var entry = _ZipArchive.CreateEntry(entryName, compressionLevel);

            using (var entryStream = entry.Open())
            {
                // Copies from the input stream's current position to its end and leaves that
                // stream open for the caller.
                inputStream.CopyTo(entryStream);
            }
        }
        
        public void AddDirectory(string directory)
        {
            // Only top-level files are added, so two files sharing a name cannot collide here.
            foreach (var filePath in Directory.EnumerateFiles(directory))
            {
                Console.WriteLine(filePath);
                AddFile(filePath);
            }
        }
        
        public void Dispose()
        {
            // Writes the archive's central directory.
            _ZipArchive.Dispose();
        }

        private ZipArchive _ZipArchive;
    }
}
