/*
 * Builds five-byte command frames from a command string and writes them to a device over a serial
 * port or a socket. Every frame begins with 254 and ends with 252. The second and third bytes are
 * chosen by the case, and the fourth is either fixed or read from the shared Main_Index.m_Model,
 * so callers must set the matching Model property before sending. The single-argument overload
 * checks connection state on Main_Index and picks between Main_Index._client and Main_Index._sc;
 * the SerialPort overload writes to the port it receives. intToBytes is a standalone helper that
 * splits an int into bytes.
 */
using System;
using System.IO.Ports;
using System.Net.Sockets;

namespace Wpf_App
{
    /// <summary>
    /// Holds only static methods and has no state of its own. Connection state and the model are
    /// read from static members of Main_Index.
    /// </summary>
    public class Sending
    {

        /// <summary>
        /// Recognizes only "查A" and "查B". Any other string, null included, leaves b null and
        /// nothing is written. There is no connection check, no delay, and no catch, so an
        /// exception from Write reaches the caller.
        /// </summary>
        public static void Send(string mk, SerialPort _sp)
        {
            byte[] b = null;

            switch (mk)
            {
                case "查A":
                    b = new byte[5];
                    b[0] = 254;
                    b[1] = 202;
                    b[2] = 0x00;
                    b[3] = 0x00;
                    b[4] = 252;
                    break;
                case "查B":
                    b = new byte[5];
                    b[0] = 254;
                    b[1] = 203;
                    b[2] = 0x00;
                    b[3] = 0x00;
                    b[4] = 252;
                    break;
            }

            // This guard is what makes unknown commands a silent no-op instead of a
            // NullReferenceException on b.Length.
            if (b != null)
            { _sp.Write(b, 0, b.Length); }

        }

        public static void Send(string mk, Socket client)
        {
        }



