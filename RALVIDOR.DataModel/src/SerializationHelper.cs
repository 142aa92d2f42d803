/*
 * Converts reference-type objects to and from compact bytes. Serializing writes them with Json.NET
 * as BSON and then GZip-compresses the result, and deserializing reverses both steps. A null input
 * gives a null result in either direction, and neither method keeps state.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Bson;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.IO.Compression;

namespace RALVIDOR.DataModel
{
    public class SerializationHelper
    {
        public static byte[] ToByteArray<T>(T value) where T : class
        {
            byte[] returnArray = null;

            if (value != null)
            {
                byte[] bson;
                using (MemoryStream ms = new MemoryStream())
                {
                    // Disposing the writer flushes the document and also closes ms.
                    // MemoryStream.ToArray still works on a closed stream, so bson is read after
                    // this using block.
                    using (BsonDataWriter writer = new BsonDataWriter(ms))
                    {
                        JsonSerializer serializer = new JsonSerializer();
                        serializer.Serialize(writer, value);
                    }
                    bson = ms.ToArray();
                }

                using (MemoryStream ms = new MemoryStream())
                {
                    // The gzip footer is written only when gz is disposed, so ms is read after
                    // this block; reading it earlier would give a truncated archive.
                    using (GZipStream gz = new GZipStream(ms, CompressionMode.Compress))
                    {
                        using (MemoryStream b = new MemoryStream(bson))
                        {
                            b.CopyTo(gz);
                        }
                    }
                    returnArray = ms.ToArray();
                }
            }

            return returnArray;
        }

        public static T FromByteArray<T>(byte[] value) where T : class
        {
            T result = default(T);

            if(value != null)
            {
                byte[] bson;
                using (MemoryStream ms = new MemoryStream(value))
                {
                    // Input that is not gzip data makes decompression throw InvalidDataException.
                    using (GZipStream gz = new GZipStream(ms, CompressionMode.Decompress))
                    {
                        using (MemoryStream b = new MemoryStream())
                        {
                            gz.CopyTo(b);
                            bson = b.ToArray();
                        }
                    }
                }

                using (BsonDataReader reader = new BsonDataReader(new MemoryStream(bson)))
                {
                    // A BSON document has no top-level array, so array and collection types must be
                    // read with ReadRootValueAsArray set or deserialization fails.
                    JsonSerializer serializer = new JsonSerializer();
                    // With the default resolver, arrays and list types resolve to
                    // JsonArrayContract. For example, List<Match> sets the flag while Match does
                    // not.
                    if (serializer.ContractResolver.ResolveContract(typeof(T)) is JsonArrayContract)
                    {
                        reader.ReadRootValueAsArray = true;
                    }
                    result = serializer.Deserialize<T>(reader);
                }
            }

            return result;
        }
    }
}
