namespace TordaRa.Data
{
    /// <summary>
    /// Represents one keyword of a theme: its title and the file of the book it comes from.
    /// </summary>
    internal class UserThemeKeyword
    {
        internal string Index
        {
            get { return index; }
            set { index = value; }
        }

        internal string BookFileName
        {
            get { return bookFileName; }
            set { bookFileName = value; }
        }

        private string index;
        private string bookFileName;
    }
}
