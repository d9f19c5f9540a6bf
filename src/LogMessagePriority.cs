namespace SylaDor
{
    /// <summary>
    /// Default value is Info; reordering members changes stored numeric values.
    /// </summary>
    public enum LogMessagePriority
    {
        Info,//An event or task which completed succesfully.
        Warning,//A non fatal exception.
        Error//A fatal exception.
    }
}
