namespace SYCON.net_XML_to_Siemens_SCL_Converter {
	/// <summary>
	/// Interaction logic for App.xaml
	/// </summary>
	public partial class App : System.Windows.Application {
	}
}
