/*
 * Reads the output column names from a SQL SELECT using the SQL Server parser library. A blank
 * query, a parse failure, or any statement other than a SELECT yields an empty list rather than an
 * exception.
 */
using System;
using System.Collections.Generic;
using Microsoft.SqlServer.Management.SqlParser.Parser;
using Microsoft.SqlServer.Management.SqlParser.SqlCodeDom;
using System.Linq;

namespace Cmdb.Helpers
{
    internal static class SqlQueryParser
    {
        /// <summary>
        /// Uses the last token of each select item and strips square brackets. For example, [Client
        /// Name] AS [Name] becomes Name. A query expression that is not a plain query
        /// specification, such as a UNION, fails the cast and ends in the catch.
        /// </summary>
        private static List<string> ProcessColumns(SqlSelectStatement selectStatement)
        {
            return
                ((SqlQuerySpecification)selectStatement.SelectSpecification.QueryExpression).SelectClause
                    .SelectExpressions
                    .Select(x => x.Tokens.Last().Text.Replace("[", string.Empty).Replace("]", string.Empty)).ToList();
        }

        internal static List<string> GetColumns(string sqlQuery)
        {
            if (string.IsNullOrWhiteSpace(sqlQuery))
            {
                return new List<string>();
            }

            try
            {
                var columnNames = new List<string>();
                var parser = Parser.Parse(sqlQuery);
                foreach (var sqlBatch in parser.Script.Batches)
                {
                    foreach (var statement in sqlBatch.Statements)
                    {
                        var selectStatement = statement as SqlSelectStatement;
                        if (selectStatement != null)
                        {
                            // The list is replaced rather than extended, so with several SELECT
                            // statements only the last one's columns are returned.
                            columnNames = ProcessColumns(selectStatement);
                            continue;
                        }

                        // Thrown only to reach the catch below, which turns it into an empty list.
                        throw new ArgumentException("Unsupported statement");
                    }
                }

                return columnNames;
            }
            catch (Exception)
            {
                return new List<string>();
            }
        }
    }
}
