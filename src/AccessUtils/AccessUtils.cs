using System.Data;

namespace AccessUtils
{
    /// <summary>
    /// Helpers shared by the device connectors.
    /// </summary>
    public static class AccessUtils
    {
        /// <summary>
        /// Gets an empty table with a column for each user field that a device takes.
        /// </summary>
        public static DataTable GenerateUserInformationTable()
        {
            DataTable table = new DataTable();
            table.Columns.Add("EnrollNumber", typeof(int));
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("Password", typeof(string));
            table.Columns.Add("Privilege", typeof(int));
            table.Columns.Add("Enabled", typeof(bool));
            table.Columns.Add("RFIDCardNumber", typeof(string));
            table.Columns.Add("StartTime", typeof(string));
            table.Columns.Add("EndTime", typeof(string));
            return table;
        }
    }
}
