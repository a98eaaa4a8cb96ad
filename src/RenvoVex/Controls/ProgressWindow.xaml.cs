namespace Torritix.DordeTor.Client.RenvoVex.Controls
{
    using System;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Controls;
    using Torritix.DordeTor.Client.Logger;

    /// <summary>
    /// UserControl to Communicate with user
    /// </summary>
    /// <seealso cref="System.Windows.Controls.UserControl" />
    public partial class ProgressWindow : UserControl
    {
        private static readonly ILogger Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Initializes a new instance of the <see cref="ProgressWindow"/> class.
        /// </summary>
        public ProgressWindow()
        {
            // Any failure while loading the XAML is logged and swallowed, so the control can exist
            // with some elements missing.
            try
            {
                InitializeComponent();
                lblSize.Text = "0%";
            }
            catch (Exception ex)
            {
                Logger.Error("Exception occurred at progress window " + ex.Message);
            }
        }

        /// <summary>
        /// Handles the key press event if other than numeric characters are entered
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.TextCompositionEventArgs"/> instance containing the event data.</param>
        private void NumericOnly(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            try
            {
                // Setting Handled rejects the typed text, so the port box takes only digits: "7"
                // is accepted, while "7a" or "-" is dropped.
                e.Handled = IsTextNonNumeric(e.Text);
            }
            catch (Exception ex)
            {
                Logger.Error("Exception occurred at NumericOnly " + ex.Message);
            }
        }

        /// <summary>
        /// Checks whether users have enters valid text
        /// </summary>
        /// <param name="str">The text entered by User.</param>
        /// <returns>true if the entered text contains a non-numeric character, otherwise false</returns>
        private static bool IsTextNonNumeric(string str)
        {
            // Matches any single character outside 0-9, so true means the text holds a non-digit
            // and must be rejected.
            System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex("[^0-9]");
            return reg.IsMatch(str);
        }

        /// <summary>
        /// Password change event handler
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void PrxyPassword_PasswordChanged(object sender, RoutedEventArgs e)
        {
            PasswordBox pswdBox = sender as PasswordBox;
            // The placeholder shows only while the box is empty; a sender that is not a
            // PasswordBox hides it.
            if (pswdBox != null && pswdBox.Password == string.Empty)
            {
                this.passwordPlaceHolder.Visibility = Visibility.Visible;
            }
            else
            {
                this.passwordPlaceHolder.Visibility = Visibility.Collapsed;
            }
        }
    }
}
