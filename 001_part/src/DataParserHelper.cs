using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace WelreTro.Data
{
    /// <summary>
    /// Reads the record text of server replies.
    /// </summary>
    public static class DataParserHelper
    {
        /// <summary>
        /// Origin of the second counts that the server and the databases use for times.
        /// </summary>
        public static readonly DateTime Epoch = new DateTime(1970, 1, 1);

        /// <summary>
        /// Decodes a JSON array of objects into records, matching members by property name.
        /// Empty text gives an empty list.
        /// </summary>
        public static List<T> DecodeArray<T>(string data) where T : new()
        {
            List<T> list = null;
            if (!string.IsNullOrEmpty(data))
            {
                list = JsonConvert.DeserializeObject<List<T>>(data);
            }
            return list ?? new List<T>();
        }
    }
}
