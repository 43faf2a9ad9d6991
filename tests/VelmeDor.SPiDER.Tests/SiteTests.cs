/*
 * Drives the running site over HTTP as the grid client would, through the Site helper: Get and
 * Post send requests, Rows reads back grid rows and Json parses a response body. Most tests first
 * seed rows straight into the database with Site.Db and the Site.New helpers and submit them
 * before any Site is opened, so each request sees them. Tests that count or list every row call
 * Site.Wipe first. The others filter on a new RowId or use a freshly seeded inspection, so rows
 * left by other tests do not change their results.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using Xunit;

namespace VelmeDor.SPiDER.Tests
{
    /// <summary>The jobs, driven through the started site as the Kendo client sends them.</summary>
    public class SiteTests
    {
        /// <summary>
        /// A session that was never started is sent to the startup page with the requested path
        /// kept in returnUrl; the home page is then checked to answer 200 and link to the
        /// Inspections list.
        /// </summary>
        [Fact]
        public void NewSessionGoesToStartupThenHomeRenders()
        {
            using (var site = new Site(startSession: false))
            {
                var first = site.Get("Projects");
                Assert.Equal(HttpStatusCode.Found, first.StatusCode);
                // The requested path '/Projects' is URL-encoded into the query as '%2FProjects'.
                Assert.Equal("/Startup.html?returnUrl=%2FProjects", first.Headers.Location.OriginalString);
                Assert.Contains("returnUrl", site.Get("Startup.html").Content.ReadAsStringAsync().Result);
                var home = site.Get("");
                Assert.Equal(HttpStatusCode.OK, home.StatusCode);
                Assert.Contains("href=\"/Inspections\"", home.Content.ReadAsStringAsync().Result);
            }
        }

        /// <summary>
        /// Runs the project grid's create, read, quick search and destroy routes on a wiped
        /// database, so the two created projects are the only rows and Total can be asserted
        /// exactly.
        /// </summary>
        [Fact]
        public void ProjectsCreateReadQuickSearchDestroy()
        {
            Site.Wipe();
            using (var site = new Site())
            {
                Assert.Contains("<option", site.Get("Projects").Content.ReadAsStringAsync().Result);
                var alpha = site.Rows("Projects/Create", "Name=Alpha", "ShortName=A", "ExternalId=1", "TimeZone=UTC", "DefaultUnits=Metric", "OutputFileName=", "DeliverableFileName=")[0];
                site.Rows("Projects/Create", "Name=Beta", "ShortName=B", "ExternalId=2", "TimeZone=UTC", "DefaultUnits=Metric", "OutputFileName=", "DeliverableFileName=");
                // A create without Name answers an Errors map keyed by the failing field instead
                // of a new row.
                var missingName = Site.Json(site.Post("Projects/Create", "ShortName=C", "TimeZone=UTC"));
                Assert.Contains("Name", ((System.Collections.Generic.Dictionary<string, object>)missingName["Errors"]).Keys);

                // Paging trace: sorted by Name descending the rows are Beta, Alpha; with pageSize
                // 1, page 2 holds Alpha, while Total still counts both rows.
                var page = Site.Json(site.Post("Projects/Read", "page=2", "pageSize=1", "sort=Name-desc", "filter="));
                Assert.Equal(2, page["Total"]);
                Assert.Equal("Alpha", page["Data"][0]["Name"]);
                // Filters use the tilde-separated grid syntax. Only Beta contains 'et', and Alpha,
                // created first, is the default project, so it fails the DefaultProject clause as
                // well.
                Assert.Equal("Beta", site.Rows("Projects/Read", "filter=Name~contains~'et'~and~DefaultProject~eq~false")[0]["Name"]);
                // Quick search matches 'alp' against 'Alpha', so the match ignores case, and it
                // answers a plain array rather than a paged result.
                var found = Site.Json(site.Get("Projects/QuickSearch?filter=alp"));
                Assert.Equal(new[] { "Alpha" }, ((object[])found).Select(o => (string)((dynamic)o)["Name"]));

                // Destroy is posted with the row's key and a few required fields; afterwards an
                // unfiltered read lists only Beta.
                site.Rows("Projects/Destroy", "RowId=" + alpha["RowId"], "Name=Alpha", "ShortName=A", "TimeZone=UTC");
                Assert.Equal(new[] { "Beta" }, site.Rows("Projects/Read").Select(o => (string)o["Name"]));
            }
        }

        /// <summary>
        /// The first project becomes the default even when posted with DefaultProject=false, later
        /// ones keep false unless asked, and a new default, set by create or by update, clears the
        /// old one so one default remains.
        /// </summary>
        [Fact]
        public void ProjectsFirstIsDefaultAndNewDefaultClearsOld()
        {
            Site.Wipe();
            using (var site = new Site())
            {
                Assert.True(site.Rows("Projects/Create", "Name=First", "ShortName=F", "ExternalId=1", "TimeZone=UTC", "DefaultUnits=Metric", "OutputFileName=", "DeliverableFileName=", "DefaultProject=false")[0]["DefaultProject"]);
                Assert.False(site.Rows("Projects/Create", "Name=Second", "ShortName=S", "ExternalId=2", "TimeZone=UTC", "DefaultUnits=Metric", "OutputFileName=", "DeliverableFileName=", "DefaultProject=false")[0]["DefaultProject"]);
                var third = site.Rows("Projects/Create", "Name=Third", "ShortName=T", "ExternalId=3", "TimeZone=UTC", "DefaultUnits=Metric", "OutputFileName=", "DeliverableFileName=", "DefaultProject=true")[0];
                Assert.Equal(new[] { "Third" }, site.Rows("Projects/Read", "filter=DefaultProject~eq~true").Select(o => (string)o["Name"]));
                // First is read back to get its RowId, then updated with DefaultProject=true, and
                // Third must lose the flag.
                var first = site.Rows("Projects/Read", "filter=Name~eq~'First'")[0];
                site.Rows("Projects/Update", "RowId=" + first["RowId"], "Name=First", "ShortName=F", "ExternalId=1", "TimeZone=UTC", "DefaultUnits=Metric", "OutputFileName=", "DeliverableFileName=", "DefaultProject=true");
                Assert.Equal(new[] { "First" }, site.Rows("Projects/Read", "filter=DefaultProject~eq~true").Select(o => (string)o["Name"]));
            }
        }

        /// <summary>
        /// Checks that a project's linked data stores and custom fields follow what the form posts
        /// on create and on update.
        /// </summary>
        [Fact]
        public void ProjectsLinkDataStoresAndNumberCustomFields()
        {
            Site.Wipe();
            Guid store, manhole, street, city;
            // The store and fields are created straight in the database so their RowIds can be
            // posted as existing rows.
            using (var db = Site.Db())
            {
                store = Site.NewDataStore(db).RowId;
                manhole = Site.NewCustomField(db, "manhole").RowId;
                street = Site.NewCustomField(db, "street").RowId;
                city = Site.NewCustomField(db, "city").RowId;
                db.SubmitChanges();
            }
            // Builds the indexed form names the client posts for one list item, e.g.
            // CustomFields[0].RowId, .Name, .DataType and .DefaultValue, with the default value
            // set to the upper-cased name so it can be traced in the result.
            Func<string, Guid, string, string[]> field = (prefix, id, name) => new[] { prefix + ".RowId=" + id, prefix + ".Name=" + name, prefix + ".DataType=string", prefix + ".DefaultValue=" + name.ToUpper() };
            using (var site = new Site())
            {
                var project = site.Rows("Projects/Create", new[] { "Name=P", "ShortName=P", "ExternalId=1", "TimeZone=UTC", "DefaultUnits=Metric", "OutputFileName=", "DeliverableFileName=",
                    "DataStores[0].RowId=" + store, "DataStores[0].Name=S", "DataStores[0].Path=/tmp" }
                    .Concat(field("CustomFields[0]", manhole, "manhole")).Concat(field("CustomFields[1]", street, "street")).ToArray())[0];
                Assert.Equal(1, project["DataStores"].Length);
                // Field order sets DefaultSortOrder counting from one: manhole at index 0 gets 1
                // and street at index 1 gets 2.
                Assert.Equal(new[] { "manhole:1:MANHOLE", "street:2:STREET" }, Fields(project));

                // city is new, manhole stays, street and the data store are removed
                project = site.Rows("Projects/Update", new[] { "RowId=" + (string)project["RowId"], "Name=P", "ShortName=P", "ExternalId=1", "TimeZone=UTC", "DefaultUnits=Metric", "OutputFileName=", "DeliverableFileName=" }
                    .Concat(field("CustomFields[0]", city, "city")).Concat(field("CustomFields[1]", manhole, "manhole")).ToArray())[0];
                // Posting no DataStores entries unlinks the store; the reordered fields are
                // renumbered, city 1 and manhole 2, and street is dropped.
                Assert.Equal(0, project["DataStores"].Length);
                Assert.Equal(new[] { "city:1:CITY", "manhole:2:MANHOLE" }, Fields(project));
            }
            using (var db = Site.Db())
            {
                // The unlinked store leaves its single link row in place, marked with Action
                // DELETE.
                Assert.Equal("DELETE", db.ProjectDataStores.Single().Action);
            }
        }

        /// <summary>
        /// Formats each field as name:order:value and sorts the strings, so the assertions do not
        /// depend on the order the fields come back in.
        /// </summary>
        private static string[] Fields(dynamic project)
        {
            return ((object[])project["CustomFields"]).Cast<dynamic>().Select(o => (string)(o["Name"] + ":" + o["DefaultSortOrder"] + ":" + o["DefaultValue"])).OrderBy(o => o).ToArray();
        }

        /// <summary>
        /// Appliance rows through create, update and destroy; with no wipe, each read filters on
        /// the new RowId.
        /// </summary>
        [Fact]
        public void AppliancesCreateUpdateDestroy()
        {
            using (var site = new Site())
            {
                Assert.Equal(HttpStatusCode.OK, site.Get("Appliances").StatusCode);
                var appliance = site.Rows("Appliances/Create", "Name=Unit 1", "Address=10.1.1.1", "UpdateInterval=60")[0];
                // A new appliance starts with Status PENDING.
                Assert.Equal("PENDING", appliance["Status"]);
                var updated = site.Rows("Appliances/Update", "RowId=" + appliance["RowId"], "Name=Unit 2", "Address=10.1.1.2", "UpdateInterval=30")[0];
                Assert.Equal("Unit 2", site.Rows("Appliances/Read", "filter=RowId~eq~'" + appliance["RowId"] + "'")[0]["Name"]);
                // After one update the row answers RowVersion 2.
                Assert.Equal(2, updated["RowVersion"]);
                site.Rows("Appliances/Destroy", "RowId=" + appliance["RowId"], "Name=Unit 2", "Address=10.1.1.2");
                Assert.Empty(site.Rows("Appliances/Read", "filter=RowId~eq~'" + appliance["RowId"] + "'"));
            }
        }

        /// <summary>
        /// Custom field rows through create, update and destroy, read back by RowId; the update
        /// posts only some fields and changes Title and DefaultValue.
        /// </summary>
        [Fact]
        public void CustomFieldsCreateUpdateDestroy()
        {
            using (var site = new Site())
            {
                Assert.Equal(HttpStatusCode.OK, site.Get("CustomFields").StatusCode);
                var field = site.Rows("CustomFields/Create", "Name=pipe", "Title=Pipe", "DataType=string", "EditorType=text", "AddToNewProject=true", "DefaultSortOrder=4", "DefaultValue=PVC")[0];
                Assert.Equal("PVC", field["DefaultValue"]);
                site.Rows("CustomFields/Update", "RowId=" + field["RowId"], "Name=pipe", "Title=Pipe material", "DataType=string", "DefaultValue=Clay");
                var read = site.Rows("CustomFields/Read", "filter=RowId~eq~'" + field["RowId"] + "'")[0];
                Assert.Equal("Pipe material", read["Title"]);
                Assert.Equal("Clay", read["DefaultValue"]);
                site.Rows("CustomFields/Destroy", "RowId=" + field["RowId"], "Name=pipe", "DataType=string");
                Assert.Empty(site.Rows("CustomFields/Read", "filter=RowId~eq~'" + field["RowId"] + "'"));
            }
        }

        /// <summary>
        /// Data stores: the usage count reflects project links made directly in the database, and a
        /// store with no links can be destroyed.
        /// </summary>
        [Fact]
        public void DataStoresCreateReadUpdateDestroy()
        {
            using (var site = new Site())
            {
                Assert.Equal(HttpStatusCode.OK, site.Get("DataStores").StatusCode);
                var store = site.Rows("DataStores/Create", "Name=Disk", "Path=/srv/disk", "AllocatedSize=7")[0];
                // A project link is added outside the site, so the next read must count it and
                // answer UsageCount 1.
                using (var db = Site.Db())
                {
                    var project = Site.NewProject(db, "Uses disk");
                    project.ProjectDataStores.Add(new Data.ProjectDataStore { RowId = Guid.NewGuid(), DataStoreId = Guid.Parse(store["RowId"]), Action = "READY", RowVersion = 1, CreatedTime = DateTime.UtcNow });
                    db.SubmitChanges();
                }
                Assert.Equal(1, site.Rows("DataStores/Read", "filter=RowId~eq~'" + store["RowId"] + "'")[0]["UsageCount"]);
                // Update answers the saved row, so the new AllocatedSize of 8 is read from its
                // reply.
                Assert.Equal(8, site.Rows("DataStores/Update", "RowId=" + store["RowId"], "Name=Disk", "Path=/srv/disk2", "AllocatedSize=8")[0]["AllocatedSize"]);
                var unlinked = site.Rows("DataStores/Create", "Name=Spare", "Path=/srv/spare", "AllocatedSize=1")[0];
                site.Rows("DataStores/Destroy", "RowId=" + unlinked["RowId"], "Name=Spare", "Path=/srv/spare");
                Assert.Empty(site.Rows("DataStores/Read", "filter=RowId~eq~'" + unlinked["RowId"] + "'"));
            }
        }

        /// <summary>
        /// The inspection list follows the ProjectId cookie when present, otherwise the project
        /// flagged as default: without the cookie only default-1 is listed, and once the cookie
        /// names Chosen the page carries Chosen's id and the read lists only chosen-1.
        /// </summary>
        [Fact]
        public void InspectionsListTheCookieProjectElseTheDefault()
        {
            Site.Wipe();
            Guid cookieProject;
            using (var db = Site.Db())
            {
                var store = Site.NewDataStore(db);
                var chosen = Site.NewProject(db, "Chosen");
                var fallback = Site.NewProject(db, "Default");
                fallback.DefaultProject = true;
                Site.NewInspection(db, chosen, store, "chosen-1").ScannerPublicKeyToken = null;
                Site.NewInspection(db, fallback, store, "default-1");
                db.SubmitChanges();
                cookieProject = chosen.RowId;
            }
            using (var site = new Site())
            {
                Assert.Equal(new[] { "default-1" }, site.Rows("Inspections/Read").Select(o => (string)o["ExternalId"]));
                // The cookie goes into the client's cookie container, so every later request
                // carries it.
                site.Cookies.Add(new Uri(Site.Url), new Cookie("ProjectId", cookieProject.ToString()));
                Assert.Contains(cookieProject.ToString(), site.Get("Inspections").Content.ReadAsStringAsync().Result);
                Assert.Equal(new[] { "chosen-1" }, site.Rows("Inspections/Read").Select(o => (string)o["ExternalId"]));
            }
        }

        /// <summary>
        /// Filters and sorts on inspection metadata named Metadata.&lt;field&gt;. Seeded values for
        /// a, b and c are manhole MH-1, MH-2, XX-3 and street Oak, empty, Elm.
        /// </summary>
        [Fact]
        public void InspectionsFilterAndSortOnMetadata()
        {
            Site.Wipe();
            using (var db = Site.Db())
            {
                var store = Site.NewDataStore(db);
                var project = Site.NewProject(db, "Metadata");
                project.DefaultProject = true;
                Site.NewInspection(db, project, store, "a", "manhole", "MH-1", "street", "Oak");
                Site.NewInspection(db, project, store, "b", "manhole", "MH-2", "street", "");
                Site.NewInspection(db, project, store, "c", "manhole", "XX-3", "street", "Elm");
                db.SubmitChanges();
            }
            using (var site = new Site())
            {
                Func<string, string, string> ids = (filter, sort) => String.Join(",", site.Rows("Inspections/Read", "filter=" + filter, "sort=" + sort).Select(o => (string)o["ExternalId"]));
                // Descending by manhole gives XX-3, MH-2, MH-1, so c,b,a.
                Assert.Equal("c,b,a", ids("", "Metadata.manhole-desc"));
                // Ascending by street puts the empty value first: empty, Elm, Oak gives b,c,a.
                Assert.Equal("b,c,a", ids("", "Metadata.street-asc"));
                Assert.Equal("b", ids("Metadata.manhole~eq~'MH-2'", ""));
                // Where two rows match, ExternalId-asc fixes the order of the answer.
                Assert.Equal("a,c", ids("Metadata.manhole~neq~'MH-2'", "ExternalId-asc"));
                Assert.Equal("a,b", ids("Metadata.manhole~startswith~'MH'", "ExternalId-asc"));
                Assert.Equal("c", ids("Metadata.manhole~endswith~'3'", ""));
                Assert.Equal("b", ids("Metadata.manhole~contains~'-2'", ""));
                Assert.Equal("a,c", ids("Metadata.manhole~doesnotcontain~'-2'", "ExternalId-asc"));
                // b's street is stored as an empty string, so isempty matches it.
                Assert.Equal("b", ids("Metadata.street~isempty~''", ""));
                Assert.Equal("a,c", ids("Metadata.street~isnotempty~''~and~ExternalId~neq~'x'", "ExternalId-asc"));
                // Parentheses group clauses: an MH prefix and a trailing 2 leave only b, whose
                // street is also empty.
                Assert.Equal("b", ids("(Metadata.manhole~startswith~'MH'~and~Metadata.manhole~endswith~'2')~and~Metadata.street~isempty~''", ""));
                // No street value is null, the empty one included, so isnull matches nothing;
                // colour is a field no inspection has, and isnotnull on it gives no row.
                Assert.Equal("", ids("Metadata.street~isnull~null", ""));
                Assert.Equal("", ids("Metadata.colour~isnotnull~null", ""));
            }
        }

        /// <summary>
        /// The detail page lists the inspection's videos but not its other files, shows its
        /// metadata and the project's units, and an unknown id answers 404.
        /// </summary>
        [Fact]
        public void InspectionDetailShowsVideosAndUnits()
        {
            Guid id;
            using (var db = Site.Db())
            {
                var inspection = Site.NewInspection(db, Site.NewProject(db, "Imperial", units: "Imperial"), Site.NewDataStore(db), "detail", "manhole", "MH-9");
                db.SubmitChanges();
                id = inspection.RowId;
            }
            using (var site = new Site())
            {
                var page = site.Get("Inspections/Index/" + id).Content.ReadAsStringAsync().Result;
                Assert.Contains("cam_1.mp4", page);
                Assert.Contains("cam_360.mp4", page);
                Assert.DoesNotContain("notes.txt", page);
                Assert.Contains("MH-9", page);
                Assert.Contains(">Imperial<", page);
                Assert.Equal(HttpStatusCode.NotFound, site.Get("Inspections/Index/" + Guid.NewGuid()).StatusCode);
            }
        }

        /// <summary>
        /// Metadata is posted as Metadata_&lt;name&gt;. The final read shows manhole changed,
        /// street, not posted, still Oak, and no row for the unknown field. An unknown inspection
        /// answers 404.
        /// </summary>
        [Fact]
        public void InspectionMetadataUpdates()
        {
            Guid id;
            using (var db = Site.Db())
            {
                id = Site.NewInspection(db, Site.NewProject(db, "Edit"), Site.NewDataStore(db), "edit", "manhole", "MH-1", "street", "Oak").RowId;
                db.SubmitChanges();
            }
            using (var site = new Site())
            {
                Assert.Equal(HttpStatusCode.OK, site.Post("Inspections/UpdateMetadata?inspectionId=" + id, "Metadata_manhole=MH-5", "Metadata_unknown=x").StatusCode);
                Assert.Equal(HttpStatusCode.NotFound, site.Post("Inspections/UpdateMetadata?inspectionId=" + Guid.NewGuid(), "Metadata_manhole=MH-5").StatusCode);
            }
            using (var db = Site.Db())
            {
                Assert.Equal(new[] { "manhole=MH-5", "street=Oak" }, db.InspectionCustomFields.Where(o => o.InspectionId == id).ToArray().Select(o => o.Name + "=" + o.Value).OrderBy(o => o));
            }
        }

        /// <summary>
        /// Destroying an inspection deletes its file under the data store path, its row and its
        /// metadata rows.
        /// </summary>
        [Fact]
        public void InspectionDestroyRemovesFileFieldsAndRow()
        {
            Data.Inspection inspection;
            string file;
            using (var db = Site.Db())
            {
                var store = Site.NewDataStore(db);
                inspection = Site.NewInspection(db, Site.NewProject(db, "Destroy"), store, "gone", "manhole", "MH-1");
                db.SubmitChanges();
                // The file's full path is worked out before the site runs, from the store path and
                // the inspection's relative FilePath.
                file = Path.Combine(store.Path, inspection.FilePath);
            }
            using (var site = new Site())
            {
                site.Rows("Inspections/Destroy", "RowId=" + inspection.RowId);
            }
            Assert.False(File.Exists(file));
            using (var db = Site.Db())
            {
                Assert.False(db.Inspections.Any(o => o.RowId == inspection.RowId));
                Assert.False(db.InspectionCustomFields.Any(o => o.InspectionId == inspection.RowId));
            }
        }

        /// <summary>
        /// Seeds a fresh project, data store and inspection and returns the inspection's id, so the
        /// annotation and file tests need no wipe.
        /// </summary>
        private static Guid AnyInspection()
        {
            using (var db = Site.Db())
            {
                var inspection = Site.NewInspection(db, Site.NewProject(db, "Annotated"), Site.NewDataStore(db), "annotated");
                db.SubmitChanges();
                return inspection.RowId;
            }
        }

        /// <summary>
        /// Point annotations are created and read per inspection through the inspectionId query
        /// value.
        /// </summary>
        [Fact]
        public void PointAnnotationsCreateReadUpdateDestroy()
        {
            var id = AnyInspection();
            using (var site = new Site())
            {
                var point = site.Rows("PointAnnotations/Create?inspectionId=" + id, "Name=Crack", "Type=defect", "PositionX=1.5", "PositionY=2", "PositionZ=3", "Size=1", "Color=#ff8800", "Notes=")[0];
                // The colour is answered without the leading '#' and upper-cased: '#ff8800'
                // becomes 'FF8800'.
                Assert.Equal("FF8800", point["Color"]);
                site.Rows("PointAnnotations/Update", "RowId=" + point["RowId"], "Name=Root", "Type=defect", "PositionX=4", "Color=0000FF", "Notes=n");
                var read = site.Rows("PointAnnotations/Read?inspectionId=" + id).Single();
                Assert.Equal("Root", read["Name"]);
                Assert.Equal("0000FF", read["Color"]);
                site.Rows("PointAnnotations/Destroy", "RowId=" + point["RowId"], "Name=Root", "Color=0000FF", "Notes=n");
                Assert.Empty(site.Rows("PointAnnotations/Read?inspectionId=" + id));
            }
        }

        [Fact]
        public void LinearAnnotationsComputeLengths()
        {
            var id = AnyInspection();
            using (var site = new Site())
            {
                var line = site.Rows("LinearAnnotations/Create?inspectionId=" + id, "Name=Span", "Position1X=1", "Position1Y=1", "Position1Z=1", "Position2X=4", "Position2Y=5", "Position2Z=13", "Size=1", "Color=00FF00", "Notes=")[0];
                // Trace: from (1,1,1) to (4,5,13) the deltas are 3, 4 and 12, so HLength is
                // sqrt(9+16)=5, VLength is 12 and Length is sqrt(9+16+144)=13. Values are compared
                // as decimals whatever numeric type the JSON gives.
                Assert.Equal(new[] { 5m, 12m, 13m }, new[] { line["HLength"], line["VLength"], line["Length"] }.Select(o => (decimal)Convert.ToDecimal(o)));
                site.Rows("LinearAnnotations/Update", "RowId=" + line["RowId"], "Name=Span", "Position1X=1", "Position1Y=1", "Position1Z=1", "Position2X=1", "Position2Y=1", "Position2Z=4", "Color=00FF00", "Notes=");
                var read = site.Rows("LinearAnnotations/Read?inspectionId=" + id).Single();
                // After the second point moves to (1,1,4) only Z differs, by 3, so HLength 0,
                // VLength 3, Length 3.
                Assert.Equal(new[] { 0m, 3m, 3m }, new[] { read["HLength"], read["VLength"], read["Length"] }.Select(o => (decimal)Convert.ToDecimal(o)));
                site.Rows("LinearAnnotations/Destroy", "RowId=" + line["RowId"], "Name=Span", "Color=00FF00");
                Assert.Empty(site.Rows("LinearAnnotations/Read?inspectionId=" + id));
                using (var db = Site.Db())
                {
                    // This row is written by raw SQL outside the site and ends with two NULL
                    // columns; the read must answer a null ModifiedTime for it.
                    db.ExecuteCommand("INSERT INTO [dbo].[LINEAR_ANNOTATION] VALUES ({0}, {1}, 'Unedited', 0, 0, 0, 0, 0, 1, 1, 0, '', 1, {0}, {2}, NULL, NULL)", Guid.NewGuid(), id, DateTime.UtcNow);
                }
                Assert.Null(site.Rows("LinearAnnotations/Read?inspectionId=" + id).Single()["ModifiedTime"]);
            }
        }

        /// <summary>
        /// Download names archive entries from the project's deliverable pattern filled from
        /// inspection metadata: '{{street}}/{{manhole}}' becomes 'Oak/MH-4'.
        /// </summary>
        [Fact]
        public void DownloadNamesEntriesFromTheDeliverablePattern()
        {
            Guid id;
            using (var db = Site.Db())
            {
                var project = Site.NewProject(db, "Deliver", deliverableFileName: "{{street}}/{{manhole}}");
                id = Site.NewInspection(db, project, Site.NewDataStore(db), "deliver", "manhole", "MH-4", "street", "Oak").RowId;
                db.SubmitChanges();
            }
            using (var site = new Site())
            {
                // Posts a selection, fetches the prepared download by the returned id and lists
                // its entries as name:length. The second selected id is random and matches no
                // inspection, and only the real one yields entries.
                Func<string, string[]> download = format =>
                {
                    var answer = Site.Json(site.Post("Download", "format=" + format, "selection=" + id, "selection=" + Guid.NewGuid()));
                    var response = site.Get("Download/" + answer["id"]);
                    Assert.Equal("Download.zip", response.Content.Headers.ContentDisposition.FileName);
                    using (var zip = new ZipArchive(new MemoryStream(response.Content.ReadAsByteArrayAsync().Result)))
                    {
                        return zip.Entries.Select(o => o.FullName + ":" + o.Length).ToArray();
                    }
                };
                // Native format packs the inspection into one inner zip named from the pattern.
                var native = download("native").Single().Split(':');
                Assert.Equal("Oak/MH-4.zip", native[0]);
                // Video format adds each video under the pattern with its camera suffix, e.g.
                // cam_1.mp4 becomes Oak/MH-4_1.mp4.
                Assert.Equal(new[] { "Oak/MH-4_1.mp4:2000", "Oak/MH-4_2.mp4:2000", "Oak/MH-4_360.mp4:2400" }, download("video"));
                Assert.Equal(HttpStatusCode.NotFound, site.Get("Download/" + Guid.NewGuid()).StatusCode);
            }
        }

        /// <summary>
        /// The proxy decodes the posted base64 and answers it with the posted content type and file
        /// name.
        /// </summary>
        [Fact]
        public void ProxyAnswersTheDecodedFile()
        {
            using (var site = new Site())
            {
                var response = site.Post("Download/Proxy", "contentType=text/csv", "base64=" + Convert.ToBase64String(Encoding.UTF8.GetBytes("a,b")), "fileName=grid.csv");
                Assert.Equal("text/csv", response.Content.Headers.ContentType.MediaType);
                Assert.Equal("grid.csv", response.Content.Headers.ContentDisposition.FileName);
                Assert.Equal("a,b", response.Content.ReadAsStringAsync().Result);
            }
        }

        [Fact]
        public void FilesListAndAnswerEntries()
        {
            var id = AnyInspection();
            using (var site = new Site())
            {
                // Files/<id>/ lists the inspection's files with paths relative to it.
                Assert.Equal(new object[] { "cam_1.mp4", "cam_2.mp4", "cam_360.mp4", "docs/notes.txt" }, Site.Json(site.Get("Files/" + id + "/")));
                // The seeded notes file holds its own relative path repeated 200 times.
                var expected = String.Concat(Enumerable.Repeat("docs/notes.txt ", 200));
                Assert.Equal(expected, site.Get("Files/" + id + "/docs/notes.txt").Content.ReadAsStringAsync().Result);
                // With deflate passed, the entry is answered still deflate-compressed and labelled
                // so, and the test inflates it itself.
                var raw = site.Get("Files/" + id + "/docs/notes.txt", "deflate");
                Assert.Equal("deflate", raw.Content.Headers.ContentEncoding.Single());
                using (var inflated = new StreamReader(new DeflateStream(new MemoryStream(raw.Content.ReadAsByteArrayAsync().Result), CompressionMode.Decompress)))
                {
                    Assert.Equal(expected, inflated.ReadToEnd());
                }
                Assert.Equal("video/mp4", site.Get("Files/" + id + "/cam_1.mp4").Content.Headers.ContentType.MediaType);
                Assert.Equal(HttpStatusCode.NotFound, site.Get("Files/" + id + "/missing.txt").StatusCode);
                Assert.Equal(HttpStatusCode.NotFound, site.Get("Files/" + Guid.NewGuid() + "/").StatusCode);
            }
        }

        /// <summary>
        /// Chunked upload: 2500 bytes in 1000-byte chunks make three chunks, 0-999, 1000-1999 and
        /// 2000-2499.
        /// </summary>
        [Fact]
        public void UploadSavesChunksThenCancelRemovesThem()
        {
            // The byte cast wraps, so the values cycle from 0 to 255.
            var data = Enumerable.Range(0, 2500).Select(o => (byte)o).ToArray();
            using (var site = new Site())
            {
                Assert.Equal(HttpStatusCode.OK, site.Get("Upload").StatusCode);
                // Sends one chunk as multipart form data: the bytes under 'upload' and a JSON
                // 'metadata' part with the upload id, chunk index and totals.
                Func<string, int, int, dynamic> chunk = (uid, index, total) =>
                {
                    var content = new MultipartFormDataContent();
                    content.Add(new ByteArrayContent(data.Skip(index * 1000).Take(1000).ToArray()), "upload", "scan.bin");
                    content.Add(new StringContent("{\"uploadUid\":\"" + uid + "\",\"fileName\":\"scan.bin\",\"contentType\":\"application/octet-stream\",\"chunkIndex\":" + index + ",\"totalChunks\":" + total + ",\"totalFileSize\":2500}"), "metadata");
                    return Site.Json(site.Post("Upload/SaveChunk", content));
                };
                var uid1 = Guid.NewGuid().ToString();
                // success stays false until the last of the three chunks is saved.
                Assert.Equal(new[] { false, false, true }, Enumerable.Range(0, 3).Select(i => (bool)chunk(uid1, i, 3)["success"]));
                // A second upload sends only its first chunk, leaving an unfinished file.
                Assert.False(chunk(uid1 + "-part", 0, 3)["success"]);
                using (var db = Site.Db())
                {
                    var done = db.UploadFiles.Single(o => o.FileId == uid1);
                    Assert.Equal("UPLOADED", done.Status);
                    Assert.Equal(data, File.ReadAllBytes(done.LocalPath));
                    // The unfinished upload sits at its LocalPath plus '.part'.
                    var part = db.UploadFiles.Single(o => o.FileId == uid1 + "-part").LocalPath + ".part";
                    Assert.True(File.Exists(part));
                    // Cancel takes several ids and removes the finished and the partial upload
                    // alike, with their files and rows.
                    Assert.Equal(HttpStatusCode.OK, site.Post("Upload/Cancel", "fileUids=" + uid1, "fileUids=" + uid1 + "-part").StatusCode);
                    Assert.False(File.Exists(part));
                    Assert.False(File.Exists(done.LocalPath));
                    Assert.False(db.UploadFiles.Any(o => o.FileId.StartsWith(uid1)));
                }
            }
        }
    }
}
