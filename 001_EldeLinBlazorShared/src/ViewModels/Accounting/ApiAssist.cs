namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    /// <summary>
    /// One value sent beside an uploaded file as a form field (named Id), such as the id of the
    /// record the file belongs to.
    /// </summary>
    public class ApiAssist<T>
    {
        public ApiAssist(T Id)
        {
            this.Id = Id;
        }

        public T Id { get; set; }
    }
}
