/*
 * Exception for DDL errors; the second constructor builds its message from the format and
 * arguments with string.Format.
 */
namespace IXLAVO.ORM.DDL
{
    public class DDLException : ORMException
    {
        public DDLException(string strMessage)
            : base(strMessage)
        {
        }

        public DDLException(string strFormat, params object[] args)
            : base(string.Format(strFormat, args))
        {
        }
    }
}
