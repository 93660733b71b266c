namespace ContactsSupport
{
    /// <summary>
    /// A source field name with a level: the index of the value (or sub-entry) to read, as in
    /// "telephoneNumber[1]".
    /// </summary>
    public class NamedValue
    {
        private int _level;

        public string Name { get; set; }

        public void SetLevel(int level)
        {
            _level = level;
        }

        public int GetLevel()
        {
            return _level;
        }
    }
}
