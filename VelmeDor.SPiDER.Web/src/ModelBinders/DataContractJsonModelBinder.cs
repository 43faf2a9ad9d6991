/*
 * Binds an action parameter by reading the raw string posted under the parameter's name and
 * deserializing it as JSON into the parameter's declared type with DataContractJsonSerializer. It
 * does not check the data annotation attributes on the model.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Web.Mvc;

namespace VelmeDor.SPiDER.Web.ModelBinders
{
    public sealed class DataContractJsonModelBinder :
        IModelBinder
    {
        public DataContractJsonModelBinder ()
        {
        }

        public Object BindModel (ControllerContext controllerContext, ModelBindingContext modelBindingContext)
        {
            try
            {
                Type type = modelBindingContext.ModelType;

                DataContractJsonSerializer serializer = new DataContractJsonSerializer (type);

                // The whole posted value is treated as one JSON document and encoded as UTF-8 for
                // the serializer.
                String json = modelBindingContext.ValueProvider.GetValue (modelBindingContext.ModelName).AttemptedValue;

                using (MemoryStream stream = new MemoryStream (Encoding.UTF8.GetBytes (json)))
                {
                    return serializer.ReadObject (stream);
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as malformed JSON or no value posted under this name, becomes
                // a model-level error with an empty key; the action then receives null and
                // ModelState.IsValid is false.
                modelBindingContext.ModelState.AddModelError ("", ex);
                return null;
            }
        }
    }
}
