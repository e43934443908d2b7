/*
 * Main control window that turns button presses, list choices and a numeric preset box into
 * command strings passed to Sending.Send, and keeps the chosen values in the shared
 * W_load.m_Model. If the serial port created and named by W_load is not open yet, it opens it.
 * Once loaded, it runs a one-second one-shot DispatcherTimer that warns when W_load.COM_fg is
 * still false, meaning no bytes have come back. Direction, zoom and iris buttons send a command on
 * press and "End" on release. Saved preset numbers are kept in W_load.StrAddress as a list with
 * each number followed by ';', and WriteTxt writes that list back to the XML file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.Xml;
using System.Threading;

namespace Wpf_App.Two
{
    /// <summary>
    /// Window1.xaml 的交互逻辑
    /// </summary>
    /// 

    public partial class Window1 : Window
    {
        /// <summary>
        /// One-shot check timer: started on load and by the reconnect button, and each tick stops
        /// it after looking at W_load.COM_fg. Being a DispatcherTimer, its tick runs on the UI
        /// thread.
        /// </summary>
        DispatcherTimer Win_Clock = new DispatcherTimer();
        public Window1()
        {
            InitializeComponent();
            this.Closing += new System.ComponentModel.CancelEventHandler(this.Window1_Closing);
            // W_load._sport starts null and is created in W_load's constructor, so that window
            // must have been built first; the name used is the one W_load stored when a port was
            // chosen.
            if(W_load._sport.IsOpen == false)
            {
                W_load._sport.PortName = W_load._sportName;
                // A busy or missing port leaves the window up; Win_Clock_Tick then reports that
                // the host did not answer.
                try
                {
                    W_load._sport.Open();
                    // Sent only when Open did not throw.
                    Sending.Send("连接串口");
                }
                catch (Exception)
                {
                }
            }      
        }
        private void Window1_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Answering No cancels the close and the window stays; Yes ends the process at once,
            // which also ends windows that were only hidden, such as the W_load window.
            if (System.Windows.MessageBox.Show("您是否要退出系统！",
                                "系统提示", System.Windows.MessageBoxButton.YesNo) == MessageBoxResult.No)
                e.Cancel = true;
            else
            {
                Environment.Exit(0);
            }
        }
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) //窗口可以在任意位置进行按住鼠标进行拖拽
        {
            // DragMove needs the left mouse button to be down, which this handler's event ensures.
            DragMove();
        }
        private void button1_Click(object sender, RoutedEventArgs e)//退出系统
        {
            MessageBoxResult result = System.Windows.MessageBox.Show("您是否要退出系统？", "系统提示", MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (result == MessageBoxResult.Yes)
            {
                // Close raises Window1_Closing, which shows its own prompt; the process then ends
                // through Environment.Exit either there or on the next line.
                Close();
                Environment.Exit(0);
            }
        }
        private void button2_Click(object sender, RoutedEventArgs e)//最小化
        {
            WindowState = WindowState.Minimized;
        }

        //串口上位机连接状态程序（定时器在串口连接或者通讯显示连接状态）
        private void Win_Clock_Tick(object sender, EventArgs e)
        {
            // COM_fg turns true inside W_load's receive handler when any bytes arrive, so false
            // here means the host has sent nothing within about a second of the timer starting.
            if (W_load.COM_fg == false)
            {
                System.Windows.MessageBox.Show("连接主机失败！","系统提示");
                
            }
            else
            {
            }
            // Stopping here makes each Start give a single check; button13_Click starts it again.
            Win_Clock.Stop(); //停止定时
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The if covers only the next statement: comboBox1 gets 1 to 8 and comboBox5 gets 1 to
            // 20. For i = 9, only comboBox5.Items.Add runs.
            for(int i = 1;i < 21; i ++)
            {
                if(i < 9)
                comboBox1.Items.Add(i);
                comboBox5.Items.Add(i);
            }
            comboBox1.SelectedIndex = 0; //预置位界面摄像机的选择
            comboBox2.SelectedIndex = 0; //预置位界面摄像机类型的选择
            // Values come from the shared model; Meet_ID and Id_Mode_1 start at -1 in W_load, so
            // until a status reply has been parsed those two boxes show no selection.
            comboBox3.SelectedIndex = W_load.m_Model.Num_ID; //预置位界面摄像机的会议人数选择
            comboBox4.SelectedIndex = W_load.m_Model.Meet_ID; //预置位界面摄像机会议模式选择
            comboBox5.SelectedIndex = W_load.m_Model.Id_Mode_1; 
            // One second, matching the pause in button13_Click.
            Win_Clock.Interval = new TimeSpan(0, 0, 1);
            Win_Clock.Tick += new EventHandler(Win_Clock_Tick);
            Win_Clock.Start();
        }

        private void btn_UpMouseLeftButtonDown(object sender, MouseButtonEventArgs e)//向上
        {
            // Press starts the movement; the matching button-up handler sends End to stop it.
            Sending.Send("上");
        }

        private void btn_UpMouseLeftButtonUp(object sender, MouseButtonEventArgs e)//向上
        {
            Sending.Send("End");
        }

        private void btn_DownMouseLeftButtonDown(object sender, MouseButtonEventArgs e)//向下
        {
            Sending.Send("下");
        }

        private void btn_DownMouseLeftButtonUp(object sender, MouseButtonEventArgs e)//向下
        {
            Sending.Send("End");
        }

        private void btn_LeftMouseLeftButtonDown(object sender, MouseButtonEventArgs e)//向左
        {
            Sending.Send("左");
        }

        private void btn_LeftMouseLeftButtonUp(object sender, MouseButtonEventArgs e)//向左
        {
            Sending.Send("End");
        }

        private void btn_RightMouseLeftButtonDown(object sender, MouseButtonEventArgs e)//向右
        {
            Sending.Send("右");
        }

        private void btn_RightMouseLeftButtonUp(object sender, MouseButtonEventArgs e)//向右
        {
           Sending.Send("End");
        }

        private void btn_3MouseLeftButtonDown(object sender, MouseButtonEventArgs e) //镜头拉近
        {
            Sending.Send("拉近"); 
        }

        private void btn_3MouseLeftButtonUp(object sender, MouseButtonEventArgs e) //镜头停止
        {
            Sending.Send("End");
        }

        private void btn_4MouseLeftButtonDown(object sender, MouseButtonEventArgs e) //镜头变远
        {
            Sending.Send("推远");
        }

        private void btn_4MouseLeftButtonUp(object sender, MouseButtonEventArgs e) //镜头停止
        {
            Sending.Send("End");
        }

        private void btn_5MouseLeftButtonDown(object sender, MouseButtonEventArgs e)//光圈1
        {
            Sending.Send("光圈1"); 
        }

        private void btn_5MouseLeftButtonUp(object sender, MouseButtonEventArgs e)//光圈1
        {
            Sending.Send("End");
        }

        private void btn_6MouseLeftButtonDown(object sender, MouseButtonEventArgs e)//光圈2
        {
            Sending.Send("光圈2");
        }

        private void btn_6MouseLeftButtonUp(object sender, MouseButtonEventArgs e)//光圈2
        {
            Sending.Send("End");
        }

        private void btn_7MouseLeftButtonDown(object sender, MouseButtonEventArgs e)//速度1
        {
            Sending.Send("速度1");
        }

        /// <summary>
        /// Unlike the movement, zoom and iris buttons, the speed buttons send nothing on release.
        /// </summary>
        private void btn_7MouseLeftButtonUp(object sender, MouseButtonEventArgs e)//速度1
        {
        }

        private void btn_8MouseLeftButtonDown(object sender, MouseButtonEventArgs e)//速度2
        {
            Sending.Send("速度2");
        }

        private void btn_8MouseLeftButtonUp(object sender, MouseButtonEventArgs e)//速度2
        {
        }
        private void comboBox1_SelectionChanged(object sender, SelectionChangedEventArgs e) //选择第几摄像机
        {
            // Index 0..7 becomes camera number 1..8; e.g. index 2 stores 3 and sends the third
            // camera command. An index of -1 (no selection) stores 0 and sends nothing.
            W_load.m_Model.Sxj_ID = comboBox1.SelectedIndex + 1; 
            switch (comboBox1.SelectedIndex)
            {
                case 0:
                    Sending.Send("像机1");
                    break;
                case 1:
                    Sending.Send("像机2");
                    break;
                case 2:
                    Sending.Send("像机3");
                    break;
                case 3:
                    Sending.Send("像机4");
                    break;
                case 4:
                     Sending.Send("像机5");
                     break;
                case 5:
                     Sending.Send("像机6");
                     break;
                case 6:
                     Sending.Send("像机7");
                     break;
                case 7:
                     Sending.Send("像机8");
                     break;
            }
        }

        private void comboBox2_SelectionChanged(object sender, SelectionChangedEventArgs e) //选择摄像机类型
        {
            // Stores the raw index 0..3; an index outside the four cases is still stored but sends
            // nothing.
            W_load.m_Model.Sxjtype_ID = comboBox2.SelectedIndex;
             switch (comboBox2.SelectedIndex)
            {
                case 0:
                    Sending.Send("类型1");
                    break;
                case 1:
                    Sending.Send("类型2");
                    break;
                case 2:
                    Sending.Send("类型3");
                    break;
                case 3:
                    Sending.Send("类型4");
                    break;
            }
        }

        private void comboBox5_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
                // Stores the index, not the shown number: item 1 is stored as 0.
                W_load.m_Model.Id_Mode_1 = comboBox5.SelectedIndex;
                Sending.Send("通道");
        }

        private void comboBox6_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            
        }

        private void comboBox3_SelectionChanged(object sender, SelectionChangedEventArgs e) //会议人数选择
        {
            // Index 0..3 is the same scale W_load's receive handler writes from the reply's
            // attendee-count byte, so reselecting it in button13_Click shows the device's value.
            W_load.m_Model.Num_ID = comboBox3.SelectedIndex;
            switch (comboBox3.SelectedIndex)
            {
                case 0:
                    Sending.Send("人数1");
                    break;
                case 1:
                    Sending.Send("人数2");
                    break;
                case 2:
                    Sending.Send("人数3");
                    break;
                case 3:
                    Sending.Send("人数4");
                    break;
            }
        }

        private void comboBox4_SelectionChanged(object sender, SelectionChangedEventArgs e) //会议模式选择
        {
            // 0 and 1 match the meeting mode decoded by W_load's receive handler; -1 is stored as
            // -1 and sends nothing.
            W_load.m_Model.Meet_ID = comboBox4.SelectedIndex ;
            switch (comboBox4.SelectedIndex)
            {
                case 0:
                    Sending.Send("先进先出");
                    break;
                case 1:
                    Sending.Send("主席模式");
                    break;
            }
        }

        private void button11_Click(object sender, RoutedEventArgs e) //重置
        {
            MessageBoxResult result = System.Windows.MessageBox.Show("您是否要清除所有预位置？", "系统提示", MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (result == MessageBoxResult.Yes)
            {
               // The command is sent before local state is cleared; the list then becomes empty
               // and the preset box restarts at 1.
               Sending.Send("清除所有");
               W_load.StrAddress = "";
               textBox1.Text = "1";               
               // Relative path, resolved from the process's current directory; W_load.initInfo
               // reads the same file at start-up.
               WriteTxt("..\\..\\source\\xmlAddress.xml", W_load.StrAddress);  //写入xml文件的word的值中                
            }
        }

        private void button9_Click(object sender, RoutedEventArgs e) //全景
        {
            Sending.Send("测试全景");
        }

        private void button10_Click(object sender, RoutedEventArgs e) //测试
        {
            int unit;
            // An empty or non-numeric box sends nothing.
            if (!int.TryParse(textBox1.Text, out unit))
            {
                MessageBox.Show("介于1-250之间");
                return;
            }
            W_load.m_Model.Unit_ID = unit;
            Sending.Send("测试预置");
        }

        private void button16_Click(object sender, RoutedEventArgs e)//一键关机
        {
            Sending.Send("一键关机");
        }

        private void button15_Click(object sender, RoutedEventArgs e) //保存
        {
            MessageBoxResult result = System.Windows.MessageBox.Show("是否保存预置位？", "系统提示", MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (result == MessageBoxResult.Yes)
            {
                if (comboBox1.SelectedIndex != -1)
                {
                    // Items are the ints 1..8, so SelectedValue.ToString gives "1".."8" and Sxj_ID
                    // becomes the index plus one.
                    W_load.m_Model.Sxj_ID = int.Parse(comboBox1.SelectedValue.ToString());
                    int unit;
                    // An empty or non-numeric box saves nothing.
                    if (!int.TryParse(textBox1.Text, out unit))
                    {
                        MessageBox.Show("介于1-250之间");
                        return;
                    }
                    W_load.m_Model.Unit_ID = unit;
                    Sending.Send("保存预置点");
                    // Rebuilds StrAddress, a list of numbers each followed by ';', such as "3;7;".
                    // Splitting it gives a trailing empty piece, which the loop bound Length - 1
                    // leaves out.
                    String addresses = "";
                    int found = 0;
                    if (W_load.StrAddress != "")
                    {
                        string[] parts = W_load.StrAddress.Split(';');
                        if (parts.Length > 0)
                        {
                            for (int i = 0; i < parts.Length - 1; i++)
                            {
                                // A match is written back as the same text, so order and contents
                                // stay as they were; the match just records that the number is
                                // already listed.
                                if (parts[i] == textBox1.Text)
                                {
                                    addresses = addresses + textBox1.Text + ";"; found = 1;
                                }
                                else
                                    addresses = addresses + parts[i] + ";";
                            }
                        }
                    }
                    W_load.StrAddress = addresses;
                    // Example: with "3;7;" and box "7" the list is rebuilt unchanged and nothing
                    // is appended; with box "9" it is rebuilt as "3;7;" and then becomes "3;7;9;".
                    if (found == 0)
                    {
                        W_load.StrAddress = W_load.StrAddress + textBox1.Text + ";";
                    }
                    WriteTxt("..\\..\\source\\xmlAddress.xml",W_load.StrAddress);
                    // Moves the box to the next preset, e.g. 7 becomes 8; setting Text fires
                    // textBox1_TextChanged, which turns 251 into 250 with a message.
                    textBox1.Text = (W_load.m_Model.Unit_ID + 1).ToString();
                }
            }
        }
        //*******************把所获取的字段写入xml文件中（通过XmlDocument类）*******************************//
        public void WriteTxt(string path,String val) //path为xml的路径名，val为要写入的值
        {
            // Loads the file, sets the strContent attribute of every word element beneath the root
            // element to val, and saves over the same file. A word element without strContent
            // makes the indexer return null, and the assignment throws.
            XmlDocument doc = new XmlDocument();//初始化XmlDocument实例――doc
            // With no resolver, external DTDs and entities are not fetched while loading.
            doc.XmlResolver = null;
            doc.Load(path);//加载接下来操作的xml文件。

            // root//word matches word elements at any depth below a top-level element named root.
            XmlNodeList nodes = doc.SelectNodes("root//word");//另一种获取节点的方法
            foreach (XmlNode node in nodes)
            {
                node.Attributes["strContent"].Value = val;
            }
            doc.Save(path);//保存更改
        }

        private void button13_Click(object sender, RoutedEventArgs e) //重新连接
        {
            // Sleep blocks the UI thread for one second, so the restarted timer's tick cannot run
            // until this handler returns. Meanwhile W_load's receive handler, raised on the port's
            // own thread, can update the model that the next lines read.
            Sending.Send("连接串口");
            Win_Clock.Start();
            System.Threading.Thread.Sleep(1000);
            comboBox3.SelectedIndex = W_load.m_Model.Num_ID; //预置位界面摄像机的会议人数选择
            comboBox4.SelectedIndex = W_load.m_Model.Meet_ID; //预置位界面摄像机会议模式选择
            comboBox5.SelectedIndex = W_load.m_Model.Id_Mode_1;
        }

        private void button17_Click(object sender, RoutedEventArgs e)//退出
        {
            MessageBoxResult result = System.Windows.MessageBox.Show("您是否要退出系统？", "系统提示", MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (result == MessageBoxResult.Yes)
            {
                Close();
                Environment.Exit(0);
            }
        }
        private void button12_Click(object sender, RoutedEventArgs e)//矩阵控制窗口
        {
            // ShowDialog blocks here until the address window closes.
            W_address addressWindow = new W_address();
            addressWindow.ShowDialog();
          
        }

        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            // Allowed keys are keypad digits, Tab, and top-row digits or '.' without Shift; every
            // other key is marked handled so it does not reach the box.
            if ((e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9) || e.Key.ToString() == "Tab") //NumPadX表示小键盘数字
            {
                if (textBox.Text.Contains(".") && e.Key == Key.Decimal)
                {
                    e.Handled = true;
                }
                else
                    e.Handled = false;
            }
            else if ((e.Key >= Key.D0 && e.Key <= Key.D9 || e.Key == Key.OemPeriod) && e.KeyboardDevice.Modifiers != ModifierKeys.Shift)
            {
                // The main-keyboard period is refused once the text holds one; a first period
                // still gets through here and is then stripped by TextChange, because "12." is not
                // a whole number.
                if (textBox.Text.Contains(".") && e.Key == Key.OemPeriod)
                {
                    e.Handled = true;
                }
                else
                    e.Handled = false;
            }
            else //捕获非数字键
            {
                e.Handled = true;
            }   
        }

        /// <summary>
        /// Removes only the characters just inserted when they make the text no whole number, and
        /// puts the caret back where they began. E.g. "12" plus "a" at offset 2 becomes "12" again.
        /// A deletion keeps what is left; only an emptied box goes back to "1".
        /// </summary>
        private void TextChange(object sender, TextChangedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            
            TextChange[] change = new TextChange[e.Changes.Count];
            //新建change这个实例
            e.Changes.CopyTo(change, 0);
            // Only the first change in the event is examined.
            int offset = change[0].Offset;
            if (change[0].AddedLength > 0)
            {
                // int.TryParse with default styles accepts a leading sign and surrounding spaces,
                // so "-5" passes here and is left for textBox1_TextChanged to raise to 1. A number
                // past int range fails, so the digits just typed are removed.
                if (!int.TryParse(textBox.Text, out _))
                { //判断textBox.Text能否转换成int类型数值
                    textBox.Text = textBox.Text.Remove(offset, change[0].AddedLength); //删除非int类型字符，保留原光标处的所有值
                    textBox.Select(offset, 0);
                }
            }
            else if (textBox.Text == "")
                textBox.Text = "1";
        }

        private void textBox1_TextChanged(object sender, TextChangedEventArgs e)
        {
            // An empty box is left as it is, so the user can clear it and type again; Unit_ID
            // keeps its last value.
            if (textBox1.Text == "")
            {
            }
            else
            {
                // Strips invalid input first, so the range check below sees a whole number.
                TextChange(sender, e);
                int value;
                // TextChange may have removed the only character, leaving the box empty.
                if (!int.TryParse(textBox1.Text, out value))
                {
                    return;
                }
                // Out-of-range values are replaced, e.g. 300 becomes 250 and 0 becomes 1; the
                // assignment raises this handler again with the corrected text.
                if (value > 250)
                {
                    MessageBox.Show("介于1-250之间");
                    textBox1.Text = "250";
                }
                else if (value < 1)
                {
                    MessageBox.Show("介于1-250之间");
                    textBox1.Text = "1";
                }
                // Reparses the box, so Unit_ID gets the clamped value.
                W_load.m_Model.Unit_ID = int.Parse(textBox1.Text);
            }              
        }

        private void comboBox5_SelectionChanged_1(object sender, SelectionChangedEventArgs e)
        {
            // Stores the index 0..19, as the receive handler does and as loading and reconnecting
            // select it again.
            W_load.m_Model.Id_Mode_1 = comboBox5.SelectedIndex;
                Sending.Send("通道");
        }

        private void comboBox6_SelectionChanged_1(object sender, SelectionChangedEventArgs e)
        {

        }




 }
     }
