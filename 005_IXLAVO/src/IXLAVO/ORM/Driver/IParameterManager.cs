/*
 * Adds scalar or table-valued parameters to an IDbCommand and builds unique parameter names. Every
 * method returns a string to its caller.
 */
using System;
using System.Data;
using System.Collections;

using IXLAVO.Util;
using IXLAVO.ORM.Query;

namespace IXLAVO.ORM.Driver
{
public interface IParameterManager
{
    string AddTableValuedParameter(IDbCommand dbCommand, string columnName, Type argType, IEnumerable collection);
    string AddParameter(IDbCommand dbCommand, ColumnValue colVal);
    string AddParameter(IDbCommand command, string columnName, object value);
    string BuildtUniqueName(string parameterName);
}
}
