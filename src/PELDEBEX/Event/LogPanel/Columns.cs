namespace PELDEBEX.Event.LogPanel
{
    /// <summary>The field names of the event log list's columns.</summary>
    internal static class Columns
    {
        public const string UID = "UID";
        public const string PARENT_ID = "ParentID";
        public const string IMAGE_INDEX = "ImageIndex";
        public const string LOG_ICON = "Event";
        public const string LOG_INFO = "Message";
        public const string TYPE = "Type";
        public const string TIMESTAMP = "Date";
    }
}
