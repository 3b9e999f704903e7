// Stand-in for the MaterialDesignExtensions library, which no registry here serves: its
// MaterialWindow is a plain WPF Window, without the Material Design look.
using System.Windows;

namespace MaterialDesignExtensions.Controls
{
    public class MaterialWindow : Window { }
}
