/*
 * Serves a Kendo grid's read, create, update and delete calls for the line annotations of one
 * inspection, answering each with JSON in the DataSourceResult shape. Every write goes through
 * UpdateFromViewModel, which loads the row by RowId or queues a new one, copies the edited fields
 * and stamps audit values. The action then calls SubmitChanges and maps the stored row back
 * through ConvertToViewModel, which adds hex colour text and lengths worked out from the two end
 * points.
 */
using VelmeDor.SPiDER.Data;
using VelmeDor.SPiDER.Web.Models;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Data.SqlClient;
using System.Data;
using System.Globalization;

namespace VelmeDor.SPiDER.Web.Controllers
{
    public class LinearAnnotationsController : DataContextControllerBase
    {
        public LinearAnnotationsController()
            : base()
        {
        }


        /// <summary>
        /// Kendo applies the request's filtering, sorting and paging to the entity query first, so
        /// request field names refer to entity columns and only the rows of the returned page are
        /// converted.
        /// </summary>
        public ActionResult Read([DataSourceRequest]DataSourceRequest request, Guid inspectionId)
        {
            DataSourceResult result = DataContext.LinearAnnotations
                .Where(o => o.InspectionId == inspectionId)
                .ToDataSourceResult(request);
        
            result.Data = result.Data.Cast<LinearAnnotation>().Select(o => ConvertToViewModel(o));
        
            return Json(result);
        }


        /// <summary>
        /// RowId is kept out of binding, so it arrives as Guid.Empty and UpdateFromViewModel gives
        /// the new row a fresh Guid.
        /// </summary>
        public ActionResult Create([DataSourceRequest]DataSourceRequest request, Guid inspectionId, [Bind(Exclude = "RowId")] LinearAnnotationViewModel model)
        {
            if (ModelState.IsValid)
            {
                var linearAnnotation = UpdateFromViewModel(model);
                // InspectionId comes from the action parameter, not the posted model, and must be
                // set before SubmitChanges so the insert carries it.
                linearAnnotation.InspectionId = inspectionId;

                DataContext.SubmitChanges();

                model = ConvertToViewModel(linearAnnotation);
            }

            // When validation fails the posted model goes back unchanged, and the ModelState
            // errors travel in the result for the grid to show.
            return Json(new[] { model }.ToDataSourceResult(request, ModelState));
        }


        public ActionResult Update([DataSourceRequest]DataSourceRequest request, LinearAnnotationViewModel model)
        {
            // An unknown RowId yields 404 before validation, so an update call never reaches the
            // insert branch of UpdateFromViewModel.
            if (!DataContext.LinearAnnotations.Any(o => o.RowId == model.RowId))
            {
                return HttpNotFound();
            }
            if (ModelState.IsValid)
            {
                UpdateFromViewModel(model);
                DataContext.SubmitChanges();

                // Reread from the data context so the response holds the stored values, such as
                // the incremented RowVersion and the modified stamp.
                model = DataContext.LinearAnnotations
                    .Where(o => o.RowId == model.RowId)
                    .Select(o => ConvertToViewModel(o))
                    .Single();
            }

            return Json(new[] { model }.ToDataSourceResult(request, ModelState));
        }


        public ActionResult Destroy([DataSourceRequest]DataSourceRequest request, LinearAnnotationViewModel model)
        {
            if (ModelState.IsValid)
            {
                // UpdateFromViewModel is used to get the tracked entity for RowId; it also
                // overwrites fields and stamps, but the row is deleted on the same SubmitChanges.
                var linearAnnotation = UpdateFromViewModel(model);
                DataContext.LinearAnnotations.DeleteOnSubmit(linearAnnotation);
                DataContext.SubmitChanges();
            }

            return Json(new object[] { model }.ToDataSourceResult(request, ModelState));
        }


