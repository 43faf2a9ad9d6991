/*
 * Serves the project grid and editor. It reads, creates, updates and deletes projects through the
 * shared DataContext and answers in the data source result shape the grid expects, and it also
 * provides a time zone list and a name search. UpdateFromViewModel maps posted fields onto a
 * tracked Project, either new or loaded by RowId, and ConvertToViewModel maps it back, flattening
 * linked data stores and custom fields. Create and Update wrap their writes in BeginTransaction,
 * SubmitChanges and CommitTransaction, rolling back and rethrowing on any exception. Data store
 * links are soft-deleted by setting Action to "DELETE", while custom field links are removed
 * outright.
 */
using System;
using System.Data.Linq;
using System.IO.Compression;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Mvc;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using VelmeDor.SPiDER.Data;
using VelmeDor.SPiDER.Web.Models;

namespace VelmeDor.SPiDER.Web.Controllers
{
    public sealed class ProjectsController : DataContextControllerBase
    {
        #region Constructors

        public ProjectsController() { }

        #endregion

        #region Web Actions

        public ActionResult Index()
        {
            // Each system time zone becomes an option whose value is its Id and whose label is its
            // display name.
            var timeZones = TimeZoneInfo.GetSystemTimeZones().Select(o => new SelectListItem() { Text = o.DisplayName, Value = o.Id });

            // The server's local zone is preselected.
            ViewBag.TimeZone = new SelectList(timeZones, "Value", "Text", TimeZoneInfo.Local.Id);

            return View();
        }

        public ActionResult Read([DataSourceRequest] DataSourceRequest request)
        {
            // Kendo applies the request's paging, sorting and filtering to the Projects query, so
            // only the requested page of entities is loaded.
            var result = DataContext.Projects.ToDataSourceResult(request);

            // Only the loaded page of entities is converted to view models; the total count
            // computed by ToDataSourceResult stays as it is.
            result.Data = result.Data.Cast<Project>().Select(o => ConvertToViewModel(o));

            return Json(result);
        }

