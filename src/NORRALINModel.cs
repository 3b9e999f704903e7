using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Brimeto.AuthAPI;
using System.ComponentModel;

namespace NORRALINUtils
{
    /// <summary>
    /// Base of a tool's model: prepared by Initialise before its window opens, and run by Process after
    /// the window has asked to continue.
    /// </summary>
    public abstract class NORRALINModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The lease of the tool, set by the command that starts it
        /// </summary>
        public LeaseManager AppInfo { get; set; }

        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public abstract Result Initialise(ExternalCommandData commandData, ref string message, ElementSet elements);

        public abstract Result Process(ExternalCommandData commandData, ref string message, ElementSet elements);
    }
}
