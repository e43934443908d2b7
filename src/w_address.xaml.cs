/*
 * When the window loads, textBox1 shows the strContent attribute of the one word element in an XML
 * file, found by a path relative to the working directory. Read is a plain-text alternative that
 * joins a file's lines.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Windows;
using System.Xml.Linq;

namespace Wpf_App
{
    /// <summary>
    /// w_address.xaml 的交互逻辑
    /// </summary>
    public partial class W_address : Window
    {

        byte[] byData = new byte[100];
        char[] charData = new char[1000];

        public W_address()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            textBox1.Text = ReadXml(@"..\..\source\xmlAddress.xml");
        }

        public string Read(string path)
        { //path为文本名称
            string result = "";
            StreamReader sr = new StreamReader(path, Encoding.Default);
            String line;
            while ((line = sr.ReadLine()) != null)
            {
                // Lines are joined with no separator, so line breaks are lost: lines "ab" and "cd"
                // give "abcd".
                result += line;
            }
            sr.Close();
            return result;
        }
        public string ReadXml(string path)
        { //path为文本名称
            XDocument xDoc = XDocument.Load(path);

            // Single throws unless exactly one word element exists anywhere in the document, and
            // reading Value fails when that element has no strContent attribute.
            Model model = (from el in xDoc.Descendants("word")
                                 select new Model
                                 {
                                     StrContent = el.Attribute("strContent").Value,
                                 }).Single();

            return model.StrContent;
        }
    }
}
