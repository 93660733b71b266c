namespace TWS_DialingPlanController
{
    using System.Data;

    /// <summary>
    /// Dialing plan rules as written to and read from the rules files: one TWS_Rules_In or
    /// TWS_Rules_Out element per rule, holding Guid, Name, Priority, Template (the pattern) and
    /// Result (the value).
    /// </summary>
    public class Configuration : DataSet
    {
        private readonly TWS_Rules_InDataTable m_RulesIn;
        private readonly TWS_Rules_OutDataTable m_RulesOut;

        public Configuration()
        {
            DataSetName = "Configuration";
            m_RulesIn = new TWS_Rules_InDataTable();
            m_RulesOut = new TWS_Rules_OutDataTable();
            Tables.Add(m_RulesIn);
            Tables.Add(m_RulesOut);
        }

        public TWS_Rules_InDataTable TWS_Rules_In
        {
            get { return m_RulesIn; }
        }

        public TWS_Rules_OutDataTable TWS_Rules_Out
        {
            get { return m_RulesOut; }
        }

        private static void addColumns(DataTable table)
        {
            table.Columns.Add("Guid", typeof(string));
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("Priority", typeof(int));
            table.Columns.Add("Template", typeof(string));
            table.Columns.Add("Result", typeof(string));
        }

        public class TWS_Rules_InDataTable : DataTable
        {
            public TWS_Rules_InDataTable() : base("TWS_Rules_In")
            {
                addColumns(this);
            }

            public DataRow AddTWS_Rules_InRow(string Guid, string Name, int Priority, string Template, string Result)
            {
                return Rows.Add(Guid, Name, Priority, Template, Result);
            }
        }

        public class TWS_Rules_OutDataTable : DataTable
        {
            public TWS_Rules_OutDataTable() : base("TWS_Rules_Out")
            {
                addColumns(this);
            }

            public DataRow AddTWS_Rules_OutRow(string Guid, string Name, int Priority, string Template, string Result)
            {
                return Rows.Add(Guid, Name, Priority, Template, Result);
            }
        }
    }
}
