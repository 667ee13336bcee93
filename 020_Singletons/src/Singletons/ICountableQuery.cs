/*
 * Extends the paged query contract with a method that returns an integer count, given a start time
 * and a filter expression.
 */
namespace Singletons{using System;using System.Diagnostics.CodeAnalysis;using System.Collections.Generic;using System.Runtime.CompilerServices;using System.Dynamic;using IXLAVO.ORM.Criteria;using System.Runtime.InteropServices;
public interface ICountableQuery : IXLAVO.ORM.IPagedQuery{int CountFiltered(DateTime since, FilterExpression filter);}} 
