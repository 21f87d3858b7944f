/*
 * Serializes any object to a byte array with BinaryFormatter through an in-memory stream, turning
 * each listed failure into a plain Exception that keeps only the original message.
 */
using System;
using System.IO;
using System.Security;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace CommonUntility
{
    /// <summary>
    /// 解析辅助类
    /// </summary>
    public class Parse
    {
        /// <summary>
        /// 将一个 System.Object 截取为二进制数组
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static byte[] ToByteArray(object source)
        {
            // The stream is closed in the finally block after ToArray has already copied its
            // bytes, so the returned array stays valid.
            MemoryStream memStream = new MemoryStream();
            BinaryFormatter binFormatter = new BinaryFormatter();
            try
            {
                // Throws SerializationException when the object's type, or a field it reaches, is
                // not marked serializable.
                binFormatter.Serialize(memStream, source);
                return memStream.ToArray();
            }
            catch (SerializationException exception)
            {
                throw new Exception(exception.Message);
            }
            catch (ArgumentNullException exception)
            {
                throw new Exception(exception.Message);
            }
            catch (SecurityException exception)
            {
                throw new Exception(exception.Message);
            }
            catch (ArgumentException exception)
            {
                throw new Exception(exception.Message);
            }
            catch (ObjectDisposedException exception)
            {
                throw new Exception(exception.Message);
            }
            finally
            {
                if (memStream != null)
                    memStream.Close();
            }
        }
    }
}
