/*
 * Serves a Kendo grid for appliance records. Read applies the grid's DataSourceRequest to the
 * Appliances table and maps each returned entity to an ApplianceViewModel. Create, Update and
 * Destroy each take one posted view model and answer with a one-row DataSourceResult that carries
 * the model and any ModelState errors. All three writes go through UpdateFromViewModel, which
 * finds the entity by RowId or queues a new one, copies the editable fields and stamps audit
 * values. The action then calls SubmitChanges on the inherited DataContext, and Create and Update
 * convert the saved entity back so the grid receives the server-set values.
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
    public sealed class AppliancesController : DataContextControllerBase
    {
        #region Initialization
        public AppliancesController()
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
            // ToDataSourceResult applies the request's paging, sorting and filtering to the
            // queryable table, so only the requested page is mapped. Data comes back as a
            // non-generic sequence, which is why Cast is needed before the Select.
            var result = DataContext.Appliances.ToDataSourceResult(request);
            result.Data = result.Data.Cast<VelmeDor.SPiDER.Data.Appliance>().Select(o => ConvertToViewModel(o));
            return Json(result);
        }
        /// <summary>
        /// RowId is excluded from binding, so it stays Guid.Empty and UpdateFromViewModel assigns a
        /// fresh Guid when no row has that key.
        /// </summary>
        public ActionResult Create([DataSourceRequest]DataSourceRequest request, [Bind(Exclude = "RowId")]ApplianceViewModel model)
        {
            if (ModelState.IsValid)
            {
                var appliance = UpdateFromViewModel(model);

                // Every appliance created here starts as PENDING. The grid cannot set Status,
                // because UpdateFromViewModel never copies it.
                appliance.Status = "PENDING";

                DataContext.SubmitChanges();

                model = ConvertToViewModel(appliance);
            }

            // When validation fails, nothing is saved and the posted model is echoed back with the
            // ModelState errors for the grid to show.
            return Json(new[] { model }.ToDataSourceResult(request, ModelState));
        }
        public ActionResult Update([DataSourceRequest]DataSourceRequest request, ApplianceViewModel model)
        {
            if (ModelState.IsValid)
            {
                var appliance = UpdateFromViewModel(model);

                DataContext.SubmitChanges();

                model = ConvertToViewModel(appliance);
            }

            return Json(new[] { model }.ToDataSourceResult(request, ModelState));
        }
        public ActionResult Destroy([DataSourceRequest]DataSourceRequest request, ApplianceViewModel model)
        {
            if (ModelState.IsValid)
            {
                // The entity is fetched through UpdateFromViewModel, so the posted fields and the
                // RowVersion increment are applied to it before the delete is queued.
                var appliance = UpdateFromViewModel(model);

                DataContext.Appliances.DeleteOnSubmit(appliance);
                DataContext.SubmitChanges();
            }

            return Json(new[] { model }.ToDataSourceResult(request, ModelState));
        }
        private ApplianceViewModel ConvertToViewModel(Appliance appliance)
        {
            var model = new ApplianceViewModel();
            model.RowId = appliance.RowId;
            model.Name = appliance.Name;
            model.Address = appliance.Address;
            model.UpdateInterval = appliance.UpdateInterval;
            model.LastUpdateTime = appliance.LastUpdateTime;
            model.Status = appliance.Status;
            model.DataVolumeBytesFree = appliance.DataVolumeBytesFree;
            // A null key becomes the Base64 form of a zero-length array, so these view model
            // properties are never null.
            model.PublicKey = Convert.ToBase64String(appliance.PublicKey?.ToArray() ?? new Byte[0]);
            model.PublicKeyToken = Convert.ToBase64String(appliance.PublicKeyToken?.ToArray() ?? new Byte[0]);
            model.SerialNumber = appliance.SerialNumber;
            model.SoftwareVersion = appliance.SoftwareVersion;
            model.RowVersion = appliance.RowVersion;
            model.CreatedBy = appliance.CreatedBy;
            model.CreatedTime = appliance.CreatedTime;
            model.ModifiedBy = appliance.ModifiedBy;
            model.ModifiedTime = appliance.ModifiedTime;
            return model;
        }
        /// <summary>
        /// Returns a tracked entity without saving it, so the caller must call SubmitChanges. Only
        /// Name, Address and UpdateInterval come from the view model; status, keys, serial number,
        /// software version and volume data stay as stored.
        /// </summary>
        private Appliance UpdateFromViewModel(ApplianceViewModel model)
        {
            var appliance = DataContext.Appliances.Where(o => o.RowId == model.RowId).SingleOrDefault();
            if (appliance == null)
            {
                appliance = new Appliance();
                appliance.RowId = (model.RowId == Guid.Empty) ? Guid.NewGuid() : model.RowId;
                // Audit user ids are written as Guid.Empty on both insert and modify; only the UTC
                // timestamps carry information.
                appliance.CreatedBy = Guid.Empty;
                appliance.CreatedTime = DateTime.UtcNow;
                DataContext.Appliances.InsertOnSubmit(appliance);
            }
            else
            {
                appliance.ModifiedBy = Guid.Empty;
                appliance.ModifiedTime = DateTime.UtcNow;
            }
            appliance.Name = model.Name;
            appliance.Address = model.Address;
            appliance.UpdateInterval = model.UpdateInterval;
            // Incremented on every call, for inserts as well as edits, so a new row is saved one
            // past the entity's default value.
            appliance.RowVersion++;
            return appliance;
        }
        #endregion Actions
    }
}