        public ActionResult QuickSearch(string filter)
        {
            // The query selects only the three columns the search returns rather than loading
            // whole entities.
            var projects = DataContext.Projects.Select(o => new { o.RowId, o.Name, o.ShortName });

            // A null, empty or blank filter returns every project, ordered by name.
            if (!String.IsNullOrWhiteSpace(filter))
            {
                // A project matches when the text appears anywhere in either its name or its short
                // name.
                projects = projects.Where(o => o.Name.Contains(filter) || o.ShortName.Contains(filter));
            }

            // AllowGet is required because MVC refuses JSON answers to GET requests by default.
            return Json(projects.OrderBy(o => o.Name), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// RowId is excluded from binding, so the client cannot choose the new project's id.
        /// </summary>
        public ActionResult Create([DataSourceRequest] DataSourceRequest request, [Bind(Exclude = "RowId")] ProjectViewModel model)
        {
            // When validation fails, nothing is written and the posted model is returned together
            // with the ModelState errors.
            if (ModelState.IsValid)
            {
                BeginTransaction();

                try
                {
                    // No project matches the unbound RowId, so this queues a new Project for
                    // insert and returns it for the link rows below.
                    var project = UpdateFromViewModel(model);

                    // Set the data stores if available
                    if (model.DataStores != null)
                    {
                        // Each posted data store gets a link row in state "READY". Stores already
                        // linked in the database under model.RowId are skipped.
                        project.ProjectDataStores.AddRange(
                            model.DataStores
                                .Where(o => !DataContext.ProjectDataStores.Where(p => p.ProjectId == model.RowId).Select(p => p.DataStoreId).Contains(o.RowId))
                                .Select(o => new ProjectDataStore()
                                {
                                    RowId = Guid.NewGuid(),
                                    ProjectId = project.RowId,
                                    DataStoreId = o.RowId,
                                    Action = "READY",
                                    RowVersion = 1,
                                    CreatedBy = default(Guid),
                                    CreatedTime = DateTime.UtcNow,
                                })
                            );
                    }

                    // Set the project custom fields
                    if (model.CustomFields != null)
                    {
                        // SortOrder follows the posted list order starting at 1, so three posted
                        // fields get 1, 2 and 3.
                        var index = 0;

                        foreach (var item in model.CustomFields)
                        {
                            project.ProjectCustomFields.Add(new ProjectCustomField()
                            {
                                RowId = Guid.NewGuid(),
                                ProjectId = project.RowId,
                                CustomFieldId = item.RowId,
                                SortOrder = ++index,
                                DefaultValue = item.DefaultValue,
                                RowVersion = 1,
                                CreatedBy = default(Guid),
                                CreatedTime = DateTime.UtcNow,
                            });
                        }
                    }

                    // Check if this is the first project added in the list and make it a default project
                    if (DataContext.Projects.Count() == 0)
                    {
                        // Count() queries the database, where the new project is not yet inserted.
                        // A count of zero therefore means this is the first project, and it is
                        // forced to be the default whatever was posted.
                        project.DefaultProject = true;
                    }
                    else if (project.DefaultProject)
                    {
                        // When the new project asks to be default, every project currently flagged
                        // in the database loses the flag, leaving the new one as the only default.
                        foreach (var oldDefaultProject in DataContext.Projects.Where(o => o.DefaultProject == true))
                        {
                            oldDefaultProject.DefaultProject = false;
                        }
                    }

                    // All queued inserts, links and flag changes go to the database in one
                    // SubmitChanges before the commit.
                    DataContext.SubmitChanges();

                    CommitTransaction();

                    // The answer is rebuilt from the saved entity, so the grid receives the
                    // generated RowId and the stored values.
                    model = ConvertToViewModel(project);
                }
                catch
                {
                    // Any failure undoes the transaction and rethrows, so the caller sees the
                    // original exception.
                    RollbackTransaction();

                    throw;
                }
            }

            // Convert the project to a view model and wrap it in an enumerable
            var data = new ProjectViewModel[] { model };

            // Return jsonified result of the data source
            var result = Json(data.ToDataSourceResult(request, ModelState));

            return result;
        }

        public ActionResult Update([DataSourceRequest] DataSourceRequest request, ProjectViewModel model)
        {
            if (ModelState.IsValid)
            {
                BeginTransaction();

                try
                {
                    // This loads the project by model.RowId, overwrites its scalar fields and
                    // stamps it as modified; if no row matches, the project is inserted instead.
                    var project = UpdateFromViewModel(model);

                    // Remove the default flag from all other projects
                    if (project.DefaultProject)
                    {
                        // Other projects lose the default flag, and the RowId check keeps this
                        // project's own flag set.
                        foreach (var oldDefaultProject in DataContext.Projects.Where(o => o.DefaultProject == true && o.RowId != project.RowId))
                        {
                            oldDefaultProject.DefaultProject = false;
                        }
                    }

                    // Set the data stores
                    foreach (var referencedDataStore in project.ProjectDataStores)
                    {
                        // Links whose store is still posted are set to "READY", which also revives
                        // a link earlier marked "DELETE". A link is stamped only when its Action
                        // actually changes, so resaving an unchanged project leaves its RowVersion
                        // alone.
                        if (model.DataStores != null && model.DataStores.Select(o => o.RowId).Contains(referencedDataStore.DataStoreId))
                        {
                            if (referencedDataStore.Action != "READY")
                            {
                                referencedDataStore.Action = "READY";
                                referencedDataStore.RowVersion++;
                                referencedDataStore.ModifiedBy = default(Guid);
                                referencedDataStore.ModifiedTime = DateTime.UtcNow;
                            }
                        }
                        else
                        {
                            // A link whose store was dropped from the posted list, or every link
                            // when DataStores is null, is marked "DELETE" and the row is kept.
                            if (referencedDataStore.Action != "DELETE")
                            {
                                referencedDataStore.Action = "DELETE";
                                referencedDataStore.RowVersion++;
                                referencedDataStore.ModifiedBy = default(Guid);
                                referencedDataStore.ModifiedTime = DateTime.UtcNow;
                            }
                        }
                    }

                    // Add new data stores to this project
                    if (model.DataStores != null)
                    {
                        // The filter reads existing links from the database, including revived
                        // ones, so only stores never linked to this project get new "READY" rows.
                        project.ProjectDataStores.AddRange(
                            model.DataStores
                                .Where(o => !DataContext.ProjectDataStores.Where(p => p.ProjectId == model.RowId).Select(p => p.DataStoreId).Contains(o.RowId))
                                .Select(o => new ProjectDataStore()
                                {
                                    RowId = Guid.NewGuid(),
                                    ProjectId = project.RowId,
                                    DataStoreId = o.RowId,
                                    Action = "READY",
                                    RowVersion = 1,
                                    CreatedBy = default(Guid),
                                    CreatedTime = DateTime.UtcNow,
                                })
                            );
                    }

                    // Remove removed custom fields
                    foreach (var referencedCustomField in project.ProjectCustomFields)
                    {
                        // A null CustomFields list removes every custom field link of the project.
                        if (model.CustomFields == null || !model.CustomFields.Select(o => o.RowId).Contains(referencedCustomField.CustomFieldId))
                        {
                            // Unlike data store links, custom field links are deleted from the
                            // table.
                            DataContext.ProjectCustomFields.DeleteOnSubmit(referencedCustomField);
                        }
                    }

                    // Update and add new custom fields
                    if (model.CustomFields != null)
                    {
                        // Posted order is rewritten to SortOrder 1..n on both new and existing
                        // links, so reordering on the client renumbers every remaining field.
                        var index = 0;

                        foreach (var item in model.CustomFields)
                        {
                            // For an existing link, the lookup returns the entity already tracked
                            // by the context, so the edits in the else branch are saved.
                            // SingleOrDefault throws if the project holds the same custom field
                            // twice.
                            var referencedCustomField = DataContext.ProjectCustomFields.Where(o => o.ProjectId == project.RowId && o.CustomFieldId == item.RowId).SingleOrDefault();

                            if (referencedCustomField == null)
                            {
                                referencedCustomField = new ProjectCustomField()
                                {
                                    RowId = Guid.NewGuid(),
                                    ProjectId = project.RowId,
                                    CustomFieldId = item.RowId,
                                    SortOrder = ++index,
                                    DefaultValue = item.DefaultValue,
                                    RowVersion = 1,
                                    CreatedBy = default(Guid),
                                    CreatedTime = DateTime.UtcNow,
                                };

                                project.ProjectCustomFields.Add(referencedCustomField);
                            }
                            else
                            {
                                referencedCustomField.SortOrder = ++index;
                                referencedCustomField.DefaultValue = item.DefaultValue;
                                referencedCustomField.RowVersion++;
                                referencedCustomField.ModifiedBy = default(Guid);
                                referencedCustomField.ModifiedTime = DateTime.UtcNow;
                            }
                        }
                    }

                    DataContext.SubmitChanges();

                    CommitTransaction();
                }
                catch
                {
                    RollbackTransaction();

                    throw;
                }

                // The project is reloaded after ResetDataContext, and Single throws if the
                // committed row cannot be found.
                ResetDataContext();

                // Load the updated project from the data context so it can be returned for the grid data source
                model = DataContext.Projects.Where(o => o.RowId == model.RowId).Select(o => ConvertToViewModel(o)).Single();
            }

            // Convert the project to a view model and wrap it in an enumerable
            var data = new ProjectViewModel[] { model };

            // Return jsonified result of the data source
            var result = Json(data.ToDataSourceResult(request, ModelState));

            return result;
        }

        public ActionResult Destroy([DataSourceRequest] DataSourceRequest request, ProjectViewModel model)
        {
            // Destroy submits directly, without the transaction helpers used by Create and Update.
            // UpdateFromViewModel supplies the entity tracked for this RowId so it can be queued
            // for deletion.
            if (ModelState.IsValid)
            {
                // Delete the removed model
                DataContext.Projects.DeleteOnSubmit(UpdateFromViewModel(model));

                // Apply changes to the database
                DataContext.SubmitChanges();
            }

            // Convert model to a queryable data source
            var data = new ProjectViewModel[] { model };

            // The posted model is echoed back for the grid, together with any ModelState errors.
            var result = Json(data.ToDataSourceResult(request, ModelState));

            return result;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Maps a project entity to the grid model. Data store links marked "DELETE" are left out,
        /// while UsageCount counts every link of a store in any state and across all projects.
        /// Version and audit values come from the link rows, not from the data store or custom
        /// field rows. DefaultSortOrder carries the project's own SortOrder. Both collections are
        /// deferred Select sequences, evaluated when they are enumerated, for example during JSON
        /// serialization.
        /// </summary>
        private ProjectViewModel ConvertToViewModel(Project project)
        {
            // Convert the project to a view model
            var model = new ProjectViewModel()
            {
                RowId = project.RowId,
                Name = project.Name,
                ShortName = project.ShortName,
                ExternalId = project.ExternalId,
                OutputFileName = project.OutputFileName,
                DeliverableFileName = project.DeliverableFileName,
                TimeZone = project.TimeZone,
                DefaultUnits = project.DefaultUnits,
                DefaultProject = project.DefaultProject,
                RowVersion = project.RowVersion,
                CreatedBy = project.CreatedBy,
                CreatedTime = project.CreatedTime,
                ModifiedBy = project.ModifiedBy,
                ModifiedTime = project.ModifiedTime,
                DataStores = project.ProjectDataStores.Where(o => o.Action != "DELETE").Select(o => new DataStoreViewModel()
                    {
                        RowId = o.DataStore.RowId,
                        Name = o.DataStore.Name,
                        Path = o.DataStore.Path,
                        AllocatedSize = o.DataStore.AllocatedSize,
                        UsageCount = o.DataStore.ProjectDataStores.Count,
                        RowVersion = o.RowVersion,
                        CreatedBy = o.CreatedBy,
                        CreatedTime = o.CreatedTime,
                        ModifiedBy = o.ModifiedBy,
                        ModifiedTime = o.ModifiedTime
                    }
                ),
                CustomFields = project.ProjectCustomFields.Select(o => new CustomFieldViewModel()
                    {
                        RowId = o.CustomField.RowId,
                        Name = o.CustomField.Name,
                        Title = o.CustomField.Title,
                        DataType = o.CustomField.DataType,
                        EditorType = o.CustomField.EditorType,
                        AddToNewProject = o.CustomField.AddToNewProject,
                        DefaultSortOrder = o.SortOrder,
                        DefaultValue = o.DefaultValue,
                        RowVersion = o.RowVersion,
                        CreatedBy = o.CreatedBy,
                        CreatedTime = o.CreatedTime,
                        ModifiedBy = o.ModifiedBy,
                        ModifiedTime = o.ModifiedTime
                    }
                ),
            };

            return model;
        }

        /// <summary>
        /// Finds the project by model.RowId or creates one and queues it for insert, using a new
        /// Guid when RowId is empty, then stamps the created or modified fields to match. It then
        /// copies the editable scalar fields and increments RowVersion on both paths. Nothing is
        /// saved here; the caller's SubmitChanges writes the change.
        /// </summary>
        private Project UpdateFromViewModel(ProjectViewModel model)
        {
            // Find an existing project to update else create a new project for updating
            var project = DataContext.Projects.Where(o => o.RowId == model.RowId).SingleOrDefault();

            if (project == null)
            {
                project = new Project();
                project.RowId = model.RowId == Guid.Empty ? Guid.NewGuid() : model.RowId;
                project.CreatedBy = default(Guid);
                project.CreatedTime = DateTime.UtcNow;

                DataContext.Projects.InsertOnSubmit(project);
            }
            else
            {
                project.ModifiedBy = default(Guid);
                project.ModifiedTime = DateTime.UtcNow;
            }

            project.Name = model.Name;
            project.ShortName = model.ShortName;
            project.ExternalId = model.ExternalId;
            project.OutputFileName = model.OutputFileName;
            project.DeliverableFileName = model.DeliverableFileName;
            project.TimeZone = model.TimeZone;
            project.DefaultUnits = model.DefaultUnits;
            project.DefaultProject = model.DefaultProject;
            project.RowVersion++;

            return project;
        }

        #endregion
    }
}
