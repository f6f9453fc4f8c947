/*
 * Describes an output parameter's type, direction and size, and holds its returned value.
 */
using System.Data;

namespace CCD.DAL
{
    public class OutputSqlVar
    {
        public SqlDbType dbType;
        public ParameterDirection direction;
        public int size;
        public string outputValue;
    }
}
