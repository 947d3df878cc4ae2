/*
 * Passes a string between processes through a named Windows shared-memory mapping, using two named
 * semaphores as a one-slot handshake, and also offers XML and binary serialization to strings and
 * files. A writer creates the semaphores (write free, read empty) and the mapping, waits on the
 * write semaphore, copies the encoded bytes plus a terminating zero and releases the read
 * semaphore. A reader opens the same names, waits on the read semaphore, copies bytes up to the
 * first zero, decodes them as GB2312, releases the write semaphore, then unmaps and closes. The
 * reader opens existing objects, so a writer must create them first.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Xml.Serialization;
using System.Xml;
using System.Threading;

namespace PELRADOR.Common.DAL
{
    /// <summary>
    /// 共享内存
    /// </summary>
    public class ShareMemory
    {
        /// <summary>
        /// Win32 imports for creating, opening, mapping and closing a named file mapping.
        /// </summary>
        [DllImport("Kernel32.dll")]
        static extern IntPtr CreateFileMapping(IntPtr hFile,

         uint lpAttributes, uint flProtect, uint dwMaximumSizeHigh,

         uint dwMaximumSizeLow, string lpName);

        [DllImport("Kernel32.dll")]
        static extern IntPtr OpenFileMapping(uint dwDesiredAccess,

          int bInheritHandle, string lpName);

        [DllImport("Kernel32.dll")]
        static extern IntPtr MapViewOfFile(IntPtr hFileMappingObject,

               uint dwDesiredAccess, uint dwFileOffsetHight,

               uint dwFileOffsetLow, uint dwNumberOfBytesToMap);

        [DllImport("Kernel32.dll")]
        static extern int UnmapViewOfFile(IntPtr lpBaseAddress);

        [DllImport("Kernel32.dll")]
        static extern int CloseHandle(IntPtr hObject);

        /// <summary>
        /// Passing -1 as the file handle makes CreateFileMapping back the mapping with the paging
        /// file instead of a disk file.
        /// </summary>
        private const int INVALID_HANDLE_VALUE = -1;
        private const int PAGE_READWRITE = 0x04;
        private const int FILE_MAP_ALL_ACCESS = 0x0002;
        private const int FILE_MAP_WRITE = 0x0002;
        /// <summary>
        /// Semaphores, handle and view from the latest call are kept in fields; WriteSM does not
        /// close its handle or view, which keeps the named mapping open for readers.
        /// </summary>
        private Semaphore m_Write;
        private Semaphore m_Read;
        private IntPtr handle, addr;

        private uint mapLength;

        public void WriteSM(string strWrite)
        {
            // Named semaphores are shared across processes; if one already exists under the name,
            // the existing one is opened and the initial counts here are ignored.
            m_Write = new Semaphore(1, 1, @"WriteMap");
            m_Read = new Semaphore(0, 1, @"ReadMap");


            //获得共享内存容量
            mapLength = Convert.ToUInt32(Encoding.Default.GetBytes(strWrite + '\0').Length);

            IntPtr hFile = new IntPtr(INVALID_HANDLE_VALUE);

            handle = CreateFileMapping(hFile, 0, PAGE_READWRITE, 0,

                mapLength, @"shareMemory");

            // A size of 0 maps the whole mapping.
            addr = MapViewOfFile(handle, FILE_MAP_ALL_ACCESS, 0, 0, 0);

            // Blocks until a reader has taken the previous message; the write semaphore starts at
            // 1, so the first write does not wait.
            m_Write.WaitOne();

            byte[] buffer = Encoding.Default.GetBytes(strWrite + '\0');

            Copy(buffer, addr);

            // Signals one waiting reader that the data is ready.
            m_Read.Release();
        }

        public void WriteSM(string strWrite, string wirteName, string readName, string handleName)
        {
            // Same steps as the other overload but with caller-chosen names; a reader must pass
            // the same three names.
            m_Write = new Semaphore(1, 1, wirteName);
            m_Read = new Semaphore(0, 1, readName);


            //获得共享内存容量
            mapLength = Convert.ToUInt32(Encoding.Default.GetBytes(strWrite + '\0').Length);

            IntPtr hFile = new IntPtr(INVALID_HANDLE_VALUE);

            handle = CreateFileMapping(hFile, 0, PAGE_READWRITE, 0,

                mapLength, handleName);

            addr = MapViewOfFile(handle, FILE_MAP_ALL_ACCESS, 0, 0, 0);

            m_Write.WaitOne();

            byte[] buffer = Encoding.Default.GetBytes(strWrite + '\0');

            Copy(buffer, addr);

            m_Read.Release();
        }

        public string ReadSM(string wirteName, string readName, string handleName)
        {
            int bufferSize = 1024;
            m_Write = Semaphore.OpenExisting(wirteName);
            m_Read = Semaphore.OpenExisting(readName); ;

            // Semaphore.OpenExisting throws if no semaphore exists under the name, and the mapping
            // can only be opened while some process still holds it.
            handle = OpenFileMapping(FILE_MAP_ALL_ACCESS, 0, handleName);

            // Waits until a writer has released the read semaphore, and only then maps the view
            // and copies.
            m_Read.WaitOne();

            IntPtr addr = MapViewOfFile(handle, FILE_MAP_ALL_ACCESS, 0, 0, 0);

            string resultData = ReCopy(addr, bufferSize);

            // Releasing the write semaphore lets the next WriteSM proceed; the view is then
            // unmapped and this process's handle closed.
            m_Write.Release();

            UnmapViewOfFile(addr);

            CloseHandle(handle);

            return resultData;
        }

        /// <summary>
        /// 从共享内存读取字符串
        /// </summary>
        /// <param name="strLen">要读取字符串的长度</param>
        public string ReadSM(int strLen, string wirteName, string readName, string handleName)
        {
            m_Write = Semaphore.OpenExisting(wirteName);
            m_Read = Semaphore.OpenExisting(readName); ;

            handle = OpenFileMapping(FILE_MAP_ALL_ACCESS, 0, handleName);

            m_Read.WaitOne();

            IntPtr addr = MapViewOfFile(handle, FILE_MAP_ALL_ACCESS, 0, 0, 0);

            string resultData = ReCopy(addr, strLen);

            m_Write.Release();

            UnmapViewOfFile(addr);

            CloseHandle(handle);

            return resultData;
        }

        public string ReadSM()
        {
            // Uses the names WriteMap, ReadMap and shareMemory, matching the single-argument
            // WriteSM.
            int bufferSize = 2048;
            m_Write = Semaphore.OpenExisting(@"WriteMap");
            m_Read = Semaphore.OpenExisting(@"ReadMap"); ;

            handle = OpenFileMapping(FILE_MAP_ALL_ACCESS, 0, @"shareMemory");

            m_Read.WaitOne();

            IntPtr addr = MapViewOfFile(handle, FILE_MAP_ALL_ACCESS, 0, 0, 0);

            string resultData = ReCopy(addr, bufferSize);

            m_Write.Release();

            UnmapViewOfFile(addr);

            CloseHandle(handle);

            return resultData;
        }

        /// <summary>
        /// Copies byte by byte into unmanaged memory; dst must have room for every byte of byteSrc,
        /// including the terminator WriteSM appends. fixed pins the array so its pointer stays
        /// valid during the loop.
        /// </summary>
        private static unsafe void Copy(byte[] byteSrc, IntPtr dst)
        {
            fixed (byte* pSrc = byteSrc)
            {
                byte* pDst = (byte*)(void*)dst;
                byte* ps = pSrc;
                for (int i = 0; i < byteSrc.Length; ++i)
                {
                    *pDst++ = *ps++;
                }
            }
        }

        protected unsafe string ReCopy(IntPtr pUnhandleData, int nDataSize)
        {
            // Scans for the first zero byte to find the length, copies that many bytes into a
            // managed array and decodes them as GB2312, so a zero byte must be present in the
            // mapped memory.
            int hsize = 0;
            while (((byte*)(void*)pUnhandleData)[hsize] != 0) ++hsize;

            byte* pWritePointer = (byte*)(void*)pUnhandleData;

            byte[] destByteData = new byte[hsize];

            string str = string.Empty;

            try
            {
                for (int i = 0; i < hsize; ++i)
                {
                    destByteData[i] = *pWritePointer++;
                }
            }
            catch (Exception)
            {
                str = Encoding.GetEncoding("GB2312").GetString(destByteData);
                return str;
            }

            str = Encoding.GetEncoding("GB2312").GetString(destByteData);
            return str;
        }

        /// <summary>
        /// 序列化
        /// </summary>
        public static string Serialiaze(object obj)
        {
            XmlSerializer de = new XmlSerializer(obj.GetType());

            MemoryStream stream = new MemoryStream();

            // Writes indented UTF-8 into the memory stream, which is rewound before reading so the
            // text is read from the beginning.
            XmlTextWriter writer = new XmlTextWriter(stream, Encoding.UTF8);

            writer.Formatting = Formatting.Indented;
            de.Serialize(writer, obj);

            stream.Seek(0, SeekOrigin.Begin);

            StreamReader reader = new StreamReader(stream);
            string text = reader.ReadToEnd();
            writer.Close();
            stream.Close();

            return text;
        }

        /// <summary>
        /// 反序列化xml字符为指定对象
        /// </summary>
        public static object Deserialize(string xml, Type type)
        {
            XmlSerializer nXmls = new XmlSerializer(type);
            StringReader rdr = new StringReader(xml);
            // DTD processing is prohibited and no resolver is set, so a document type declaration
            // makes deserialization fail and no external resources are loaded.
            XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
            object obj = nXmls.Deserialize(XmlReader.Create(rdr, settings));

            return obj;
        }

        #region 文件序列化
        /// <summary>
        /// XML序列化
        /// </summary>
        /// <param name="fileName">要保存的文件名</param>
        /// <param name="obj">要序列化的对象</param>
        /// <returns>如果成功返回ture，失败返回false</returns>
        public static bool XmlSerialize(string fileName, object obj)
        {
            try
            {
                // FileMode.Create overwrites an existing file; any failure while opening or
                // serializing yields false.
                using (FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                {
                    XmlSerializer xml = new XmlSerializer(obj.GetType());
                    xml.Serialize(fs, obj);
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// XML反序列化
        /// </summary>
        /// <param name="fileName">要读取的文件名</param>
        /// <param name="t">要反序列化的对象类型</param>
        /// <returns>反序列化后的对象</returns>
        public static object XmlDeserialize(string fileName, Type t)
        {
            object obj = null;
            // Returns null when the file is missing or when opening or deserializing fails, since
            // exceptions are swallowed.
            if (File.Exists(fileName))
            {
                try
                {
                    using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                    {
                        XmlSerializer ser = new XmlSerializer(t);
                        XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
                        obj = ser.Deserialize(XmlReader.Create(fs, settings));
                    }
                }
                catch
                {

                }
            }
            return obj;
        }

        /// <summary>
        /// 二进制序列化
        /// </summary>
        /// <param name="fileName">要保存的文件名</param>
        /// <param name="obj">要序列化的对象</param>
        /// <returns>如果成功返回ture，失败返回false</returns>
        public static bool BinarySerialize(string fileName, object obj)
        {
            try
            {
                using (FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                {
                    // BinaryFormatter needs the object's type to be marked serializable; any
                    // failure returns false.
                    BinaryFormatter binFormat = new BinaryFormatter();
                    binFormat.Serialize(fs, obj);
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 二进制反序列化
        /// </summary>
        /// <param name="fileName">要读取的文件名</param>
        /// <returns>反序列化后的对象</returns>
        public static object BinaryDeserialize(string fileName)
        {
            object obj = null;
            // Returns null when the file is missing or deserialization fails.
            if (File.Exists(fileName))
            {
                try
                {
                    using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                    {
                        BinaryFormatter binFormat = new BinaryFormatter();
                        obj = binFormat.Deserialize(fs);
                    }
                }
                catch
                {
                }
            }
            return obj;
        }
        #endregion
    }
}
