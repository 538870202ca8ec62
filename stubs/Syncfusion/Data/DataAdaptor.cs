// Stand-in for the Syncfusion package (Syncfusion.Blazor): base of the adaptors that a DataManager hands its requests to.
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Data;

namespace Syncfusion.Blazor
{
    /// <summary>
    /// A custom adaptor is placed inside an SfDataManager (with Adaptor="Adaptors.CustomAdaptor", or another
    /// adaptor it takes the place of); it registers itself with that manager, which then asks it for every page (ReadAsync) and hands it the edits.
    /// ReadAsync may return a DataResult, any object with Result and Count, or a plain list.
    /// </summary>
    public abstract class DataAdaptor : ComponentBase
    {
        [CascadingParameter]
        public DataManager DataManager { get; set; }

        protected override void OnInitialized()
        {
            DataManager?.SetAdaptor(this);
        }

        public virtual object Read(DataManagerRequest dataManagerRequest, string key = null)
        {
            return new DataResult { Result = Array.Empty<object>(), Count = 0 };
        }

        public virtual Task<object> ReadAsync(DataManagerRequest dataManagerRequest, string key = null)
        {
            return Task.FromResult(Read(dataManagerRequest, key));
        }

        public virtual Task<object> InsertAsync(DataManager dataManager, object data, string key)
        {
            return Task.FromResult(data);
        }

        public virtual Task<object> UpdateAsync(DataManager dataManager, object data, string keyField, string key)
        {
            return Task.FromResult(data);
        }

        public virtual Task<object> RemoveAsync(DataManager dataManager, object data, string keyField, string key)
        {
            return Task.FromResult(data);
        }
    }
}
