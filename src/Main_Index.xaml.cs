/*
 * Serves as the main control window: it holds the static state other windows share (the data
 * model, the serial port, the IP socket, connection flags and two UI timers), binds model
 * properties to button colours, sliders and text boxes, and turns each button into a call to
 * Sending.Send with a command name. Most handlers first set a model field such as Meet_ID, Num_ID,
 * Shuru or Shuchu, then call Send. Serial input is gathered in comBytes until a chunk ends in byte
 * 252, and the joined bytes go to Login.ParseMsg. The upload window takes over the port while
 * open, so the receive handler is detached around it.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Net.Sockets;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;

namespace Wpf_App
{
    /// <summary>
    /// Main_Index.xaml 的交互逻辑
    /// </summary>
    public partial class Main_Index : Window
    {
        #region 共享数据
        //定义数据类对象
        public static Model m_Model = new Model();
        /// <summary>
        /// The parser writes the six flags A–F of 0xCA, 0xCC and 0xC9 frames into ImageIntA–F here.
        /// </summary>
        public static Model listImage = new Model();
        public static version Ver = new version();
        /// <summary>
        /// Front-desk requests, newest first; the parser adds and removes them, Window1 shows them.
        /// </summary>
        public static List<Info> listInfo = new List<Info>();
        /// <summary>
        /// The serial port of COM mode, with W_load's settings. Win_Image reads the Y-Modem replies
        /// with ReadByte, so the read timeout ends a wait for a host that does not answer.
        /// </summary>
        public static SerialPort _sc = new SerialPort()
        {
            BaudRate = 9600,
            Parity = Parity.None,
            StopBits = StopBits.One,
            DataBits = 8,
            ReadTimeout = 5000
        };
        //IP模式的连接, Login 连接时创建
        public static Socket _client = null;
        public static ManualResetEvent TimeoutObject = new ManualResetEvent(false);
        public static bool _IsIP = false;
        //主机是否已连接
        public static bool isLianjie = false;
        public static bool _IsThread = false;
        //1 表示有新的前台消息未查看
        public static int TmpA = 0;
        /// <summary>
        /// Made in the constructor, on the UI thread, so the receive threads can start them and
        /// their ticks run there.
        /// </summary>
        public static DispatcherTimer timer = null;
        /// <summary>
        /// At 500 ms per tick, btn_Server switches between opacity 1 and 0.3, giving one full blink
        /// each second while it flashes.
        /// </summary>
        public static DispatcherTimer timerss = null;
        #endregion

        /// <summary>
        /// Window1 hides on close, so this one instance shows the service list every time.
        /// </summary>
        Window1 win1 = new Window1();
        /// <summary>
        /// Bytes of a serial reply that has not reached its closing 252 yet.
        /// </summary>
        List<byte> comBytes = new List<byte>();

        public Main_Index()
        {
            InitializeComponent();
            // At 100 ms, the service list is refreshed no more than about a tenth of a second
            // after something starts this timer.
            timer = new DispatcherTimer();
            timer.Interval = TimeSpan.FromMilliseconds(100);
            timer.Tick += new EventHandler(timer_Tick);
            timerss = new DispatcherTimer();
            timerss.Interval = TimeSpan.FromMilliseconds(500);
            timerss.Tick += new EventHandler(timerss_Tick);
            // btn_Image_Click detaches and reattaches this handler around the upload window, so
            // attaching it anywhere else as well would run it twice per event.
            _sc.DataReceived += new SerialDataReceivedEventHandler(_sc_DataReceived);
            // MenuId colours the menu buttons; the upload goes over the serial port, so 图片 only
            // works in COM mode.
            Binding_Class.BD_(new Binding(), m_Model, "MenuId", btn_Meet, BackgroundProperty, new Converter_Menu0());
            Binding_Class.BD_(new Binding(), m_Model, "MenuId", btn_Yin, BackgroundProperty, new Converter_Menu1());
            Binding_Class.BD_(new Binding(), m_Model, "MenuId", btn_Sxj, BackgroundProperty, new Converter_Menu2());
            Binding_Class.BD_(new Binding(), m_Model, "MenuId", btn_Server, BackgroundProperty, new Converter_Menu3());
            Binding_Class.BD_(new Binding(), m_Model, "MenuId", btn_TongDao, BackgroundProperty, new Converter_Menu5());
            // No converter here: btn_Image is enabled exactly while the model's IsOpen is true.
            Binding_Class.BD_(new Binding(), m_Model, "IsOpen", btn_Image, IsEnabledProperty);
            // For the Converter_ classes shown, button n turns blue only when its own property
            // holds n, e.g. Rs6 = 6 or Ms4 = 4; any other int, 0 included, gives the grey
            // gradient.
            Binding_Class.BD_(new Binding(), m_Model, "Ms1", btn_Ms1, BackgroundProperty, new Converter_MS1());
            Binding_Class.BD_(new Binding(), m_Model, "Ms2", btn_Ms2, BackgroundProperty, new Converter_MS2());
            Binding_Class.BD_(new Binding(), m_Model, "Ms3", btn_Ms3, BackgroundProperty, new Converter_MS3());
            Binding_Class.BD_(new Binding(), m_Model, "Ms4", btn_Ms4, BackgroundProperty, new Converter_MS4());
            Binding_Class.BD_(new Binding(), m_Model, "Ms5", btn_Ms5, BackgroundProperty, new Converter_MS5());
            Binding_Class.BD_(new Binding(), m_Model, "Rs1", btn_Rs1, BackgroundProperty, new Converter_RS1());
            Binding_Class.BD_(new Binding(), m_Model, "Rs2", btn_Rs2, BackgroundProperty, new Converter_RS2());
            Binding_Class.BD_(new Binding(), m_Model, "Rs3", btn_Rs3, BackgroundProperty, new Converter_RS3());
            Binding_Class.BD_(new Binding(), m_Model, "Rs4", btn_Rs4, BackgroundProperty, new Converter_RS4());
            Binding_Class.BD_(new Binding(), m_Model, "Rs5", btn_Rs5, BackgroundProperty, new Converter_RS5());
            Binding_Class.BD_(new Binding(), m_Model, "Rs6", btn_Rs6, BackgroundProperty, new Converter_RS6());
            Binding_Class.BD_(new Binding(), m_Model, "Rs7", btn_Rs7, BackgroundProperty, new Converter_RS7());
            Binding_Class.BD_(new Binding(), m_Model, "Rs8", btn_Rs8, BackgroundProperty, new Converter_RS8());
            // The release handlers below read YinA and YinB back from the model, so these bindings
            // must carry slider movement into the model for the sent level to match the slider.
            Binding_Class.BD_(new Binding(), m_Model, "YinA", sld_YinA, RangeBase.ValueProperty);
            Binding_Class.BD_(new Binding(), m_Model, "YinB", sld_YinB, RangeBase.ValueProperty);
            // Bound slider to text, so the number shown follows the slider while it is dragged,
            // before any volume command goes out on release.
            Binding_Class.BD_(new Binding(), sld_YinA, "Value", txt_YinA, TextBlock.TextProperty, new SliderConverter());
            Binding_Class.BD_(new Binding(), sld_YinB, "Value", txt_YinB, TextBlock.TextProperty, new SliderConverter());
            Binding_Class.BD_(new Binding(), m_Model, "Shudu", txt_Shudu, TextBox.TextProperty);
            Binding_Class.BD_(new Binding(), m_Model, "Unit_ID", txt_Unit_ID, TextBox.TextProperty);
            Binding_Class.BD_(new Binding(), m_Model, "Sxj_ID", txt_Sxj_ID, TextBox.TextProperty);
            Binding_Class.BD_(new Binding(), m_Model, "Sxjtype_ID", txt_Sxjtype_ID, TextBox.TextProperty);
            Binding_Class.BD_(new Binding(), m_Model, "Sxj_btl", txt_Sxj_btl, TextBox.TextProperty);
            Binding_Class.BD_(new Binding(), m_Model, "XinDao", txt_XinDao, TextBox.TextProperty);
            Binding_Class.BD_(new Binding(), m_Model, "Id_YinPinID", txt_YinPinID, TextBox.TextProperty);
        }

        #region 连接
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Owned, so the hidden service list closes with this window.
            win1.Owner = this;
            // ShowDialog with this window as Owner keeps the main window visible but unusable
            // until the login dialog closes.
            ShowLogin();
        }

        private void btn_Login_Click(object sender, RoutedEventArgs e)
        {
            ShowLogin();
        }

        /// <summary>
        /// Login closes itself by setting DialogResult once the host answers.
        /// </summary>
        private void ShowLogin()
        {
            Login login = new Login();
            login.Owner = this;
            // The dialog's result is not checked, so the main window stays open whether or not a
            // connection was made.
            login.ShowDialog();
        }

        /// <summary>
        /// Runs on a serial-port thread. Any byte shows that the host is there; a reply is parsed
        /// once its closing 252 has come, so one split across two events is read whole.
        /// </summary>
        private void _sc_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                // BytesToRead is read once, so bytes that arrive after it is taken wait for the
                // next DataReceived event.
                byte[] data = new byte[_sc.BytesToRead];
                _sc.Read(data, 0, data.Length);
                // An empty read returns before isLianjie is set, so only real bytes mark the host
                // as connected.
                if (data.Length == 0)
                {
                    return;
                }
                // Any byte at all sets the flag, even one that never becomes a complete reply.
                isLianjie = true;
                comBytes.AddRange(data);
                // Only the last byte is tested. Example: a reply split into [.., 10] and [.., 252]
                // is stored after the first event and parsed whole after the second; a chunk
                // holding one full reply plus the start of the next waits until a later chunk ends
                // in 252, and both then go to ParseMsg together.
                if (comBytes[comBytes.Count - 1] != 252)
                {
                    return;
                }
                // The buffer is copied and cleared before parsing, so if ParseMsg throws, the next
                // reply still starts from an empty buffer.
                byte[] recvBytes = comBytes.ToArray();
                comBytes.Clear();
                Login.ParseMsg(recvBytes);
            }
            catch (Exception)
            {
                // Every exception is swallowed here; if Read throws, comBytes keeps whatever it
                // held before.
                return;
            }
        }
        #endregion

        #region 前台消息
        /// <summary>
        /// Shows the list as it is now and stops; a later request starts it again.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            // listInfo is the same List each time and raises no change events, so the source is
            // set to null first to make the grid read the list again.
            win1.data_F_W.ItemsSource = null;
            win1.data_F_W.ItemsSource = listInfo;
            // Stopping here makes each start give exactly one refresh.
            timer.Stop();
        }

        /// <summary>
        /// Flashes 服务 until the list has been looked at (TmpA back to 0).
        /// </summary>
        private void timerss_Tick(object sender, EventArgs e)
        {
            if (TmpA == 1)
            {
                // Example: 1 becomes 0.3 on one tick and 0.3 becomes 1 on the next.
                btn_Server.Opacity = btn_Server.Opacity == 1 ? 0.3 : 1;
            }
            else
            {
                // Resetting to 1 before stopping keeps the button from being left at 0.3 when a
                // flash ends mid-cycle.
                btn_Server.Opacity = 1;
                timerss.Stop();
            }
        }

        private void btn_Server_Click(object sender, RoutedEventArgs e)
        {
            // Setting MenuId to 3 changes the value bound to btn_Server's background.
            m_Model.MenuId = 3;
            // Clearing the flag makes the next timerss tick restore full opacity and stop the
            // flashing.
            TmpA = 0;
            // Show rather than ShowDialog, so the main window stays usable while the list is open.
            win1.Show();
        }

        private void btn_Log_Click(object sender, RoutedEventArgs e)
        {
            Log.Read();
        }
        #endregion

        #region 菜单
        private void btn_Meet_Click(object sender, RoutedEventArgs e)
        {
            // Each menu handler sets the tab and MenuId together so the page shown and the
            // coloured button agree.
            tab_index.SelectedIndex = 0;
            m_Model.MenuId = 0;
        }

        private void btn_Yin_Click(object sender, RoutedEventArgs e)
        {
            tab_index.SelectedIndex = 1;
            m_Model.MenuId = 1;
        }

        private void btn_Sxj_Click(object sender, RoutedEventArgs e)
        {
            tab_index.SelectedIndex = 2;
            m_Model.MenuId = 2;
        }

        private void btn_TongDao_Click(object sender, RoutedEventArgs e)
        {
            tab_index.SelectedIndex = 3;
            // Tab index 3 but MenuId 5: the menu ids and the tab indexes are separate numberings,
            // and btn_TongDao's binding uses the value 5.
            m_Model.MenuId = 5;
            // Entering the channel page shows whatever channel values the model holds at that
            // moment.
            ShowTongDao();
        }

        /// <summary>
        /// Win_Image reads the Y-Modem replies from the port itself, so this window leaves the
        /// port to it while it is open and drops what was left unread when it closes.
        /// </summary>
        private void btn_Image_Click(object sender, RoutedEventArgs e)
        {
            // Detaching first stops this window's handler from taking the upload replies off the
            // port before Win_Image reads them.
            _sc.DataReceived -= _sc_DataReceived;
            Win_Image win = new Win_Image();
            win.Owner = this;
            // ShowDialog blocks until the upload window closes, so the steps below run only after
            // the transfer is over.
            win.ShowDialog();
            // DiscardInBuffer throws on a closed port, hence the IsOpen check.
            if (_sc.IsOpen)
            {
                _sc.DiscardInBuffer();
            }
            // Reattached only after the discard, so leftover upload bytes never reach ParseMsg.
            _sc.DataReceived += _sc_DataReceived;
        }
        #endregion

        #region 会议
        /// <summary>
        /// Scene n goes out as Meet_ID n - 1; the host's reply lights the button.
        /// </summary>
        private void btn_Ms1_Click(object sender, RoutedEventArgs e)
        {
            m_Model.Meet_ID = 0;
            Sending.Send("发言模式");
        }

        private void btn_Ms2_Click(object sender, RoutedEventArgs e)
        {
            m_Model.Meet_ID = 1;
            Sending.Send("发言模式");
        }

        private void btn_Ms3_Click(object sender, RoutedEventArgs e)
        {
            m_Model.Meet_ID = 2;
            Sending.Send("发言模式");
        }

        private void btn_Ms4_Click(object sender, RoutedEventArgs e)
        {
            m_Model.Meet_ID = 3;
            Sending.Send("发言模式");
        }

        private void btn_Ms5_Click(object sender, RoutedEventArgs e)
        {
            m_Model.Meet_ID = 4;
            Sending.Send("发言模式");
        }

        /// <summary>
        /// The Rs buttons set Num_ID instead of Meet_ID, pass n itself rather than n - 1, and send
        /// the same command name as the scene buttons.
        /// </summary>
        private void btn_Rs1_Click(object sender, RoutedEventArgs e)
        {
            m_Model.Num_ID = 1;
            Sending.Send("发言模式");
        }

        private void btn_Rs2_Click(object sender, RoutedEventArgs e)
        {
            m_Model.Num_ID = 2;
            Sending.Send("发言模式");
        }

        private void btn_Rs3_Click(object sender, RoutedEventArgs e)
        {
            m_Model.Num_ID = 3;
            Sending.Send("发言模式");
        }

        private void btn_Rs4_Click(object sender, RoutedEventArgs e)
        {
            m_Model.Num_ID = 4;
            Sending.Send("发言模式");
        }

        private void btn_Rs5_Click(object sender, RoutedEventArgs e)
        {
            m_Model.Num_ID = 5;
            Sending.Send("发言模式");
        }

        private void btn_Rs6_Click(object sender, RoutedEventArgs e)
        {
            m_Model.Num_ID = 6;
            Sending.Send("发言模式");
        }

        private void btn_Rs7_Click(object sender, RoutedEventArgs e)
        {
            m_Model.Num_ID = 7;
            Sending.Send("发言模式");
        }

        private void btn_Rs8_Click(object sender, RoutedEventArgs e)
        {
            m_Model.Num_ID = 8;
            Sending.Send("发言模式");
        }

        private void btn_Start_Click(object sender, RoutedEventArgs e)
        {
            Sending.Send("开始");
        }

        private void btn_End_Click(object sender, RoutedEventArgs e)
        {
            Sending.Send("结束");
        }

        private void btn_Scan_Click(object sender, RoutedEventArgs e)
        {
            Sending.Send("扫描");
        }

        private void btn_Reset_Click(object sender, RoutedEventArgs e)
        {
            // Unlike btn_Clear_Click, this sends at once with no confirmation prompt.
            Sending.Send("出厂");
        }

        private void btn_Power_Click(object sender, RoutedEventArgs e)
        {
            Sending.Send("关闭单元电源");
        }

        private void btn_ChaA_Click(object sender, RoutedEventArgs e)
        {
            Sending.Send("查A");
        }
        #endregion

        #region 音量
        /// <summary>
        /// The slider shows the level times 5, as the parser stores it; the level goes out on
        /// release.
        /// </summary>
        private void sld_YinA_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Example: a slider at 40 sends input level 8.
            m_Model.Shuru = m_Model.YinA / 5;
            Sending.Send("输入音量");
        }

        private void sld_YinB_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The output level follows the same rule: a slider at 25 sends 5.
            m_Model.Shuchu = m_Model.YinB / 5;
            Sending.Send("输出音量");
        }
        #endregion

        #region 控制像机云台+焦距+光圈
        /// <summary>
        /// Press sends the action and release sends "End", so the camera moves only while the
        /// button is held.
        /// </summary>
        private void btn_UpMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Sending.Send("上");
        }

        private void btn_UpMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Every camera action is ended by the same "End" command, whatever action the press
            // sent.
            Sending.Send("End");
        }

        private void btn_DownMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Sending.Send("下");
        }

        private void btn_DownMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Sending.Send("End");
        }

        private void btn_LeftMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Sending.Send("左");
        }

        private void btn_LeftMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Sending.Send("End");
        }

        private void btn_RightMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Sending.Send("右");
        }

        private void btn_RightMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Sending.Send("End");
        }

        private void btn_FarMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Sending.Send("推远");
        }

        private void btn_FarMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Sending.Send("End");
        }

        private void btn_NearMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Sending.Send("拉近");
        }

        private void btn_NearMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Sending.Send("End");
        }

        private void btn_FarFocusMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Sending.Send("远焦");
        }

        private void btn_FarFocusMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Sending.Send("End");
        }

        private void btn_NearFocusMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Sending.Send("近焦");
        }

        private void btn_NearFocusMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Sending.Send("End");
        }

        private void btn_Iris1MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Sending.Send("光圈1");
        }

        private void btn_Iris1MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Sending.Send("End");
        }

        private void btn_Iris2MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Sending.Send("光圈2");
        }

        private void btn_Iris2MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Sending.Send("End");
        }
        #endregion

        #region 摄像设置
        private void btn_Shudu_Click(object sender, RoutedEventArgs e)
        {
            Sending.Send("速度");
        }

        private void btn_Preset_Click(object sender, RoutedEventArgs e)
        {
            Sending.Send("预设点");
        }

        private void btn_Point_Click(object sender, RoutedEventArgs e)
        {
            Sending.Send("点");
        }

        private void btn_CallPreset_Click(object sender, RoutedEventArgs e)
        {
            Sending.Send("调用预置位");
        }

        private void btn_Panorama_Click(object sender, RoutedEventArgs e)
        {
            Sending.Send("调用全景");
        }

        private void btn_Clear_Click(object sender, RoutedEventArgs e)
        {
            // Only a Yes answer sends the command; No or closing the box sends nothing.
            MessageBoxResult result = MessageBox.Show("Clear all presets?", "The system prompt", MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (result == MessageBoxResult.Yes)
            {
                Sending.Send("清除所有");
            }
        }

        private void btn_Sxj_ID_Click(object sender, RoutedEventArgs e)
        {
            Sending.Send("摄像地址");
        }

        private void btn_Sxjtype_ID_Click(object sender, RoutedEventArgs e)
        {
            Sending.Send("摄像协议");
        }

        private void btn_Sxj_btl_Click(object sender, RoutedEventArgs e)
        {
            Sending.Send("摄像波特率");
        }

        /// <summary>
        /// The 0xCB reply fills the three camera boxes.
        /// </summary>
        private void btn_ChaB_Click(object sender, RoutedEventArgs e)
        {
            Sending.Send("查B");
        }
        #endregion

        #region 通道
        private void btn_XinDao_Click(object sender, RoutedEventArgs e)
        {
            // Each channel command is sent before the refresh, so ShowTongDao reads the model
            // after Send has returned.
            Sending.Send("数据通道");
            ShowTongDao();
        }

        private void btn_YinPinID_Click(object sender, RoutedEventArgs e)
        {
            Sending.Send("音频通道");
            ShowTongDao();
        }

        private void btn_NeiXian_Click(object sender, RoutedEventArgs e)
        {
            Sending.Send("内线");
            ShowTongDao();
        }

        private void btn_WaiXian_Click(object sender, RoutedEventArgs e)
        {
            Sending.Send("外线");
            ShowTongDao();
        }

        private void btn_ChaC_Click(object sender, RoutedEventArgs e)
        {
            Sending.Send("查C");
            ShowTongDao();
        }

        /// <summary>
        /// XinDao, XinDaoMk and the flags raise no change notification, so they are read from the
        /// model here; Send has waited 100 ms after the frame, time for the host's reply.
        /// </summary>
        private void ShowTongDao()
        {
            // A plain assignment, not a binding, so the text changes only when ShowTongDao is
            // called again.
            txt_TongDao.Text = "XinDao: " + m_Model.XinDao + "    XinDaoMk: " + m_Model.XinDaoMk
                + "\nA: " + listImage.ImageIntA + "    B: " + listImage.ImageIntB + "    C: " + listImage.ImageIntC
                + "\nD: " + listImage.ImageIntD + "    E: " + listImage.ImageIntE + "    F: " + listImage.ImageIntF;
        }
        #endregion
    }
}
