// Stand-in for the Newland handheld's scanner SDK and the Windows CE calls the forms make.
// It is not the device: here each line on standard input is one scan, and Tab is moved in
// WinForms itself. Only the members the program calls are here.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

namespace NLSCAN.MacCtrl
{
    public delegate void DecodeEventHandler(object sender, ScannerEventArgs e);

    public class ScannerEventArgs : EventArgs
    {
        public string Data;
    }

    /// <summary>
    /// Each line read from standard input is raised as one scan on the scanner of the form in
    /// front: the newest scanner whose form is still open. A line with no such form is dropped.
    /// </summary>
    public class NLSScanner
    {
        private static readonly List<NLSScanner> scanners = new List<NLSScanner>();

        public event DecodeEventHandler OnDecodeEvent;

        static NLSScanner()
        {
            Thread reader = new Thread(ReadScans);
            reader.IsBackground = true;
            reader.Start();
        }

        public NLSScanner()
        {
            lock (scanners) scanners.Add(this);
        }

        private static void ReadScans()
        {
            string line;
            while ((line = Console.In.ReadLine()) != null)
            {
                NLSScanner front = null;
                lock (scanners)
                {
                    scanners.RemoveAll(s => s.Form == null || s.Form.IsDisposed);
                    front = scanners.FindLast(s => s.Form.Visible);
                }
                if (front != null)
                    front.OnDecodeEvent(front, new ScannerEventArgs { Data = line });
            }
        }

        /// <summary>The form whose handler listens to this scanner.</summary>
        private Form Form
        {
            get
            {
                DecodeEventHandler handler = OnDecodeEvent;
                return handler == null ? null : handler.Target as Form;
            }
        }
    }

    public class Win32
    {
        /// <summary>
        /// The key-down of Tab (9) moves focus to the next control of the active form, as Tab
        /// does; anything else does nothing.
        /// </summary>
        public static void keybd_event(byte vk, byte scan, int flags, int extra)
        {
            Form form = Form.ActiveForm;
            if (vk == 9 && flags == 0 && form != null)
                form.SelectNextControl(form.ActiveControl, true, true, true, true);
        }

        /// <summary>There is no sound device here: plays nothing.</summary>
        public static bool sndPlaySound(byte[] sound, uint flags)
        {
            return true;
        }
    }
}
