/*
 * Lets the window be dragged with the left mouse button, minimized, switched between normal and
 * maximized, and hidden instead of closed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Wpf_App
{
    /// <summary>
    /// Window1.xaml 的交互逻辑
    /// </summary>
    public partial class Window1 : Window
    {
        public Window1()
        {
            InitializeComponent();
        }
        #region  拖动窗口
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }
        #endregion
        #region  最小化
        private void Win2_Bt_Min_Click(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Minimized;
        }
        #endregion
        #region  还原
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // A minimized window matches neither case and is left as it is.
            switch (WindowState)
            {
                case WindowState.Normal:
                    WindowState = WindowState.Maximized;
                    break;
                case WindowState.Maximized:
                    WindowState = WindowState.Normal;
                    break;
            }
        }
        #endregion
        #region  退出
        private void Win2_Bt_Close_Click(object sender, RoutedEventArgs e)
        {
            // Hide keeps the window object, so the same instance can be shown again.
            this.Hide();
        }
        #endregion
    }
}
