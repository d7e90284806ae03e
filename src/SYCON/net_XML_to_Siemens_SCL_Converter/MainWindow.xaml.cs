/*
 * Sets up the main window. It connects the view model's about-box event to a modal AboutBox,
 * applies the saved UI language and makes the language menu act as a single choice.
 */
using System.Windows;
using System.Windows.Controls;
using SYCON.net_XML_to_Siemens_SCL_Converter.Properties;
using Infralution.Localization.Wpf;

namespace SYCON.net_XML_to_Siemens_SCL_Converter
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();

            // The view model comes from the DataContext set in XAML. If that is missing or of
            // another type, no about box is connected.
            var dc = this.DataContext as MainWindowViewModel;
            if (dc != null)
            {
                dc.ShowAboutBoxEvent += () =>
                {
                    AboutBox aboutBox = new AboutBox(this);
                    aboutBox.ShowDialog();
                };
            }

            string lang = Settings.Default.Language;
            // The stored value "default" leaves the UI culture as it is.
            if("default" != lang)
                CultureManager.UICulture = new System.Globalization.CultureInfo(lang);

            // Only de-DE checks German. Every other culture name falls back to English.
            switch (System.Threading.Thread.CurrentThread.CurrentUICulture.Name)
            {
                case "de-DE":
                    this.GermanLanguage.IsChecked = true;
                    break;
                default:
                    this.EnglishLanguage.IsChecked = true;
                    break;
            }

            foreach ( MenuItem item in LanguageSelection.Items ) {
                item.Click += LanguageSelection_Click; 
            }
        }

        private void LanguageSelection_Click(object sender, RoutedEventArgs e)
        {
            MenuItem item = sender as MenuItem;
            if (item != null)
            {
                // Every item is cleared before the clicked one is checked, so exactly one language
                // stays checked.
                foreach (MenuItem i in LanguageSelection.Items)
                {
                    i.IsChecked = false;
                }

                item.IsChecked = true;
            }
        }
    }
}
