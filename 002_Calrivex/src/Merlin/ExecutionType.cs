namespace Calrivex.Merlin
{
    /// <summary>
    /// Undefined comes last, so default(ExecutionType) is Reader, not Undefined.
    /// </summary>
    public enum ExecutionType
    {
        /// <summary>
        /// Executes the query and builds a System.Data.SqlClient.SqlDataReader.
        /// </summary>
        Reader,

        /// <summary>
        /// Executes the query, and returns the first column of
        /// the first row in the resultset returned by the
        /// query. Extra columns or rows are ignored.
        /// </summary>
        Scalar,

        /// <summary>
        /// Undefined type
        /// </summary>
        Undefined
    }
}
