using System;
using System.Windows.Forms;

namespace PELDEBEX.Client.Global
{
    public static class Global
    {
        /// <summary>The signed-in user.</summary>
        public static Guid LoginUserId { get; set; }
        /// <summary>The main window.</summary>
        public static Form FrmMain { get; set; }
    }
}
