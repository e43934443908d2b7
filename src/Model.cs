/*
 * Holds the values that the UI and the sending code share. Most int properties, plus IsOpen and
 * ImgStr, store into a private field and then raise PropertyChanged under their own name, so WPF
 * data binding can refresh. The event fires on every set, even when the new value equals the old
 * one. StrContent, Id_YinPinID, XinDao, XinDaoMk and the image auto-properties store the value
 * without notifying, so a view bound to them does not update when code changes them.
 */
using System;
using System.ComponentModel;
using System.Windows.Media.Imaging;

namespace Wpf_App
{
    /// <summary>
    /// Sending.Send reads an instance of this class through Main_Index.m_Model and casts several of
    /// these ints to single frame bytes. An int outside 0–255 therefore loses its high bits on the
    /// wire; there is no range check on any setter here.
    /// </summary>
    public class Model : INotifyPropertyChanged
    {
        /// <summary>
        /// Stays null until a handler subscribes. Every notifying setter tests it for null first,
        /// so setting a property with no subscribers only stores the value.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private int _menuId;
        /// <summary>
        /// Follows the store-then-notify pattern used by the other notifying properties. Assigning
        /// the same value twice raises PropertyChanged twice.
        /// </summary>
        public int MenuId
        {
            get
            {
                return _menuId;
            }
            set
            {
                _menuId = value;
                // Without this null test, invoking the event with no subscribers would throw a
                // NullReferenceException on the first set.
                if (PropertyChanged != null)
                {
                    // The name string must match the property name exactly. If the property is
                    // renamed but this literal is not, bound views silently stop refreshing.
                    this.PropertyChanged(this, new PropertyChangedEventArgs("MenuId"));
                }
            }
        }
        private int tongDaoNum ;
        /// <summary>
        /// Stores and notifies under "TongDaoNum". Any int is accepted.
        /// </summary>
        public int TongDaoNum
        {
            get
            {
                return tongDaoNum;
            }
            set
            {
                tongDaoNum = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("TongDaoNum"));
                }
            }
        }
        
        private int unit_ID;

        /// <summary>
        /// Send uses it as the fourth frame byte for "预设点", "点" and "调用预置位". Set it before calling
        /// those commands, or the frame carries the previous value.
        /// </summary>
        public int Unit_ID
        {
            get { return unit_ID; }
            set
            {
                unit_ID = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("Unit_ID"));
                }
            }
        }


        private int sxj_ID;

        /// <summary>
        /// Send uses it as the fourth byte of the "摄像地址" frame, after the third byte 0x03.
        /// </summary>
        public int Sxj_ID
        {
            get { return sxj_ID; }
            set
            {
                sxj_ID = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("Sxj_ID"));
                }
            }
        }
         

        private int sxjtype_ID;

        /// <summary>
        /// Send uses it as the fourth byte of the "摄像协议" frame, after the third byte 0x04.
        /// </summary>
        public int Sxjtype_ID
        {
            get { return sxjtype_ID; }
            set
            {
                sxjtype_ID = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("Sxjtype_ID"));
                }
            }
        }
         
        private int sxj_btl;

        /// <summary>
        /// Send uses it as the fourth byte of the "摄像波特率" frame, after the third byte 0x05.
        /// </summary>
        public int Sxj_btl
        {
            get { return sxj_btl; }
            set
            {
                sxj_btl = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("Sxj_btl"));
                }
            }
        }

        
        private int meet_ID;

        /// <summary>
        /// Send puts it in the third byte of the "发言模式" frame, paired with Num_ID in the fourth.
        /// Both must be set before that send.
        /// </summary>
        public int Meet_ID
        {
            get { return meet_ID; }
            set
            {
                meet_ID = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("Meet_ID"));
                }
            }
        }
        
        private int num_ID;

        /// <summary>
        /// Send puts it in the fourth byte of the "发言模式" frame. A value of 258 would go out as 2
        /// after the byte cast.
        /// </summary>
        public int Num_ID
        {
            get { return num_ID; }
            set
            {
                num_ID = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("Num_ID"));
                }
            }
        }
          
        private int id_Mode_1;

        /// <summary>
        /// Stores and notifies under "Id_Mode_1". Nothing in this class limits its range.
        /// </summary>
        public int Id_Mode_1
        {
            get { return id_Mode_1; }
            set
            {
                id_Mode_1 = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("Id_Mode_1"));
                }
            }
        }


        private bool isopen;

        /// <summary>
        /// The only bool in the class. It notifies under "IsOpen" on every set, including repeats
        /// of the same value.
        /// </summary>
        public bool IsOpen
        {
            get { return isopen; }
            set
            {
                isopen = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("IsOpen"));
                }
            }
        }

        /// <summary>
        /// Starts as String.Empty rather than null, so a read before any set returns a non-null
        /// string.
        /// </summary>
        private string _strContent = String.Empty;
        /// <summary>
        /// The setter raises no PropertyChanged, so a binding keeps showing the old text after code
        /// assigns a new one.
        /// </summary>
        public string StrContent
        {
            get { return _strContent; }
            set { 
                _strContent = value; 
            }
        }

        private int shuru;

        /// <summary>
        /// Send uses it as the fourth byte of the "输入音量" frame. Shuru = 300 is sent as 44, because
        /// only the low 8 bits survive the byte cast.
        /// </summary>
        public int Shuru
        {
            get { return shuru; }
            set
            {
                shuru = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("Shuru"));
                }
            }
        }
        
        private int shuchu;

        /// <summary>
        /// Send uses it as the fourth byte of the "输出音量" frame. Values above 255 wrap the same way
        /// as Shuru.
        /// </summary>
        public int Shuchu
        {
            get { return shuchu; }
            set
            {
                shuchu = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("Shuchu"));
                }
            }
        }
        
        private int yinA;

        /// <summary>
        /// Stores and notifies under "YinA"; YinB below follows the same pattern independently.
        /// </summary>
        public int YinA
        {
            get { return yinA; }
            set
            {
                yinA = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("YinA"));
                }
            }
        }
        
        private int yinB;

        public int YinB
        {
            get { return yinB; }
            set
            {
                yinB = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("YinB"));
                }
            }
        }
     
        
        private int shudu;

        /// <summary>
        /// Send uses it as the fourth byte of the "速度" frame. Shudu = 5 produces 254, 195, 6, 5,
        /// 252.
        /// </summary>
        public int Shudu
        {
            get { return shudu; }
            set
            {
                shudu = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("Shudu"));
                }
            }
        }
 

        /// <summary>
        /// ImageA through ImageF are plain auto-properties with no notification. A binding sees the
        /// image present when it first reads the property, and does not see a later replacement.
        /// </summary>
        public BitmapImage ImageA { get; set; }   
        public BitmapImage ImageB { get; set; }

        public BitmapImage ImageC { get; set; }
        public BitmapImage ImageD { get; set; }

        public BitmapImage ImageE { get; set; }
        public BitmapImage ImageF { get; set; }


        /// <summary>
        /// ImageIntA through ImageIntF are also unnotified auto-properties, and this class keeps
        /// them separately from ImageA–ImageF.
        /// </summary>
        public string ImageIntA { get; set; }
        public string ImageIntB { get; set; }

        public string ImageIntC { get; set; }
        public string ImageIntD { get; set; }

        public string ImageIntE { get; set; }
        public string ImageIntF { get; set; }
        
        private string imgStr;

        /// <summary>
        /// Unlike the image properties, this string notifies under "ImgStr", so a binding sees each
        /// new assignment.
        /// </summary>
        public string ImgStr
        {
            get { return imgStr; }
            set
            {
                imgStr = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("ImgStr"));
                }
            }
        }
         

        private int ms1;

        /// <summary>
        /// Ms1–Ms5 and Rs1–Rs8 all use the same store-then-notify pattern. Each accepts any int and
        /// raises PropertyChanged under its own name.
        /// </summary>
        public int Ms1
        {
            get { return ms1; }
            set
            {
                ms1 = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("Ms1"));
                }
            }
        }

        private int ms2;

        public int Ms2
        {
            get { return ms2; }
            set
            {
                ms2 = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("Ms2"));
                }
            }
        }

        private int ms3;

        public int Ms3
        {
            get { return ms3; }
            set
            {
                ms3 = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("Ms3"));
                }
            }
        }

        private int ms4;

        public int Ms4
        {
            get { return ms4; }
            set
            {
                ms4 = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("Ms4"));
                }
            }
        }

        private int ms5;

        public int Ms5
        {
            get { return ms5; }
            set
            {
                ms5 = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("Ms5"));
                }
            }
        }
        
        private int rs1;

        /// <summary>
        /// Rs1 starts a run of eight properties that differ only in field and event name. A new one
        /// must use its own name string in PropertyChanged.
        /// </summary>
        public int Rs1
        {
            get { return rs1; }
            set
            {
                rs1 = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("Rs1"));
                }
            }
        }
        
        private int rs2;

        public int Rs2
        {
            get { return rs2; }
            set
            {
                rs2 = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("Rs2"));
                }
            }
        }

        private int rs3;

        public int Rs3
        {
            get { return rs3; }
            set
            {
                rs3 = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("Rs3"));
                }
            }
        }

        private int rs4;

        public int Rs4
        {
            get { return rs4; }
            set
            {
                rs4 = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("Rs4"));
                }
            }
        }

        private int rs5;

        public int Rs5
        {
            get { return rs5; }
            set
            {
                rs5 = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("Rs5"));
                }
            }
        }

        private int rs6;

        public int Rs6
        {
            get { return rs6; }
            set
            {
                rs6 = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("Rs6"));
                }
            }
        }

        private int rs7;

        public int Rs7
        {
            get { return rs7; }
            set
            {
                rs7 = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("Rs7"));
                }
            }
        }

        private int rs8;

        public int Rs8
        {
            get { return rs8; }
            set
            {
                rs8 = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("Rs8"));
                }
            }
        }
        
        
        private int id_YinPinID;

        /// <summary>
        /// Send uses it as the fourth byte of the "音频通道" frame. It raises no PropertyChanged, so
        /// bindings do not refresh when it changes.
        /// </summary>
        public int Id_YinPinID
        {
            get { return id_YinPinID; }
            set { id_YinPinID = value; }
        }

        private int _xinDao;

        /// <summary>
        /// Send uses it as the fourth byte of the "数据通道" frame. Like Id_YinPinID, it is plain
        /// storage with no notification.
        /// </summary>
        public int XinDao
        {
            get { return _xinDao; }
            set { _xinDao = value; }
        }

        private int _xinDaoMk;
        /// <summary>
        /// Plain storage with no notification and no range check.
        /// </summary>
        public int XinDaoMk
        {
            get {return _xinDaoMk;}
            set { _xinDaoMk = value;}
        }
    
    }

}
