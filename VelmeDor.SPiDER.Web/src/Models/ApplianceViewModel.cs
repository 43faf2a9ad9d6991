/*
 * Carries an appliance record to and from clients as a data contract, so every property marked
 * DataMember appears in JSON. Name and Address must be non-empty strings. Properties marked
 * ReadOnly(true), such as the status, key, serial and audit fields, are flagged read-only in model
 * metadata, while the name, address, update interval and RowVersion stay editable.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace VelmeDor.SPiDER.Web.Models
{
    [Serializable]
    [DataContract]
    public class ApplianceViewModel
    {
        [DataMember]
        public Guid RowId { get; set; }

        [DataMember]
        [Required(AllowEmptyStrings = false)]
        public string Name { get; set; }

        [DataMember]
        [Required(AllowEmptyStrings = false)]
        public string Address { get; set; }

        /// <summary>
        /// A plain int with no range attribute, so zero or negative values are accepted here.
        /// </summary>
        [DataMember]
        public int UpdateInterval { get; set; }

        [DataMember]
        [ReadOnly (true)]
        public DateTime? LastUpdateTime { get; set; }

        [DataMember]
        [ReadOnly (true)]
        public long? DataVolumeBytesFree { get; set; }

        /// <summary>
        /// Keeps an empty posted status as "" rather than null when bound by MVC's default binder.
        /// </summary>
        [DataMember]
        [DisplayFormat (ConvertEmptyStringToNull = false)]
        [ReadOnly (true)]
        public string Status { get; set; }

        [DataMember]
        [ReadOnly (true)]
        public string PublicKey { get; set; }

        [DataMember]
        [ReadOnly (true)]
        public string PublicKeyToken { get; set; }

        [DataMember]
        [ReadOnly (true)]
        public string SerialNumber { get; set; }

        [DataMember]
        [ReadOnly (true)]
        public string SoftwareVersion { get; set; }

        /// <summary>
        /// Unlike the audit fields it is not marked read-only, so the value a client sends back
        /// with an edit is bound.
        /// </summary>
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
