using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Torritix.DordeTor.Client.Logger;
using Torritix.DordeTor.Client.RenvoVex.Utility;

namespace Torritix.DordeTor.Client.RenvoVex.ViewModel
{
    /// <summary>
    /// Data context of the main window: the header and error code it shows, and the clicks of its
    /// buttons, which it passes on through ProgressWindowClick.
    /// </summary>
    public class ProgressViewModel : INotifyPropertyChanged
    {
        private static readonly ILogger Logger = LogManager.GetLogger(typeof(ProgressViewModel));

        private readonly IInstallerUtility _installerUtility;

        private string _progressHeader;

        private string _errorCode;

        public ProgressViewModel(IInstallerUtility installerUtility)
        {
            _installerUtility = installerUtility;
            ButtonClickCommand = new ClickCommand(parameter => ProgressWindowClick?.Invoke((ButtonClickType)Enum.Parse(typeof(ButtonClickType), parameter.ToString())));
            ProxyNextCommand = new ClickCommand(parameter =>
            {
                IsProxyEntered = true;
                ProgressWindowClick?.Invoke(ButtonClickType.Retry);
            });
        }

        /// <summary>
        /// The buttons of the progress window.
        /// </summary>
        public enum ButtonClickType
        {
            Cancel,
            Restart,
            Retry,
            Close,
            Ok,
            Finish,
            Proxy,
            Minimize
        }

        public delegate void ProgressWindowClickHandler(ButtonClickType e);

        public static event ProgressWindowClickHandler ProgressWindowClick;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Command of the window's buttons; its parameter names the ButtonClickType.
        /// </summary>
        public ICommand ButtonClickCommand { get; }

        /// <summary>
        /// Command of the proxy form's Next button: the proxy is entered, and the download is
        /// tried again.
        /// </summary>
        public ICommand ProxyNextCommand { get; }

        public string ProgressHeader
        {
            get => _progressHeader;
            set
            {
                _progressHeader = value;
                OnPropertyChanged();
            }
        }

        public string ErrorCode
        {
            get => _errorCode;
            set
            {
                _errorCode = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// True once proxy details were entered in the proxy form.
        /// </summary>
        public bool IsProxyEntered { get; private set; }

        /// <summary>
        /// Opens the installed agent through its Start menu shortcut.
        /// </summary>
        public void LaunchCommandExecute(object parameter)
        {
            string shortcut = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonPrograms), InstallerConstants.DordeTorlnk);
            Logger.Info("Launching " + shortcut);
            _installerUtility.StartProcess("explorer.exe", $"\"{shortcut}\"", false);
        }

        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private sealed class ClickCommand : ICommand
        {
            private readonly Action<object> _execute;

            public ClickCommand(Action<object> execute)
            {
                _execute = execute;
            }

            public event EventHandler CanExecuteChanged
            {
                add { }
                remove { }
            }

            public bool CanExecute(object parameter) => true;

            public void Execute(object parameter) => _execute(parameter);
        }
    }
}
