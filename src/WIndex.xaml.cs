/*
 * Window that drives a remote device over command strings. Pressing the left button on a
 * direction, zoom, iris or speed button sends a command through Sending.Send, and releasing most
 * of them sends "End". Combo box choices and the preset number box write into the shared
 * W_load.m_Model and send matching commands. Window_Loaded binds those same model properties back
 * onto the controls and the menu button backgrounds. Saved preset numbers are kept as a
 * semicolon-terminated list in W_load.StrAddress and copied into an XML file by WriteTxt. A
 * one-shot timer reports when W_load.COM_fg is false.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Data;
using System;
using System.Threading;
using System.IO.Ports;
namespace Wpf_App
{
    public partial class WIndex : Window
    {
        /// <summary>
        /// DispatcherTimer raises Tick on the UI thread, so the tick handler can show a MessageBox
        /// directly. It is started on load and again by button13_Click.
        /// </summary>
        private System.Windows.Threading.DispatcherTimer Win_Clock = new System.Windows.Threading.DispatcherTimer();
        public WIndex()
        {
            InitializeComponent();
        }
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove only works while the left button is held down, which is why it is called
            // from the button-down handler.
            this.DragMove();
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult result = MessageBox.Show("您是否要退出系统？", "系统提示", MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (result == MessageBoxResult.Yes)
            {
                // Environment.Exit ends the process even if other windows or foreground threads
                // are still alive, not just this window.
                Close();
                System.Environment.Exit(0);//退出应用程序
            }
        }

        private void button2_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = WindowState.Minimized;
        }

        private void btn_user_Click(object sender, RoutedEventArgs e)
        {
            tab_con.SelectedIndex = 0;
            // The three menu handlers switch the tab and set MenuId. The converters bound in
            // Window_Loaded read MenuId to decide each menu button's background.
            W_load.m_Model.MenuId = 1;
        }

        private void btn_meet_Click(object sender, RoutedEventArgs e)
        {
            tab_con.SelectedIndex = 1;
            W_load.m_Model.MenuId = 2;
        }

        private void btn_tiyi_Click(object sender, RoutedEventArgs e)
        {
            tab_con.SelectedIndex = 2;
            W_load.m_Model.MenuId = 3;
        }

        private void Win_Clock_Tick(object sender, EventArgs e)
        {
            // The timer acts as a one-shot: one second after it starts, it checks the flag once
            // and then stops itself. Nothing is reported when the flag is true.
            if (W_load.COM_fg == true)//true表示连接摄像机正常
            {
               
            }
            else
            {
                MessageBox.Show("连接主机失败！", "系统提示");
            }

            Win_Clock.Stop();
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The if has no braces, so it guards only the next line. comboBox1 gets the values 1
            // to 8, while comboBox5 gets 1 to 20.
            for (int i = 1; i < 21; i++)
            {
               if(i<9)
                comboBox1.Items.Add(i);
                comboBox5.Items.Add(i);
            }
            // These initial selections are made before the bindings below are created. comboBox3,
            // comboBox4 and comboBox5 are positioned from the values already held in the model.
            comboBox1.SelectedIndex = 0;
            comboBox6.SelectedIndex = 1;
            comboBox2.SelectedIndex = 0;
            comboBox3.SelectedIndex = W_load.m_Model.Num_ID;
            comboBox4.SelectedIndex = W_load.m_Model.Meet_ID;
            comboBox5.SelectedValue = W_load.m_Model.Id_Mode_1;
            // Every call hands a fresh Binding, the shared model and a property name to
            // Binding_Class.BD_, together with the target control and dependency property. The
            // menu buttons also get a converter for MenuId.
            Binding_Class.BD_(new Binding(), W_load.m_Model, "MenuId", btn_user, BackgroundProperty, new Converter_Menu1());
            Binding_Class.BD_(new Binding(), W_load.m_Model, "MenuId", btn_meet, BackgroundProperty, new Converter_Menu2());
            Binding_Class.BD_(new Binding(), W_load.m_Model, "MenuId", btn_tiyi, BackgroundProperty, new Converter_Menu3());
            Binding_Class.BD_(new Binding(), W_load.m_Model, "Sxj_ID", comboBox1, System.Windows.Controls.Primitives.Selector.SelectedValueProperty);
            Binding_Class.BD_(new Binding(), W_load.m_Model, "Sxjtype_ID", comboBox2, System.Windows.Controls.Primitives.Selector.SelectedIndexProperty);
            Binding_Class.BD_(new Binding(), W_load.m_Model, "Num_ID", comboBox3, System.Windows.Controls.Primitives.Selector.SelectedIndexProperty);
            Binding_Class.BD_(new Binding(), W_load.m_Model, "Meet_ID", comboBox4, System.Windows.Controls.Primitives.Selector.SelectedIndexProperty);
            Binding_Class.BD_(new Binding(), W_load.m_Model, "Id_Mode_1", comboBox5, System.Windows.Controls.Primitives.Selector.SelectedValueProperty);
            Binding_Class.BD_(new Binding(), W_load.m_Model, "IsOpen", comboBox6, System.Windows.Controls.Primitives.Selector.SelectedIndexProperty);
            Binding_Class.BD_(new Binding(), W_load.m_Model, "Unit_ID", textBox1, TextBox.TextProperty);
            // The timer is set to one second and attached to Tick before Start, so the first and
            // only tick comes one second after loading.
            Win_Clock.Interval = new TimeSpan(0, 0, 1);
            Win_Clock.Tick += new EventHandler(Win_Clock_Tick);
            Win_Clock.Start();
        }
        #region 控制摄像机镜头
        private void btn_UpMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Each press sends a motion command, and the matching button-up handler sends "End". A
            // press therefore produces motion only until release.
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
            // The speed buttons send a single command on press, and their button-up handlers send
            // nothing.
            Sending.Send("速度1");
        }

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
        #region 根据下列参数来设置摄像机
        private void comboBox1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Sxj_ID is index + 1. Because the items are 1 to 8 in order, this equals the selected
            // value. With no selection, the index is -1, so Sxj_ID becomes 0 and the default case
            // sends nothing.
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
                default:
                    break; 
            }
        }

        private void comboBox2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Here the model stores the raw index, unlike Sxj_ID. Indexes outside 0 to 3,
            // including -1, update the model but send no command.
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
             // The selected value is the boxed int added in Window_Loaded (1 to 20), so it is
             // parsed back from its string form.
             W_load.m_Model.Id_Mode_1 = int.Parse(comboBox5.SelectedValue.ToString());
             Sending.Send("通道");
        }

        private void comboBox6_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
             // IsOpen is true only for index 1, the selection Window_Loaded makes at startup.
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

        private void comboBox3_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // As with the other boxes, the model is updated before the switch, so an unmatched
            // index still changes Num_ID.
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

        private void comboBox4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only indexes 0 and 1 send a command, and Meet_ID stores the raw index.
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

        private void button11_Click(object sender, RoutedEventArgs e)
        {
           MessageBoxResult result = MessageBox.Show("您是否要清除所有预位置？", "系统提示", MessageBoxButton.YesNo,MessageBoxImage.Question);
           if (result == MessageBoxResult.Yes)
           {
               // After the clear command, the saved list is emptied, the number box is reset to 1,
               // and the empty list is written to the XML file.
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
            int unit;
            // An empty or non-numeric box sends nothing.
            if (!int.TryParse(textBox1.Text, out unit))
            {
                MessageBox.Show("介于1-250之间");
                return;
            }
            // Unit_ID is set from the box before the command is sent.
            W_load.m_Model.Unit_ID = unit; Sending.Send("测试预置");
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
                // The save runs only when a device number is selected in comboBox1; otherwise the
                // confirmation does nothing.
                if (comboBox1.SelectedIndex != -1)
                {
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
                    string addresses = "";
                    int found = 0;
                    if (W_load.StrAddress != "")
                    {
                        // The list always ends with ";", so Split leaves an empty last element,
                        // and the loop stops before it. Example: "3;5;" splits to ["3","5",""] and
                        // the loop visits "3" and "5". Saving 5 rebuilds "3;5;" with found = 1,
                        // while saving 7 rebuilds "3;5;" and then appends, giving "3;5;7;".
                        string[] parts = W_load.StrAddress.Split(';');
                        if (parts.Length>0)
                        {
                            for (int i = 0; i < parts.Length-1; i++)
                            {
                                // The comparison is textual, so "05" and "5" are treated as
                                // different entries.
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
                        W_load.StrAddress = W_load.StrAddress + textBox1.Text + ";";
                    }
                    WriteTxt("..\\..\\source\\xmlAddress.xml", W_load.StrAddress);
                    // The box moves on to the next number. If Unit_ID is 250, the text becomes
                    // "251", and textBox1_TextChanged warns and clamps it back to "250".
                    textBox1.Text = (W_load.m_Model.Unit_ID + 1).ToString();
                }
            }
        }
        #region 更改编号
        /// <summary>
        /// 向文本写入内容
        /// </summary>
        /// <param name="path">文件路径</param>
        /// <param name="val">写入的值</param>
        public void WriteTxt(string path, string val)
        {
            // Every "word" element at any depth under "root" gets its strContent attribute
            // replaced with val, and the file is saved in place. Each such element must already
            // carry strContent. The relative path is resolved against the current working
            // directory.
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            // With a null XmlResolver, Load does not fetch external DTDs or entities referenced by
            // the file.
            doc.XmlResolver = null;
            doc.Load(path);
            System.Xml.XmlNodeList nodes = doc.SelectNodes("root//word");
            foreach (System.Xml.XmlNode node in nodes)
            {
                node.Attributes["strContent"].Value = val;
            }
            doc.Save(path);
        }
        #endregion

        private void button13_Click(object sender, RoutedEventArgs e)
        {
           
                // The connect command is followed by a restart of the one-shot timer, so COM_fg is
                // checked again one second later.
                Sending.Send("连接串口");
            
            Win_Clock.Start();
            // Blocks the UI thread for a second, so the timer tick cannot fire until this handler
            // returns. The boxes are then reset from the model; SelectionChanged is raised, and
            // the command sent again, only for a box whose index actually changes. Id_Mode_1 is
            // the channel number, so it is selected by value.
            System.Threading.Thread.Sleep(1000);
            comboBox3.SelectedIndex = W_load.m_Model.Num_ID;
            comboBox4.SelectedIndex = W_load.m_Model.Meet_ID;
            comboBox5.SelectedValue = W_load.m_Model.Id_Mode_1;

        }

        private void button17_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult result = MessageBox.Show("您是否要退出系统？", "系统提示", MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (result == MessageBoxResult.Yes)
            {
                Close();
                System.Environment.Exit(0);//退出应用程序
            }
        }

        private void button12_Click(object sender, RoutedEventArgs e)
        {
            // ShowDialog blocks until the address window is closed.
            W_address addressWindow = new W_address();
            addressWindow.ShowDialog();
        }

        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            // Only digit keys (top row without Shift, or numeric keypad), the period and Tab are
            // let through; every other key is marked handled and dropped. A period that gets
            // through is later removed by TextChange, because the text then no longer parses as an
            // int.
            if ((e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9) || e.Key.ToString() == "Tab")                        
            {                
                if (textBox.Text.Contains(".") && e.Key == Key.Decimal)               
                {                    
                    e.Handled = true;                   
                }               
                else                   
                    e.Handled = false;           
            }          
            else if (((e.Key >= Key.D0 && e.Key <= Key.D9) || e.Key == Key.OemPeriod) && (e.KeyboardDevice.Modifiers != ModifierKeys.Shift)) 
            {      
                if (textBox.Text.Contains(".") && e.Key == Key.OemPeriod)                        
                {    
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

            TextBox textBox = sender as TextBox;
            // Only the first change in the batch is examined.
            TextChange[] change = new TextChange[e.Changes.Count];
            e.Changes.CopyTo(change, 0);
            //光标位置偏移
            int offset = change[0].Offset;
            if (change[0].AddedLength > 0)
            {
                // When added text makes the whole box unparseable as an int, only the added
                // characters are removed and the caret is put back at the insertion point.
                // Example: typing "a" after "12" gives "12a", which fails to parse, so it becomes
                // "12" again. A digit that pushes the value past int.MaxValue is removed the same
                // way.
                if (!int.TryParse(textBox.Text, out _))
                {
                    // Assigning Text raises TextChanged again, and the nested call sees the
                    // corrected text.
                    textBox.Text = textBox.Text.Remove(offset, change[0].AddedLength);
                    textBox.Select(offset, 0);
                }
            }
            else if (textBox.Text == "")
                textBox.Text = "1";
        }
        private void textBox1_TextChanged(object sender, TextChangedEventArgs e)
        {
            // An empty box is left alone, so clearing the box does not update Unit_ID.
            if (textBox1.Text=="")
            {
                
            }
            else
            {
                TextChange(sender, e);
                int value;
                // TextChange may have removed the only character, leaving the box empty.
                if (!int.TryParse(textBox1.Text, out value))
                {
                    return;
                }
                // Values are clamped to 1 to 250 with a warning. Example: typing "300" shows the
                // message and sets "250". That assignment re-enters this handler, which stores
                // 250, and the outer call then parses "250" again. A pasted negative number falls
                // into the lower branch.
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
                W_load.m_Model.Unit_ID = int.Parse(textBox1.Text);
            }
           
        }

    }


}
