/*
 * Carries a line annotation on an inspection as a data contract: two 3D endpoints, a size, a color
 * and notes, plus three read-only lengths. Name must be non-empty; InspectionId and the audit
 * fields are flagged read-only. The length properties are plain stored values, so they hold
 * whatever the producer set.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace VelmeDor.SPiDER.Web.Models
{
    [Serializable]
    [DataContract]
    public class LinearAnnotationViewModel
    {
        [DataMember]
        public Guid RowId { get; set; }

        [DataMember]
        [ReadOnly (true)]
        public Guid InspectionId { get; set; }

        [DataMember]
        [Required (AllowEmptyStrings = false)]
        public string Name { get; set; }

        /// <summary>
        /// Position1X/Y/Z and Position2X/Y/Z are the two endpoints, each a separate float with no
        /// range attribute.
        /// </summary>
        [DataMember]
        public float Position1X { get; set; }

        [DataMember]
        public float Position1Y { get; set; }

        [DataMember]
        public float Position1Z { get; set; }

        [DataMember]
        public float Position2X { get; set; }

        [DataMember]
        public float Position2Y { get; set; }

        [DataMember]
        public float Position2Z { get; set; }

        [DataMember]
        public float Size { get; set; }

        /// <summary>
        /// A free-form string; no color format is checked here.
        /// </summary>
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
        /// HLength, VLength and Length are auto-properties with no computation, so changing either
        /// endpoint does not update them.
        /// </summary>
        [DataMember]
        [ReadOnly (true)]
        public float HLength { get; set; }

        [DataMember]
        [ReadOnly (true)]
        public float VLength { get; set; }

        [DataMember]
        [ReadOnly (true)]
        public float Length { get; set; }
    }
}
