/*
 * Plain data holder with no logic; nothing here keeps Time and StrTime in agreement.
 */
using System;

namespace Wpf_App
{
    public class Info
    {
        public int ID { get; set; }
        public DateTime Time { get; set; }
        public int MK { get; set; }

        public string Content { get; set; }
        public string StrTime { get; set; }
    }
}
