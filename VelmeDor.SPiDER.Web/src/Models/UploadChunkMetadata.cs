/*
 * Describes one chunk of a chunked file upload, mapping the lower camel case JSON keys onto
 * properties through DataMember names so the data contract serializer can read them.
 */
using System.Runtime.Serialization;

namespace VelmeDor.SPiDER.Web.Models
{
    [DataContract]
    public sealed class UploadChunkMetadata
    {
        /// <summary>
        /// The JSON key "uploadUid" fills FileId, so the property name and the wire name differ.
        /// </summary>
        [DataMember(Name = "uploadUid")]
        public string FileId { get; set; }

        [DataMember(Name = "fileName")]
        public string FileName { get; set; }

        [DataMember(Name = "relativePath")]
        public string RelativePath { get; set; }

        [DataMember(Name = "contentType")]
        public string ContentType { get; set; }

        /// <summary>
        /// ChunkIndex, TotalChunks and TotalFileSize are longs, so large counts and sizes do not
        /// overflow an int.
        /// </summary>
        [DataMember(Name = "chunkIndex")]
        public long ChunkIndex { get; set; }

        [DataMember(Name = "totalChunks")]
        public long TotalChunks { get; set; }

        [DataMember(Name = "totalFileSize")]
        public long TotalFileSize { get; set; }
    }
}
