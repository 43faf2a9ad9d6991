/*
 * Carries a custom field definition as a data contract; Name and DataType must be non-empty, while
 * Title and EditorType keep empty strings as "" instead of null. Audit fields are flagged
 * read-only and RowVersion is editable.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace VelmeDor.SPiDER.Web.Models
{
    [Serializable]
    [DataContract]
    public class CustomFieldViewModel
    {
        [DataMember]
        public Guid RowId { get; set; }

        [DataMember]
        [Required (AllowEmptyStrings = false)]
        public string Name { get; set; }

        [DataMember]
        [DisplayFormat (ConvertEmptyStringToNull = false)]
        public string Title { get; set; }

        [DataMember]
        [Required (AllowEmptyStrings = false)]
        public string DataType { get; set; }

        [DataMember]
        [DisplayFormat (ConvertEmptyStringToNull = false)]
        public string EditorType { get; set; }

        /// <summary>
        /// A plain bool, so an omitted value binds as false.
        /// </summary>
        [DataMember]
        public bool AddToNewProject { get; set; }

        [DataMember]
        public int DefaultSortOrder { get; set; }

        /// <summary>
        /// Has no DataMember, so with DataContract on the class the JSON serializer leaves
        /// DefaultValue out when writing and ignores it when reading.
        /// </summary>
        [DisplayFormat (ConvertEmptyStringToNull = false)]
        public string DefaultValue { get; set; }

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
        public Guid ? ModifiedBy { get; set; }

        [DataMember]
        [ReadOnly (true)]
        public DateTime ? ModifiedTime { get; set; }
    }

}
