/*
 * Carries a data store record as a data contract; Name and Path must be non-empty, and the audit
 * fields are flagged read-only.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace VelmeDor.SPiDER.Web.Models
{
    [Serializable]
    [DataContract]
    public class DataStoreViewModel
    {
        [DataMember]
        public Guid RowId { get; set; }

        [DataMember]
        [Required(AllowEmptyStrings = false)]
        public string Name { get; set; }

        [DataMember]
        [Required(AllowEmptyStrings = false)]
        public string Path { get; set; }

        /// <summary>
        /// AllocatedSize and UsageCount are plain ints with no range or read-only attribute, so
        /// clients may send any value, including zero or negatives.
        /// </summary>
        [DataMember]
        public int AllocatedSize { get; set; }

        [DataMember]
        public int UsageCount { get; set; }

        [DataMember]
        public int RowVersion { get; set; }

        [DataMember]
        [ReadOnly(true)]
        public Guid CreatedBy { get; set; }

        [DataMember]
        [ReadOnly(true)]
        public DateTime CreatedTime { get; set; }

        [DataMember]
        [ReadOnly(true)]
        public Guid? ModifiedBy { get; set; }

        [DataMember]
        [ReadOnly(true)]
        public DateTime? ModifiedTime { get; set; }
    }
}
