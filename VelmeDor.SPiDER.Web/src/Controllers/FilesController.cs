/*
 * Serves the contents of an inspection's ZIP archive over HTTP. With no file name it returns a
 * JSON list of entry names; otherwise it streams one entry. For deflate entries, when the client
 * accepts deflate, the compressed bytes are sent as they are with a Content-Encoding header;
 * otherwise the entry is decompressed on the fly. The archive stream and archive are kept in
 * fields rather than in using blocks, because the returned result reads from them after the action
 * returns, and Dispose closes them with the controller.
 */
using System;
using System.Data.Linq;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.Mvc;
using VelmeDor.SPiDER.Compression;
using VelmeDor.SPiDER.Web.Models;

namespace VelmeDor.SPiDER.Web.Controllers
{
    public class FilesController : DataContextControllerBase
    {
        /// <summary>
        /// Opened per request in GetFile and closed in Dispose; the partial stream in the
        /// compressed path reads directly from it.
        /// </summary>
        private FileStream _ZipArchiveStream;
        private ZipArchive _ZipArchive;

        /// <summary>
        /// The archive is disposed before the stream it wraps.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_ZipArchive != null)
                {
                    _ZipArchive.Dispose();
                }
                if (_ZipArchiveStream != null)
                {
                    _ZipArchiveStream.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        [Route("Files/{id:guid}/{*fileName}")]
        public ActionResult GetFile(Guid id, string fileName)
        {
            var inspection = DataContext.Inspections.SingleOrDefault(o => o.RowId == id);
            if (inspection == null)
            {
                return HttpNotFound();
            }
            try
            {
                _ZipArchiveStream = new FileStream(Path.Combine(inspection.DataStore.Path, inspection.FilePath), FileMode.Open, FileAccess.Read, FileShare.Read);
                _ZipArchive = new ZipArchive(_ZipArchiveStream, ZipArchiveMode.Read);
                if (string.IsNullOrEmpty(fileName))
                {
                    // Entry names are sorted by full name, and the list includes directory entries
                    // if the archive has any.
                    return Json(from o in _ZipArchive.Entries orderby o.FullName select o.FullName, JsonRequestBehavior.AllowGet);
                }
                ZipArchiveEntry zipArchiveEntry = _ZipArchive.GetEntry(fileName);
                if (zipArchiveEntry == null)
                {
                    return HttpNotFound();
                }
                try
                {
                    // Reads non-public members of ZipArchiveEntry by reflection. If a member is
                    // missing, or the request has no Accept-Encoding header (so Contains is called
                    // on null), the exception is swallowed below and the decompressing path is
                    // used.
                    Int32 compressionMethod = Convert.ToInt32(zipArchiveEntry.GetType().GetProperty("CompressionMethod", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(zipArchiveEntry, null));
                    // 8 = Deflate
                    if (compressionMethod == 8 && Request.Headers["Accept-Encoding"].Contains("deflate"))
                    {
                        Int64 offsetOfCompressedData = Convert.ToInt64(zipArchiveEntry.GetType().GetProperty("OffsetOfCompressedData", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(zipArchiveEntry, null));
                        Int64 compressedLength = zipArchiveEntry.CompressedLength;

                        HttpContext.Response.Headers.Add("Content-Encoding", "deflate");
                        // The MIME type comes from the entry name's extension, e.g. "video.mp4"
                        // gives video/mp4.
                        return new FileStreamResult(new PartialFileStream(_ZipArchiveStream, offsetOfCompressedData, compressedLength), MimeMapping.GetMimeMapping(fileName));
                    }
                }
                catch (Exception) {}
                return new FileStreamResult(zipArchiveEntry.Open(), MimeMapping.GetMimeMapping(fileName));
            }
            catch (FileNotFoundException)
            {
                return HttpNotFound();
            }
        }
    }
}
