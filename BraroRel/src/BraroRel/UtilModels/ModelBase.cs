using System.ComponentModel;

namespace BraroRel.UtilModels
{
    /// <summary>
    /// Base of the bindable DTOs: raises PropertyChanged for the property named.
    /// </summary>
    public class ModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
