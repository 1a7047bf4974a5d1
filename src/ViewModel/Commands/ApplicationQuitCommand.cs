namespace WebGate.ViewModel.Commands
{
    class ApplicationQuitCommand : CommonCommand
    {
        private void QuitApplication(object parameter)
        {
            var app = System.Windows.Application.Current;
            app.Shutdown();
        }
    }
}
