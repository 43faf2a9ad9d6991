/*
 * Carries a project record as a data contract, with its data stores nested as DataStoreViewModel
 * items. Name, ShortName and TimeZone must be non-empty, while OutputFileName, DeliverableFileName
 * and DefaultUnits keep empty strings as "". CustomFields is excluded from the contract. The class
 * is sealed, unlike most of the other view models here.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace VelmeDor.SPiDER.Web.Models
{
    [Serializable]
    [DataContract]
    public sealed class ProjectViewModel
    {
        [DataMember]
        public Guid RowId
        { get; set; }

        [DataMember]
        [Required(AllowEmptyStrings = false)]
        public string Name { get; set; }

        [DataMember]
        [Required(AllowEmptyStrings = false)]
        public string ShortName { get; set; }

        [DataMember]
        public string ExternalId { get; set; }

        [DataMember]
        [DisplayFormat (ConvertEmptyStringToNull = false)]
        public string OutputFileName { get; set; }

        [DataMember]
        [DisplayFormat (ConvertEmptyStringToNull = false)]
        public string DeliverableFileName { get; set; }

        /// <summary>
        /// Only required to be non-empty; no time zone format is validated here.
        /// </summary>
        [DataMember]
        [Required(AllowEmptyStrings = false)]
        public string TimeZone { get; set; }

        [DataMember]
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string DefaultUnits { get; set; }

        /// <summary>
        /// A plain bool, so an omitted value binds as false.
        /// </summary>
        [DataMember]
        public bool DefaultProject { get; set; }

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

        /// <summary>
        /// Serialized with the project, so each data store's own members travel nested inside the
        /// project JSON; it stays null when none were assigned.
        /// </summary>
        [DataMember]
        public IEnumerable<DataStoreViewModel> DataStores { get; set; }

        /// <summary>
        /// Lacks DataMember, so the data contract JSON never includes the custom fields even when
        /// this list is filled.
        /// </summary>
        public IEnumerable<CustomFieldViewModel> CustomFields { get; set; }
    }
}
