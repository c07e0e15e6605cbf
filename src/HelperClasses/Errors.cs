using System;
using System.Windows.Forms;

namespace ServiceLibrary.HelperClasses
{
    /// <summary>
    /// Reports exceptions caught inside the library.
    /// </summary>
    public static class Errors
    {
        /// <summary>
        /// Shows the exception in a message box when Utils.bShowException is set; otherwise does
        /// nothing.
        /// </summary>
        public static void ShowExceptionDialog(Exception e)
        {
            if (Utils.bShowException)
            {
                MessageBox.Show(e.ToString(), e.GetType().Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
