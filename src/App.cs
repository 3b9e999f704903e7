using Autodesk.Revit.UI;
using System.Reflection;

namespace Brimeto.Ribbon.OverRide
{
    /// <summary>
    /// The application that Revit loads from OverRide.addin: it links the ribbon entry to the command
    /// and adds its button.
    /// </summary>
    public class App : IExternalApplication
    {
        public Result OnStartup(UIControlledApplication application)
        {
            RibbonCommand.Command = typeof(Command);
            RibbonPanel panel = application.CreateRibbonPanel("OverRide");
            panel.AddItem(new PushButtonData("OverRide", "OverRide", Assembly.GetExecutingAssembly().Location, typeof(RibbonCommand).FullName));
            return Result.Succeeded;
        }

        public Result OnShutdown(UIControlledApplication application)
        {
            return Result.Succeeded;
        }
    }
}
