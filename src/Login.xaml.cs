/*
 * Connects the application to its device either through a serial port or over TCP, and decodes the
 * device's replies into state shared through the static Main_Index class. The constructor reads
 * the saved IP and port from an XML file, then checks one of two radio buttons, whose Checked
 * handlers enable the controls for that mode and set Main_Index._IsIP. The serial button reopens
 * Main_Index._sc, sends a query and, after 200 ms, relies on Main_Index.isLianjie, which nothing
 * in this file sets on that path. The TCP button connects Main_Index._client with a two-second
 * limit signalled through Main_Index.TimeoutObject, starts a background receive loop and saves the
 * address. ParseMsg picks a frame type from byte 1 and writes into Main_Index.m_Model, listImage
 * and listInfo, and either successful connection sets DialogResult, which closes the dialog.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Media;
using System.IO.Ports;
using System.Net;
using System.Net.Sockets;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Wpf_App
{
    /// <summary>
    /// Login.xaml 的交互逻辑
    /// </summary>
    public partial class Login : Window
    {
        #region 构造函数
        /// <summary>
        /// Read_IP fills the IP and port boxes before a mode is picked. Checking a radio button
        /// then runs its Checked handler, so the enable and disable state set there is already in
        /// place before the code below adjusts it.
        /// </summary>
        public Login()
        {
            InitializeComponent();
            Read_IP();
            if (Main_Index._IsIP == false)
            {
                radioButton1.IsChecked = true;
                //获取本机的串口号
                //遍历本机存在的串口，将其添加到comboBox中
                string[] portArr = SerialPort.GetPortNames();
                // GetPortNames returns an empty array when the machine has no ports, so
                // SelectedIndex becomes -1, which btn_1_Click reports as no ports. Otherwise the
                // last port is preselected: with COM1 and COM3, index 1 picks COM3.
                if (portArr != null)         //计算机有端口
                {
                    com_Com.ItemsSource = portArr;
                    com_Com.SelectedIndex = portArr.Length - 1;
                }
                // When a serial link already exists, the combo shows the open port instead of the
                // preselected last one.
                if (Main_Index.isLianjie == true)
                {
                    com_Com.SelectedValue = Main_Index._sc.PortName;
                    ShowMsg("The connection is successful!");
                }

            }
            else
            {
                // This runs radioButton2_Checked, which enables btn_2, so the disable below has to
                // come after it for the button to stay disabled while connected.
                radioButton2.IsChecked = true;
                if (Main_Index.isLianjie == true)
                {
                    btn_2.IsEnabled = false;
                    ShowMsg("The connection is successful!");
                }
            }
        }
        #endregion
        #region 单选框触发事件
        /// <summary>
        /// Serial mode makes only the COM list and its button usable, clears the message and
        /// records serial mode in the shared flags. radioButton2_Checked sets every one of these to
        /// the opposite value.
        /// </summary>
        private void radioButton1_Checked(object sender, RoutedEventArgs e)
        {
            txt_ip.IsEnabled = false;
            btn_2.IsEnabled = false;
            com_Com.IsEnabled = true;
            btn_1.IsEnabled = true;
            txt_dk.IsEnabled = false;
            txt_Magess.Text = "";
            Main_Index._IsIP = false;
            Main_Index.m_Model.IsOpen = true;

        }
        /// <summary>
        /// TCP mode makes the IP and port boxes and btn_2 usable, and the COM controls unusable.
        /// </summary>
        private void radioButton2_Checked(object sender, RoutedEventArgs e)
        {
            txt_ip.IsEnabled = true;
            btn_2.IsEnabled = true;
            com_Com.IsEnabled = false;
            btn_1.IsEnabled = false;
            txt_dk.IsEnabled = true;
            txt_Magess.Text = "";
            Main_Index._IsIP = true;
            Main_Index.m_Model.IsOpen = false;

        }
        #endregion
        #region IP格式检测
        public static bool isIp(string ip)
        {
            if (string.IsNullOrEmpty(ip))
                return false;
            //清除要验证字符串中的空格  
            ip = ip.Trim();
            //模式字符串  
            string pattern = @"^((2[0-4]\d|25[0-5]|[01]?\d\d?)\.){3}(2[0-4]\d|25[0-5]|[01]?\d\d?)$";
            return Regex.IsMatch(ip, pattern);
        }
        #endregion

        #region 判断端口是否数字
        /// <summary>
        /// Matches an optional plus sign followed by any number of digits, so "", "+" and "+80" all
        /// pass. btn_2_Click follows it with int.TryParse, which rejects the first two and reads
        /// "+80" as 80.
        /// </summary>
        public static bool IsInt(string value)
        {
            return Regex.IsMatch(value, @"^[+]?\d*$");
        }
        #endregion

        #region   COM口连接按钮
        /// <summary>
        /// Serial connect requires a selected port and reopens the shared port under that name. It
        /// then decides success from Main_Index.isLianjie after a 200 ms pause on the UI thread.
        /// </summary>
        private void btn_1_Click(object sender, RoutedEventArgs e)
        {

            // -1 is what the constructor leaves when no ports were found.
            if (com_Com.SelectedIndex == -1)
            {
                txt_Magess.Text = "No available serial ports detected!";
            }
            else
            {
                    // Cleared first so that a true left from an earlier connection cannot count as
                    // success for this attempt.
                    Main_Index.isLianjie = false;
                    // SerialPort refuses a PortName change while open, so the port is closed
                    // before it is renamed and reopened.
                    Main_Index._sc.Close();
                    Main_Index._sc.PortName = com_Com.SelectedValue.ToString();
                    // A port that is in use or unplugged fails to open; the reason is shown.
                    try
                    {
                        Main_Index._sc.Open();
                    }
                    catch (Exception ex)
                    {
                        txt_Magess.Foreground = new SolidColorBrush(Colors.Red);
                        ShowMsg(ex.Message);
                        return;
                    }
                    // The query goes out on the port just opened. The UI thread then sleeps, and
                    // stays blocked, for 200 ms before isLianjie is read.
                    Sending.Send("查A", Main_Index._sc);
                    Thread.Sleep(200);
                    if (Main_Index.isLianjie == true)
                    {
                        txt_Magess.Foreground = new SolidColorBrush(Colors.Green);
                        txt_Magess.Text = "The connection is successful!";
                        // The query is sent once more, through the overload without a port
                        // argument, before the dialog closes.
                        Sending.Send("查A");
                        Thread.Sleep(200);
                        // Setting DialogResult is valid only while this window was shown with
                        // ShowDialog, and it also closes the window.
                        DialogResult = true;
                        this.Close();
                }
                 else
                {
                    txt_Magess.Foreground = new SolidColorBrush(Colors.Red);
                    txt_Magess.Text = "Connection failed!";
                }
            }

        }
        #endregion
        #region  IP连接按钮
        /// <summary>
        /// TCP connect validates the IP and port and connects Main_Index._client within two
        /// seconds. It then starts the receive thread, saves the address and queries the device.
        /// </summary>
        private  void btn_2_Click(object sender, RoutedEventArgs e)
        {
            string ip = txt_ip.Text.Trim();
            if (!isIp(ip))
            {
                txt_Magess.Foreground = new SolidColorBrush(Colors.Red);
                txt_Magess.Text = "The IP error!";
            }
            else
            {
                string dk = txt_dk.Text;
                int port;
                // The port checks run left to right. "70000" passes IsInt and TryParse but exceeds
                // IPEndPoint.MaxPort (65535), while "" passes IsInt but fails TryParse. A minus
                // sign never passes IsInt.
                if (!IsInt(dk) || !int.TryParse(dk, out port) || port > IPEndPoint.MaxPort)
                {
                    txt_Magess.Foreground = new SolidColorBrush(Colors.Red);
                    txt_Magess.Text = "The port number error!";
                }
                else
                {
                    // isIp has already accepted the trimmed text, so Parse gets the same string
                    // the pattern matched.
                    IPAddress ipAddress = IPAddress.Parse(ip);//创建一个ip对象  
                    IPEndPoint ipEndpoint = new IPEndPoint(ipAddress, port);//创建一个网络端口包括ip和端口  
                    try
                    {
                        // Reset before BeginConnect so that a signal left by an earlier attempt
                        // cannot release WaitOne before this attempt's callback runs.
                        Main_Index.TimeoutObject.Reset();  //线程控制进行远程连接.    
                        // The socket goes into the shared field because ReceiveMsg reads from
                        // Main_Index._client, not from a local.
                        Main_Index._client = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);//创建一个网络socket,包括使用的网络类型，传输类型，和协议  
                        Main_Index._client.BeginConnect(ipEndpoint, new AsyncCallback(CallBackMethod), Main_Index._client);//开始连接
                        // Blocks the UI thread for up to 2 s while waiting for the connect
                        // callback.
                        // The callback also comes when the host refuses, so Connected tells which.
                        if (Main_Index.TimeoutObject.WaitOne(2000, false) && Main_Index._client.Connected)//WaitOne表示线程阻塞，直到收到信号才继续后面的操作  
                        {
                            txt_Magess.Foreground = new SolidColorBrush(Colors.Green);
                            ShowMsg("The connection is successful!");
                            Main_Index.isLianjie = true;
                            Main_Index.Ver.H1 = false;
                            // A background thread does not keep the process running once the
                            // foreground threads end.
                            Thread thr = new Thread(ReceiveMsg)
                            {
                                IsBackground = true
                            };
                            thr.Start();
                            // Saves the boxes' text as typed, not the trimmed ip used for the
                            // connection.
                            Save_IP();
                            // A short pause after starting the receive loop, then the query goes
                            // out on the new connection.
                            Thread.Sleep(100);
                            Sending.Send("查A");

                            DialogResult = true;
                            this.Close();
                        }
                        else
                        {
                            txt_Magess.Foreground = new SolidColorBrush(Colors.Red);
                            // The failed or still pending attempt is closed, so a retry leaves
                            // no socket behind.
                            Main_Index._client.Close();
                            // Thrown inside the try so that the catch below shows the timeout text
                            // in the red set just above.
                            throw new TimeoutException("Connection timeout.Connection failed!");
                        }
                    }
                    catch (Exception ex)
                    {
                        // Failures from creating the socket or from BeginConnect also land here,
                        // and their message is shown without changing the text colour.
                        ShowMsg(ex.Message);
                    }
                }
            }
        }
        /// <summary>
        /// A null message leaves the previous text in place, and the colour is left to the caller.
        /// </summary>
        private void ShowMsg(string msg)
        {
            if (msg != null)
            {
                txt_Magess.Text = msg;
            }
        }
        /// <summary>
        /// Uses the same timeout pattern as btn_2_Click, but with a local socket and a limit chosen
        /// by the caller, and it waits on the same Main_Index.TimeoutObject. It throws
        /// TimeoutException when no callback arrives within timeoutMSec or when the attempt ended
        /// unconnected, and otherwise it just returns.
        /// </summary>
        public void Connect(IPEndPoint remoteEndPoint, int timeoutMSec)
        {
            Main_Index.TimeoutObject.Reset();
            Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            socket.BeginConnect(remoteEndPoint, new AsyncCallback(CallBackMethod), socket);
            if (!Main_Index.TimeoutObject.WaitOne(timeoutMSec, false) || !socket.Connected)
            {
                throw new TimeoutException("Connection timeout.Connection failed!");
            }
        }
        /// <summary>
        /// Runs on a thread-pool thread when the connect attempt completes. It ends the attempt,
        /// which leaves the socket unconnected when the host refused or reset it, and releases
        /// the wait in the caller.
        /// </summary>
        private void CallBackMethod(IAsyncResult asyncresult)
        {
            try
            {
                ((Socket)asyncresult.AsyncState).EndConnect(asyncresult);
            }
            catch (Exception)
            {
            }
            // Set runs after the empty catch, so the waiting caller is released even when
            // EndConnect throws.
            Main_Index.TimeoutObject.Set();
        }
        #endregion
        #region 退出点击键Escape 按下
        /// <summary>
        /// Escape acts only while the message is not exactly the success text, so an empty box or
        /// any error counts as not connected. Answering Yes ends the whole process with exit code
        /// 0. Up and Down switch to serial and TCP mode through the radio buttons' Checked
        /// handlers.
        /// </summary>
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                if (txt_Magess.Text != "The connection is successful!")
                {
                    MessageBoxResult dr = MessageBox.Show("The connection fails, whether or not to quit?", "The system prompt", MessageBoxButton.YesNo, MessageBoxImage.Question);
                    if (dr == MessageBoxResult.Yes)
                        Environment.Exit(0);
                    else return;
                }
            }
            else if (e.Key == Key.Up)
            {
                radioButton1.IsChecked = true;
            }
            else if (e.Key == Key.Down)
            {
                radioButton2.IsChecked = true;
            }

        }

        #endregion
        #region 接收从服务器发来的消息   
        /// <summary>
        /// A blocking receive loop on Main_Index._client. Each chunk of up to 1 MB is trimmed to
        /// its received length and handed to ParseMsg; for example, 14 received bytes become a
        /// 14-byte array. A 0-byte receive means the peer closed the connection and ends the
        /// thread, and any exception, from Receive or from ParseMsg, ends it as well.
        /// </summary>
        private void ReceiveMsg()
        {
            while (true)//持续监听服务端发来的消息  
            {
                try
                {
                    byte[] recvBytes = new byte[1024 * 1024];
                    int bytes = Main_Index._client.Receive(recvBytes);
                    if (bytes == 0)
                    {
                        return;
                    }
                    ParseMsg(recvBytes.Take(bytes).ToArray());
                }
                catch (Exception)
                {
                    return;
                }
            }
        }//接收消息广播
        /// <summary>
        /// Reads one reply, as many bytes as came in one receive, into the shared model; the TCP
        /// loop above and Main_Index's serial handler both call it.
        /// </summary>
        public static void ParseMsg(byte[] recvBytes)
        {
            #region  数据1&&9&&10
            // Every frame check reads byte 1 first, so a reply needs at least two bytes, and each
            // branch needs one byte more than its highest index. The checks are separate ifs, and
            // the scene and count mapping further down runs after any of them. 0xCA carries
            // everything at once: scene, count, two raw levels stored with YinA and YinB at five
            // times their value (12 gives 60), and the two XinDao bytes. Bytes 8–13 hold six
            // flags, where 0 means "Enable" and any other value means "Disable".
            if (recvBytes[1] == 0xCA)
            {
                Main_Index.m_Model.Meet_ID = recvBytes[2];//场景
                Main_Index.m_Model.Num_ID = recvBytes[3];//人数
                Main_Index.m_Model.Shuru = recvBytes[4];
                Main_Index.m_Model.Shuchu = recvBytes[5];
                Main_Index.m_Model.YinA = recvBytes[4] * 5;
                Main_Index.m_Model.YinB = recvBytes[5] * 5;
                Main_Index.m_Model.XinDao = recvBytes[6];
                Main_Index.m_Model.XinDaoMk = recvBytes[7];
                if (recvBytes[8] == 0)
                {
                    Main_Index.listImage.ImageIntA = "Enable";
                }
                else
                {
                    Main_Index.listImage.ImageIntA = "Disable";
                }
                if (recvBytes[9] == 0)
                {
                    Main_Index.listImage.ImageIntB = "Enable";
                }
                else
                {
                    Main_Index.listImage.ImageIntB = "Disable";
                }
                if (recvBytes[10] == 0)
                {
                    Main_Index.listImage.ImageIntC = "Enable";
                }
                else
                {
                    Main_Index.listImage.ImageIntC = "Disable";
                }
                if (recvBytes[11] == 0)
                {
                    Main_Index.listImage.ImageIntD = "Enable";
                }
                else
                {
                    Main_Index.listImage.ImageIntD = "Disable";
                }
                if (recvBytes[12] == 0)
                {
                    Main_Index.listImage.ImageIntE = "Enable";
                }
                else
                {
                    Main_Index.listImage.ImageIntE = "Disable";
                }
                if (recvBytes[13] == 0)
                {
                    Main_Index.listImage.ImageIntF = "Enable";
                }
                else
                {
                    Main_Index.listImage.ImageIntF = "Disable";
                }

                // _IsThread is set only by this full-status frame.
                Main_Index._IsThread = true;
            }

            #endregion
            #region 数据2
            // 0xCB carries the three Sxj fields in bytes 2–4.
            if (recvBytes[1] == 0xCB)
            {
                Main_Index.m_Model.Sxjtype_ID = recvBytes[2];
                Main_Index.m_Model.Sxj_ID = recvBytes[3];
                Main_Index.m_Model.Sxj_btl = recvBytes[4];

            }
            #endregion
            #region 数据C1--104AT指令
            if (recvBytes[1] == 0xC1)
            {
                Main_Index.m_Model.Meet_ID = recvBytes[2];//场景
                Main_Index.m_Model.Num_ID = recvBytes[3];//人数

            }
            // A 10-byte reply with 0xC1 at byte 6 also sets scene and count, from bytes 7 and 8,
            // whatever byte 1 holds. For example, C1 02 03 in bytes 6–8 gives Meet_ID 2 and Num_ID
            // 3.
            if (recvBytes.Length == 10)
            {
                if (recvBytes[6] == 0xC1)
                {
                    Main_Index.m_Model.Meet_ID = recvBytes[7];//场景
                    Main_Index.m_Model.Num_ID = recvBytes[8];//人数
                }
            }
            #endregion
            #region 数据C2
            // Byte 2 picks the channel: 0x01 updates Shuru and YinA, and any other value updates
            // Shuchu and YinB. A byte 3 of 20 gives 100.
            if (recvBytes[1] == 0xC2)
            {
                if (recvBytes[2] == 0x01)
                {

                    Main_Index.m_Model.Shuru = recvBytes[3];
                    Main_Index.m_Model.YinA = recvBytes[3] * 5;
                }
                else
                {
                    Main_Index.m_Model.Shuchu = recvBytes[3];
                    Main_Index.m_Model.YinB = recvBytes[3]*5;
                }



            }
            #endregion
            #region 数据C3

            // Byte 2 selects one Sxj field (3, 4 or 5) to receive byte 3, and other selectors
            // change nothing.
            if (recvBytes[1] == 0xC3)
            {
                if (recvBytes[2] == 0x03)
                {
                    Main_Index.m_Model.Sxj_ID = recvBytes[3];

                }
                if (recvBytes[2] == 0x04)
                {
                    Main_Index.m_Model.Sxjtype_ID = recvBytes[3];
                }
                if (recvBytes[2] == 0x05)
                {
                    Main_Index.m_Model.Sxj_btl = recvBytes[3];
                }
            }
            #endregion

            #region 数据C5---前台消息通知
            if (recvBytes[1] == 0xC5)
            {
                Info info = new Info();
                Main_Index.TmpA = 1;
                // In hex, byte 2 values 0x10–0x19, 0x20–0x29 and so on up to 0x50–0x59 are the
                // five requests with MK 1–5. Values 0x60–0x69 up to 0xA0–0xA9 are the matching
                // cancels with MK 6–10. For example, 35 gives "Apply for tea" with MK 2, and 118
                // gives "Cancel for tea" with MK 7. Any other value leaves Content and MK as new
                // Info() set them, and the entry is still logged and passed to GetListinfoNew.
                switch (recvBytes[2])
                {
                    case 16:
                    case 17:
                    case 18:
                    case 19:
                    case 20:
                    case 21:
                    case 22:
                    case 23:
                    case 24:
                    case 25:
                        info.Content = "Apply for coffee";
                        info.MK = 1;
                        break;
                    case 32:
                    case 33:
                    case 34:
                    case 35:
                    case 36:
                    case 37:
                    case 38:
                    case 39:
                    case 40:
                    case 41:
                        info.Content = "Apply for tea";
                        info.MK = 2;
                        break;
                    case 48:
                    case 49:
                    case 50:
                    case 51:
                    case 52:
                    case 53:
                    case 54:
                    case 55:
                    case 56:
                    case 57:
                        info.Content = "Apply for paper";
                        info.MK = 3;
                        break;
                    case 64:
                    case 65:
                    case 66:
                    case 67:
                    case 68:
                    case 69:
                    case 70:
                    case 71:
                    case 72:
                    case 73:
                        info.Content = "Apply for pen";
                        info.MK = 4;
                        break;
                    case 80:
                    case 81:
                    case 82:
                    case 83:
                    case 84:
                    case 85:
                    case 86:
                    case 87:
                    case 88:
                    case 89:
                        info.Content = "Apply for waiter";
                        info.MK = 5;
                        break;


                    case 96:
                    case 97:
                    case 98:
                    case 99:
                    case 100:
                    case 101:
                    case 102:
                    case 103:
                    case 104:
                    case 105:
                        info.Content = "Cancel for coffee";
                        info.MK = 6;
                        break;
                    case 112:
                    case 113:
                    case 114:
                    case 115:
                    case 116:
                    case 117:
                    case 118:
                    case 119:
                    case 120:
                    case 121:
                        info.Content = "Cancel for tea";
                        info.MK = 7;
                        break;
                    case 128:
                    case 129:
                    case 130:
                    case 131:
                    case 132:
                    case 133:
                    case 134:
                    case 135:
                    case 136:
                    case 137:
                        info.Content = "Cancel for paper";
                        info.MK = 8;
                        break;
                    case 144:
                    case 145:
                    case 146:
                    case 147:
                    case 148:
                    case 149:
                    case 150:
                    case 151:
                    case 152:
                    case 153:
                        info.Content = "Cancel for pen";
                        info.MK = 9;
                        break;
                    case 160:
                    case 161:
                    case 162:
                    case 163:
                    case 164:
                    case 165:
                    case 166:
                    case 167:
                    case 168:
                    case 169:
                        info.Content = "Cancel for waiter";
                        info.MK = 10;
                        break;
                }

                info.Time = DateTime.Now;
                // Byte 3 is the ID by which GetListinfoNew matches a cancel to its request.
                info.ID = recvBytes[3];
                // StrTime keeps only month, day, hour and minute.
                info.StrTime = info.Time.ToString("MM-dd HH:mm");
                GetListinfoNew(info);
                Log.Record(info.Content + "  ID:" + info.ID);
                Thread.Sleep(10);
                // timer starts on every 0xC5 frame, while timerss starts only when m_Model.MenuId
                // is not 3.
                Main_Index.timer.Start();
                if (Main_Index.m_Model.MenuId != 3)
                {
                    Main_Index.timerss.Start();
                }
            }

            #endregion

            // Runs for every reply, whatever its type, so it maps the scene last stored. Scene n
            // in 0–4 sets Ms(n+1) to n+1 and the other four to 0; for example, scene 2 gives Ms3 =
            // 3. Any other value leaves Ms1–Ms5 as they were.
            switch (Main_Index.m_Model.Meet_ID)
            {
                #region 场景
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
                #endregion
                #region 人数
            }
            // Uses the same pattern for the count: n in 1–8 sets Rsn to n and the rest to 0, while
            // 0 or anything above 8 changes nothing.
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
                    #endregion
            }

            // 0xCC is the tail of 0xCA moved down four places, with the XinDao bytes at 2 and 3
            // and the six flags at 4–9. It uses the same rule that 0 means "Enable".
            if (recvBytes[1] == 0xCC)
            {
                Main_Index.m_Model.XinDao = recvBytes[2];
                Main_Index.m_Model.XinDaoMk = recvBytes[3];
                if (recvBytes[4] == 0)
                {
                    Main_Index.listImage.ImageIntA = "Enable";
                }
                else
                {
                    Main_Index.listImage.ImageIntA = "Disable";
                }
                if (recvBytes[5] == 0)
                {
                    Main_Index.listImage.ImageIntB = "Enable";
                }
                else
                {
                    Main_Index.listImage.ImageIntB = "Disable";
                }
                if (recvBytes[6] == 0)
                {
                    Main_Index.listImage.ImageIntC = "Enable";
                }
                else
                {
                    Main_Index.listImage.ImageIntC = "Disable";
                }
                if (recvBytes[7] == 0)
                {
                    Main_Index.listImage.ImageIntD = "Enable";
                }
                else
                {
                    Main_Index.listImage.ImageIntD = "Disable";
                }
                if (recvBytes[8] == 0)
                {
                    Main_Index.listImage.ImageIntE = "Enable";
                }
                else
                {
                    Main_Index.listImage.ImageIntE = "Disable";
                }
                if (recvBytes[9] == 0)
                {
                    Main_Index.listImage.ImageIntF = "Enable";
                }
                else
                {
                    Main_Index.listImage.ImageIntF = "Disable";
                }
            }
            // 0xC9 changes one item. A byte 2 of 1 or 2 sets one XinDao field from byte 3, and 3
            // sets one flag, where byte 3 divided by 2 picks A–F and an even value enables while
            // an odd value disables; for example, 0x05 disables C. Values above 0x0B are ignored.
            if(recvBytes[1]==0xC9)
            {
                switch (recvBytes[2])
                {
                    case 0x01:
                        Main_Index.m_Model.XinDao = recvBytes[3];
                        break;
                    case 0x02:
                        Main_Index.m_Model.XinDaoMk = recvBytes[3];
                        break;
                    case 0x03:
                        switch (recvBytes[3])
                        {
                            case 0x00:
                                Main_Index.listImage.ImageIntA = "Enable";
                                break;
                            case 0x01:
                                Main_Index.listImage.ImageIntA = "Disable";
                                break;
                            case 0x02:
                                Main_Index.listImage.ImageIntB = "Enable";
                                break;
                            case 0x03:
                                Main_Index.listImage.ImageIntB = "Disable";
                                break;
                            case 0x04:
                                Main_Index.listImage.ImageIntC = "Enable";
                                break;
                            case 0x05:
                                Main_Index.listImage.ImageIntC = "Disable";
                                break;
                            case 0x06:
                                Main_Index.listImage.ImageIntD = "Enable";
                                break;
                            case 0x07:
                                Main_Index.listImage.ImageIntD = "Disable";
                                break;
                            case 0x08:
                                Main_Index.listImage.ImageIntE = "Enable";
                                break;
                            case 0x09:
                                Main_Index.listImage.ImageIntE = "Disable";
                                break;
                            case 0x0A:
                                Main_Index.listImage.ImageIntF = "Enable";
                                break;
                            case 0x0B:
                                Main_Index.listImage.ImageIntF = "Disable";
                                break;
                        }
                        break;
                }
            }
        }
        #endregion
        #region 数据处理

        /// <summary>
        /// On a non-empty list, the first entry with the item's ID is removed if item.MK is above
        /// 5, whatever that entry's MK. Otherwise, or when no ID matches, the item goes in at index
        /// 0, so a cancel with no match is stored. An empty list takes the item as it is.
        /// </summary>
        private List<Info> GetListinfo(Info item)
        {
            if (Main_Index.listInfo.Count > 0)
            {
                foreach (Info info in Main_Index.listInfo)
                {
                    if (info.ID == item.ID)
                    {
                        if (item.MK > 5)
                        {
                            // Returning straight after Remove keeps the foreach from advancing
                            // over a list that changed, which would throw
                            // InvalidOperationException.
                            Main_Index.listInfo.Remove(info);

                            return Main_Index.listInfo;
                        }
                    }

                }
                Main_Index.listInfo.Insert(0, item);
            }
            else Main_Index.listInfo.Insert(0, item);
            return Main_Index.listInfo;
        }
        /// <summary>
        /// Requests (MK 1–5) and any other MK go in at index 0, so the newest comes first. Cancels
        /// (MK 6–10) are never stored; each removes the first entry with the same ID and MK minus
        /// 5.
        /// </summary>
        private static List<Info> GetListinfoNew(Info item)
        {
            // With an empty list only an MK below 6 is inserted, so a cancel that arrives first is
            // dropped.
            if (Main_Index.listInfo.Count > 0)
            {
                // An ID of 0 marks that there is no cancel to apply, so a cancel whose ID is 0
                // removes nothing.
                int ID = 0, MK = 0;
                switch (item.MK)
                {
                    // For example, "Cancel for tea" (MK 7) for ID 4 looks for the first entry with
                    // ID 4 and MK 2.
                    case 6:
                        ID = item.ID;
                        MK = 1;
                        break;
                    case 7:
                        ID = item.ID;
                        MK = 2;
                        break;
                    case 8:
                        ID = item.ID;
                        MK = 3;
                        break;
                    case 9:
                        ID = item.ID;
                        MK = 4;
                        break;
                    case 10:
                        ID = item.ID;
                        MK = 5;
                        break;
                    default:
                        Main_Index.listInfo.Insert(0, item);
                        break;
                }
                if (ID != 0)
                {
                    foreach (Info info in Main_Index.listInfo)
                    {
                        if (info.ID == ID && info.MK == MK)
                        {
                            Main_Index.listInfo.Remove(info);
                            // The break is required, because continuing the foreach after Remove
                            // would throw InvalidOperationException.
                            break;
                        }
                    }

                }
            }
            else if (item.MK < 6) Main_Index.listInfo.Insert(0, item);
            return Main_Index.listInfo;
        }
        #endregion
        #region IP保存
        /// <summary>
        /// Rewrites the ip and sport attributes of every word element under root with the boxes'
        /// text, then saves the file. The path is relative to the current directory, and a missing
        /// file or attribute throws.
        /// </summary>
        private void Save_IP()
        {
            string ip = txt_ip.Text;
            string dk = txt_dk.Text;
            XmlDocument doc = new XmlDocument();
            doc.Load(@"../../Xml/xmlIP.xml");
            XmlNodeList nodeList = doc.SelectNodes("root//word");
            foreach (XmlNode node in nodeList)
            {
                node.Attributes["ip"].Value = ip;
                node.Attributes["sport"].Value = dk;
            }
            doc.Save(@"../../Xml/xmlIP.xml");
        }
        /// <summary>
        /// Single() needs exactly one word element. No such element, several of them, a missing
        /// attribute or a missing file all end in the catch, which shows a message box and leaves
        /// the boxes unchanged.
        /// </summary>
        private void Read_IP()
        {
            try
            {
                XDocument xd = XDocument.Load(@"../../Xml/xmlIP.xml");//导入xmlIP.xml 文件

                IP_class st = (from el in xd.Descendants("word")

                    select new IP_class
                    {
                        StrIP = el.Attribute("ip").Value,
                        StrPort = el.Attribute("sport").Value
                    }
                                        ).Single();

                txt_ip.Text = st.StrIP;
                txt_dk.Text = st.StrPort;
            }
            catch (Exception)
            {
                System.Windows.MessageBox.Show("Initialize the data failed!", "The system prompt");
            }
        }
        #endregion
    }
}
