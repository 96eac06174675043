/*
 * Gives derived forms shared helpers: a native call that sets a control's hint text, a URL opener
 * that hands off to ClientState, and a reply check that shows a message box for an empty or
 * error-marked server reply.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace cyberel
{
    public class BaseForm : Form
    {
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int SendMessage(IntPtr hWnd, Int32 msg, Int32 wParam, [MarshalAs(UnmanagedType.LPWStr)] string lParam);
        
	    /// <summary>
	    /// Reading control.Handle creates the native window if it does not exist yet, so this can
	    /// be called before the form is shown.
	    /// </summary>
	    public static void SetHintText(Control control, string text)
        {
            SendMessage(control.Handle, 0x1501, 0, text);
        }
        public static string netErrorMsg = "网络请求失败";

        public static void openUrl(string url)
        {
            ClientState.openUrl(url);
        }

	    /// <summary>
	    /// Returns true after showing a message when the reply is empty per ClientState.isEmpty, or
	    /// contains "ERROR:" anywhere; "x ERROR: y" is shown as is.
	    /// </summary>
	    public Boolean errorOrNullMsg(String result)
        {
            if (ClientState.isEmpty(result))
            {
                showMessageBox(netErrorMsg);
                return true;
            }
            if (result.IndexOf("ERROR:") >= 0)
            {
                showMessageBox(result);
                return true;
            }
            return false;
        }

        public void showMessageBox(String msg)
        {
            MessageBox.Show(msg);
        }
    }
}
