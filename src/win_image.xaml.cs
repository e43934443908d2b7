/*
 * Lets the user pick a picture, shows it, and records its path in the shared Main_Index.m_Model so
 * that init can show it again when the window is built anew. button3_Click copies a picture of at
 * most 307200 bytes to C:\sendimg.bin, and button2_Click sends that copy through Main_Index._sc by
 * YMODEM: block 0 with name and size, 1024-byte data blocks with CRC-16, EOT, then an all-zero
 * closing block, each step waiting on the receiver's reply byte. The steps must come in that
 * order, pick, save, upload, and uploading also needs Main_Index.isLianjie to be true. timer_Tick
 * writes random values into the shared model's Ms and Rs fields.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace Wpf_App
{
    /// <summary>
    /// win_image.xaml 的交互逻辑
    /// </summary>
    public partial class Win_Image : Window
    {
        /// <summary>
        /// Path of the chosen picture, with empty meaning none chosen; button3_Click refuses to
        /// save while it is empty.
        /// </summary>
        string imgPath = "";
        DispatcherTimer timer = new DispatcherTimer();
        /// <summary>
        /// Buffers that SendImg fills, each sized to the whole file it is given.
        /// </summary>
        byte[] filebuff = null;
        byte[] Sendbuff = null;
        byte[] Recvbuff = null;
        /// <summary>
        /// init runs after InitializeComponent because it sets image1, which exists only once the
        /// XAML is loaded.
        /// </summary>
        public Win_Image()
        {
            InitializeComponent();
            init();
        }


        private void timer_Tick(object sender, EventArgs e)
        {
            // A new Random per tick draws Meet_ID in 0..4 and Num_ID in 1..8, the upper bounds
            // being exclusive.
            Random rdm = new Random();
            Main_Index.m_Model.Meet_ID = rdm.Next(0, 5);
            Main_Index.m_Model.Num_ID = rdm.Next(1, 9);

            // Exactly one Ms field gets a nonzero value, equal to Meet_ID plus one, and the other
            // four are cleared; Meet_ID 2 gives Ms3 = 3 and Ms1, Ms2, Ms4 and Ms5 = 0.
            switch (Main_Index.m_Model.Meet_ID)
            {
                case 0:
                    Main_Index.m_Model.Ms1 = 1;
                    Main_Index.m_Model.Ms2 = 0;
                    Main_Index.m_Model.Ms3 = 0;
                    Main_Index.m_Model.Ms4 = 0;
                    Main_Index.m_Model.Ms5 = 0;
                    break;
                case 1:
                    Main_Index.m_Model.Ms1 = 0;
                    Main_Index.m_Model.Ms2 = 2;
                    Main_Index.m_Model.Ms3 = 0;
                    Main_Index.m_Model.Ms4 = 0;
                    Main_Index.m_Model.Ms5 = 0;
                    break;
                case 2:
                    Main_Index.m_Model.Ms1 = 0;
                    Main_Index.m_Model.Ms2 = 0;
                    Main_Index.m_Model.Ms3 = 3;
                    Main_Index.m_Model.Ms4 = 0;
                    Main_Index.m_Model.Ms5 = 0;
                    break;
                case 3:
                    Main_Index.m_Model.Ms1 = 0;
                    Main_Index.m_Model.Ms2 = 0;
                    Main_Index.m_Model.Ms3 = 0;
                    Main_Index.m_Model.Ms4 = 4;
                    Main_Index.m_Model.Ms5 = 0;
                    break;
                case 4:
                    Main_Index.m_Model.Ms1 = 0;
                    Main_Index.m_Model.Ms2 = 0;
                    Main_Index.m_Model.Ms3 = 0;
                    Main_Index.m_Model.Ms4 = 0;
                    Main_Index.m_Model.Ms5 = 5;
                    break;
            }

            // The same one-hot scheme for Rs, indexed from 1: Num_ID 6 sets Rs6 = 6 and clears the
            // other seven.
            switch (Main_Index.m_Model.Num_ID)
            {
                case 1:
                    Main_Index.m_Model.Rs1 = 1;
                    Main_Index.m_Model.Rs2 = 0;
                    Main_Index.m_Model.Rs3 = 0;
                    Main_Index.m_Model.Rs4 = 0;
                    Main_Index.m_Model.Rs5 = 0;
                    Main_Index.m_Model.Rs6 = 0;
                    Main_Index.m_Model.Rs7 = 0;
                    Main_Index.m_Model.Rs8 = 0;
                    break;
                case 2:
                    Main_Index.m_Model.Rs1 = 0;
                    Main_Index.m_Model.Rs2 = 2;
                    Main_Index.m_Model.Rs3 = 0;
                    Main_Index.m_Model.Rs4 = 0;
                    Main_Index.m_Model.Rs5 = 0;
                    Main_Index.m_Model.Rs6 = 0;
                    Main_Index.m_Model.Rs7 = 0;
                    Main_Index.m_Model.Rs8 = 0;
                    break;
                case 3:
                    Main_Index.m_Model.Rs1 = 0;
                    Main_Index.m_Model.Rs2 = 0;
                    Main_Index.m_Model.Rs3 = 3;
                    Main_Index.m_Model.Rs4 = 0;
                    Main_Index.m_Model.Rs5 = 0;
                    Main_Index.m_Model.Rs6 = 0;
                    Main_Index.m_Model.Rs7 = 0;
                    Main_Index.m_Model.Rs8 = 0;
                    break;
                case 4:
                    Main_Index.m_Model.Rs1 = 0;
                    Main_Index.m_Model.Rs2 = 0;
                    Main_Index.m_Model.Rs3 = 0;
                    Main_Index.m_Model.Rs4 = 4;
                    Main_Index.m_Model.Rs5 = 0;
                    Main_Index.m_Model.Rs6 = 0;
                    Main_Index.m_Model.Rs7 = 0;
                    Main_Index.m_Model.Rs8 = 0;
                    break;
                case 5:
                    Main_Index.m_Model.Rs1 = 0;
                    Main_Index.m_Model.Rs2 = 0;
                    Main_Index.m_Model.Rs3 = 0;
                    Main_Index.m_Model.Rs4 = 0;
                    Main_Index.m_Model.Rs5 = 5;
                    Main_Index.m_Model.Rs6 = 0;
                    Main_Index.m_Model.Rs7 = 0;
                    Main_Index.m_Model.Rs8 = 0;
                    break;
                case 6:
                    Main_Index.m_Model.Rs1 = 0;
                    Main_Index.m_Model.Rs2 = 0;
                    Main_Index.m_Model.Rs3 = 0;
                    Main_Index.m_Model.Rs4 = 0;
                    Main_Index.m_Model.Rs5 = 0;
                    Main_Index.m_Model.Rs6 = 6;
                    Main_Index.m_Model.Rs7 = 0;
                    Main_Index.m_Model.Rs8 = 0;
                    break;
                case 7:
                    Main_Index.m_Model.Rs1 = 0;
                    Main_Index.m_Model.Rs2 = 0;
                    Main_Index.m_Model.Rs3 = 0;
                    Main_Index.m_Model.Rs4 = 0;
                    Main_Index.m_Model.Rs5 = 0;
                    Main_Index.m_Model.Rs6 = 0;
                    Main_Index.m_Model.Rs7 = 7;
                    Main_Index.m_Model.Rs8 = 0;
                    break;
                case 8:
                    Main_Index.m_Model.Rs1 = 0;
                    Main_Index.m_Model.Rs2 = 0;
                    Main_Index.m_Model.Rs3 = 0;
                    Main_Index.m_Model.Rs4 = 0;
                    Main_Index.m_Model.Rs5 = 0;
                    Main_Index.m_Model.Rs6 = 0;
                    Main_Index.m_Model.Rs7 = 0;
                    Main_Index.m_Model.Rs8 = 8;
                    break;

            }
        }
        private void button1_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "image file|*.jpg;*.png;*.jpeg;*.bmp;*.gif|All the files|*.*";
            // ShowDialog returns a nullable bool that is true only when the user confirms a file,
            // so a cancel leaves the current picture and path unchanged.
            if (ofd.ShowDialog().Value)
            {
                image1.Source = new BitmapImage(new Uri(ofd.FileName));
                // The path goes to the shared model as well as to imgPath, so a new instance of
                // this window shows the same picture through init.
                Main_Index.m_Model.ImgStr = ofd.FileName;
                imgPath = Main_Index.m_Model.ImgStr;
            }
        }
        private void button3_Click(object sender, RoutedEventArgs e)
        {
            if (imgPath == "")
            {
                MessageBox.Show("Please select a picture after try again!", "The system prompt");
            }
            else
            {
                try
                {

                    // Opening fails for a missing or locked file, and the catch below turns that
                    // into a generic message.
                    FileStream stream = new FileStream(imgPath, FileMode.Open, FileAccess.Read);
                    BinaryReader reader = new BinaryReader(stream);
                    int len = (int)stream.Length;
                    // 307200 is 300 × 1024 bytes, which at 1024 bytes per YMODEM block means at
                    // most 300 data blocks; a file of exactly 307200 bytes is still accepted.
                    if (len > 307200)
                    {
                        MessageBox.Show("Beyond the maximum range, please choose again!", "The system prompt");
                        // Closing the BinaryReader also closes the FileStream under it, so the
                        // early return does not leave the file open.
                        reader.Close();
                        return;
                    }
                    List<byte> lisbyte = new List<byte>();
                    // Reads exactly the length measured when the file was opened, one byte at a
                    // time.
                    while (len > 0)
                    {
                        //读取文件信息
                        byte buf = reader.ReadByte();
                        lisbyte.Add(buf);
                        len--;
                    }
                    stream.Close();
                    reader.Close();
                    // FileMode.Create overwrites any earlier copy, so each save replaces the file
                    // that button2_Click checks for and YmodemUploadFile reads.
                    Stream newstream = new FileStream(@"C:\sendimg.bin", FileMode.Create);
                    BinaryWriter newwriter = new BinaryWriter(newstream);
                    //写入文件,一次性写入
                    newwriter.Write(lisbyte.ToArray());
                    newwriter.Close();
                    newstream.Close();
                    MessageBox.Show("Save success", "The system prompt");
                }
                catch (Exception)
                {
                    MessageBox.Show("Wrong, try again later!");
                }
            }

        }

        /// <summary>
        /// 上传按键
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button2_Click(object sender, RoutedEventArgs e)
        {
            // Connection state is checked first, then the saved file; when YmodemUploadFile
            // returns false it has already shown its own message, so only success is reported
            // here.
            if (!Main_Index.isLianjie)
            {
                MessageBox.Show("Is not properly connected to upload!", "The system prompt");
            }
            else if (!File.Exists("C:\\\\sendimg.bin"))
            {
                MessageBox.Show("Not detected effective file, please [choose] and [save]", "The system prompt");
            }
            else
            {
                bool result = YmodemUploadFile();
                if (result)
                {
                    MessageBox.Show("File transfer success", "The system prompt");
                }
            }
        }
        /// <summary>
        /// 发送图片
        /// </summary>
        private void SendImg(FileStream fs)
        {

            //创建发送数据以及接收数据的数组
            filebuff = new byte[fs.Length];
            Sendbuff = new byte[fs.Length];
            Recvbuff = new byte[fs.Length];
            //读取文件中的数据赋值给fsbuff数组
            fs.Read(filebuff, 0, filebuff.Length);
            //给发送数据的数组赋值
            for (int i = 0; i < Recvbuff.Length; i++)
                Sendbuff[i] = filebuff[i];
            //通过串口把所有数据发送出去
            try
            {

                Main_Index._sc.Write(Sendbuff, 0, Sendbuff.Length);
                Thread.Sleep(500);
                MessageBox.Show("上传完毕！", "The system prompt");
            }
            catch (Exception)
            {
                MessageBox.Show("出错了！", "The system prompt");
            }
        }

        /// <summary>
        /// 发图片指令
        /// </summary>
        /// <param name="_sp"></param>
        private void ChangeImg(SerialPort _sp)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "图像文件|*.jpg;*.png;*.jpeg;*.bmp;*.gif|所有文件|*.*";
            if (ofd.ShowDialog().Value)
            {
                ImageBrush ib = new ImageBrush();
                ib.ImageSource = new BitmapImage(new Uri(ofd.FileName));
                FileStream stream = new FileStream(ofd.FileName, FileMode.Open, FileAccess.Read);
                BinaryReader reader = new BinaryReader(stream);
                int len = (int)stream.Length;
                List<byte> lisbyte = new List<byte>();
                while (len > 0)
                {
                    //读取文件信息
                    byte buf = reader.ReadByte();
                    lisbyte.Add(buf);
                    len--;
                }
                stream.Close();
                reader.Close();
                // Pending bytes are dropped in both directions, so the picture bytes go out after
                // nothing queued earlier and stale received bytes are not read later.
                _sp.DiscardInBuffer();
                _sp.DiscardOutBuffer();
                _sp.Write(lisbyte.ToArray(), 0, lisbyte.Count);
            }


        }

        /// <summary>
        /// 图片发送
        /// </summary>
        private void Sendpicture()
        {

        }
        //图片接收
        public void ReceivePicdata(object sender, SerialDataReceivedEventArgs e)
        {

        }

        private void init()
        {
            // When no picture has been chosen yet, a placeholder resource is shown and ImgStr and
            // imgPath stay empty, so that Save still asks for a selection, this time and the next.
            if (string.IsNullOrEmpty(Main_Index.m_Model.ImgStr))
            {
                // A relative URI that names a picture inside the application; ImgStr and imgPath
                // stay empty, so saving still asks for a selection.
                image1.Source = new BitmapImage(new Uri(@"/image/no-photo.png", UriKind.Relative));
            }
            else
            {
                imgPath = Main_Index.m_Model.ImgStr;
                // RelativeOrAbsolute accepts the absolute path that the file dialog stored in
                // ImgStr.
                image1.Source = new BitmapImage(new Uri(Main_Index.m_Model.ImgStr, UriKind.RelativeOrAbsolute));
            }


        }
        #region Y-Modem协议

        /// <summary>
        /// 上传图片
        /// </summary>
        /// <returns></returns>
        public bool YmodemUploadFile()
        {
            // One marker string goes to Sending.Send before the handshake, and a second one goes
            // only after a successful transfer, at the end.
            Sending.Send("头");
            // Block 0 is the header; each block carries its number n and 255 − n, so the pair
            // always sums to 0xFF.
            int packetNumber = 0x00;
            int invertedPacketNumber = 0xFF;
            byte[] databin = new byte[1024];//1024
            byte[] CRC = new byte[2];
            String path = @"C:\sendimg.bin";
            // The file is opened outside the try, and the finally below closes it on every exit
            // from the try, early returns included.
            FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read);
            try
            {
                // The receiver must first send 'C' (0x43) to ask for CRC mode, and any other byte
                // aborts; a read that times out lands in the TimeoutException handler.
                if (Main_Index._sc.ReadByte() != 0x43)
                {
                    MessageBox.Show("Send instructions failed");
                    return false;
                }
                // STX (0x02) marks a 1024-byte block; this header block holds the file name and
                // size.
                this.sendYmodemInitialPacket(0x02, packetNumber, invertedPacketNumber, databin, 1024, path, fileStream, CRC, 2);//发送起始帧
                // After the header the receiver must send ACK (0x06) and then another 'C' before
                // data blocks may follow.
                if (Main_Index._sc.ReadByte() != 0x06)//看是否发送起始帧成功
                {
                    MessageBox.Show("Can't send initialization package");
                    return false;
                }
                byte response = (byte)Main_Index._sc.ReadByte();
                if (response != 0x43)
                {
                    MessageBox.Show("Send instructions for:" + response.ToString() + ",Send off.");
                    return false;
                }
                int total;
                do
                {
                    // A short last read is padded with zeros to a full block. A 2500-byte file
                    // goes as 1024, 1024 and 452 + 572 zero bytes, and the loop stops because 452
                    // ≠ 1024; a 2048-byte file reads 1024, 1024, then 0 and leaves through the
                    // break.
                    total = fileStream.Read(databin, 0, 1024);
                    if (total == 0)
                    {
                        break;
                    }
                    if (total != 1024)
                    {
                        for (int i = total; i < 1024; i++)
                            databin[i] = 0x00;
                    }
                    packetNumber++;//帧加加
                    // Block numbers wrap after 255: block 256 goes out as 0 with 255, and block
                    // 300 as 44 with 211.
                    if (packetNumber > 255)
                        packetNumber = packetNumber - 256;
                    Console.WriteLine(packetNumber);
                    invertedPacketNumber = 255 - packetNumber;
                    // The CRC covers all 1024 bytes, padding included, and comes back high byte
                    // first.
                    Crc16Ccitt c1 = new Crc16Ccitt(InitialCrcValue.Zeros);
                    CRC = c1.ComputeChecksumBytes(databin);
                    this.sendYmodemPacket(0x02, packetNumber, invertedPacketNumber, databin, 1024, CRC, 2);
                    // Each block needs ACK; there is no resend, so NAK or any other byte ends the
                    // transfer with false.
                    if (Main_Index._sc.ReadByte() != 0x06)
                    {
                        MessageBox.Show("Can't send a packet!", "The system prompt");
                        return false;
                    }
                } while (1024 == total);
                // EOT (0x04) marks the end of the data blocks. The receiver may NAK (0x15) the
                // first EOT; the second is ACKed, and a 'C' asks for the closing packet.
                Main_Index._sc.Write(new byte[] { 0x04 }, 0, 1);
                int reply = Main_Index._sc.ReadByte();
                if (reply == 0x15)
                {
                    Main_Index._sc.Write(new byte[] { 0x04 }, 0, 1);
                    reply = Main_Index._sc.ReadByte();
                }
                if (reply != 0x06 || Main_Index._sc.ReadByte() != 0x43)
                {
                    MessageBox.Show("Not right response!", "The system prompt");
                    return false;
                }
                // The closing block is block 0 again with an all-zero body, which in YMODEM says
                // that no further file follows.
                packetNumber = 0x00;
                invertedPacketNumber = 0xFF;
                databin = new byte[1024];
                CRC = new byte[2];

                this.sendYmodemClosingPacket(0x02, packetNumber, invertedPacketNumber, databin, 1024, CRC, 2);

                if (Main_Index._sc.ReadByte() != 0x06)
                {
                    MessageBox.Show("Not right response!", "The system prompt");
                    return false;
                }
            }
            catch (TimeoutException)
            {
                MessageBox.Show("Make a mistake, please try again later!", "The system prompt");
                return false;
            }
            finally
            {
                fileStream.Close();
            }
            //发送结束命令
            if (Main_Index._sc.IsOpen == false)
            {
                Main_Index._sc.Open();
                Sending.Send("尾");
            }
            else
            {
                Sending.Send("尾");
            }
            System.Threading.Thread.Sleep(100);
            return true;
        }
        /// <summary>
        /// 发送包
        /// </summary>
        /// <param name="STX"></param>
        /// <param name="packetNumber"></param>
        /// <param name="invertedPacketNumber"></param>
        /// <param name="databin"></param>
        /// <param name="dataSize"></param>
        /// <param name="CRC"></param>
        /// <param name="crcSize"></param>
        private void sendYmodemPacket(byte STX, int packetNumber, int invertedPacketNumber, byte[] databin, int dataSize, byte[] CRC, int crcSize)
        {
            // A frame is STX, n, 255 − n, the data and the CRC, 1 + 1 + 1 + 1024 + 2 = 1029 bytes,
            // sent in five writes; the byte casts keep the low 8 bits of each number.
            Main_Index._sc.Write(new byte[] { STX }, 0, 1);// 发送帧头
            Main_Index._sc.Write(new byte[] { (byte)packetNumber }, 0, 1);// 发送 帧计数
            Main_Index._sc.Write(new byte[] { (byte)invertedPacketNumber }, 0, 1);//发送帧计数的补码
            Main_Index._sc.Write(databin, 0, dataSize);  // 发送数据
            Main_Index._sc.Write(CRC, 0, crcSize);//发送CRC

        }
        /// <summary>
        /// 发送ymodem的起始帧
        /// </summary>
        /// <param name="STX"></param>
        /// <param name="packetNumber"></param>
        /// <param name="invertedPacketNumber"></param>
        /// <param name="databin"></param>
        /// <param name="dataSize"></param>
        /// <param name="path"></param>
        /// <param name="fileStream"></param>
        /// <param name="CRC"></param>
        /// <param name="crcSize"></param>
        private void sendYmodemInitialPacket(byte STX, int packetNumber, int invertedPacketNumber, byte[] databin, int dataSize, String path, FileStream fileStream, byte[] CRC, int crcSize)
        {
            // The name comes from the saved copy's path, so the receiver gets "sendimg.bin", not
            // the name of the chosen picture.
            String path1 = Path.GetFileName(path);
            String fileLen = fileStream.Length.ToString();
            int i = 0;
            // Each char is cast to a byte, keeping only its low 8 bits.
            for (; i < path1.Length && path1.ToCharArray()[i] != '\0'; i++)
            {
                databin[i] = (byte)path1.ToCharArray()[i];

            }
            // Block 0 layout: name, NUL, decimal length, NUL, zeros. For "sendimg.bin" and 20480
            // bytes that is the name at 0–10, NUL at 11, "20480" at 12–16, NUL at 17, and zeros
            // from 18 to 1023.
            databin[i] = 0x00;
            int j = 0;
            for (; j < fileLen.Length && fileLen.ToCharArray()[j] != '\0'; j++)
            {
                databin[i + 1 + j] = (byte)fileLen.ToCharArray()[j];
            }
            databin[i + 1 + j] = 0x00;
            for (int k = i + 1 + j + 1; k < dataSize; k++)
            {
                databin[k] = 0x00;
            }
            Crc16Ccitt c = new Crc16Ccitt(InitialCrcValue.Zeros);
            // The CRC parameter is only reassigned here, so the caller's array stays as it was.
            CRC = c.ComputeChecksumBytes(databin);
            sendYmodemPacket(STX, packetNumber, invertedPacketNumber, databin, dataSize, CRC, crcSize);
        }
        /// <summary>
        /// 发送ymodem帧尾
        /// </summary>
        /// <param name="STX"></param>
        /// <param name="packetNumber"></param>
        /// <param name="invertedPacketNumber"></param>
        /// <param name="databin"></param>
        /// <param name="dataSize"></param>
        /// <param name="CRC"></param>
        /// <param name="crcSize"></param>
        private void sendYmodemClosingPacket(byte STX, int packetNumber, int invertedPacketNumber, byte[] databin, int dataSize, byte[] CRC, int crcSize)
        {
            Crc16Ccitt c = new Crc16Ccitt(InitialCrcValue.Zeros);
            // The caller passes a freshly made block of zeros, so the CRC covers just that empty
            // body.
            CRC = c.ComputeChecksumBytes(databin);
            sendYmodemPacket(STX, packetNumber, invertedPacketNumber, databin, dataSize, CRC, crcSize);
        }
        #endregion
        #region crc16校验

        /// <summary>
        /// A table-driven CRC-16 with polynomial 0x1021, processed MSB first with no final XOR;
        /// with a zero start it is the variant YMODEM uses.
        /// </summary>
        public class Crc16Ccitt
        {
            const ushort poly = 0x1021;
            ushort[] table = new ushort[256];
            ushort initialValue = 0;

            public ushort ComputeChecksum(byte[] bytes)
            {
                ushort crc = this.initialValue;
                for (int i = 0; i < bytes.Length; ++i)
                {
                    // The top byte of crc is XORed with the input byte to pick a table entry; crc
                    // shifts left one byte, and the ushort cast drops the bits pushed past 16.
                    crc = (ushort)((crc << 8) ^ table[((crc >> 8) ^ (0xff & bytes[i]))]);
                }
                return crc;
            }

            public byte[] ComputeChecksumBytes(byte[] bytes)
            {
                ushort crc = ComputeChecksum(bytes);
                // High byte first, as YMODEM sends it: 0x1234 gives {0x12, 0x34}.
                return new byte[] { (byte)(crc >> 8), (byte)(crc & 0xFF) };
            }

            /// <summary>
            /// Builds the 256-entry table MSB-first with polynomial 0x1021. Entry i is the
            /// CRC of the single byte i with a zero start.
            /// </summary>
            public Crc16Ccitt(InitialCrcValue initialValue)
            {

                this.initialValue = (ushort)initialValue;

                ushort temp, a;
                for (int i = 0; i < table.Length; ++i)
                {
                    temp = 0;
                    // The byte sits in the top 8 bits, so each of the 8 steps tests the high bit
                    // of temp XOR a before shifting.
                    a = (ushort)(i << 8);
                    for (int j = 0; j < 8; ++j)
                    {
                        if (((temp ^ a) & 0x8000) != 0)
                        {
                            temp = (ushort)((temp << 1) ^ poly);
                        }
                        else
                        {
                            temp <<= 1;
                        }
                        a <<= 1;
                    }
                    table[i] = temp;
                }
            }
        }

        /// <summary>
        /// Starting values for the CRC register; the uploads here use Zeros.
        /// </summary>
        public enum InitialCrcValue
        {
            Zeros = 0x0000,
            NonZero1 = 0xffff,
            NonZero2 = 0x1d0f,
        }
        #endregion
    }
}
