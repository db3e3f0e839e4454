/*
 * Extension methods that turn any object into bytes and back with BinaryFormatter through an
 * in-memory stream. A null object gives null bytes, and null bytes give a null object.
 */
using System.Linq;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace System
{
    public static class ObjectExt
    {
        public static byte[] Serialize(this object obj)
        {
            byte[] objBytes = null;
            if (obj != null)
            {
                BinaryFormatter bf = new BinaryFormatter();
                using (MemoryStream ms = new MemoryStream())
                {
                    // Throws SerializationException if any type in the object graph is not
                    // serializable.
                    bf.Serialize(ms, obj);
                    objBytes = ms.ToArray();
                }
            }
            return objBytes;
        }

        public static object Deserialize(this byte[] obj)
        {
            object objData = null;
            if (obj != null)
            {
                BinaryFormatter bf = new BinaryFormatter();
                using (MemoryStream ms = new MemoryStream(obj))
                {
                    // Returns the graph as object; the caller must cast it to the original type.
                    objData = bf.Deserialize(ms);
                }
            }
            return objData;
        }
    }
}
