/*
 * Backs the inspection pages: the list view, the detail view with the archive's video files and
 * unit system, a Kendo grid data source, editing of custom field values, and deletion. The current
 * project comes from a "ProjectId" cookie, with a database lookup as fallback, and it scopes both
 * the list and the custom field matches. Filters and sorts on members named "Metadata.<name>" are
 * turned into subqueries over the inspection's custom fields and removed from the request, and the
 * rest are left for Kendo to apply. Entities go out as view models built by ConvertToViewModel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.SqlClient;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using VelmeDor.SPiDER.Compression;
using VelmeDor.SPiDER.Data;
using VelmeDor.SPiDER.Web.Models;
using Kendo.Mvc;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;

namespace VelmeDor.SPiDER.Web.Controllers
{
    public class InspectionsController : DataContextControllerBase
    {
        /// <summary>
        /// Without an id, the list view gets only a project id and loads its rows through Read.
        /// With an id, the detail view is built, or 404 is returned if no inspection has that
        /// RowId.
        /// </summary>
        public ActionResult Index(Guid? id)
        {
            if (!id.HasValue)
            {
                // Get Project from Cookie

                Guid projectId;
                // A missing cookie gives a null value, so TryParse fails and the database lookup
                // runs; if no project matches, Guid.Empty is used.
                if (!Guid.TryParse(Request.Cookies["ProjectId"]?.Value, out projectId))
                {
                    // Get Default Project from Database
                    projectId = DataContext.Projects.Where(o => o.DefaultProject || o.RowId == projectId).OrderBy(o => o.DefaultProject).FirstOrDefault()?.RowId ?? Guid.Empty;
                }

                // Put Project Id in ViewData
                ViewData["ProjectId"] = projectId;

                return View();
            }
            else
            {
                // Put Inspection Id in ViewData
                ViewData["InspectionId"] = id.Value;

                // Load Inspection from Database
                var inspection = DataContext.Inspections.Where(o => o.RowId == id.Value).SingleOrDefault();
                if (inspection == null)
                {
                    return HttpNotFound();
                }

                // Get List of Video Files
                using (var zipArchive = ZipFile.OpenRead(Path.Combine(inspection.DataStore.Path, inspection.FilePath)))
                {
                    // The extension test is an exact, case-sensitive match, so "a.mp4" is listed
                    // and "a.MP4" is not.
                    ViewData["VideoFiles"] = zipArchive.Entries.Where(o => Path.GetExtension(o.FullName) == ".mp4").Select(o => o.FullName).ToList();
                }

                // Put Inspection in ViewData
                ViewData["Inspection"] = ConvertToViewModel(inspection);

                var project = DataContext.Projects.Where(o => o.RowId == inspection.ProjectId).SingleOrDefault();
                // A missing project or any value other than "Imperial" yields Metric.
                if (project?.DefaultUnits == "Imperial")
                {
                    ViewData["Units"] = "Imperial";
                }
                else
                {
                    ViewData["Units"] = "Metric";
                }

                return View("Detail");
            }
        }

        /// <summary>
        /// Reads a page of inspections for the current project for the Kendo grid. It applies
        /// custom field filters and sorts itself before handing the rest of the request to
        /// ToDataSourceResult.
        /// </summary>
        public ActionResult Read([DataSourceRequest] DataSourceRequest request)
        {
            // Get Project from Cookie
            Guid projectId;
            if (!Guid.TryParse(Request.Cookies["ProjectId"]?.Value, out projectId))
            {
                // Get Default Project from Database
                projectId = DataContext.Projects.Where(o => o.DefaultProject || o.RowId == projectId).OrderBy(o => o.DefaultProject).FirstOrDefault()?.RowId ?? Guid.Empty;
            }

            // Set after the first custom sort, so later custom sorts extend the ordering with
            // ThenBy instead of replacing it.
            Boolean customSort = false;

            var queryable = DataContext.Inspections.Where(o => o.ProjectId == projectId);

            // Conditions joined by "and" (several columns, or two on one column) arrive as a composite: take its parts
            CompositeFilterDescriptor compositeFilterDescriptor;
            // Repeats until no And composite is left at the top level, so nested And composites
            // are flattened too. Or composites stay intact, so custom field conditions inside them
            // reach Kendo unchanged.
            while ((compositeFilterDescriptor = request.Filters.OfType<CompositeFilterDescriptor>().FirstOrDefault(o => o.LogicalOperator == FilterCompositionLogicalOperator.And)) != null)
            {
                request.Filters.Remove(compositeFilterDescriptor);
                foreach (var filterDescriptor in compositeFilterDescriptor.FilterDescriptors)
                {
                    request.Filters.Add(filterDescriptor);
                }
            }

            // Iterates a copy because matching descriptors are removed from request.Filters inside
            // the loop.
            foreach (var filterDescriptor in request.Filters.OfType<FilterDescriptor>().ToList())
            {
                if (filterDescriptor.Member.StartsWith("Metadata."))
                {
                    // Strips the nine-character "Metadata." prefix, e.g. "Metadata.Street" gives
                    // "Street".
                    var member = filterDescriptor.Member.Substring(9);
                    switch (filterDescriptor.Operator)
                    {
                        //Eq
                        case FilterOperator.IsEqualTo:
                            // Each of these cases keeps only inspections that have a custom field
                            // of that name in the current project whose value passes the test.
                            // Inspections lacking the field are dropped, even for IsNotEqualTo and
                            // DoesNotContain.
                            queryable = queryable.Where(o => o.InspectionCustomFields.Any(m => m.ProjectId == projectId && m.Name == member && m.Value == filterDescriptor.Value.ToString()));
                            break;
                        //Neq
                        case FilterOperator.IsNotEqualTo:
                            queryable = queryable.Where(o => o.InspectionCustomFields.Any(m => m.ProjectId == projectId && m.Name == member && m.Value != filterDescriptor.Value.ToString()));
                            break;
                        //Startswith
                        case FilterOperator.StartsWith:
                            queryable = queryable.Where(o => o.InspectionCustomFields.Any(m => m.ProjectId == projectId && m.Name == member && m.Value.StartsWith(filterDescriptor.Value.ToString())));
                            break;
                        //Endswith
                        case FilterOperator.EndsWith:
                            queryable = queryable.Where(o => o.InspectionCustomFields.Any(m => m.ProjectId == projectId && m.Name == member && m.Value.EndsWith(filterDescriptor.Value.ToString())));
                            break;
                        //Contains
                        case FilterOperator.Contains:
                            queryable = queryable.Where(o => o.InspectionCustomFields.Any(m => m.ProjectId == projectId && m.Name == member && m.Value.Contains(filterDescriptor.Value.ToString())));
                            break;
                        //Not contains
                        case FilterOperator.DoesNotContain:
                            queryable = queryable.Where(o => o.InspectionCustomFields.Any(m => m.ProjectId == projectId && m.Name == member && !m.Value.Contains(filterDescriptor.Value.ToString())));
                            break;
                        //IsEmpty
                        case FilterOperator.IsEmpty:
                            queryable = queryable.Where(o => o.InspectionCustomFields.Any(m => m.ProjectId == projectId && m.Name == member && m.Value == ""));
                            break;
                        //IsNotEmpty
                        case FilterOperator.IsNotEmpty:
                            queryable = queryable.Where(o => o.InspectionCustomFields.Any(m => m.ProjectId == projectId && m.Name == member && m.Value != ""));
                            break;
                        //IsNull
                        case FilterOperator.IsNull:
                            // Matches inspections with no field of that name in the project; this
                            // is the only case that keeps inspections lacking the field.
                            queryable = queryable.Where(o => !o.InspectionCustomFields.Any(m => m.ProjectId == projectId && m.Name == member));
                            break;
                        //IsNotNull
                        case FilterOperator.IsNotNull:
                            queryable = queryable.Where(o => o.InspectionCustomFields.Any(m => m.ProjectId == projectId && m.Name == member));
                            break;
                        default:
                            // Any other operator, such as IsGreaterThan, aborts the request with
                            // an exception.
                            throw new Exception();
                    }
                    // Removed so that ToDataSourceResult applies only the filters not handled
                    // here.
                    request.Filters.Remove(filterDescriptor);
                }
            }
            // Iterates a copy because handled descriptors are removed inside the loop.
            foreach (var sortDescriptor in request.Sorts.ToList())
            {
                if (sortDescriptor.Member.StartsWith("Metadata."))
                {
                    var member = sortDescriptor.Member.Substring(9);
                    if (customSort)
                    {
                        if (sortDescriptor.SortDirection == ListSortDirection.Ascending)
                        {
                            // The cast holds because customSort is only true after an OrderBy in
                            // the branch below.
                            queryable = ((IOrderedQueryable<Inspection>)queryable).ThenBy(o => o.InspectionCustomFields.Where(m => m.Name == member).Select(m => m.Value).SingleOrDefault());
                        }
                        else
                        {
                            queryable = ((IOrderedQueryable<Inspection>)queryable).ThenByDescending(o => o.InspectionCustomFields.Where(m => m.Name == member).Select(m => m.Value).SingleOrDefault());
                        }
                    }
                    else
                    {
                        if (sortDescriptor.SortDirection == ListSortDirection.Ascending)
                        {
                            // SingleOrDefault gives null for inspections without the field, so
                            // they sort together under a null key.
                            queryable = queryable.OrderBy(o => o.InspectionCustomFields.Where(m => m.ProjectId == projectId && m.Name == member).Select(m => m.Value).SingleOrDefault());
                        }
                        else
                        {
                            queryable = queryable.OrderByDescending(o => o.InspectionCustomFields.Where(m => m.ProjectId == projectId && m.Name == member).Select(m => m.Value).SingleOrDefault());
                        }
                        customSort = true;
                    }
                    request.Sorts.Remove(sortDescriptor);
                }
            }

            // Kendo applies the remaining filters, sorts and paging to the query and computes the
            // total.
            DataSourceResult result = queryable.ToDataSourceResult(request);
            // Only the current page's entities are converted.
            result.Data = result.Data.Cast<Inspection>().Select(o => ConvertToViewModel(o));
            return Json(result);
        }


        /// <summary>
        /// Copies posted form values onto existing custom fields; a key "Metadata_Street" sets the
        /// field named "Street". Keys matching no field are ignored, no field is created, and
        /// matching is case-sensitive. All changes are saved in one SubmitChanges.
        /// </summary>
        public ActionResult UpdateMetadata(Guid inspectionId)
        {
            var inspection =  DataContext.Inspections.Where(o => o.RowId == inspectionId).SingleOrDefault();
            if (inspection == null)
            {
                return HttpNotFound();
            }

            foreach (String key in Request.Form.AllKeys)
            {
                var inspectionCustomField = inspection.InspectionCustomFields.FirstOrDefault(o => "Metadata_" + o.Name == key);
                if (inspectionCustomField != null)
                {
                    // A null form value is stored as an empty string.
                    inspectionCustomField.Value = Request.Form[key] ?? "";
                }
            }
            DataContext.SubmitChanges();

            // Success is signalled only by an empty 200 response; a missing inspection gives 404
            // above.
            return Content("");
        }

        /// <summary>
        /// When the model is valid, deletes the inspection's archive file if its data store is set
        /// and the file exists. It then queues the custom fields and the row for deletion and
        /// submits them together. The model is echoed back with any ModelState errors in Kendo's
        /// result format.
        /// </summary>
        public ActionResult Destroy([DataSourceRequest] DataSourceRequest request, InspectionViewModel model)
        {
            if (ModelState.IsValid)
            {
                var inspection = UpdateFromViewModel(model);

                if (inspection.DataStore != null)
                {
                    // The file is removed before the database submit, so if SubmitChanges throws,
                    // the row remains while its archive is already gone.
                    if (System.IO.File.Exists(Path.Combine(inspection.DataStore.Path, inspection.FilePath)))
                    {
                        System.IO.File.Delete(Path.Combine(inspection.DataStore.Path, inspection.FilePath));
                    }
                }

                foreach (var customField in inspection.InspectionCustomFields)
                {
                    DataContext.InspectionCustomFields.DeleteOnSubmit(customField);
                }
                DataContext.Inspections.DeleteOnSubmit(inspection);
                DataContext.SubmitChanges();
            }

            return Json(new[] { model }.ToDataSourceResult(request, ModelState));
        }

        /// <summary>
        /// Maps an entity to its view model; a null public key token is encoded from an empty byte
        /// array. Metadata is keyed by field name regardless of case, so two fields whose names
        /// repeat exactly or differ only in case throw ArgumentException.
        /// </summary>
        private InspectionViewModel ConvertToViewModel(Inspection inspection)
        {
            return new InspectionViewModel
            {
                RowId = inspection.RowId,
                ProjectId = inspection.ProjectId,
                DataStoreId = inspection.DataStoreId,
                AssetId = inspection.AssetId,
                FilePath = inspection.FilePath,
                FileSize = inspection.FileSize,
                ExternalId = inspection.ExternalId,
                RecordingStartTime = inspection.RecordingStartTime,
                RecordingFinishTime = inspection.RecordingFinishTime,
                ScannerPublicKeyToken = Convert.ToBase64String(inspection.ScannerPublicKeyToken?.ToArray() ?? new Byte[0]),
                AppliancePublicKeyToken = Convert.ToBase64String(inspection.AppliancePublicKeyToken?.ToArray() ?? new Byte[0]),
                Status = inspection.Status,
                RowVersion = inspection.RowVersion,
                CreatedBy = inspection.CreatedBy,
                CreatedTime = inspection.CreatedTime,
                ModifiedBy = inspection.ModifiedBy,
                ModifiedTime = inspection.ModifiedTime,
                Metadata = new Dictionary<String, String>
                (
                    inspection.InspectionCustomFields.ToDictionary
                    (
                        key => key.Name,
                        value => value.Value
                    ),
                    StringComparer.OrdinalIgnoreCase
                )
            };
        }

        /// <summary>
        /// Returns the tracked inspection with the model's RowId, or a new one queued for insert,
        /// with a fresh RowId when the model's is empty. Only the creation or modification audit
        /// fields are set, to Guid.Empty and the current UTC time; no other model values are
        /// copied.
        /// </summary>
        private Inspection UpdateFromViewModel(InspectionViewModel model)
        {
            // Get Inspection From Database
            Inspection inspection = DataContext.Inspections.Where(o => o.RowId == model.RowId).SingleOrDefault();
            if (inspection == null)
            {
                // Create New Inspection
                inspection = new Inspection();
                inspection.RowId = model.RowId == Guid.Empty ? Guid.NewGuid() : model.RowId;
                inspection.CreatedBy = Guid.Empty;
                inspection.CreatedTime = DateTime.UtcNow;
                DataContext.Inspections.InsertOnSubmit(inspection);
            }
            else
            {
                // Update Existing Inspection
                inspection.ModifiedBy = Guid.Empty;
                inspection.ModifiedTime = DateTime.UtcNow;
            }
            return inspection;
        }
    }
}
