/*
 * A user control that loads the shared resources before it builds its WPF content; the second
 * constructor also sets a RvtViewModel as its data context.
 */
using Brimeto.AuthAPI.View;
using System.Windows.Controls;

namespace Brimeto.Ribbon.OverRide
{
    /// <summary>
    /// Interaction logic for ViewCheckbox.xaml
    /// </summary>
    public partial class ViewCheckbox : UserControl
    {
        /// <summary>
        /// Resources come first so that lookups made during InitializeComponent can find them.
        /// </summary>
        public ViewCheckbox()
        {
            // Initialise LIT resources
            NORRALINResources.InitialiseResources(Resources);

            // WPF
            InitializeComponent();
        }

        public ViewCheckbox(RvtViewModel rvtView) : this()
        {
            DataContext = rvtView;
        }        
    }
}
