namespace Brimeto.Ribbon.Utils
{
    /// <summary>
    /// The window of a tool, as its command shows it
    /// </summary>
    public interface ICMLView<TModel>
    {
        TModel Model { get; set; }

        bool IsModal { get; }

        /// <summary>
        /// Set when the window closes on an action, so that the model's Process runs
        /// </summary>
        bool ContinueExecution { get; set; }
    }
}
