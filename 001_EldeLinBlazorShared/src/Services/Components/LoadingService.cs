namespace EldeLin.Blazor.Shared.Services.Components
{
    /// <summary>
    /// Counts the long operations running. Calls nest: the count returns to zero only when every
    /// ShowLoading has had its HideLoading, and an extra HideLoading leaves it at zero.
    /// </summary>
    public class LoadingService
    {
        private int pending;

        /// <summary>
        /// Raised when the count changes, so the layout's overlay (MdLoading) shows or hides.
        /// </summary>
        public event System.Action OnChange;

        public bool IsLoading => pending > 0;

        public void ShowLoading()
        {
            pending++;
            OnChange?.Invoke();
        }

        public void HideLoading()
        {
            if (pending > 0)
            {
                pending--;
                OnChange?.Invoke();
            }
        }
    }
}
