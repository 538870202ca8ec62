namespace EldeLin.Blazor.Shared.Services
{
    /// <summary>
    /// Registered beside Blazored's IToastService: messages shown through it appear in the page's
    /// own toast (the Toast component), with a Toast_Level.
    /// </summary>
    public class Toast_Service
    {
        public event Action<Toast_Level, string> Shown;

        public void Show(Toast_Level level, string message)
        {
            Shown?.Invoke(level, message);
        }
    }
}
