/*
 * Writes an object of type T to a stream and reads one back by creating a new
 * System.Runtime.Serialization.Formatters.Binary.BinaryFormatter on every call, so calls share no
 * state. The overloads that take a StreamingContext build the formatter with no surrogate selector
 * and that context, which reaches the object's serialization callbacks and ISerializable
 * constructor. Both directions work at the stream's current position, so a caller that writes to a
 * MemoryStream and then reads it back must first reset Position to zero.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;

namespace SyviZo.Engine
{
    /// <summary>
    /// 串行化或反串行化器
    /// </summary>
    public static class BinaryFormatter<T>
    {
        /// <summary>
        /// 串行化帮助函数
        /// </summary>
        /// <param name="t">任何对象</param>
        /// <param name="s">内存流</param>
        public static void Serialize(T t, Stream s)
        {
            try
            {
                BinaryFormatter bFormatter = new BinaryFormatter();
                //串行化序列到s中
                bFormatter.Serialize(s, t);
            }
            catch (Exception excp)
            {
                throw excp;
            }
        }

        /// <summary>
        /// 反串行化帮助函数
        /// </summary>
        /// <param name="s">内存流</param>
        public static T Deserialize(Stream s)
        {
            try
            {
                // The cast on the next line throws InvalidCastException if the stream held an
                // object that is not a T.
                BinaryFormatter bFormatter = new BinaryFormatter();
                //从s中得到串行化对象
                T t = (T)bFormatter.Deserialize(s);
                return t;
            }
            catch (Exception excp)
            {
                throw excp;
            }
        }

        /// <summary>
        /// 串行化帮助函数
        /// </summary>
        /// <param name="t">任何对象</param>
        /// <param name="s">内存流</param>
        /// <param name="context">流传输过程中的上下文信息</param>
        public static void Serialize(T t, Stream s, StreamingContext context)
        {
            try
            {
                // With a null surrogate selector, only the type's own serialization logic applies.
                BinaryFormatter bFormatter = new BinaryFormatter(null, context);
                //串行化序列到s中
                bFormatter.Serialize(s, t);
            }
            catch (Exception excp)
            {
                throw excp;
            }
        }

        /// <summary>
        /// 反串行化帮助函数
        /// </summary>
        /// <param name="s">内存流</param>
        /// <param name="context">流传输过程中的上下文信息</param>
        public static T Deserialize(Stream s, StreamingContext context)
        {
            try
            {
                BinaryFormatter bFormatter = new BinaryFormatter(null, context);
                //从s中得到串行化对象
                T t = (T)bFormatter.Deserialize(s);
                return t;
            }
            catch (Exception excp)
            {
                throw excp;
            }
        }
    }
}
