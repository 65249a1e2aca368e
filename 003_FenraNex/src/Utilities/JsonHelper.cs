using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Runtime.Serialization.Json;


namespace RealPresenceContent.Utilities
{
    public class JsonHelper
    {
        /// <summary>
        /// Serialize an object to Json with DataContractJsonSerializer.
        /// </summary>
        /// <param name="dataObject">Object to be serialized.</param>
        /// <returns>Json string of the input object.</returns>
        public static string ConvertToJson(object dataObject)
        {
            string result = string.Empty;
            using (MemoryStream ms = new MemoryStream())
            {
                // Uses the runtime type rather than the declared type, so derived members are
                // written. A null dataObject throws here.
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(dataObject.GetType());
                serializer.WriteObject(ms, dataObject);
                // The serializer writes UTF-8 bytes, which are decoded back with the same
                // encoding.
                result = Encoding.UTF8.GetString(ms.ToArray());
            }
            return result;
        }

        /// <summary>
        /// Parser Json response from server.
        /// </summary>
        /// <param name="jsonStr">Json string to be parsed.</param>
        /// <param name="objectType">Type to be parsed.</param>
        /// <returns>An object created from input json string.</returns>
        public static object ParseDetailResponse(string jsonStr, Type objectType)
        {
            object result = null;
            // Null or empty input returns null without parsing. Malformed JSON still throws from
            // ReadObject.
            if (!string.IsNullOrEmpty(jsonStr))
            {
                using (MemoryStream ms = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(jsonStr)))
                {
                    // objectType must match the JSON's shape. The result is an instance of
                    // objectType and must be cast by the caller.
                    DataContractJsonSerializer serializer = new DataContractJsonSerializer(objectType);
                    result = serializer.ReadObject(ms);
                }
            }
            return result;
        }
    }
}
