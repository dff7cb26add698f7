namespace PELDEBEX.Client.Language
{
    /// <summary>Language keys of the event log panel in PELDEBEX.Event.LogPanel.</summary>
    public static class LanguageKey
    {
        public const string ELog_ItemName = "Common.Entity.Event";
        public const string ELog_ItemName_Plural = "Common.Entity.EventPlural";
        public const string Cmenu_Event_User = "EventLog.Button.ShowUsers";
        public const string CmenuHint_Event_User = "EventLog.Button.ShowUsers.Hint";
        public const string Cmenu_Event_Type = "EventLog.Button.ShowTypes";
        public const string CmenuHint_Event_Type = "EventLog.Button.ShowTypes.Hint";
        public const string Cmenu_Event_Timespan = "EventLog.Button.ShowTimes";
        public const string CmenuHint_Event_Timespan = "EventLog.Button.ShowTimes.Hint";
        public const string Cmenu_Delete = "Common.Menu.Delete";
        public const string CmenuHint_Delete = "Common.Menu.Delete.Hint";
        public const string Messagebox_DeleteItem_Info = "Common.MessageBox.DeleteItem.Info";
        public const string Messagebox_DeleteItem_WithCount_Info = "Common.MessageBox.DeleteItem.WithCount.Info";
        public const string Messagebox_DeleteItem_Title_Single = "Common.MessageBox.DeleteItem.Title";
        public const string Messagebox_DeleteItem_Title_Plural = "Common.MessageBox.DeleteItem.Title.Plural";
        /// <summary>Prefix of the event type texts: followed by the type's name.</summary>
        public const string Unknown = "Event.Type.";
        public const string User = "Event.Type.User";
        public const string Role = "Event.Type.Role";
        public const string Group = "Event.Type.Group";
        public const string Right = "Event.Type.Right";
        public const string LogInfo = "EventLog.Column.Message";
        public const string Type = "EventLog.Column.Type";
        public const string Timestamp = "EventLog.Column.Date";
        /// <summary>Prefix of the timespan texts: followed by the timespan's id.</summary>
        public const string ELog_Timespan_Prefix = "EventLog.Timespan.";
        /// <summary>The id of the timespan that lets all entries pass.</summary>
        public const string NoLimit = "0";
    }
}
