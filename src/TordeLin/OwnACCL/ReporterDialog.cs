using System;
using System.Windows;

namespace TordeLin.OwnACCL
{
    public static class ReporterDialog
    {
        /// <summary>
        /// Shows the user the error that ended a command.
        /// </summary>
        public static void ReportException(Exception exception)
        {
            MessageBox.Show(exception.ToString(), exception.GetType().Name, MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }
}