        /// <summary>
        /// Colour becomes at least six upper-case hex digits, so 255 gives "0000FF". HLength is the
        /// X–Y plane distance, VLength the absolute Z difference and Length the 3D distance: ends
        /// (0,0,0) and (3,4,12) give 5, 12 and 13.
        /// </summary>
        private LinearAnnotationViewModel ConvertToViewModel(LinearAnnotation linearAnnotation)
        {
            return new LinearAnnotationViewModel
            {
                RowId = linearAnnotation.RowId,
                InspectionId = linearAnnotation.InspectionId,
                Name = linearAnnotation.Name,
                Position1X = linearAnnotation.Position1X,
                Position1Y = linearAnnotation.Position1Y,
                Position1Z = linearAnnotation.Position1Z,
                Position2X = linearAnnotation.Position2X,
                Position2Y = linearAnnotation.Position2Y,
                Position2Z = linearAnnotation.Position2Z,
                Size = linearAnnotation.Size,
                Color = linearAnnotation.Color.ToString("X6"),
                Notes = linearAnnotation.Notes,
                RowVersion = linearAnnotation.RowVersion,
                CreatedBy = linearAnnotation.CreatedBy,
                CreatedTime = linearAnnotation.CreatedTime,
                ModifiedBy = linearAnnotation.ModifiedBy,
                ModifiedTime = linearAnnotation.ModifiedTime,
                HLength = (float)Math.Sqrt(Math.Pow(linearAnnotation.Position2X - linearAnnotation.Position1X, 2) + Math.Pow(linearAnnotation.Position2Y - linearAnnotation.Position1Y, 2)),
                VLength = Math.Abs(linearAnnotation.Position2Z - linearAnnotation.Position1Z),
                Length = (float)Math.Sqrt(Math.Pow(linearAnnotation.Position2X - linearAnnotation.Position1X, 2) + Math.Pow(linearAnnotation.Position2Y - linearAnnotation.Position1Y, 2) + Math.Pow(linearAnnotation.Position2Z - linearAnnotation.Position1Z, 2))
            };
        }


        private LinearAnnotation UpdateFromViewModel(LinearAnnotationViewModel model)
        {
            LinearAnnotation linearAnnotation = DataContext.LinearAnnotations.Where(o => o.RowId == model.RowId).SingleOrDefault();
            if (linearAnnotation == null)
            {
                linearAnnotation = new LinearAnnotation();
                // Guid.Empty, as Create binds it, is replaced with a new Guid; any other RowId
                // that is not found is kept.
                linearAnnotation.RowId = (model.RowId == Guid.Empty) ? Guid.NewGuid() : model.RowId;
                linearAnnotation.CreatedBy = Guid.Empty;
                linearAnnotation.CreatedTime = DateTime.UtcNow;
                DataContext.LinearAnnotations.InsertOnSubmit(linearAnnotation);
            }
            else
            {
                linearAnnotation.ModifiedBy = Guid.Empty;
                linearAnnotation.ModifiedTime = DateTime.UtcNow;
            }

            linearAnnotation.Name = model.Name;
            linearAnnotation.Position1X = model.Position1X;
            linearAnnotation.Position1Y = model.Position1Y;
            linearAnnotation.Position1Z = model.Position1Z;
            linearAnnotation.Position2X = model.Position2X;
            linearAnnotation.Position2Y = model.Position2Y;
            linearAnnotation.Position2Z = model.Position2Z;
            linearAnnotation.Size = model.Size;
            // Only the last six characters are parsed as hex, so a leading "#" is ignored:
            // "#FF8000" gives 16744448. Fewer than six characters makes Substring throw, and
            // non-hex characters make Parse throw.
            linearAnnotation.Color = Int32.Parse(model.Color.Substring(model.Color.Length - 6), NumberStyles.AllowHexSpecifier);
            linearAnnotation.Notes = model.Notes;
            // Incremented on every call, for new and existing rows alike.
            linearAnnotation.RowVersion++;

            return linearAnnotation;
        }
    }
}
