// Stand-in for Revit's RevitAPIUI assembly (Autodesk.Revit.UI and Autodesk.Revit.UI.Selection): the
// members of Revit's user interface that OverRide calls. Revit is the host and is not rebuilt here:
// the ribbon only takes its items, and a task dialog writes its title and text to standard output.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI
{
    public enum Result { Failed = -1, Succeeded = 0, Cancelled = 1 }

    public enum TaskDialogResult { Close }

    public interface IExternalCommand
    {
        Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);
    }

    public interface IExternalApplication
    {
        Result OnStartup(UIControlledApplication application);
        Result OnShutdown(UIControlledApplication application);
    }

    public class ExternalCommandData
    {
        public ExternalCommandData(UIApplication application) { Application = application; }

        public UIApplication Application { get; }
    }

    public class UIApplication
    {
        public UIApplication(UIDocument activeUIDocument) { ActiveUIDocument = activeUIDocument; }

        public UIDocument ActiveUIDocument { get; }
    }

    public class UIDocument
    {
        public UIDocument(Document document) { Document = document; }

        public Document Document { get; }
        public Autodesk.Revit.UI.Selection.Selection Selection { get; } = new Autodesk.Revit.UI.Selection.Selection();
    }

    public class TaskDialog
    {
        public TaskDialog(string title) { Title = title; }

        public string Title { get; set; }
        public string MainContent { get; set; }
        public string FooterText { get; set; }

        public TaskDialogResult Show()
        {
            Console.WriteLine(string.Join(Environment.NewLine, new[] { Title, MainContent, FooterText }.Where(t => t != null)));
            return TaskDialogResult.Close;
        }
    }

    public class UIControlledApplication
    {
        public RibbonPanel CreateRibbonPanel(string panelName) => new RibbonPanel();
    }

    public class RibbonPanel
    {
        public RibbonItem AddItem(RibbonItemData itemData) => new RibbonItem();
    }

    public class RibbonItem { }

    public abstract class RibbonItemData { }

    public class PushButtonData : RibbonItemData
    {
        public PushButtonData(string name, string text, string assemblyName, string className) { }
    }
}

namespace Autodesk.Revit.UI.Selection
{
    public class Selection
    {
        private List<ElementId> elementIds = new List<ElementId>();

        public ICollection<ElementId> GetElementIds() => elementIds.ToList();

        public void SetElementIds(ICollection<ElementId> elementIds) => this.elementIds = elementIds.ToList();
    }
}
