/*
 * Cuts complete messages ending in a fixed end tag out of a text buffer and leaves any incomplete
 * tail in the buffer. Callers append newly received text to the same string and pass it by ref on
 * each call.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace Jalmera.Core.SocketHelper
{
    /// <summary>
    /// 数据报文解析、组合
    /// </summary>
    public class DatagramResolver
    {
        /// <summary>
        /// 结束标记符号
        /// </summary>
        private string endTag;
        /// <summary>
        /// 结束标记属性
        /// </summary>
        private string EndTag
        {
            get {
                return endTag;
            }
        }

        /// <summary>
        /// 受保护的默认构造方法
        /// </summary>
        protected DatagramResolver() { }
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="endTag">数据报的结束标记符号</param>
        public DatagramResolver(string endTag)
        {
            // An empty tag is refused because IndexOf finds an empty string at every position.
            if (endTag == null)
            {
                throw new ArgumentNullException("结束标记不能为null");
            }
            else if (endTag == "")
            {
                throw new ArgumentException("结束标记符号不能为空字符串");
            }
            this.endTag = endTag;
        }

        /// <summary>
        /// 数据报解析工具方法
        /// </summary>
        /// <param name="rawDatagram">
        /// 原始的数据报
        /// 方法执行完毕后会去掉data中被解析均已解析的数据报部分
        /// 未解析的不完整数据报部分会存储在rawDatagram中
        /// </param>
        /// <returns>解析后的数据报集合</returns>
        public virtual string[] Resolve(ref string rawDatagram)
        {            
            ArrayList datagrams = new ArrayList();      //存储解析后的数据报集合
            int index = -1;         
            string datagram;                            //解析的单个数据报
            
            while (true)
            {                
                // After each cut the buffer restarts and index is reset to -1, so the next search
                // begins at position 0.
                index = rawDatagram.IndexOf(endTag, index + 1);   //获取的结束标记位置的索引值                
                if (index == -1)
                {
                    break;
                }                
                // With tag "#", "ab#cd#ef" yields "ab#" and then "cd#", and leaves "ef" in
                // rawDatagram. Each message keeps its end tag.
                datagram = rawDatagram.Substring(0, index + endTag.Length);  //解析出一个数据报
                datagrams.Add(datagram);        //将解析后的数据报存储集合中                                
                if (index + endTag.Length < rawDatagram.Length)
                {
                    rawDatagram = rawDatagram.Substring(index + endTag.Length, rawDatagram.Length - datagram.Length);
                    index = -1;
                }
                else
                {
                    // A buffer that ends exactly with the tag is emptied.
                    rawDatagram = "";
                    break;
                }
            }
            // When no tag is found, the array is empty and rawDatagram is unchanged.
            string[] datagramArray = new string[datagrams.Count];
            datagrams.CopyTo(datagramArray);           
            return datagramArray;
        }
    }
}
