/*
 * Stamps a 32-bit user number into a file, and reads it back, at the four bytes that follow a
 * fixed byte marker already present in the file. WriteUid and ReadUid both scan the stream in
 * chunkLength-byte chunks, search each chunk with indexOf, then seek to the slot after the marker.
 * WriteUid restores the file's last-write time afterwards, so stamping leaves that time unchanged.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace BririZo
{
    class FingerPrint
    {
        /// <summary>
        /// The four bytes right after this marker are the uid slot.
        /// </summary>
        private static byte[] identifier = new byte[] { 0x1F, 0x14, 0x00, 0x11, 0x13, 0x1B, 0x1D, 0x11, 0x17, 0x11, 0x1D, 0x19 };
        /// <summary>
        /// Read buffer size in bytes; the final chunk gets a buffer sized to what remains.
        /// </summary>
        private static int chunkLength = 2048576;

        /// <summary>
        /// 写入用户标识
        /// </summary>
        public static bool WriteUid(string FilePath, UInt32 uid)
        {
            bool isSuccess = false;
            FileStream fs = null;
            FileInfo info = null;
            DateTime dt = new DateTime();
            try
            {
                fs = new FileStream(FilePath, FileMode.Open);
                byte[] data = new byte[chunkLength];
                long start = 0;
                while (fs.Position < fs.Length)
                {
                    // Each chunk starts identifier.Length bytes before the previous read ended, so
                    // a marker split across two reads appears whole in the next one.
                    if (fs.Position > identifier.Length)
                    {
                        fs.Position -= identifier.Length;
                    }
                    start = fs.Position;
                    long len = fs.Length - fs.Position;
                    if (len < chunkLength)
                    {
                        data = new byte[len];
                    }
                    fs.Read(data, 0, data.Length);
                    Application.DoEvents();
                    // indexOf finds only the first match per chunk, but after a write the position
                    // sits past the slot, so the next pass goes on to find later markers.
                    var index = indexOf(data, identifier);
                    if (index > -1)
                    {
                        if (!isSuccess)
                        {
                            info = new FileInfo(FilePath);
                            dt = info.LastWriteTime;
                        }
                        byte[] v = new byte[4];
                        // Little-endian: uid 0x12345678 is written as 78 56 34 12.
                        v[0] = (byte)uid;
                        v[1] = (byte)(uid >> 8);
                        v[2] = (byte)(uid >> 16);
                        v[3] = (byte)(uid >> 24);
                        fs.Position = start + index + identifier.Length;
                        fs.Write(v, 0, v.Length);
                        fs.Flush();
                        isSuccess = true;
                    }
                }
            }
            catch
            {
            }
            try
            {
                fs.Close();
            }
            catch
            {
            }
            try
            {
                // info and dt are set only once a marker was stamped, so the write time is
                // restored only in that case.
                if (isSuccess)
                {
                    info.LastWriteTime = dt;
                }
            }
            catch
            {
            }
            return isSuccess;
        }

        /// <summary>
        /// 读取文件的uid指纹信息
        /// </summary>
        /// <returns>uid</returns>
        public static UInt32 ReadUid(string FilePath)
        {
            // 0 means no marker or a read failure, which cannot be told apart from a stored uid of
            // 0.
            UInt32 uid = 0U;
            FileStream fs = null;
            try
            {
                fs = new FileStream(FilePath, FileMode.Open, FileAccess.Read);
                byte[] data = new byte[chunkLength];
                long start = 0;
                while (fs.Position < fs.Length)
                {
                    if (fs.Position > identifier.Length)
                    {
                        fs.Position -= identifier.Length;
                    }
                    start = fs.Position;
                    long len = fs.Length - fs.Position;
                    if (len < chunkLength)
                    {
                        data = new byte[len];
                    }
                    fs.Read(data, 0, data.Length);
                    Application.DoEvents();
                    var index = indexOf(data, identifier);
                    if (index > -1)
                    {
                        byte[] read = new byte[4];
                        fs.Position = start + index + identifier.Length;
                        fs.Read(read, 0, read.Length);
                        uid = read[0] | (UInt32)read[1] << 8 | (UInt32)read[2] << 16 | (UInt32)read[3] << 24;
                        return uid;
                    }
                }
            }
            catch
            {
            }
            finally
            {
                // Also releases the file when no marker was found or the scan failed.
                if (fs != null)
                {
                    fs.Close();
                }
            }
            return uid;
        }

        /// <summary>
        /// Tries each start offset up to data.Length - pattern.Length and returns the first one
        /// where every byte matches, else -1; data 05 AA BB with pattern AA BB gives 1.
        /// </summary>
        public static int indexOf(byte[] data, byte[] pattern)
        {
            if (data.Length == 0 || data.Length < pattern.Length)
            {
                return -1;
            }
            int lastPossibleIndex = data.Length - pattern.Length;
            bool matched = false;
            for (int i = 0; i <= lastPossibleIndex; i++)
            {
                int j = 0;
                // Once j reaches pattern.Length, the assignment sets matched; before that, the
                // left test short-circuits it, and a mismatch breaks with matched still false.
                while (j < pattern.Length || !(matched = j == pattern.Length))
                {
                    if (data[i + j] != pattern[j])
                    {
                        break;
                    }
                    j++;
                }
                if (matched)
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
