/*
 * Holds thirty-two independent on/off flags, H1 to H32, that WPF bindings can watch. Each property
 * setter stores its value and raises PropertyChanged with its own name. This lets bound controls
 * refresh, and lets two-way bindings write flags back.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;

namespace Wpf_App
{
    /// <summary>
    /// No constructor is declared, so every new instance starts with all thirty-two flags false.
    /// State belongs to each instance, so bound controls see one another's changes only when they
    /// share the same object.
    /// </summary>
    public class version : INotifyPropertyChanged
    {
        /// <summary>
        /// These are the backing fields. Assigning them directly skips the notification, so code
        /// that must update the display has to go through the H properties.
        /// </summary>
        private bool h1 = false;
        private bool h2 = false;
        private bool h3 = false;
        private bool h4 = false;
        private bool h5 = false;
        private bool h6 = false;
        private bool h7 = false;
        private bool h8 = false;
        private bool h9 = false;
        private bool h10 = false;
        private bool h11 = false;
        private bool h12 = false;
        private bool h13 = false;
        private bool h14 = false;
        private bool h15 = false;
        private bool h16 = false;
        private bool h17 = false;
        private bool h18 = false;
        private bool h19 = false;
        private bool h20 = false;
        private bool h21 = false;
        private bool h22 = false;
        private bool h23 = false;
        private bool h24 = false;
        private bool h25 = false;
        private bool h26 = false;
        private bool h27 = false;
        private bool h28 = false;
        private bool h29 = false;
        private bool h30 = false;
        private bool h31 = false;
        /// <summary>
        /// The flags are plain bools with no link between them. Nothing here keeps them mutually
        /// exclusive, so turning one on leaves the others as they were.
        /// </summary>
        private bool h32 = false;
        /// <summary>
        /// The setter raises the event even when the new value equals the old one, so every
        /// assignment, repeated or not, makes listeners re-read the flag.
        /// </summary>
        public bool H1 { get => h1; set { h1 = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("H1")); } }
        public bool H2 { get => h2; set { h2 = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("H2")); } }
        public bool H3 { get => h3; set { h3 = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("H3")); } }
        public bool H4 { get => h4; set { h4 = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("H4")); } }
        public bool H5 { get => h5; set { h5 = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("H5")); } }
        public bool H6 { get => h6; set { h6 = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("H6")); } }
        public bool H7 { get => h7; set { h7 = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("H7")); } }
        public bool H8 { get => h8; set { h8 = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("H8")); } }
        public bool H9 { get => h9; set { h9 = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("H9")); } }
        public bool H10 { get => h10; set { h10 = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("H10")); } }
        public bool H11 { get => h11; set { h11 = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("H11")); } }
        public bool H12 { get => h12; set { h12 = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("H12")); } }
        public bool H13 { get => h13; set { h13 = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("H13")); } }
        public bool H14 { get => h14; set { h14 = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("H14")); } }
        public bool H15 { get => h15; set { h15 = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("H15")); } }
        /// <summary>
        /// The name passed to PropertyChangedEventArgs must match the property exactly; a wrong
        /// string here leaves that property's bindings showing a stale value without any error.
        /// </summary>
        public bool H16 { get => h16; set { h16 = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("H16")); } }
        /// <summary>
        /// A TwoWay binding, such as one BD_ builds with the path "H17", stores each change on its
        /// target here through this setter.
        /// </summary>
        public bool H17 { get => h17; set { h17 = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("H17")); } }
        public bool H18 { get => h18; set { h18 = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("H18")); } }
        public bool H19 { get => h19; set { h19 = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("H19")); } }
        public bool H20 { get => h20; set { h20 = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("H20")); } }
        public bool H21 { get => h21; set { h21 = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("H21")); } }
        public bool H22 { get => h22; set { h22 = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("H22")); } }
        public bool H23 { get => h23; set { h23 = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("H23")); } }
        public bool H24 { get => h24; set { h24 = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("H24")); } }
        public bool H25 { get => h25; set { h25 = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("H25")); } }
        public bool H26 { get => h26; set { h26 = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("H26")); } }
        public bool H27 { get => h27; set { h27 = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("H27")); } }
        public bool H28 { get => h28; set { h28 = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("H28")); } }
        public bool H29 { get => h29; set { h29 = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("H29")); } }
        public bool H30 { get => h30; set { h30 = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("H30")); } }
        public bool H31 { get => h31; set { h31 = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("H31")); } }
        /// <summary>
        /// While no handler is attached, the ?. operator skips the call, so setting a flag before
        /// any binding exists only stores the value.
        /// </summary>
        public bool H32 { get => h32; set { h32 = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("H32")); } }
        /// <summary>
        /// WPF's binding engine subscribes here when a control binds to one of the H properties.
        /// Handlers run synchronously on the thread that performed the set.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
