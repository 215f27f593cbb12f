using System.Windows;

namespace Brimeto.AuthAPI.View
{
    /// <summary>
    /// Checks the licence of its DataContext's AppInfo and shows the outcome until OK is pressed.
    /// </summary>
    public partial class LicenseCheckWindow : Window
    {
        public LicenseCheckWindow()
        {
            InitializeComponent();
        }

        private async void OnLoaded(object sender, RoutedEventArgs e)
        {
            // The DataContext is an updater of the add-in, which this library does not reference.
            var appInfo = (LeaseManager)DataContext.GetType().GetProperty("AppInfo").GetValue(DataContext);
            await appInfo.CheckLicense();
            MessageText.Text = appInfo.LeaseState.Message;
        }

        private void OnOk(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
