/*
 * Lets the browser download inspection files as one zip over two requests. The first request
 * stores the chosen format and inspection ids in session state under a new Guid and returns that
 * id as JSON. The second, made in the same session, looks the entry up and hands it to
 * ZipArchiveResult. ZipArchiveResult streams the archive straight into the HTTP response, reading
 * each inspection and its project through its own data context and naming every entry from the
 * project's file name template. Proxy separately returns a Base64 payload to the browser as a
 * downloadable file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web.Mvc;

using VelmeDor.SPiDER.Compression;
using VelmeDor.SPiDER.Data;

namespace VelmeDor.SPiDER.Web.Controllers
{
    public sealed class ZipArchiveResult : ActionResult
    {
        private DownloadInfo _DownloadInfo;

        public ZipArchiveResult(DownloadInfo downloadInfo)
        {
            _DownloadInfo = downloadInfo;
        }
        public override void ExecuteResult(ControllerContext context)
        {
            // Output buffering is turned off and the headers are flushed first, so the zip is sent
            // while it is being built rather than after it is complete.
            context.HttpContext.Response.BufferOutput = false;
            context.HttpContext.Response.AddHeader("Connection", "Close");
            context.HttpContext.Response.AddHeader("Content-Disposition", "attachment; filename=Download.zip");
            context.HttpContext.Response.Output.Flush();

            // Uses its own DataModelsDataContext, which is disposed together with the archive
            // builder when the loop finishes.
            using (var zipStream = new ZipArchiveBuilder(context.HttpContext.Response.OutputStream, leaveOpen: false))
            using (var dataContext = new VelmeDor.SPiDER.Data.DataModelsDataContext())
            {
                foreach (var id in _DownloadInfo.Selection)
                {
                    var inspection = dataContext.Inspections.Where(o => o.RowId == id).SingleOrDefault();
                    // Ids that no longer match an inspection are skipped. A missing project, by
                    // contrast, makes Single throw partway through the stream.
                    if (inspection == null)
                    {
                        continue;
                    }

                    var project = dataContext.Projects.Where(o => o.RowId == inspection.ProjectId).Single();

                    var deliverableFileName = project.DeliverableFileName;
                    if (String.IsNullOrWhiteSpace(deliverableFileName))
                    {
                        deliverableFileName = "{{project}}/{{manhole}}-{{updated_at}}";
                    }

                    // Placeholders are runs of letters, digits, '-', '+' or '_' inside double
                    // braces. Each one is replaced by the inspection's custom field of that name
                    // in the same project, or removed when no such field exists. For example,
                    // project 'P1', manhole 'MH7' and no updated_at value turn the default
                    // template into 'P1/MH7-'.
                    var deliverableFileNameMatch = Regex.Match(deliverableFileName, @"{{[-+0-9A-Za-z_]+}}");

                    while (deliverableFileNameMatch.Success)
                    {
                        var customFieldValue = inspection.InspectionCustomFields.Where(o => o.ProjectId == inspection.ProjectId && o.Name == deliverableFileNameMatch.Value.Trim(new[] { '{', '}' })).Select(o => o.Value).SingleOrDefault() ?? "";

                        // Matches are taken from the original template and Replace changes every
                        // occurrence, so a repeated placeholder is filled at its first match.
                        // SingleOrDefault throws if two custom fields share the same name.
                        deliverableFileName = deliverableFileName.Replace(deliverableFileNameMatch.Value, customFieldValue);

                        deliverableFileNameMatch = deliverableFileNameMatch.NextMatch();
                    }

                    // native copies the stored inspection file unchanged, named as the filled
                    // template plus .zip. video unpacks the file's .mp4 entries. Any other format
                    // adds nothing for the inspection.
                    if (_DownloadInfo.Format == "native")
                    {
                        zipStream.AddFile(Path.Combine(inspection.DataStore.Path, inspection.FilePath), deliverableFileName + ".zip", CompressionLevel.NoCompression);
                    }
                    if (_DownloadInfo.Format == "video")
                    {
                        using (var archive = new ZipArchive(File.OpenRead(Path.Combine(inspection.DataStore.Path, inspection.FilePath)), ZipArchiveMode.Read))
                        foreach (var item in archive.Entries.Where(o => Path.GetExtension(o.Name) == ".mp4"))
                        using (var entryStream = item.Open())
                        {
                            // Camera clips keep their last six characters, so an entry 'x_3.mp4'
                            // is stored as the filled template plus '_3.mp4'. An entry ending
                            // '_1234.mp4' does not match here, because its last six characters are
                            // '34.mp4'.
                            if (item.Name.EndsWith("_1.mp4") || item.Name.EndsWith("_2.mp4") || item.Name.EndsWith("_3.mp4") || item.Name.EndsWith("_4.mp4"))
                            {
                                var entryFileName = item.Name.Substring(item.Name.Length - 6);
                                zipStream.AddFile(entryStream, deliverableFileName + entryFileName, CompressionLevel.NoCompression);
                            }
                            else if (item.Name.EndsWith("_1234.mp4"))
                            {
                                var entryFileName = "_1234.mp4";
                                zipStream.AddFile(entryStream, deliverableFileName + entryFileName, CompressionLevel.NoCompression);
                            }
                            else if (item.Name.EndsWith("_360.mp4") || item.Name == "overlay_video.mp4")
                            {
                                // An entry ending '_360.mp4', or named 'overlay_video.mp4', is
                                // stored with the suffix '_360.mp4'. Any .mp4 entry that matches
                                // none of these names is left out.
                                var entryFileName = "_360.mp4";
                                zipStream.AddFile(entryStream, deliverableFileName + entryFileName, CompressionLevel.NoCompression);
                            }
                        }
                    }
                }
            }
        }
    }
    public sealed class DownloadController : DataContextControllerBase
    {
        /// <summary>
        /// A null selection is stored as an empty list. The DownloadInfo is kept in session under
        /// its Id string, and only the id is returned, for the client to request Download/{id}
        /// next.
        /// </summary>
        [Route("Download")]
        public ActionResult Download(String format, IEnumerable<Guid> selection)
        {
            var downloadInfo = new DownloadInfo()
            {
                Id = Guid.NewGuid(),
                Format = format,
                Selection = new List<Guid>()
            };
            if (selection != null)
            {
                downloadInfo.Selection.AddRange(selection);
            }
            Session.Add(downloadInfo.Id.ToString(), downloadInfo);

            return Json(new { id = downloadInfo.Id });
        }

        [Route("Download/{id:guid}")]
        public ActionResult Download(Guid id)
        {
            // The boxed struct is read back as a nullable, so either a missing key or a value of
            // another type gives null and a 404.
            var downloadInfo = Session[id.ToString()] as DownloadInfo?;
            if (downloadInfo == null)
            {
                return HttpNotFound();
            }
            return new ZipArchiveResult(downloadInfo.Value);
        }

        /// <summary>
        /// Decodes the payload and returns it with the caller's content type. When a file name is
        /// given, the File result supplies the attachment header itself; otherwise a bare
        /// attachment disposition is added. Malformed Base64 makes Convert throw a FormatException.
        /// </summary>
        [HttpPost]
        public ActionResult Proxy(String contentType, String base64, String fileName)
        {
            if (String.IsNullOrEmpty(fileName))
            {
                Response.AddHeader("Content-Disposition", "attachment");
            }
            return File(Convert.FromBase64String(base64), contentType, fileName);
        }
    }
    /// <summary>
    /// Although this is a struct, Selection is a list reference, so every copy of a DownloadInfo
    /// shares the same id list.
    /// </summary>
    public struct DownloadInfo
    {
        public Guid Id { get; set; }
        public String Format { get; set; }
        public List<Guid> Selection { get; set; }
    }
}
