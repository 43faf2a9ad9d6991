/*
 * Handles a Kendo grid's read, create, update and delete calls for the point annotations of one
 * inspection, answering each with JSON in the DataSourceResult shape. Each write passes through
 * UpdateFromViewModel, which finds the row by RowId or queues an insert, copies the position,
 * type, size, colour and notes, and stamps audit values before the action calls SubmitChanges.
 * Rows go back to the grid through ConvertToViewModel, which turns the integer colour into hex
 * text.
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
    public class PointAnnotationsController : DataContextControllerBase
    {
        public PointAnnotationsController()
            : base()
        {
        }


        /// <summary>
        /// Paging, sorting and filtering from the request run on the entity query, and only the
        /// resulting page is mapped to view models.
        /// </summary>
        public ActionResult Read([DataSourceRequest]DataSourceRequest request, Guid inspectionId)
        {
            DataSourceResult result = DataContext.PointAnnotations
                .Where(o => o.InspectionId == inspectionId)
                .ToDataSourceResult(request);
        
            result.Data = result.Data.Cast<PointAnnotation>().Select(o => ConvertToViewModel(o));
        
            return Json(result);
        }


        /// <summary>
        /// With RowId excluded from binding the model holds Guid.Empty, which makes
        /// UpdateFromViewModel create a row under a new Guid; the inspection is attached before
        /// saving.
        /// </summary>
        public ActionResult Create([DataSourceRequest]DataSourceRequest request, Guid inspectionId, [Bind(Exclude = "RowId")] PointAnnotationViewModel model)
        {
            if (ModelState.IsValid)
            {
                var pointAnnotation = UpdateFromViewModel(model);
                pointAnnotation.InspectionId = inspectionId;

                DataContext.SubmitChanges();

                // Mapped again so the grid learns the generated RowId and the created stamp.
                model = ConvertToViewModel(pointAnnotation);
            }

            return Json(new[] { model }.ToDataSourceResult(request, ModelState));
        }


        public ActionResult Update([DataSourceRequest]DataSourceRequest request, PointAnnotationViewModel model)
        {
            // Returning 404 here keeps an update for a missing RowId from inserting a new row.
            if (!DataContext.PointAnnotations.Any(o => o.RowId == model.RowId))
            {
                return HttpNotFound();
            }
            if (ModelState.IsValid)
            {
                UpdateFromViewModel(model);
                DataContext.SubmitChanges();

                // Read back after saving so the reply reflects the stored RowVersion and modified
                // stamp.
                model = DataContext.PointAnnotations
                    .Where(o => o.RowId == model.RowId)
                    .Select(o => ConvertToViewModel(o))
                    .Single();
            }

            return Json(new[] { model }.ToDataSourceResult(request, ModelState));
        }


        public ActionResult Destroy([DataSourceRequest]DataSourceRequest request, PointAnnotationViewModel model)
        {
            if (ModelState.IsValid)
            {
                // The entity is fetched through UpdateFromViewModel, which also rewrites its
                // fields before DeleteOnSubmit removes it on the same submit.
                var pointAnnotation = UpdateFromViewModel(model);
                DataContext.PointAnnotations.DeleteOnSubmit(pointAnnotation);
                DataContext.SubmitChanges();
            }

            return Json(new object[] { model }.ToDataSourceResult(request, ModelState));
        }


        /// <summary>
        /// Color is formatted as at least six upper-case hex digits, e.g. 16744448 gives "FF8000".
        /// </summary>
        private PointAnnotationViewModel ConvertToViewModel(PointAnnotation pointAnnotation)
        {
            return new PointAnnotationViewModel
            {
                RowId = pointAnnotation.RowId,
                InspectionId = pointAnnotation.InspectionId,
                Name = pointAnnotation.Name,
                Type = pointAnnotation.Type,
                PositionX = pointAnnotation.PositionX,
                PositionY = pointAnnotation.PositionY,
                PositionZ = pointAnnotation.PositionZ,
                Size = pointAnnotation.Size,
                Color = pointAnnotation.Color.ToString("X6"),
                Notes = pointAnnotation.Notes,
                RowVersion = pointAnnotation.RowVersion,
                CreatedBy = pointAnnotation.CreatedBy,
                CreatedTime = pointAnnotation.CreatedTime,
                ModifiedBy = pointAnnotation.ModifiedBy,
                ModifiedTime = pointAnnotation.ModifiedTime
            };
        }


        private PointAnnotation UpdateFromViewModel(PointAnnotationViewModel model)
        {
            // A null result means no row has this RowId and picks the insert branch.
            PointAnnotation pointAnnotation = DataContext.PointAnnotations.Where(o => o.RowId == model.RowId).SingleOrDefault();
            if (pointAnnotation == null)
            {
                pointAnnotation = new PointAnnotation();
                // An empty RowId gets a new Guid; a non-empty one that was not found is used as
                // given.
                pointAnnotation.RowId = (model.RowId == Guid.Empty) ? Guid.NewGuid() : model.RowId;
                pointAnnotation.CreatedBy = Guid.Empty;
                pointAnnotation.CreatedTime = DateTime.UtcNow;
                // Queued only; the row is written by the caller's SubmitChanges.
                DataContext.PointAnnotations.InsertOnSubmit(pointAnnotation);
            }
            else
            {
                pointAnnotation.ModifiedBy = Guid.Empty;
                pointAnnotation.ModifiedTime = DateTime.UtcNow;
            }

            pointAnnotation.Name = model.Name;
            pointAnnotation.Type = model.Type;
            pointAnnotation.PositionX = model.PositionX;
            pointAnnotation.PositionY = model.PositionY;
            pointAnnotation.PositionZ = model.PositionZ;
            pointAnnotation.Size = model.Size;
            // Parses just the last six characters as hex, so "#0000FF" gives 255; shorter text
            // makes Substring throw and non-hex text makes Parse throw.
            pointAnnotation.Color = Int32.Parse(model.Color.Substring(model.Color.Length - 6), NumberStyles.AllowHexSpecifier);
            pointAnnotation.Notes = model.Notes;
            // Raised on each call, whether the row is new or existing.
            pointAnnotation.RowVersion++;

            return pointAnnotation;
        }
    }
}
