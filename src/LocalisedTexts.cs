namespace Brimeto.Ribbon.Resources
{
    /// <summary>
    /// The texts that the tools show
    /// </summary>
    public static class LocalisedTexts
    {
        public static string ActiveView => "Active view";
        public static string Warning => "Warning";
        public static string ViewTypeNotSupportedWarningText => "Views of type {0} are not supported. Open another view and start again.";
        public static string OverRideDocsLink => "README.md#supported-views";
        public static string ClearOverridesTransactionName => "Clear overrides";
        public static string CopyOverridesTransactionName => "Copy overrides";
        public static string ProcessCompleted => "Process completed";
        public static string ClearedElementsDialog => "Cleared the overrides of {0} elements in {1} views.";
        public static string CopiedElementsDialog => "Copied the overrides of {0} elements to {1} views.";
    }
}
