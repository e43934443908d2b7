/*
 * Drives a serial-port command panel: the window opens W_load._sport if needed and turns each user
 * action into a text command passed to Sending.Send. Shared state lives in W_load: the port, the
 * model m_Model, the saved preset list StrAddress and the COM_fg flag. Each selection handler
 * writes the model before it sends, and the SelectedIndex assignments in Window_Loaded and
 * button13_Click re-run those handlers. The preset number in textBox1 is kept as a three-digit
 * string from 0 to 255, with TextChanged copying it into Unit_ID. Win_Clock is a one-shot,
 * one-second check that warns if COM_fg is still false.
 */
using System;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using System.Xml;

namespace Wpf_App
{
    public partial class Main_Wind : Window
    {
        /// <summary>
        /// One-shot timer: Window_Loaded and button13_Click start it, and its Tick handler stops it
        /// after the first tick.
        /// </summary>
        private DispatcherTimer Win_Clock = new DispatcherTimer();

        public Main_Wind()
        {
            InitializeComponent();
            // The port is opened only when it is closed, so creating the window again does not
            // reopen an open port. PortName can only be set while the port is closed, so it is
            // assigned before Open.
            if (!W_load._sport.IsOpen)
            {
                W_load._sport.PortName = W_load._sportName;
                W_load._sport.Open();
                Sending.Send("连接串口");
            }
            // MenuId, which the two menu handlers below set to 1 or 2, is handed to
            // Binding_Class.BD_ with the button's BackgroundProperty and a converter of its own.
            Binding_Class.BD_(new Binding(), W_load.m_Model, "MenuId", button110, Control.BackgroundProperty, new Converter_Menu1());
            Binding_Class.BD_(new Binding(), W_load.m_Model, "MenuId", button120, Control.BackgroundProperty, new Converter_Menu2());
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult result = MessageBox.Show("您是否要退出系统？", "系统提示", MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (result == MessageBoxResult.Yes)
            {
                Close();
                Environment.Exit(0);
            }
        }

        private void button2_Click(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Minimized;
        }

        /// <summary>
        /// Runs once, one second after Start. It warns only if COM_fg is still false at that point,
        /// then stops, so a later check needs another Start.
        /// </summary>
        private void Win_Clock_Tick(object sender, EventArgs e)
        {
            if (!W_load.COM_fg)
            {
                MessageBox.Show("连接主机失败！", "系统提示");
            }
            Win_Clock.Stop();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // comboBox1 gets the numbers 1 to 8, and comboBox5 gets 1 to 20. The items are ints,
            // so SelectedValue in button15_Click is the number itself.
            for (int i = 1; i < 21; i++)
            {
                if (i < 9)
                {
                    comboBox1.Items.Add(i);
                }
                comboBox5.Items.Add(i);
            }
            // Each assignment fires that box's SelectionChanged handler, so loading already sends
            // the first-unit, freeze and type commands. comboBox6 starts at index 1, which sets
            // IsOpen to true.
            comboBox1.SelectedIndex = 0;
            comboBox6.SelectedIndex = 1;
            comboBox2.SelectedIndex = 0;
            // This blocks the UI thread for half a second before the stored model values are read
            // back into the boxes.
            Thread.Sleep(500);
            // As above, these assignments send the seat count, mode and channel commands.
            comboBox3.SelectedIndex = W_load.m_Model.Num_ID;
            comboBox4.SelectedIndex = W_load.m_Model.Meet_ID;
            comboBox5.SelectedIndex = W_load.m_Model.Id_Mode_1;
            // Win_Clock does not tick during the Sleep; its first Tick comes one second after
            // Start, once the dispatcher is free.
            Win_Clock.Interval = new TimeSpan(0, 0, 1);
            Win_Clock.Tick += new EventHandler(Win_Clock_Tick);
            Win_Clock.Start();
        }

        /// <summary>
        /// Switches to the first tab. MenuId = 1 drives the menu-button background through the
        /// binding set up in the constructor.
        /// </summary>
        private void button110_Click(object sender, RoutedEventArgs e)
        {
            tab_index.SelectedIndex = 0;
            W_load.m_Model.MenuId = 1;
        }

        private void button120_Click(object sender, RoutedEventArgs e)
        {
            tab_index.SelectedIndex = 1;
            W_load.m_Model.MenuId = 2;
        }

        /// <summary>
        /// The index is stored even when it is outside 0 to 3 (for example -1 when the selection is
        /// cleared). Only indexes 0 to 3 send a command.
        /// </summary>
        private void comboBox3_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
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

        /// <summary>
        /// The command text is the same for every index, and the model is updated before the send.
        /// </summary>
        private void comboBox5_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Stores the index (0 to 19), as W_load's receive handler does and as loading and
            // reconnecting select it again.
            W_load.m_Model.Id_Mode_1 = comboBox5.SelectedIndex;
            Sending.Send("通道");
        }