        /// <summary>
        /// Returns immediately when Main_Index.isLianjie is false. Otherwise it builds the frame
        /// for mk, sleeps 10 ms, sends through the transport chosen by Main_Index._IsIP, and sleeps
        /// 100 ms. Both sleeps block the calling thread, so each connected call takes at least
        /// about 110 ms, even for an unknown mk that sends nothing.
        /// </summary>
        public static void Send(string mk)
        {
            // When not connected, the method returns before any frame is built and before either
            // sleep.
            if (!Main_Index.isLianjie)
            { 
                return; 
            }
            byte[] b = null;

            // An unrecognized mk falls through with b still null. The sleeps below still run, but
            // nothing is sent.
            switch (mk)
            {

                case "查A":
                    b = new byte[5];
                    b[0] = 254;
                    b[1] = 202;
                    b[2] = 0x00;
                    b[3] = 0x00;
                    b[4] = 252;
                    break;

                case "查B":
                    b = new byte[5];
                    b[0] = 254;
                    b[1] = 203;
                    b[2] = 0x00;
                    b[3] = 0x00;
                    b[4] = 252;
                    break;

                case "查C":
                    b = new byte[5];
                    b[0] = 254;
                    b[1] = 204;
                    b[2] = 0x00;
                    b[3] = 0x00;
                    b[4] = 252;
                    break;

                case "发言模式":
                    b = new byte[5];
                    b[0] = 254;
                    b[1] = 193;
                    // In C#'s default unchecked context the (byte) casts keep only the low 8 bits,
                    // so Meet_ID = 258 sends 2.
                    b[2] = (byte)Main_Index.m_Model.Meet_ID;
                    b[3] = (byte)Main_Index.m_Model.Num_ID;
                    b[4] = 252;
                    break;

                // "输入音量" and "输出音量" share 194 as the second byte. The third byte, 0x01 or 0x02,
                // tells them apart, and the fourth carries Shuru or Shuchu.
                case "输入音量":
                    b = new byte[5];
                    b[0] = 254;
                    b[1] = 194;
                    b[2] = 0x01;
                    b[3] = (byte)Main_Index.m_Model.Shuru;
                    b[4] = 252;
                    break;
                case "输出音量":
                    b = new byte[5];
                    b[0] = 254;
                    b[1] = 194;
                    b[2] = 0x02;
                    b[3] = (byte)Main_Index.m_Model.Shuchu;
                    b[4] = 252;
                    break;

                // "开始", "结束" and "出厂" share 196 as the second byte. They differ only in the third
                // and fourth bytes (1/1, 1/2 and 2/1), so it is the pair that identifies each one.
                case "开始":
                    b = new byte[5];
                    b[0] = 254;
                    b[1] = 196;
                    b[2] = 0x01;
                    b[3] = 0x01;
                    b[4] = 252;
                    break;

                case "结束":
                    b = new byte[5];
                    b[0] = 254;
                    b[1] = 196;
                    b[2] = 0x01;
                    b[3] = 0x02;
                    b[4] = 252;
                    break;

                case "出厂":
                    b = new byte[5];
                    b[0] = 254;
                    b[1] = 196;
                    b[2] = 0x02;
                    b[3] = 0x01;
                    b[4] = 252;
                    break;

                case "扫描":
                    b = new byte[5];
                    b[0] = 254;
                    b[1] = 192;
                    b[2] = 0x00;
                    b[3] = 0x00;
                    b[4] = 252;
                    break;


                // From "上" through "End", every case uses 195 with third byte 0x01. The fourth
                // byte is a step number from 0x01 to 0x0b, in case order.
                case "上":
                    b = new byte[5];
                    b[0] = 254;
                    b[1] = 195;
                    b[2] = 0x01;
                    b[3] = 0x01;
                    b[4] = 252;
                    break;
                case "下":
                    b = new byte[5];
                    b[0] = 254;
                    b[1] = 195;
                    b[2] = 0x01;
                    b[3] = 0x02;
                    b[4] = 252;
                    break;
                case "左":
                    b = new byte[5];
                    b[0] = 254;
                    b[1] = 195;
                    b[2] = 0x01;
                    b[3] = 0x03;
                    b[4] = 252;
                    break;
                case "右":
                    b = new byte[5];
                    b[0] = 254;
                    b[1] = 195;
                    b[2] = 0x01;
                    b[3] = 0x04;
                    b[4] = 252;
                    break;
                case "推远":
                    b = new byte[5];
                    b[0] = 254;
                    b[1] = 195;
                    b[2] = 0x01;
                    b[3] = 0x05;
                    b[4] = 252;
                    break;
                case "拉近":
                    b = new byte[5];
                    b[0] = 254;
                    b[1] = 195;
                    b[2] = 0x01;
                    b[3] = 0x06;
                    b[4] = 252;
                    break;
                case "远焦":
                    b = new byte[5];
                    b[0] = 254;
                    b[1] = 195;
                    b[2] = 0x01;
                    b[3] = 0x07;
                    b[4] = 252;
                    break;
                case "近焦":
                    b = new byte[5];
                    b[0] = 254;
                    b[1] = 195;
                    b[2] = 0x01;
                    b[3] = 0x08;
                    b[4] = 252;
                    break;
                case "光圈1":
                    b = new byte[5];
                    b[0] = 254;
                    b[1] = 195;
                    b[2] = 0x01;
                    b[3] = 0x09;
                    b[4] = 252;
                    break;
                case "光圈2":
                    b = new byte[5];
                    b[0] = 254;
                    b[1] = 195;
                    b[2] = 0x01;
                    b[3] = 0x0a;
                    b[4] = 252;
                    break;
                case "End":
                    b = new byte[5];
                    b[0] = 254;
                    b[1] = 195;
                    b[2] = 0x01;
                    b[3] = 0x0b;
                    b[4] = 252;
                    break;
                // The remaining 195 cases use the third byte as a selector. The fourth byte is
                // either read from m_Model or fixed at zero.
                case "速度":
                    b = new byte[5];
                    b[0] = 254;
                    b[1] = 195;
                    b[2] = 0x06;
                    b[3] = (byte)Main_Index.m_Model.Shudu;
                    b[4] = 252;
                    break;
                case "预设点":
                    b = new byte[5];
                    b[0] = 254;
                    b[1] = 195;
                    b[2] = 0x02;
                    b[3] = (byte)Main_Index.m_Model.Unit_ID;
                    b[4] = 252;
                    break;
                // "预设点", "点" and "调用预置位" all send Unit_ID in the fourth byte. They differ only in
                // the third byte: 0x02, 0x09 and 0x07.
                case "点":
                    b = new byte[5];
                    b[0] = 254;
                    b[1] = 195;
                    b[2] = 0x09;
                    b[3] = (byte)Main_Index.m_Model.Unit_ID;
                    b[4] = 252;
                    break;
                case "调用全景":
                    b = new byte[5];
                    b[0] = 254;
                    b[1] = 195;
                    b[2] = 0x08;
                    b[3] = 0x00;
                    b[4] = 252;
                    break;
                case "调用预置位":
                    b = new byte[5];
                    b[0] = 254;
                    b[1] = 195;
                    b[2] = 0x07;
                    b[3] = (byte)Main_Index.m_Model.Unit_ID;
                    b[4] = 252;
                    break;
                case "清除所有":
                    b = new byte[5];
                    b[0] = 254;
                    b[1] = 195;
                    // 0x10 is sixteen, not ten. Third bytes here are written in hex, while the
                    // first two bytes are written in decimal.
                    b[2] = 0x10;
                    b[3] = 0x00;
                    b[4] = 252;
                    break;
               
                case "摄像地址":
                    b = new byte[5];
                    b[0] = 254;
                    b[1] = 195;
                    b[2] = 0x03;
                    b[3] = (byte)Main_Index.m_Model.Sxj_ID;
                    b[4] = 252;
                    break;
                case "摄像协议":
                    b = new byte[5];
                    b[0] = 254;
                    b[1] = 195;
                    b[2] = 0x04;
                    b[3] = (byte)Main_Index.m_Model.Sxjtype_ID;
                    b[4] = 252;
                    break;
                case "摄像波特率":
                    b = new byte[5];
                    b[0] = 254;
                    b[1] = 195;
                    b[2] = 0x05;
                    b[3] = (byte)Main_Index.m_Model.Sxj_btl;
                    b[4] = 252;
                    break;
                // "头" (198) and "尾" (200) carry fixed zero third and fourth bytes, like "扫描" (192)
                // and the "查" queries (202–204).
                case "头":
                    b = new byte[5];
                    b[0] = 254;
                    b[1] = 198;
                    b[2] = 0x00;
                    b[3] = 0x00;
                    b[4] = 252;
                    break;

                case "尾":
                    b = new byte[5];
                    b[0] = 254;
                    b[1] = 200;
                    b[2] = 0x00;
                    b[3] = 0x00;
                    b[4] = 252;
                    break;
                // Second byte 201 is shared by several cases that the third byte separates.
                // "关闭单元电源" uses 0x00, "数据通道" uses 0x01 with XinDao, "内线" and "外线" use 0x02 with 0
                // or 1, and "音频通道" uses 0x03 with Id_YinPinID.
                case "关闭单元电源":
                    b = new byte[5];
                    b[0] = 254;
                    b[1] = 201;
                    b[2] = 0x00;
                    b[3] = 0x00;
                    b[4] = 252;
                    break;
                case "数据通道":
                    b = new byte[5];
                    b[0] = 254;
                    b[1] = 201;
                    b[2] = 0x01;
                    b[3] = (byte)Main_Index.m_Model.XinDao;
                    b[4] = 252;
                    break;
                case "音频通道":
                    b = new byte[5];
                    b[0] = 254;
                    b[1] = 201;
                    b[2] = 0x03;
                    b[3] = (byte)Main_Index.m_Model.Id_YinPinID;
                    b[4] = 252;
                    break;
                case "内线":
                    b = new byte[5];
                    b[0] = 254;
                    b[1] = 201;
                    b[2] = 0x02;
                    b[3] = 0x00;
                    b[4] = 252;
                    break;
                case "外线":
                    b = new byte[5];
                    b[0] = 254;
                    b[1] = 201;
                    b[2] = 0x02;
                    b[3] = 0x01;
                    b[4] = 252;
                    break;

            }
            // This delay runs for every connected call, before the transport is touched and
            // whether or not mk matched a case.
            System.Threading.Thread.Sleep(10);
            // Any exception from the send or write is caught and discarded. A failed send
            // therefore returns normally and skips the 100 ms wait that follows it.
            try
            {
                // When _IsIP is true, the whole array goes through Main_Index._client; otherwise
                // all five bytes are written to Main_Index._sc.
                if (Main_Index._IsIP)
                {
                    if (b != null)
                    {
                        Main_Index._client.Send(b);
                    }
                }
                else
                {
                    if (b != null)
                    { Main_Index._sc.Write(b, 0, b.Length); }
                }
                // Lies inside the try, so it runs only when the send or write did not throw.
                System.Threading.Thread.Sleep(100);
            }
            catch (Exception)
            {}
        }


        /// <summary>
        /// Splits value into four bytes, least significant first (little-endian). For example,
        /// 0x12345678 becomes {0x78, 0x56, 0x34, 0x12}.
        /// </summary>
        public static byte[] intToBytes(int value)
        {
            byte[] src = new byte[4];
            // >> on an int fills with the sign bit, but the 0xFF mask keeps exactly 8 bits, so -1
            // yields {255, 255, 255, 255}.
            src[3] = (byte)((value >> 24) & 0xFF);
            src[2] = (byte)((value >> 16) & 0xFF);
            src[1] = (byte)((value >> 8) & 0xFF);
            src[0] = (byte)(value & 0xFF);
            return src;
        }

    }
}
