/*
 * Backs a Kendo grid that lists and edits custom field definitions. Read applies the grid's
 * DataSourceRequest to the CustomFields table and maps each entity to a CustomFieldViewModel.
 * Create, Update and Destroy each accept one posted model and return it in a one-row
 * DataSourceResult together with any ModelState errors. Writes share UpdateFromViewModel, which
 * looks the definition up by RowId, queues an insert when none exists, copies the editable fields
 * and stamps audit values. It leaves SubmitChanges to the calling action, which uses the base
 * class's DataContext.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Web.Mvc;
using Kendo.Mvc;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;

using VelmeDor.SPiDER.Data;
using VelmeDor.SPiDER.Web.Models;

namespace VelmeDor.SPiDER.Web.Controllers
{
    public sealed class CustomFieldsController : DataContextControllerBase
    {
        #region Initialization
        public CustomFieldsController()
        {
        }
        #endregion Initialization
        #region Actions
        public ActionResult Index()
        {
            return View();
        }
        public ActionResult Read([DataSourceRequest]DataSourceRequest request)
        {
            var result = DataContext.CustomFields.ToDataSourceResult(request);
            // Only the page selected by the request is converted. Cast is required because Data is
            // exposed as a non-generic sequence.
            result.Data = result.Data.Cast<VelmeDor.SPiDER.Data.CustomField>().Select(o => ConvertToViewModel(o));
            return Json(result);
        }
        /// <summary>
        /// Binding skips RowId, so the key arrives as Guid.Empty and UpdateFromViewModel generates
        /// a new Guid for the inserted row.
        /// </summary>
        public ActionResult Create([DataSourceRequest]DataSourceRequest request, [Bind(Exclude = "RowId")]CustomFieldViewModel model)
        {
            if (ModelState.IsValid)
            {
                var customField = UpdateFromViewModel(model);

                DataContext.SubmitChanges();

                model = ConvertToViewModel(customField);
            }

            return Json(new[] { model }.ToDataSourceResult(request, ModelState));
        }
        public ActionResult Update([DataSourceRequest]DataSourceRequest request, CustomFieldViewModel model)
        {
            if (ModelState.IsValid)
            {
                UpdateFromViewModel(model);

                DataContext.SubmitChanges();

                // After saving, the row is read again by RowId and converted, so the response
                // carries the stored values, including the incremented RowVersion and the
                // modification stamp. Single throws if the row is not found.
                model = DataContext.CustomFields.Where(o => o.RowId == model.RowId).Select(o => ConvertToViewModel(o)).Single();
            }

            return Json(new[] { model }.ToDataSourceResult(request, ModelState));
        }
        public ActionResult Destroy([DataSourceRequest]DataSourceRequest request, CustomFieldViewModel model)
        {
            if (ModelState.IsValid)
            {
                // The lookup goes through UpdateFromViewModel, which also overwrites the fields
                // and bumps RowVersion on the entity that is then marked for deletion.
                var customField = UpdateFromViewModel(model);

                DataContext.CustomFields.DeleteOnSubmit(customField);
                DataContext.SubmitChanges();
            }

            return Json(new[] { model }.ToDataSourceResult(request, ModelState));
        }
        /// <summary>
        /// Copies the audit fields and RowVersion as well, so the grid can display them even though
        /// the edit path never reads them back.
        /// </summary>
        private CustomFieldViewModel ConvertToViewModel(CustomField customField)
        {
            var model = new CustomFieldViewModel()
            {
                RowId = customField.RowId,
                Name = customField.Name,
                Title = customField.Title,
                DataType = customField.DataType,
                EditorType = customField.EditorType,
                AddToNewProject = customField.AddToNewProject,
                DefaultSortOrder = customField.DefaultSortOrder,
                DefaultValue = customField.DefaultValue,
                RowVersion = customField.RowVersion,
                CreatedBy = customField.CreatedBy,
                CreatedTime = customField.CreatedTime,
                ModifiedBy = customField.ModifiedBy,
                ModifiedTime = customField.ModifiedTime
            };
            return model;
        }
        /// <summary>
        /// The returned entity is tracked but unsaved. The posted RowId is used as the key only
        /// when it is non-empty and matches no existing row; otherwise a new Guid is issued for
        /// inserts.
        /// </summary>
        private CustomField UpdateFromViewModel(CustomFieldViewModel model)
        {
            var customField = DataContext.CustomFields.Where(o => o.RowId == model.RowId).SingleOrDefault();
            if (customField == null)
            {
                customField = new CustomField();
                customField.RowId = (model.RowId == Guid.Empty) ? Guid.NewGuid() : model.RowId;
                // Created and modified user ids are always Guid.Empty here; only the timestamps
                // vary, and they are in UTC.
                customField.CreatedBy = Guid.Empty;
                customField.CreatedTime = DateTime.UtcNow;
                DataContext.CustomFields.InsertOnSubmit(customField);
            }
            else
            {
                customField.ModifiedBy = Guid.Empty;
                customField.ModifiedTime = DateTime.UtcNow;
            }
            customField.Name = model.Name;
            customField.Title = model.Title;
            customField.DataType = model.DataType;
            customField.EditorType = model.EditorType;
            customField.AddToNewProject = model.AddToNewProject;
            customField.DefaultSortOrder = model.DefaultSortOrder;
            customField.DefaultValue = model.DefaultValue;
            // Also raised on inserts, so every pass through this method increases the value by
            // one.
            customField.RowVersion++;
            return customField;
        }
        #endregion Actions
    }
}
