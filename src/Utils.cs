using Autodesk.Revit.UI;

namespace Brimeto.Ribbon.Utils
{
    public static class Utils
    {
        public static void ShowWarningTD(string title, string text, string link)
        {
            new TaskDialog(title) { MainContent = text, FooterText = link }.Show();
        }

        public static void ShowInfoTD(string title, string text)
        {
            new TaskDialog(title) { MainContent = text }.Show();
        }
    }
}
