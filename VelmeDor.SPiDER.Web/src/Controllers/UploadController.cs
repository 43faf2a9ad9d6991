/*
 * Receives files in chunks and cancels them. SaveChunk keys each upload by session id and client
 * FileId in the UploadFiles table and appends each chunk to a ".part" file under App_Data. When
 * the last chunk arrives and the part's length equals the declared size, it marks the row UPLOADED
 * and renames the part to its final path. Cancel deletes the files and rows for the given ids,
 * limited to the current session.
 */
using System;
using System.Data.Linq;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Web;
using System.Web.Hosting;
using System.Web.Mvc;
using VelmeDor.SPiDER.Data;
using VelmeDor.SPiDER.Web.Models;
using VelmeDor.SPiDER.Compression;

namespace VelmeDor.SPiDER.Web.Controllers
{
    public sealed class UploadController : Controller
    {
        #region Constructors

        public UploadController() { }

        #endregion

        #region Web Actions

        public ActionResult Index()
        {
            return View();
        }

        public ActionResult SaveChunk(HttpPostedFileBase upload, [ModelBinder(typeof(ModelBinders.DataContractJsonModelBinder))] UploadChunkMetadata metadata)
        {
            using (var dataContext = new DataModelsDataContext())
            {
                // The session id scopes FileId, so equal ids sent from different sessions never
                // share a row.
                var uploadFile = dataContext.UploadFiles.Where(o => o.SessionId == this.Session.SessionID && o.FileId == metadata.FileId).SingleOrDefault();

                if (uploadFile == null)
                {
                    uploadFile = new UploadFile()
                    {
                        RowId = Guid.NewGuid(),
                        SessionId = this.Session.SessionID,
                        RemoteAddress = this.Request.UserHostAddress,
                        LocalPath = Path.Combine(this.Request.MapPath("~/App_Data"), String.Format("{0}{1}", Guid.NewGuid(), Path.GetExtension(metadata.FileName))),
                        FileId = metadata.FileId,
                        FileName = metadata.FileName,
                        ContentType = metadata.ContentType,
                        FileSize = metadata.TotalFileSize,
                        ChunkCount = metadata.ChunkIndex,
                        TotalChunkCount = metadata.TotalChunks,
                        Status = "UPLOADING",
                        RowVersion = 1,
                        CreatedBy = Guid.Empty,
                        CreatedTime = DateTime.UtcNow,
                        ModifiedBy = default(Guid?),
                        ModifiedTime = default(DateTime?),
                    };

                    dataContext.UploadFiles.InsertOnSubmit(uploadFile);
                }
                else
                {
                    // Each later chunk adds one to ChunkCount, and chunks are appended in the
                    // order they arrive.
                    uploadFile.ChunkCount++;
                }

                // Save the uploaded part to the temp file
                using (var fileStream = new FileStream(uploadFile.LocalPath + ".part", FileMode.Append, FileAccess.Write))
                {
                    // FileMode.Append creates the part file on the first chunk and adds each later
                    // chunk at its end.
                    upload.InputStream.CopyTo(fileStream);
                }

                dataContext.SubmitChanges();

                var tempFile = new FileInfo(uploadFile.LocalPath + ".part");
                // Completion needs both the full declared size and the final index; with
                // TotalChunks 4, only ChunkIndex 3 qualifies.
                if (tempFile.Length == uploadFile.FileSize && metadata.ChunkIndex == metadata.TotalChunks - 1)
                {
                    uploadFile.Status = "UPLOADED";

                    // The UPLOADED status is saved before the part file is renamed.
                    dataContext.SubmitChanges();

                    System.IO.File.Move(uploadFile.LocalPath + ".part", uploadFile.LocalPath);
                }

                // success is true in the final chunk's reply whether or not the size check passed.
                return Json(new { success = (metadata.ChunkIndex == metadata.TotalChunks - 1), fileUid = metadata.FileId });
            }
        }

        public ActionResult Cancel(string[] fileUids)
        {
            using (var dataContext = new DataModelsDataContext())
            {
                // Only rows of the current session match, so ids belonging to other sessions are
                // ignored.
                var uploadFiles = dataContext.UploadFiles.Where(o => o.SessionId == Session.SessionID && fileUids.Contains(o.FileId));

                foreach (var uploadFile in uploadFiles)
                {
                    // An unfinished upload has only the part file and a finished one has only the
                    // final file, so at most one of them is deleted.
                    if (System.IO.File.Exists(uploadFile.LocalPath + ".part"))
                    {
                        System.IO.File.Delete(uploadFile.LocalPath + ".part");
                    }
                    else if (System.IO.File.Exists(uploadFile.LocalPath))
                    {
                        System.IO.File.Delete(uploadFile.LocalPath);
                    }

                    dataContext.UploadFiles.DeleteOnSubmit(uploadFile);
                }

                dataContext.SubmitChanges();
            }

            // The cancel request is answered with an empty body.
            var result = Content("");

            return result;
        }

        #endregion
    }
}
