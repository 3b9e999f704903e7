using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Brimeto.AuthAPI;
using Brimeto.Ribbon.Utils;
using System.Windows;

namespace NORRALINUtils
{
    /// <summary>
    /// The start of a tool: checks the lease, prepares the model, shows the window and then runs the
    /// model's Process if the window asked to continue.
    /// </summary>
    public abstract class AbstractCommand<TModel, TView> : IExternalCommand
        where TModel : NORRALINModel, new()
        where TView : Window, ICMLView<TModel>, new()
    {
        /// <summary>
        /// The lease of this tool
        /// </summary>
        public abstract LeaseManager GetAppInfo();

        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            LeaseManager appInfo = GetAppInfo();
            if (!appInfo.CheckLease()) return Result.Cancelled;

            TModel model = new TModel { AppInfo = appInfo };
            Result result = model.Initialise(commandData, ref message, elements);
            if (result != Result.Succeeded) return result;

            TView view = new TView { Model = model, DataContext = model };
            if (view.IsModal) view.ShowDialog();
            else view.Show();

            return view.ContinueExecution ? model.Process(commandData, ref message, elements) : Result.Cancelled;
        }
    }
}
