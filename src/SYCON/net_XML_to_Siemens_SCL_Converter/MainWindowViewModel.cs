/*
 * Holds the state and commands behind the converter's main window: the input XML path, output
 * folder, template path, naming mode and a log list that the view binds to. Browse commands open
 * file or folder dialogs and write the chosen path back through the properties, which raise change
 * notifications. Convert passes the current paths and naming choice to
 * SclCodeGenerator.GenerateCodeAsync, with callbacks that append to the log and set
 * ConverterFinished back to true. Language changes swap the UI culture and save the code to
 * settings, and the about box is shown by whoever subscribes to ShowAboutBoxEvent.
 */
using Zaldato.SYCON.net_XML_to_Siemens_SCL_Converter;
using Infralution.Localization.Wpf;
using MicroMvvm;
using Microsoft.Win32;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Windows.Input;
using SYCON.net_XML_to_Siemens_SCL_Converter.Properties;

namespace SYCON.net_XML_to_Siemens_SCL_Converter
{
    /// <summary>
    /// Main window view model.
    /// </summary>
    public class MainWindowViewModel : ObservableObject
    {
        #region Private members

        private string          inputPath;
        private string          outputPath;
        /// <summary>
        /// Starts true so no conversion counts as running at startup; ConvertAction sets it false
        /// and its completion callback sets it back to true.
        /// </summary>
        private bool            converterFinished = true;
        private int             selectedLogMessageIndex;
        /// <summary>
        /// Defaults to SCLTemplate.scl in the application's base directory; the two parts are
        /// joined with no separator in between, so this relies on BaseDirectory ending with one.
        /// </summary>
        private string          templatePath      = $"{AppDomain.CurrentDomain.BaseDirectory}SCLTemplate.scl";
        private VariableNamingEnum variableNaming;  
        private ObservableCollection<string> logMessages = new ObservableCollection<string>();
        public event Action ShowAboutBoxEvent;
        #endregion Private members

        #region Properties

        public string InputPath
        {
            get => inputPath;
            set
            {
                if (inputPath != value)
                {
                    inputPath = value;
                    // Choosing an input file resets OutputPath to that file's folder and
                    // overwrites any folder picked earlier, e.g. C:\data\net.xml gives C:\data;
                    // OutputPath raises its own notification before InputPath does.
                    OutputPath = Path.GetDirectoryName(value);
                    RaisePropertyChanged("InputPath");
                }
            }
        }
        
        public string OutputPath
        {
            get => outputPath;
            set
            {
                if (outputPath != value)
                {
                    outputPath = value;
                    RaisePropertyChanged("OutputPath");
                }
            }
        }

        public string TemplatePath
        {
            get => templatePath;
            set
            {
                if (templatePath != value)
                {
                    templatePath = value;
                    RaisePropertyChanged("TemplatePath");
                }
            }
        }
        
        public bool ConverterFinished
        {
            get => converterFinished;
            set
            {
                if (value != converterFinished)
                {
                    converterFinished = value;
                    RaisePropertyChanged("ConverterFinished");
                }
            }
        }

        public VariableNamingEnum VariableNaming
        {
            get => variableNaming;
            set
            {
                if (value != variableNaming)
                {
                    variableNaming = value;
                    RaisePropertyChanged("VariableNaming");
                }
            }
        }

        public ObservableCollection<string> LogMessages
        {
            get => logMessages;
            set
            {
                if (value != logMessages)
                {
                    // Replacing the whole collection raises a change so bindings move to the new
                    // list, while Add and Clear on the existing list are reported by the
                    // collection itself.
                    logMessages = value;                    
                    RaisePropertyChanged("LogMessages");
                }
            }
        }

        public int SelectedLogMessageIndex
        {
            get => selectedLogMessageIndex;
            set
            {
                if (value != selectedLogMessageIndex)
                {
                    selectedLogMessageIndex = value;
                    RaisePropertyChanged("SelectedLogMessageIndex");
                }
            }
        }

        #endregion 

        #region Commands

        /// <summary>
        /// Each read of a command property builds a new RelayCommand around one of the action
        /// methods below.
        /// </summary>
        public ICommand BrowseInputPath => new RelayCommand(BrowseInputPathAction);

