/*
 * Command that shuts down the current WPF application when executed; it uses the parameterless
 * base constructor and holds no view model.
 */
namespace WebGate.ViewModel.Commands
{
    class ApplicationQuitCommand : CommonCommand
    {
        public ApplicationQuitCommand()
        {
            ExecuteAction += QuitApplication;
        }

        private void QuitApplication(object parameter)
        {
            var app = System.Windows.Application.Current;
            app.Shutdown();
        }
    }
}
