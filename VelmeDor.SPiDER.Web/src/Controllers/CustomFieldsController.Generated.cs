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
            result.Data = result.Data.Cast<VelmeDor.SPiDER.Data.CustomField>().Select(o => ConvertToViewModel(o));
            return Json(result);
        }
        public ActionResult Create([DataSourceRequest]DataSourceRequest request, [Bind(Exclude = "RowId")]CustomFieldViewModel model)
        {
            if (ModelState.IsValid)
            {
                var dv = UpdateFromViewModel(model);

                DataContext.SubmitChanges();

                model = ConvertToViewModel(dv);
            }

            return Json(new[] { model }.ToDataSourceResult(request, ModelState));
        }
        public ActionResult Update([DataSourceRequest]DataSourceRequest request, CustomFieldViewModel model)
        {
            if (ModelState.IsValid)
            {
                var dv = UpdateFromViewModel(model);

                DataContext.SubmitChanges();

                model = DataContext.CustomFields.Where(o => o.RowId == model.RowId).Select(o => ConvertToViewModel(o)).Single();
            }

            return Json(new[] { model }.ToDataSourceResult(request, ModelState));
        }
        public ActionResult Destroy([DataSourceRequest]DataSourceRequest request, CustomFieldViewModel model)
        {
            if (ModelState.IsValid)
            {
                var dv = UpdateFromViewModel(model);

                DataContext.CustomFields.DeleteOnSubmit(dv);
                DataContext.SubmitChanges();
            }

            return Json(new[] { model }.ToDataSourceResult(request, ModelState));
        }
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
        private CustomField UpdateFromViewModel(CustomFieldViewModel model)
        {
            var dv = DataContext.CustomFields.Where(o => o.RowId == model.RowId).SingleOrDefault();
            if (dv == null)
            {
                dv = new CustomField();
                dv.RowId = (model.RowId == Guid.Empty) ? Guid.NewGuid() : model.RowId;
                dv.CreatedBy = Guid.Empty;
                dv.CreatedTime = DateTime.UtcNow;
                DataContext.CustomFields.InsertOnSubmit(dv);
            }
            else
            {
                dv.ModifiedBy = Guid.Empty;
                dv.ModifiedTime = DateTime.UtcNow;
            }
            dv.Name = model.Name;
            dv.Title = model.Title;
            dv.DataType = model.DataType;
            dv.EditorType = model.EditorType;
            dv.AddToNewProject = model.AddToNewProject;
            dv.DefaultSortOrder = model.DefaultSortOrder;
            dv.DefaultValue = model.DefaultValue;
            dv.RowVersion++;
            return dv;
        }
        #endregion Actions
    }
}
