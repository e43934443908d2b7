/*
 * Start-up window that builds the one SerialPort shared through static fields and lists the port
 * names found on the machine. On Enter or button2, it stores the chosen name in _sportName, opens
 * Main_Wind and hides itself; Window1 later opens the port under that name. It also loads the
 * saved preset list from the XML file into StrAddress. Replies from the port arrive in
 * _sport_DataReceived, which collects bytes, cuts them into 15-byte frames and copies the meeting
 * mode, attendee count and channel of each status frame into m_Model, where Window1 reads them.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml;

namespace Wpf_App
{
    /// <summary>
    /// W_load.xaml 的交互逻辑
    /// </summary>
    public partial class W_load : Window
    {
        //定义端口对象
        public static SerialPort _sport = null;
        //端口号
        public static string _sportName = string.Empty;
        /// <summary>
        /// Set by the receive handler once bytes arrive; Window1's timer reads it to decide whether
        /// the host answered.
        /// </summary>
        public static bool COM_fg = false;
        //定义数据类对象
        public static Model m_Model = new Model()
       {
           MenuId = 1,
           Unit_ID = 1,
           Sxj_ID = 1,
           Meet_ID = -1,
           Id_Mode_1 = -1,
           IsOpen = true,
           Num_ID=0,
           Sxjtype_ID=0
       };
        /// <summary>
        /// Saved preset numbers, each followed by ';'. initInfo fills it, and Window1 rewrites it
        /// when presets are saved or cleared.
        /// </summary>
        public static String StrAddress = "";
        //可用端口名
        public static string[] SerialPortNames = null;
        /// <summary>
        /// Bytes of a reply that has not come whole yet.
        /// </summary>
        List<byte> comBytes = new List<byte>();
        public W_load()
        {
            InitializeComponent();
            // Created but not opened here: Window1 sets PortName from _sportName and opens it.
            _sport = new SerialPort();
            //获取所有出口
            SerialPortNames = SerialPort.GetPortNames();
            //设置端口参数
            _sport.BaudRate = 9600;

            _sport.Parity = Parity.None;

            _sport.StopBits = StopBits.One;

            _sport.DataBits = 8;

            // A threshold of 1 raises DataReceived as soon as any byte is waiting, so a reply can
            // come in pieces; comBytes puts the pieces back together.
            _sport.ReceivedBytesThreshold = 1;

            _sport.ReadBufferSize = 3072;

            _sport.RtsEnable = true;

            _sport.DataReceived += new SerialDataReceivedEventHandler(_sport_DataReceived);

            initInfo();
        }
        //*******************初始化读取Xml文件中的字段*******************************//
        private void initInfo()
        {
            var xmldoc = new XmlDocument();
            xmldoc.XmlResolver = null;
            xmldoc.Load("..\\..\\source\\xmlAddress.xml");  
            XmlNodeList xNode = xmldoc.SelectNodes("root//word");
            foreach (XmlNode node in xNode)
            {
                // Each match overwrites StrAddress, so with several word elements the last one's
                // strContent is kept; with none, StrAddress stays as it was.
                StrAddress = node.Attributes["strContent"].Value;
            }
        }
        //串口数据的接收
        void _sport_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            //获取接收到的数据的长度
            Byte[] data = new Byte[_sport.BytesToRead];
            //读取接收到的数据
            _sport.Read(data, 0, data.Length);
            // Returning here leaves COM_fg unchanged when the read found nothing.
            if (data.Length == 0)
            {
                return;
            }
            else
            {
                COM_fg = true;
                // Bytes are gathered across events, and each whole 15-byte reply is parsed in turn.
                // Bytes 3-4 "10" mark the status reply, byte 6 the meeting mode, bytes 7-8 the
                // channel as two hex digits, and byte 10 the attendee count.
                comBytes.AddRange(data);
                // Frames are taken every 15 bytes from the start of the buffer; e.g. 20 buffered
                // bytes yield one frame, and 5 bytes wait for the next event.
                while (comBytes.Count >= 15)
                {
                    data = comBytes.GetRange(0, 15).ToArray();
                    comBytes.RemoveRange(0, 15);
                    //判断主机是否发来自己想要的数据
                    if (data[3] == '1' && data[4] == '0')
                    {
                        // Any byte other than '0' counts as mode 1.
                        if (data[6] == '0')
                            m_Model.Meet_ID = 0;
                        else
                            m_Model.Meet_ID = 1;

                        // Digits '1'..'4' map to indexes 0..3, the scale comboBox3 in Window1
                        // uses; any other byte leaves Num_ID unchanged.
                        switch (data[10])
                        {
                            case (byte)'1':
                                m_Model.Num_ID = 0;
                                break;
                            case (byte)'2':
                                m_Model.Num_ID = 1;
                                break;
                            case (byte)'3':
                                m_Model.Num_ID = 2;
                                break;
                            case (byte)'4':
                                m_Model.Num_ID = 3;
                                break;
                        }
                        // The two hex digits give a channel of 1..20, stored as value minus one,
                        // the index comboBox5 uses: "01" gives 0, "0A" (10) gives 9, "14" (20)
                        // gives 19. Any other pair, such as "00" or "15", gives 0.
                        if (data[7] == '0' && data[8] == '1')
                        {
                            m_Model.Id_Mode_1 = 0;
                        }
                        else if (data[7] == '0' && data[8] == '2')
                        {
                            m_Model.Id_Mode_1 = 1;
                        }
                        else if (data[7] == '0' && data[8] == '3')
                        {
                            m_Model.Id_Mode_1 = 2;
                        }
                        else if (data[7] == '0' && data[8] == '4')
                        {
                            m_Model.Id_Mode_1 = 3;
                        }
                        else if (data[7] == '0' && data[8] == '5')
                        {
                            m_Model.Id_Mode_1 = 4;
                        }
                        else if (data[7] == '0' && data[8] == '6')
                        {
                            m_Model.Id_Mode_1 = 5;
                        }
                        else if (data[7] == '0' && data[8] == '7')
                        {
                            m_Model.Id_Mode_1 = 6;
                        }
                        else if (data[7] == '0' && data[8] == '8')
                        {
                            m_Model.Id_Mode_1 = 7;
                        }
                        else if (data[7] == '0' && data[8] == '9')
                        {
                            m_Model.Id_Mode_1 = 8;
                        }
                        else if (data[7] == '0' && data[8] == 'A')
                        {
                            m_Model.Id_Mode_1 = 9;
                        }
                        else if (data[7] == '0' && data[8] == 'B')
                        {
                            m_Model.Id_Mode_1 = 10;
                        }
                        else if (data[7] == '0' && data[8] == 'C')
                        {
                            m_Model.Id_Mode_1 = 11;
                        }
                        else if (data[7] == '0' && data[8] == 'D')
                        {
                            m_Model.Id_Mode_1 = 12;
                        }
                        else if (data[7] == '0' && data[8] == 'E')
                        {
                            m_Model.Id_Mode_1 = 13;
                        }
                        else if (data[7] == '0' && data[8] == 'F')
                        {
                            m_Model.Id_Mode_1 = 14;
                        }
                        else if (data[7] == '1' && data[8] == '0')
                        {
                            m_Model.Id_Mode_1 = 15;
                        }
                        else if (data[7] == '1' && data[8] == '1')
                        {
                            m_Model.Id_Mode_1 = 16;
                        }
                        else if (data[7] == '1' && data[8] == '2')
                        {
                            m_Model.Id_Mode_1 = 17;
                        }
                        else if (data[7] == '1' && data[8] == '3')
                        {
                            m_Model.Id_Mode_1 = 18;
                        }
                        else if (data[7] == '1' && data[8] == '4')
                        {
                            m_Model.Id_Mode_1 = 19;
                        }
                        else
                            m_Model.Id_Mode_1 = 0;
                    }
                }
            }
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            //绑定端口号
            if (SerialPortNames != null)
            {
                // Binding the array shows each port name as an item; index 0 preselects the first.
                comboBox3.ItemsSource = SerialPortNames;
                comboBox3.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Little-endian split, lowest byte first: 258 (0x0102) gives {0x02, 0x01, 0x00, 0x00}, and
        /// -1 gives four 0xFF bytes.
        /// </summary>
        public static byte[] intToBytes(int value)
        {
            byte[] src = new byte[4];
            src[3] = (byte)((value >> 24) & 0xFF);
            src[2] = (byte)((value >> 16) & 0xFF);
            src[1] = (byte)((value >> 8) & 0xFF);
            src[0] = (byte)(value & 0xFF);
            return src;
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Enter pressed anywhere in the window does the same as button2.
            if (e.Key == Key.Enter)
            {
                if (comboBox3.SelectedIndex != -1)
                {

                    _sportName = comboBox3.SelectedValue.ToString();

                    Main_Wind main = new Main_Wind();
                    main.Show();
                    // Hide rather than Close keeps this window object, whose method handles the
                    // shared port's DataReceived events.
                    Hide();

                }
                else
                    MessageBox.Show("没有检测到任何可用端口", "系统提示");
            }
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
        }

        private void button2_Click(object sender, RoutedEventArgs e)
        {
            // -1 means no port is selected, so the main window is not opened.
            if (comboBox3.SelectedIndex != -1)
            {
                    _sportName = comboBox3.SelectedValue.ToString();
                Main_Wind main = new Main_Wind();
                main.Show();
                Hide();
            }
            else
                MessageBox.Show("没有检测到任何可用端口", "系统提示");

        }
    }
}
