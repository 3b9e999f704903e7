using System.Windows.Controls;

namespace Brimeto.Ribbon.OverRide
{
    /// <summary>
    /// Interaction logic for ViewPicker.xaml
    /// </summary>
    public partial class ViewPicker : UserControl
    {
        /// <summary>
        /// Its bindings to Views and IsCheckedAll take the DataContext inherited from the window.
        /// </summary>
        public ViewPicker()
        {
            // WPF startup
            InitializeComponent();
        }        
    }
}
