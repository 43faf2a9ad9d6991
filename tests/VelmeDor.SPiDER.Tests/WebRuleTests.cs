/*
 * Tests two web helpers directly, without the site: PartialFileStream, which reads a window of
 * another stream, and DataContractJsonModelBinder, which turns a JSON form value into an upload
 * chunk model. Bind builds the binding context by hand from a form holding an optional metadata
 * value.
 */
using System;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Text;
using System.Web.Mvc;
using VelmeDor.SPiDER.Web.Controllers;
using VelmeDor.SPiDER.Web.ModelBinders;
using VelmeDor.SPiDER.Web.Models;
using Xunit;

namespace VelmeDor.SPiDER.Tests
{
    public class WebRuleTests
    {
        [Fact]
        public void PartialFileStreamReadsFromItsOffsetUpToItsLength()
        {
            var path = Path.GetTempFileName();
            File.WriteAllText(path, "0123456789");
            Func<PartialFileStream, string> read = stream =>
            {
                using (var reader = new StreamReader(stream)) return reader.ReadToEnd();
            };
            // Offset 3 with length 3 reads '345'; with no length it reads to the end, '3456789'.
            Assert.Equal("345", read(new PartialFileStream(File.OpenRead(path), 3, 3)));
            Assert.Equal("3456789", read(new PartialFileStream(File.OpenRead(path), 3)));
        }

        private static object Bind(string metadata, ModelStateDictionary modelState)
        {
            var form = new NameValueCollection();
            // A null metadata leaves the key out of the form, so the binder finds no value.
            if (metadata != null) form.Add("metadata", metadata);
            var context = new ModelBindingContext
            {
                ModelName = "metadata",
                ModelMetadata = ModelMetadataProviders.Current.GetMetadataForType(null, typeof(UploadChunkMetadata)),
                ModelState = modelState,
                ValueProvider = new NameValueCollectionValueProvider(form, CultureInfo.InvariantCulture),
            };
            return new DataContractJsonModelBinder().BindModel(new ControllerContext(), context);
        }

        [Fact]
        public void JsonBinderReadsTheDataContractAndReportsAMissingValue()
        {
            var modelState = new ModelStateDictionary();
            // JSON names come from the data contract: uploadUid is bound to FileId.
            var metadata = (UploadChunkMetadata)Bind("{\"uploadUid\":\"u\",\"fileName\":\"f.bin\",\"chunkIndex\":2,\"totalChunks\":3,\"totalFileSize\":9}", modelState);
            Assert.True(modelState.IsValid);
            Assert.Equal("u", metadata.FileId);
            Assert.Equal(2, metadata.ChunkIndex);
            Assert.Equal(3, metadata.TotalChunks);

            // The same ModelStateDictionary is reused; with no value the binder answers null and
            // records an error, so IsValid turns false.
            Assert.Null(Bind(null, modelState));
            Assert.False(modelState.IsValid);
        }
    }
}