        /// <summary>
        /// Each direction, zoom and iris button sends its command when pressed and "End" when
        /// released, so the action lasts only while the button is held.
        /// </summary>
        private void btn_UpMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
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
            Sending.Send("推远");
        }

        private void btn_3MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Sending.Send("End");
        }

        private void btn_4MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Sending.Send("拉近");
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

        /// <summary>
        /// This command is sent on press only; the matching release handler sends nothing.
        /// </summary>
        private void btn_7MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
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

        private void comboBox2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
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

        private void comboBox6_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // IsOpen is true only for index 1. Index 0 and any other index set it to false, but
            // only 0 and 1 send a command.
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

        private void comboBox1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Sxj_ID is 1-based: index 0 becomes 1 and index 7 becomes 8. A cleared selection (-1)
            // stores 0 and sends nothing.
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

        private void button9_Click(object sender, RoutedEventArgs e)
        {
            Sending.Send("测试全景");
        }

        private void button10_Click(object sender, RoutedEventArgs e)
        {
            // int.Parse drops leading zeros, so "007" becomes 7. Text that is not a number throws
            // here.
            W_load.m_Model.Unit_ID = int.Parse(textBox1.Text);
            Sending.Send("测试预置");
        }

        private void button15_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult result = MessageBox.Show("是否保存预置位？", "系统提示", MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (result == MessageBoxResult.Yes)
            {
                // Nothing is saved unless a unit is selected in comboBox1.
                if (comboBox1.SelectedIndex != -1)
                {
                    W_load.m_Model.Sxj_ID = int.Parse(comboBox1.SelectedValue.ToString());
                    W_load.m_Model.Unit_ID = int.Parse(textBox1.Text);
                    Sending.Send("保存预置点");
                    // StrAddress is a list in which every entry ends in ';'. Splitting it leaves
                    // an empty last element, which the loop skips with Length - 1. For example,
                    // "001;005;" gives ["001","005",""].
                    string addresses = "";
                    int found = 0;
                    if (W_load.StrAddress != "")
                    {
                        string[] parts = W_load.StrAddress.Split(new char[] { ';' });
                        if (parts.Length > 0)
                        {
                            for (int i = 0; i < parts.Length - 1; i++)
                            {
                                // Entries are compared as exact strings, so "5" does not match
                                // "005". Saving "005" into "001;005;" keeps the list unchanged and
                                // sets found to 1.
                                if (parts[i] == textBox1.Text)
                                {
                                    addresses = addresses + textBox1.Text + ";";
                                    found = 1;
                                }
                                else
                                {
                                    addresses = addresses + parts[i] + ";";
                                }
                            }
                        }
                    }
                    W_load.StrAddress = addresses;
                    // A number not already in the list is appended. "007" turns "001;005;" into
                    // "001;005;007;", and an empty list becomes "007;".
                    if (found == 0)
                    {
                        W_load.StrAddress = W_load.StrAddress + textBox1.Text + ";";
                    }
                    WriteTxt("..\\..\\source\\xmlAddress.xml", W_load.StrAddress);
                    // Moves to the next preset number, padded to three digits: Unit_ID 9 gives
                    // "010" and 99 gives "100". Setting Text re-runs textBox1_TextChanged, so 255
                    // gives "256", which is clamped back to "255" with a warning.
                    if (W_load.m_Model.Unit_ID + 1 < 10)
                    {
                        textBox1.Text = "00" + (W_load.m_Model.Unit_ID + 1).ToString();
                    }
                    else if (W_load.m_Model.Unit_ID + 1 < 100)
                    {
                        textBox1.Text = "0" + (W_load.m_Model.Unit_ID + 1).ToString();
                        textBox1.Focus();
                    }
                    else
                    {
                        textBox1.Text = (W_load.m_Model.Unit_ID + 1).ToString();
                    }
                }
            }
        }

        private void button11_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult result = MessageBox.Show("您是否要清除所有预位置？", "系统提示", MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (result == MessageBoxResult.Yes)
            {
                // Clears the device presets, the in-memory list and the XML copy, and resets the
                // number to "000". Through TextChanged this also sets Unit_ID to 0.
                Sending.Send("清除所有");
                W_load.StrAddress = "";
                textBox1.Text = "000";
                WriteTxt("..\\..\\source\\xmlAddress.xml", W_load.StrAddress);
            }
        }

        private void button14_Click(object sender, RoutedEventArgs e)
        {
            // ShowDialog blocks this handler until W_address closes.
            W_address addressWindow = new W_address();
            addressWindow.ShowDialog();
        }

        /// <summary>
        /// Overwrites, rather than appends to, the strContent attribute of each word element under
        /// the root element named root, then saves the file back to the same path. Relative paths
        /// such as the ones the handlers pass are resolved against the process's current directory.
        /// Each matched element is expected to carry strContent.
        /// </summary>
        public void WriteTxt(string path, string val)
        {
            XmlDocument doc = new XmlDocument();
            // With XmlResolver set to null, external resources referenced by the document are not
            // fetched.
            doc.XmlResolver = null;
            doc.Load(path);
            XmlNodeList nodes = doc.SelectNodes("root//word");
            foreach (XmlNode node in nodes)
            {
                node.Attributes["strContent"].Value = val;
            }
            doc.Save(path);
        }

        private void button13_Click(object sender, RoutedEventArgs e)
        {
            // Resends the connect command and restarts the one-shot check, so COM_fg is tested
            // again one second after this handler returns.
            Sending.Send("连接串口");
            Win_Clock.Start();
            Thread.Sleep(1000);
            // SelectionChanged fires only when the index actually changes. A stored value equal to
            // the current selection therefore resends nothing.
            comboBox3.SelectedIndex = W_load.m_Model.Num_ID;
            comboBox4.SelectedIndex = W_load.m_Model.Meet_ID;
            comboBox5.SelectedIndex = W_load.m_Model.Id_Mode_1;
        }

        private void button16_Click(object sender, RoutedEventArgs e)
        {
            Sending.Send("一键关机");
        }

        private void textBox1_TextChanged(object sender, TextChangedEventArgs e)
        {
            int value;
            // Empty text and text that is not an integer (such as "-" or "1.5", which the input
            // filter lets through) leave Unit_ID unchanged.
            if (textBox1.Text.Trim() != "" && int.TryParse(textBox1.Text, out value))
            {
                // Out-of-range values are replaced: "300" becomes "255" and "-5" becomes "000".
                // The replacement re-enters this handler with a valid value before the outer call
                // stores it below.
                if (value > 255)
                {
                    MessageBox.Show("介于0-255之间");
                    textBox1.Text = "255";
                }
                else if (value < 0)
                {
                    MessageBox.Show("介于0-255之间");
                    textBox1.Text = "000";
                }
                W_load.m_Model.Unit_ID = int.Parse(textBox1.Text);
            }
        }

        private void textBox1_LostFocus(object sender, RoutedEventArgs e)
        {
            // Pads to three digits from the stored number rather than the text: 7 gives "007", 42
            // gives "042" and 255 gives "255".
            if (W_load.m_Model.Unit_ID < 10)
            {
                textBox1.Text = "00" + W_load.m_Model.Unit_ID.ToString();
            }
            else if (W_load.m_Model.Unit_ID > 9 && W_load.m_Model.Unit_ID < 100)
            {
                textBox1.Text = "0" + W_load.m_Model.Unit_ID.ToString();
            }
            else
            {
                textBox1.Text = W_load.m_Model.Unit_ID.ToString();
            }
        }

        private void textBox1_GotFocus(object sender, RoutedEventArgs e)
        {
            textBox1.Focus();
        }

        private void tb_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Rejects any typed text that contains a character other than a digit, '.' or '-'.
            // Typing "a" is blocked, but '.' and '-' get through to TextChanged.
            Regex regex = new Regex("[^0-9.-]+");
            e.Handled = regex.IsMatch(e.Text);
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Arrow keys change the preset number only while the second tab is shown. e.Handled
            // stays false, so the key still reaches the focused control.
            if (tab_index.SelectedIndex == 1)
            {
                // Only the text is set here; Unit_ID changes through textBox1_TextChanged.
                int unit = W_load.m_Model.Unit_ID;
                if (e.Key == Key.Down)
                {
                    textBox1.Focus();
                    // Down from 0 or 1 gives "000", and from 10 gives "009".
                    unit--;
                    if (!(unit > 0))
                    {
                        textBox1.Text = "000";
                    }
                    else if (unit < 10 && unit > 0)
                    {
                        textBox1.Text = "00" + unit;
                    }
                    else if (unit < 100 && unit > 9)
                    {
                        textBox1.Text = "0" + unit;
                    }
                    else
                    {
                        textBox1.Text = unit.ToString();
                    }
                }
                else if (e.Key == Key.Up)
                {
                    textBox1.Focus();
                    // Up from 99 gives "100". Up from 255 gives "256", which TextChanged clamps to
                    // "255" with a warning.
                    unit++;
                    if (!(unit > 0))
                    {
                        textBox1.Text = "000";
                    }
                    else if (unit < 10 && unit > 0)
                    {
                        textBox1.Text = "00" + unit;
                    }
                    else if (unit < 100 && unit > 9)
                    {
                        textBox1.Text = "0" + unit;
                    }
                    else
                    {
                        textBox1.Text = unit.ToString();
                    }
                }
            }
        }
    }
}
