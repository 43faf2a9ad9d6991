/*
 * Carries an inspection record as a data contract, linking it by Guid to a project, data store and
 * asset, along with file, recording-time and key-token details. Most fields are flagged read-only;
 * AssetId, ExternalId, Status and Metadata are the ones left editable. Unlike the other models
 * here, RowVersion is also marked read-only.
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
    public class InspectionViewModel
    {
        [DataMember]
        public Guid RowId { get; set; }

        [DataMember]
        [ReadOnly(true)]
        public Guid ProjectId { get; set; }

        [DataMember]
        [ReadOnly(true)]
        public Guid DataStoreId { get; set; }

        [DataMember]
        public Guid AssetId { get; set; }

        [DataMember]
        [ReadOnly(true)]
        public string FilePath { get; set; }

        [DataMember]
        [ReadOnly(true)]
        public long FileSize { get; set; }

        [DataMember]
        public string ExternalId { get; set; }

        [DataMember]
        [ReadOnly(true)]
        public DateTime RecordingStartTime { get; set; }

        [DataMember]
        [ReadOnly(true)]
        public DateTime RecordingFinishTime { get; set; }

        [DataMember]
        [ReadOnly(true)]
        public string ScannerPublicKeyToken { get; set; }

        [DataMember]
        [ReadOnly(true)]
        public string AppliancePublicKeyToken { get; set; }

        /// <summary>
        /// No Required or DisplayFormat attribute, so an empty status may bind as null under MVC's
        /// default binder.
        /// </summary>
        [DataMember]
        public string Status { get; set; }

        /// <summary>
        /// Marked read-only here, unlike the editable RowVersion on the other view models.
        /// </summary>
        [DataMember]
        [ReadOnly(true)]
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
        /// DataContractJsonSerializer writes a Dictionary&lt;string, string&gt; by default as an
        /// array of Key/Value objects, for example [{"Key":"a","Value":"b"}], not as a plain JSON
        /// object.
        /// </summary>
        [DataMember]
        public Dictionary<string, string> Metadata { get; set; }
    }
}
