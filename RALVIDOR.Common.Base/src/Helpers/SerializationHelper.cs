/*
 * Turns an object into a gzip-compressed BSON byte array and back, using Newtonsoft.Json's BSON
 * reader and writer with default serializer settings. ToByteArray serializes and then compresses;
 * FromByteArray decompresses and then deserializes, so it reads only data in that same format. A
 * null input gives a null result in both directions.
 */
using System;
using System.IO;

namespace RALVIDOR.Common.Base.Helpers
{
    public class SerializationHelper
    {
        public static byte[] ToByteArray<T>(T value)
            where T : class
        {
            byte[] result = null;

            if (value != null)
            {
                byte[] buffer;
                using (var bs = new MemoryStream())
                {
                    // The writer is disposed before bs.ToArray so that its buffered BSON is
                    // flushed into the stream.
                    using (var writer = new Newtonsoft.Json.Bson.BsonDataWriter(bs))
                    {
                        var serializer = new Newtonsoft.Json.JsonSerializer();
                        serializer.Serialize(writer, value);
                    }
                    buffer = bs.ToArray();
                }
                using (var ms = new MemoryStream())
                {
                    // The GZipStream must be disposed before ms.ToArray, because compression
                    // writes its final block and trailer on disposal. Reading the array earlier
                    // would give a truncated archive.
                    using (var gzip = new System.IO.Compression.GZipStream(ms, System.IO.Compression.CompressionMode.Compress)) 
                    using (var rs = new MemoryStream(buffer)) { rs.CopyTo(gzip); }

                    result = ms.ToArray();
                }
            }

            return result;
        }

        public static T FromByteArray<T>(byte[] value)
            where T : class
        {
            T result = default(T);

            if (value != null)
            {
                byte[] inBuffer;
                using (var ms = new MemoryStream(value))
                {
                    using (var gzip = new System.IO.Compression.GZipStream(ms, System.IO.Compression.CompressionMode.Decompress))
                    using (var rs = new MemoryStream()) {
                        gzip.CopyTo(rs);
                        inBuffer = rs.ToArray();
                    }
                }

                var bs = new MemoryStream(inBuffer);
                using (var reader = new Newtonsoft.Json.Bson.BsonDataReader(bs))
                {
                    // Array and collection types need ReadRootValueAsArray, because the BSON root
                    // is otherwise read as an object.
                    var serializer = new Newtonsoft.Json.JsonSerializer();
                    if (serializer.ContractResolver.ResolveContract(typeof(T)) is Newtonsoft.Json.Serialization.JsonArrayContract)
                        reader.ReadRootValueAsArray = true;

                    result = serializer.Deserialize<T>(reader);
                }
            }

            return result;
        }
    }
}
