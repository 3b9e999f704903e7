using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Brimeto.AuthAPI;
using Brimeto.AuthAPI.View;
using Brimeto.Ribbon.Utils;
using System.Windows;
using System.Windows.Controls;

namespace Brimeto.Ribbon.OverRide
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : ICMLView<OvrModel>
    {
        private LeaseManagerGUIHelper LeaseManagerGUIHelper;

        public bool ContinueExecution { get; set; } = false;

        /// <summary>
        /// Constructor
        /// </summary>
        public MainWindow()
        {
            //initialise the LIT resources
            NORRALINResources.InitialiseResources(Resources);
            //regular WPF init
            InitializeComponent();
        }

        /// <summary>
        /// The model used as the data binding target.
        /// </summary>
        public OvrModel Model { get; set; }
        /// <summary>
        /// The window is modal, so an action is queued only after the user picks a button and the
        /// window has closed.
        /// </summary>
        public bool IsModal => true;

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            LeaseManagerGUIHelper = new LeaseManagerGUIHelper(Model.AppInfo, this);
        }

        private void Window_Closed(object sender, System.EventArgs e)
        {
            LeaseManagerGUIHelper = null;            
        }

        private void Select_Button_Click(object sender, RoutedEventArgs e)
        {
            // Set the action to be executed after the UI closes
            Model.CurrentAction = (UIApplication uiApp) => Model.SelectOverriden(uiApp);
            // Marks that Process should run the queued action. Closing the window by other means
            // leaves this false.
            ContinueExecution = true;

            Close();
        }

        private void Clear_Button_Click(object sender, RoutedEventArgs e)
        {
            // Set the action to be executed after the UI closes
            Model.CurrentAction = (UIApplication uiApp) => Model.ClearOverrides(uiApp);
            ContinueExecution = true;

            Close();
        }

        private void Copy_Button_Click(object sender, RoutedEventArgs e)
        {
            // Set the action to be executed after the UI closes
            Model.CurrentAction = (UIApplication uiApp) => Model.CopyOverrides(uiApp);
            ContinueExecution = true;

            Close();
        }
        #region boilerplate
        public void ExecuteOnClick() { }

        public bool IsClosed { get; set; }

        #endregion
    }
}
