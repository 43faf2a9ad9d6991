/*
 * Provides the grid endpoints for data store records, each holding a Name, a storage Path and an
 * AllocatedSize. Read runs the grid's DataSourceRequest against the DataStores table and converts
 * each entity on the resulting page. Create, Update and Destroy route the posted model through
 * UpdateFromViewModel and submit on the inherited DataContext. Each then answers with a single-row
 * DataSourceResult that includes any ModelState errors.
 */
using System;
using System.Data.SqlTypes;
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
    public class DataStoresController : DataContextControllerBase
    {
        #region Initialization
        public DataStoresController()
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
            var result = DataContext.DataStores.ToDataSourceResult(request);
            // Cast turns the non-generic page data back into entities, so only the requested page
            // is converted.
            result.Data = result.Data.Cast<VelmeDor.SPiDER.Data.DataStore>().Select(o => ConvertToViewModel(o));
            return Json(result);
        }
        /// <summary>
        /// RowId is not bound on create, so UpdateFromViewModel treats the record as new and issues
        /// a fresh key.
        /// </summary>
        public ActionResult Create([DataSourceRequest]DataSourceRequest request, [Bind(Exclude = "RowId")]DataStoreViewModel model)
        {
            if (ModelState.IsValid)
            {
                var dataStore = UpdateFromViewModel(model);

                DataContext.SubmitChanges();

                model = ConvertToViewModel(dataStore);
            }

            return Json(new[] { model }.ToDataSourceResult(request, ModelState));
        }
        public ActionResult Update([DataSourceRequest]DataSourceRequest request, DataStoreViewModel model)
        {
            if (ModelState.IsValid)
            {
                UpdateFromViewModel(model);

                DataContext.SubmitChanges();

                // Re-reading after SubmitChanges returns the server-maintained values, such as
                // RowVersion and ModifiedTime, alongside the edited fields.
                model = DataContext.DataStores.Where(o => o.RowId == model.RowId).Select(o => ConvertToViewModel(o)).Single();
            }

            return Json(new[] { model }.ToDataSourceResult(request, ModelState));
        }
        public ActionResult Destroy([DataSourceRequest]DataSourceRequest request, DataStoreViewModel model)
        {
            if (ModelState.IsValid)
            {
                // UpdateFromViewModel supplies the entity to delete, after copying the posted
                // fields onto it and bumping its RowVersion.
                var dataStore = UpdateFromViewModel(model);

                DataContext.DataStores.DeleteOnSubmit(dataStore);
                DataContext.SubmitChanges();
            }

            return Json(new[] { model }.ToDataSourceResult(request, ModelState));
        }
        private DataStoreViewModel ConvertToViewModel(DataStore dataStore)
        {
            // UsageCount is the number of ProjectDataStores linked to this store, read from the
            // association each time a row is converted.
            var model = new DataStoreViewModel()
            {
                RowId = dataStore.RowId,
                Name = dataStore.Name,
                Path = dataStore.Path,
                AllocatedSize = dataStore.AllocatedSize,
                UsageCount = dataStore.ProjectDataStores.Count,
                RowVersion = dataStore.RowVersion,
                CreatedBy = dataStore.CreatedBy,
                CreatedTime = dataStore.CreatedTime,
                ModifiedBy = dataStore.ModifiedBy,
                ModifiedTime = dataStore.ModifiedTime
            };
            return model;
        }
        /// <summary>
        /// Produces a tracked entity without saving it. An unknown RowId queues an insert with
        /// creation stamps, and a known one gets modification stamps. Only Name, Path and
        /// AllocatedSize are taken from the model; UsageCount is never written back.
        /// </summary>
        private DataStore UpdateFromViewModel(DataStoreViewModel model)
        {
            var dataStore = DataContext.DataStores.Where(o => o.RowId == model.RowId).SingleOrDefault();
            if (dataStore == null)
            {
                dataStore = new DataStore();
                dataStore.RowId = (model.RowId == Guid.Empty) ? Guid.NewGuid() : model.RowId;
                dataStore.CreatedBy = Guid.Empty;
                dataStore.CreatedTime = DateTime.UtcNow;
                DataContext.DataStores.InsertOnSubmit(dataStore);
            }
            else
            {
                dataStore.ModifiedBy = Guid.Empty;
                dataStore.ModifiedTime = DateTime.UtcNow;
            }
            dataStore.Name = model.Name;
            dataStore.Path = model.Path;
            dataStore.AllocatedSize = model.AllocatedSize;
            // Raised by one on each call, whether the row is being inserted or edited.
            dataStore.RowVersion++;
            return dataStore;
        }
        #endregion Actions
    }
}
