namespace WordRedirectorLib
{
    /// <summary>
    /// One row of the files table: its name and content.
    /// </summary>
    public class DbFile
    {
        public string FileName { get; set; }

        // The document's RTF, as the save side serialized it.
        public object FileContent { get; set; }
    }
}
