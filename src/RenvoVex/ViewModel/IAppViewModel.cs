namespace Torritix.DordeTor.Client.RenvoVex.ViewModel
{
    public interface IAppViewModel
    {
        /// <summary>
        /// Reads the start arguments, the platform, the project type, the language and the
        /// settings.
        /// </summary>
        bool SetInitialInformation(string[] args);
    }
}
