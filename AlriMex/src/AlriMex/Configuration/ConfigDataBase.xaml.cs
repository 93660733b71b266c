/*
 * Runs the database page. It shows the available storage engines and a folder path, and it passes
 * the user's choices out through PathDataBase and StorageEngine. The text box and the combo box
 * event handlers keep those two properties in sync. The default folder comes from the active
 * style. The browse button starts the dialog in that default folder, creating the folder first if
 * it does not exist.
 */
namespace AlriMex.Configuration
{
	using System.IO;
	using System.Windows;
	using System.Windows.Controls;
	using ZenvoTec;
	using AlriMex.Libs;
	using Forms = System.Windows.Forms;

	/// <summary>
	/// Interaction logic for ConfigDataBase.xaml
	/// </summary>
	public partial class ConfigDataBase
	{
		public string PathDataBase { get; set; }
		public string StorageEngine { get; set; }
		private string pathChoose = string.Empty;

		public ConfigDataBase()
		{
			InitializeComponent();
			var engines = CStorageEngineFactory.StorageEngines;
			cbxStorageEngine.DataContext = engines;
			// pathChoose keeps this default value. Browsing later changes only the text box, not
			// this field.
			pathChoose = CustomStyles.StyleActivated.Informations.DefaultFolderName;
			txtbxDataBase.Text = pathChoose;
			// When only one engine is registered, it is selected automatically, which sets
			// StorageEngine through the selection handler.
			if (engines.Count == 1)
				cbxStorageEngine.SelectedIndex = 0;
		}


		private void txtbxDataBase_TextChanged(object sender, TextChangedEventArgs e)
		{
			PathDataBase = txtbxDataBase.Text;
		}

		private void cbxStorageEngine_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			StorageEngine = cbxStorageEngine.SelectedItem.ToString();
		}

		private void button1_Click(object sender, RoutedEventArgs e)
		{
			// The folder is created so the dialog can start inside it.
			if (!Directory.Exists(pathChoose)) Directory.CreateDirectory(pathChoose);
			Forms.FolderBrowserDialog dialog = new Forms.FolderBrowserDialog();
			dialog.SelectedPath = pathChoose;
			if (dialog.ShowDialog() == Forms.DialogResult.OK)
			{
				// Setting the text box raises TextChanged, and that copies the chosen path into
				// PathDataBase.
				txtbxDataBase.Text = dialog.SelectedPath;
			}
		}
	}
}