        public ICommand BrowseOutputPath => new RelayCommand(BrowseOutputPathAction);

        public ICommand BrowseTemplatePath => new RelayCommand(BrowseTemplatePathAction);

        public ICommand Convert => new RelayCommand(ConvertAction);        

        public ICommand ClearLog => new RelayCommand(ClearLogAction);
        
        public ICommand ChangeLanguage => new RelayCommand<string>(ChangeLanguageAction);

        public ICommand ShowAboutBox => new RelayCommand(ShowAboutBoxAction);

        #endregion Commands

        #region Actions
        private void BrowseInputPathAction()
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.Filter = "SYCON.net XML|*.xml";
            fileDialog.Title  = MainWindowLang.OpenFileDialogTitle;
            // When an input path is already set, the dialog opens in its folder with that file
            // preselected.
            if (InputPath != null)
            {
                fileDialog.InitialDirectory = Path.GetDirectoryName(InputPath);
                fileDialog.FileName = Path.GetFileName(InputPath);
            }

            var dlg = fileDialog.ShowDialog();
            // ShowDialog returns a nullable bool, and only true updates InputPath, which in turn
            // resets OutputPath.
            if (dlg == true)
            {
                InputPath = fileDialog.FileName;
            }
        }

        private void BrowseOutputPathAction()
        {
            // Folder selection uses the Windows Forms dialog, whose result is a DialogResult
            // rather than a nullable bool.
            System.Windows.Forms.FolderBrowserDialog dlgFolder = new System.Windows.Forms.FolderBrowserDialog();
            dlgFolder.Description = MainWindowLang.SaveDialogTitle;
            if (OutputPath != null)
            {
                dlgFolder.SelectedPath = OutputPath;
            }

            System.Windows.Forms.DialogResult result = dlgFolder.ShowDialog();

            if (result == System.Windows.Forms.DialogResult.OK)
            {
                OutputPath = dlgFolder.SelectedPath;
            }
        }

        private void BrowseTemplatePathAction()
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.Filter = "SCL|*.scl";
            fileDialog.Title  = MainWindowLang.TemplatePathFileDialog;
            if (TemplatePath != null)
            {
                fileDialog.InitialDirectory = Path.GetDirectoryName(TemplatePath);
                fileDialog.FileName = Path.GetFileName(TemplatePath);
            }

            var dlg = fileDialog.ShowDialog();
            if (dlg == true)
            {
                TemplatePath = fileDialog.FileName;
            }
        }

        private void ConvertAction()
        {
            // Marks a run as busy before the asynchronous generation starts; onCompletion restores
            // the flag.
            ConverterFinished = false;

            Action<string>  onReport = (reportString) =>
            {
                LogMessages.Add(reportString);
                // Selecting the last index after each added message lets the bound list follow the
                // newest entry; with three messages the index becomes 2.
                SelectedLogMessageIndex = LogMessages.Count -1;
            };
            
            Action           onCompletion = () => { ConverterFinished = true; };
            // Only WithModuleName turns on module-name variables, and any other enum value gives
            // false.
            bool useModuleNameForVariables= VariableNaming == VariableNamingEnum.WithModuleName;
            // The strings passed here are the property values at the moment Convert runs, so later
            // edits to the paths do not change this run's arguments.
            SclCodeGenerator.GenerateCodeAsync(InputPath, OutputPath, TemplatePath, onReport, useModuleNameForVariables, onCompletion);
        }
        
        public void ClearLogAction()
        {
            LogMessages.Clear();
        }

        private void ChangeLanguageAction(string languageCode)
        {
            try
            {
                // An unknown code makes the CultureInfo constructor throw, and the empty catch
                // then leaves both the culture and the saved setting unchanged.
                CultureManager.UICulture = new CultureInfo(languageCode);
                // The code is stored only after the culture was applied, so a code the CultureInfo
                // constructor rejects is never saved.
                Settings.Default.Language = languageCode;
                Settings.Default.Save();
            }
            catch (Exception)
            {
            }
        }

        private void ShowAboutBoxAction()
        {
            // With no subscriber attached the command does nothing.
            if (ShowAboutBoxEvent != null)
            {
                ShowAboutBoxEvent();
            }
        }

        #endregion Actions
    }
}
