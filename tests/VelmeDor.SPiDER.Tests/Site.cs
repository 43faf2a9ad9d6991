/*
 * Test helpers that drive the running site over HTTP and prepare its database. A Site instance is
 * one browser-like session: an HttpClient whose cookie jar carries cookies from one request to the
 * next, with blocking GET and form POST helpers and JSON parsing for grid answers. The static
 * members open the program's LINQ to SQL DataContext on the fixed connection string, empty the
 * tables and queue new project, data store, custom field and inspection rows, some of which also
 * need files on disk. Test parallelization is disabled for the assembly because all tests share
 * this one database and Wipe clears it for everyone.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Script.Serialization;
using VelmeDor.SPiDER.Data;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VelmeDor.SPiDER.Tests
{
    /// <summary>
    /// A browser session on the started site (a cookie jar, as the Kendo client has) and the
    /// test's own data, made through the program's DataModelsDataContext.
    /// </summary>
    public sealed class Site : IDisposable
    {
        public static readonly string Url = Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:8080/";
        public const string ConnectionString = "Data Source=127.0.0.1,14330;Initial Catalog=spider;User ID=spider;Password=spider;Encrypt=False";

        public readonly CookieContainer Cookies = new CookieContainer();
        public readonly HttpClient Client;

        public Site(bool startSession = true)
        {
            // Redirects are not followed, so a test sees the 3xx status and Location header
            // itself; cookies set by any response land in Cookies and go out with later requests.
            Client = new HttpClient(new HttpClientHandler { CookieContainer = Cookies, AllowAutoRedirect = false }) { BaseAddress = new Uri(Url) };
            if (startSession)
            {
                // The first page is fetched so that whatever cookie the site sets on it is in the
                // jar before the test's own requests; pass false for a session with an empty jar.
                Get("");
            }
        }

        public HttpResponseMessage Get(string path, string acceptEncoding = null)
        {
            var request = new HttpRequestMessage(HttpMethod.Get, path);
            if (acceptEncoding != null)
            {
                // The handler does no automatic decompression, so with an Accept-Encoding header
                // the body arrives exactly as the server encoded it.
                request.Headers.TryAddWithoutValidation("Accept-Encoding", acceptEncoding);
            }
            return Client.SendAsync(request).Result;
        }

        public HttpResponseMessage Post(string path, params string[] form)
        {
            // Each form entry is split at its first '=', so "q=a=b" gives field q with value
            // "a=b"; an entry without '=' makes Substring throw.
            var fields = form.Select(o => new KeyValuePair<string, string>(o.Substring(0, o.IndexOf('=')), o.Substring(o.IndexOf('=') + 1)));
            return Client.PostAsync(path, new FormUrlEncodedContent(fields)).Result;
        }

        public HttpResponseMessage Post(string path, HttpContent content)
        {
            return Client.PostAsync(path, content).Result;
        }

        public static dynamic Json(HttpResponseMessage response)
        {
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            // JavaScriptSerializer yields Dictionary<string, object> for JSON objects and object[]
            // for arrays, which is why Rows casts Data to object[].
            return new JavaScriptSerializer().DeserializeObject(response.Content.ReadAsStringAsync().Result);
        }

        /// <summary>The grid's answer: its Data rows.</summary>
        public dynamic[] Rows(string path, params string[] form)
        {
            var result = Json(Post(path, form));
            // The grid reports failures in Errors with a 200 status, so a null Errors is checked
            // before the rows are read.
            Assert.Null(result["Errors"]);
            return ((object[])result["Data"]).Cast<dynamic>().ToArray();
        }

        public void Dispose()
        {
            Client.Dispose();
        }

        public static DataModelsDataContext Db()
        {
            return new DataModelsDataContext(ConnectionString);
        }

        /// <summary>Empties every table, for the tests whose rules count the rows.</summary>
        public static void Wipe()
        {
            using (var db = Db())
            {
                // One batch of deletes in a fixed order: annotations and custom-field rows before
                // INSPECTION, and the link tables before PROJECT, CUSTOM_FIELD and DATA_STORE.
                db.ExecuteCommand("DELETE FROM [dbo].[LINEAR_ANNOTATION]; DELETE FROM [dbo].[POINT_ANNOTATION]; DELETE FROM [dbo].[INSPECTION_CUSTOM_FIELD]; DELETE FROM [dbo].[INSPECTION]; "
                    + "DELETE FROM [dbo].[PROJECT_CUSTOM_FIELD]; DELETE FROM [dbo].[PROJECT_DATA_STORE]; DELETE FROM [dbo].[PROJECT]; DELETE FROM [dbo].[CUSTOM_FIELD]; DELETE FROM [dbo].[DATA_STORE]; "
                    + "DELETE FROM [dbo].[APPLIANCE]; DELETE FROM [dbo].[UPLOAD_FILE]");
            }
        }

        public static Project NewProject(DataModelsDataContext db, string name, string units = "Metric", string deliverableFileName = "")
        {
            // The row is only queued; nothing reaches the database until the caller calls
            // SubmitChanges on the same context.
            var project = new Project { RowId = Guid.NewGuid(), Name = name, ShortName = name, ExternalId = "", OutputFileName = "", DeliverableFileName = deliverableFileName, TimeZone = "UTC", DefaultUnits = units, RowVersion = 1, CreatedTime = DateTime.UtcNow };
            db.Projects.InsertOnSubmit(project);
            return project;
        }

        public static DataStore NewDataStore(DataModelsDataContext db)
        {
            // Each store gets a fresh folder under the temp path, which nothing here deletes.
            var path = Path.Combine(Path.GetTempPath(), "spider-test-" + Guid.NewGuid());
            Directory.CreateDirectory(path);
            var dataStore = new DataStore { RowId = Guid.NewGuid(), Name = "Store " + Guid.NewGuid(), Path = path, AllocatedSize = 10, RowVersion = 1, CreatedTime = DateTime.UtcNow };
            db.DataStores.InsertOnSubmit(dataStore);
            return dataStore;
        }

        public static CustomField NewCustomField(DataModelsDataContext db, string name)
        {
            var customField = new CustomField { RowId = Guid.NewGuid(), Name = name, Title = name, DataType = "string", EditorType = "text", DefaultValue = "", RowVersion = 1, CreatedTime = DateTime.UtcNow };
            db.CustomFields.InsertOnSubmit(customField);
            return customField;
        }

        /// <summary>
        /// An inspection as the appliances leave it: a row, its custom-field rows and a zip file in
        /// the data store's folder with two videos, a 360 video and a deflated text entry.
        /// </summary>
        public static Inspection NewInspection(DataModelsDataContext db, Project project, DataStore dataStore, string externalId, params string[] metadata)
        {
            var inspection = new Inspection { RowId = Guid.NewGuid(), ProjectId = project.RowId, DataStoreId = dataStore.RowId, AssetId = Guid.NewGuid(), FilePath = externalId + ".zip", ExternalId = externalId, RecordingStartTime = DateTime.UtcNow, RecordingFinishTime = DateTime.UtcNow, ScannerPublicKeyToken = new byte[] { 1 }, AppliancePublicKeyToken = new byte[] { 2 }, Status = "DONE", RowVersion = 1, CreatedTime = DateTime.UtcNow };
            db.Inspections.InsertOnSubmit(inspection);
            // Metadata comes in name, value pairs; an odd count makes metadata[i + 1] throw on the
            // last name.
            for (int i = 0; i < metadata.Length; i += 2)
            {
                db.InspectionCustomFields.InsertOnSubmit(new InspectionCustomField { RowId = Guid.NewGuid(), ProjectId = project.RowId, InspectionId = inspection.RowId, Name = metadata[i], Value = metadata[i + 1], RowVersion = 1, CreatedTime = DateTime.UtcNow });
            }
            // The zip is written at once, before the inspection row is submitted.
            using (var zip = ZipFile.Open(Path.Combine(dataStore.Path, inspection.FilePath), ZipArchiveMode.Create))
            {
                foreach (var name in new[] { "cam_1.mp4", "cam_2.mp4", "cam_360.mp4", "docs/notes.txt" })
                {
                    using (var writer = new StreamWriter(zip.CreateEntry(name, name.EndsWith(".txt") ? CompressionLevel.Optimal : CompressionLevel.NoCompression).Open()))
                    {
                        // Each entry holds its name and a space repeated 200 times, so "cam_1.mp4
                        // " gives 2000 characters; only the .txt entry is deflated, and the videos
                        // are stored uncompressed.
                        writer.Write(String.Concat(Enumerable.Repeat(name + " ", 200)));
                    }
                }
            }
            return inspection;
        }
    }
}
