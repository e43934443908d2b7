/*
 * Turns actions in a borderless WPF window into camera command strings passed to Sending.Send, and
 * mirrors each chosen value into the shared W_load.m_Model. Pan, tilt, zoom and iris buttons send
 * a command on mouse press and "End" on release, while the two speed buttons send only on press.
 * Each selection handler writes the model before sending. Preset numbers come from textBox1, which
 * the key and text handlers hold to a whole number from 1 to 250. Saved numbers are kept in
 * W_load.StrAddress and copied into an XML file by WriteTxt, and a one-shot DispatcherTimer checks
 * W_load.COM_fg after loading and after each connect request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Threading;
using System.Windows.Threading;
using System.Xml;
namespace Wpf_App
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
       
        public MainWindow()
        {
            InitializeComponent();
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove needs the left mouse button to be down, which holds here because it runs
            // from the left-button-down event.
            DragMove();   
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult result = System.Windows.MessageBox.Show("您是否要退出系统？", "系统提示", MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (result == MessageBoxResult.Yes)
            {
                this.Close();
                // Close runs the window's closing path first; Environment.Exit(0) then ends the
                // whole process with exit code 0.
                System.Environment.Exit(0);
            }
        }

        private void button2_Click(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Minimized; 
        }
        /// <summary>
        /// Created with the window on the UI thread, so its Tick runs on the window's dispatcher
        /// and may touch controls directly. Win_Clock_Tick stops it on the first tick, so each
        /// Start gives a single check one Interval later.
        /// </summary>
        DispatcherTimer Win_Clock = new DispatcherTimer();

        private void Win_Clock_Tick(object sender, EventArgs e)
        {
            // COM_fg is read once per Start: false shows the failure box, and true shows nothing.
            if (W_load.COM_fg == false)
            { 
                MessageBox.Show("连接主机失败！", "系统提示");
            }
            Win_Clock.Stop();
        }


        //初始化
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Adds 1..20 to comboBox5 and 1..8 to comboBox1 (the i < 9 test) before any
            // SelectedIndex below is set, so those indexes have items to select.
            for (int i = 1; i < 21; i++)
            {
                if (i < 9)
                {
                    this.comboBox1.Items.Add(i);

                }
                this.comboBox5.Items.Add(i);
            }
            // Each assignment that changes a selection raises that box's SelectionChanged handler,
            // so loading already writes the model and sends commands. For example, comboBox1 at
            // index 0 sets Sxj_ID to 1 and sends 像机1, and comboBox6 at index 1 sets IsOpen and
            // sends 冻结开.
            comboBox1.SelectedIndex = 0;
            comboBox6.SelectedIndex =1;
            comboBox2.SelectedIndex = 0;
            // These three boxes take their starting index from W_load.m_Model, and their handlers
            // then write the same value straight back.
            comboBox3.SelectedIndex = W_load.m_Model.Num_ID;
            comboBox4.SelectedIndex = W_load.m_Model.Meet_ID;
            comboBox5.SelectedIndex = W_load.m_Model.Id_Mode_1;

            Win_Clock.Interval = new TimeSpan(0,0, 1);
            Win_Clock.Tick += new EventHandler(Win_Clock_Tick);
            Win_Clock.Start();
        }
        #region 控制像机云台+焦距+光圈+速度
        private void btn_UpMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Press sends the direction and the matching Up handler sends End, so the movement
            // lasts as long as the button is held. The zoom and iris buttons below use the same
            // press/release pairing.
            Sending.Send("上");

        }

        private void btn_UpMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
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
        private void btn_3MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Sending.Send("拉近");
        }

        private void btn_3MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Sending.Send("End");
        }

        private void btn_4MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Sending.Send("推远");
        }

        private void btn_4MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Sending.Send("End");
        }

        private void btn_5MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Sending.Send("光圈1");
        }

        private void btn_5MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Sending.Send("End");
        }

        private void btn_6MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Sending.Send("光圈2");
        }

        private void btn_6MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Sending.Send("End");
        }

        private void btn_7MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Sending.Send("速度1");
        }

        /// <summary>
        /// Release sends nothing for the speed buttons, so 速度1 and 速度2 are single commands with no
        /// End after them.
        /// </summary>
        private void btn_7MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
        }

        private void btn_8MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Sending.Send("速度2");
        }

        private void btn_8MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
        }
        #endregion

        private void comboBox1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Sxj_ID is one-based: index 2 gives Sxj_ID 3 and sends 像机3. With no selection the
            // index is -1, so Sxj_ID becomes 0, no case matches and nothing is sent.
            W_load.m_Model.Sxj_ID = comboBox1.SelectedIndex+1;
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
     

        private void comboBox2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Unlike Sxj_ID, Sxjtype_ID keeps the zero-based index; indexes outside 0..3 are
            // stored but send nothing.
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
            // Stores the index (0..19), as the receive handler in W_load does and as the connect
            // button and loading select it again.
            W_load.m_Model.Id_Mode_1 = comboBox5.SelectedIndex;
            Sending.Send("通道");
        }

        private void comboBox6_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // IsOpen is true only for index 1 (冻结开); index 0 and no selection (-1) both leave it
            // false.
            W_load.m_Model.IsOpen = comboBox6.SelectedIndex == 1;
            switch (comboBox6.SelectedIndex)
            {
                case 0:
                    Sending.Send("冻结关");
                    break;
                case 1:
                    Sending.Send("冻结开");
                    break;
            }
        }
        //大会或者会议
        #region

        private void comboBox3_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Num_ID keeps the zero-based index, which Window_Loaded and button13_Click use to
            // reselect this box.
            W_load.m_Model.Num_ID =comboBox3.SelectedIndex;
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

        private void comboBox4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Index 0 sends 先进先出 and index 1 sends 主席模式; any other index only stores Meet_ID.
            W_load.m_Model.Meet_ID = comboBox4.SelectedIndex;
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
        #endregion

        #region 功能控制
        private void button11_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult result = MessageBox.Show("您是否要清除所有预位置？", "系统提示", MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (result == MessageBoxResult.Yes)
            {
                // Sends the clear command, empties the saved list and rewrites the XML with an
                // empty string, so the next save starts a new list. Setting textBox1 to 1 also
                // runs textBox1_TextChanged, which sets Unit_ID to 1.
                Sending.Send("清除所有");
                W_load.StrAddress = "";
                textBox1.Text = "1";
                WriteTxt("..\\..\\source\\xmlAddress.xml", W_load.StrAddress);
            }
        }

        private void button9_Click(object sender, RoutedEventArgs e)
        {
            Sending.Send("测试全景");
        }

        private void button10_Click(object sender, RoutedEventArgs e)
        {
            // The parsed value is not range-checked here; the text handlers keep textBox1 within
            // 1..250 as it is typed.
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

        private void button16_Click(object sender, RoutedEventArgs e)
        {
            Sending.Send("一键关机");
        }

        private void button15_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult result = MessageBox.Show("是否保存预置位？", "系统提示", MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (result == MessageBoxResult.Yes)
            {
                //判断预置位
               
                if (comboBox1.SelectedIndex != -1)
                {
                    
                    // comboBox1 holds the ints 1..8 added in Window_Loaded, so SelectedValue is
                    // that item and parses to the same number as SelectedIndex + 1.
                    W_load.m_Model.Sxj_ID =int.Parse(comboBox1.SelectedValue.ToString());
                    int unit;
                    // An empty or non-numeric box saves nothing.
                    if (!int.TryParse(textBox1.Text, out unit))
                    {
                        MessageBox.Show("介于1-250之间");
                        return;
                    }
                    W_load.m_Model.Unit_ID = unit;
                    Sending.Send("保存预置点");
                    // Rebuilds StrAddress, a list of preset numbers each followed by ';'. Split
                    // leaves an empty last element after the final ';', which the loop skips
                    // through parts.Length - 1. Entries are compared as text and a number is
                    // appended only when no equal string is present: with "3;7;", saving 5 gives
                    // "3;7;5;" and saving 7 leaves "3;7;".
                    string addresses = "";
                    int found = 0;
                    if (W_load.StrAddress != "")
                    {
                        string[] parts = W_load.StrAddress.Split(';');
                        if (parts.Length > 0)
                        {
                            for (int i = 0; i < (parts.Length - 1); i++)
                            {
                                if (parts[i] == textBox1.Text)
                                {
                                    addresses = addresses + textBox1.Text + ";";
                                    found = 1;
                                }
                                else
                                    addresses = addresses + parts[i] + ";";
                            }
                        }

                    }
                    W_load.StrAddress = addresses;
                    if (found == 0)
                    {
                        W_load.StrAddress = W_load.StrAddress + textBox1.Text+";";
                    }
                    WriteTxt("..\\..\\source\\xmlAddress.xml", W_load.StrAddress);
                    // Moves the box to the next preset number: after saving 7 it shows 8. After
                    // 250 it becomes 251, which textBox1_TextChanged reports and clamps back to
                    // 250.
                    textBox1.Text = ( W_load.m_Model.Unit_ID+1).ToString();

                }
            }
        }

        //写入Xml文件
       public void WriteTxt(string path,string val)
        {  
            // Loads the XML from a path relative to the working directory, sets the strContent
            // attribute on every word element under root to val, and saves over the same file.
            // Each matched word element must already carry strContent, because the attribute
            // indexer returns null for a missing one. A missing file or malformed XML throws from
            // Load.
            XmlDocument doc=new XmlDocument();  
            // With no resolver, Load does not fetch external DTDs or entities that the file refers
            // to.
            doc.XmlResolver = null;
            doc.Load(path);  
            //修改节点数据  
            XmlNodeList nodes=doc.SelectNodes("root//word");  
            foreach (XmlNode node in nodes)  
            {  
                node.Attributes["strContent"].Value=val; 
            }  
   
            doc.Save(path);   
        }

        #endregion

        //连接串口
        private void button13_Click(object sender, RoutedEventArgs e)
        {
            // Win_Clock starts before the one-second Sleep, but the Sleep blocks the UI thread, so
            // the tick and its COM_fg check run only after this handler returns. The three boxes
            // are then reselected from W_load.m_Model, and their handlers run and send again
            // wherever the index changed.
            Sending.Send("连接串口");
            Win_Clock.Start();
            Thread.Sleep(1000);
            //显示实际串口参数
            comboBox3.SelectedIndex = W_load.m_Model.Num_ID;
            comboBox4.SelectedIndex = W_load.m_Model.Meet_ID;
            comboBox5.SelectedIndex = W_load.m_Model.Id_Mode_1;
        }

        private void button17_Click(object sender, RoutedEventArgs e)
        {
            // Uses the same confirm-and-exit steps as button1_Click.
            MessageBoxResult result = System.Windows.MessageBox.Show("您是否要退出系统？", "系统提示", MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (result == MessageBoxResult.Yes)
            {
                this.Close();
                System.Environment.Exit(0);
            }
        }
        //地址输入
        private void button12_Click(object sender, RoutedEventArgs e)
        {
          // ShowDialog blocks this handler until the W_address window is closed.
          W_address addressWindow=new W_address();
          addressWindow.ShowDialog();
        }
        #region 文本框控制
        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        { 
            TextBox textBox = sender as TextBox;

         // Numpad digits, Tab, top-row digits and a period are let through; the top-row keys and
         // the period pass only when the modifiers are not exactly Shift. Every other key, and a
         // period when the text already has one, has Handled set to true.
         if ((e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9)||e.Key.ToString()=="Tab")
            {  //判断按键是否小键盘数字键
                if (textBox.Text.Contains(".") && e.Key == Key.Decimal)
                {  //存在小数点，且当前输入的是小数点，则屏蔽
                    e.Handled = true;
                }
                else
                    e.Handled = false;
            } //小键盘上面的数字键
            else if ((e.Key >= Key.D0 && e.Key <= Key.D9 || e.Key==Key.OemPeriod) && e.KeyboardDevice.Modifiers != ModifierKeys.Shift)
            {
                // A period that passes here still makes the text fail int.TryParse in TextChange,
                // which removes it again.
                if (textBox.Text.Contains(".") && e.Key == Key.OemPeriod)
                {  //存在小数点，且当前输入的是小数点，则屏蔽
                    e.Handled = true;
                }
                else
                    e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }
          private void TextChange(object sender, TextChangedEventArgs e)
        {
             //得到输入的内容鉴定输入的内容是否是数字
           TextBox textBox = sender as TextBox;
           // Only the first change is examined; its Offset and AddedLength locate the inserted
           // text. Example: typing a after 12 gives 12a with offset 2 and length 1, so Remove(2,
           // 1) restores 12. int.TryParse also fails on numbers beyond the int range, so a pasted
           // number that long is removed the same way.
           TextChange[] change = new TextChange[e.Changes.Count];
           e.Changes.CopyTo(change, 0);
           int offset = change[0].Offset; //原始偏移量位置
            //如果刚刚输入了内容，则进行内容的判断
           if (change[0].AddedLength > 0) //加入的textbox的字符的长度
           {

               // A text that is not a whole number has the inserted characters removed and the caret
               // put back at the insert point. Setting Text here raises TextChanged again.
               if (!int.TryParse(textBox.Text, out _))
               {  //如果不能转换为数字，则说明输入了非数字的内容
                   //移除此次输入的内容
                   textBox.Text = textBox.Text.Remove(offset, change[0].AddedLength);
                   // Puts the caret back at the insert point with nothing selected.
                   textBox.Select(offset, 0);
               }
           }
           else if (textBox.Text == "") //如果是删除输入内容的话
           {
               // A deletion keeps the digits that are left; only an empty box goes back to "1".
               textBox.Text = "1";
           }
        }
        private void textBox1_TextChanged(object sender, TextChangedEventArgs e)
        {
           // An empty box is skipped, so Unit_ID keeps its last value while the box is being
           // cleared.
           if (textBox1.Text != "")
            {
                 TextChange(sender, e);
                int value;
                // TextChange may have removed the only character, leaving the box empty.
                if (!int.TryParse(textBox1.Text, out value))
                {
                    return;
                }
                // int.TryParse accepts a sign, so pasted text such as -5 reaches here and is
                // clamped to 1, like 0. Setting Text reenters this handler, which stores the
                // clamped value, and the outer call then stores it again below.
                if (value > 250)
                {
                   System.Windows.MessageBox.Show("介于1-250之间");
                   textBox1.Text = "250";
                }
                else if (value < 1)
                {
                  System.Windows.MessageBox.Show("介于1-250之间");
                  textBox1.Text = "1";
                }
                // The text is a whole number here, either as parsed or as reset to 250 or 1, so
                // int.Parse does not fail.
                W_load.m_Model.Unit_ID = int.Parse(textBox1.Text);
                }
        }
        #endregion
    }
}
