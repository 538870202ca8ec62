namespace EldeLin.Blazor.Shared.Spinner
{
    /// <summary>
    /// Whether the module frame's spinner (Spinner) shows; it re-draws when Visible changes.
    /// </summary>
    public class SpinnerService
    {
        private bool visible;

        public event System.Action OnVisibleChanged;

        public bool Visible
        {
            get => visible;
            set
            {
                visible = value;
                OnVisibleChanged?.Invoke();
            }
        }
    }
}
