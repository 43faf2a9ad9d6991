/*
 * Carries a point annotation on an inspection as a data contract: one 3D position, type, size,
 * color and notes. Name must be non-empty, while Type and Notes keep empty strings as "".
 * ClockPosition and Depth sit outside the contract.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace VelmeDor.SPiDER.Web.Models
{
    [Serializable]
    [DataContract]
    public class PointAnnotationViewModel
    {
        [DataMember]
        public Guid RowId { get; set; }

        [DataMember]
        [ReadOnly (true)]
        public Guid InspectionId { get; set; }

        [DataMember]
        [Required (AllowEmptyStrings = false)]
        public string Name { get; set; }

        [DataMember]
        [DisplayFormat (ConvertEmptyStringToNull = false)]
        public string Type { get; set; }

        /// <summary>
        /// PositionX, PositionY and PositionZ are independent floats with no range attributes.
        /// </summary>
        [DataMember]
        public float PositionX { get; set; }

        [DataMember]
        public float PositionY { get; set; }

        [DataMember]
        public float PositionZ { get; set; }

        [DataMember]
        public float Size { get; set; }

        [DataMember]
        public string Color { get; set; }

        [DataMember]
        [DisplayFormat (ConvertEmptyStringToNull = false)]
        public string Notes { get; set; }

        [DataMember]
        public int RowVersion { get; set; }

        [DataMember]
        [ReadOnly (true)]
        public Guid CreatedBy { get; set; }

        [DataMember]
        [ReadOnly (true)]
        public DateTime CreatedTime { get; set; }

        [DataMember]
        [ReadOnly (true)]
        public Guid? ModifiedBy { get; set; }

        [DataMember]
        [ReadOnly (true)]
        public DateTime? ModifiedTime { get; set; }

        /// <summary>
        /// ClockPosition and Depth have no DataMember, so JSON produced or read by the data
        /// contract serializer leaves them out, while MVC's default binder and views can still use
        /// them.
        /// </summary>
        public float ClockPosition { get; set; }

        public float Depth { get; set; }
    }
}
