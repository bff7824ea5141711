/*
 * Reads a stored query criteria set from the zquerycriteria table into a scalar criteria object.
 * Deleting, group reads, writing and the update methods all throw NotSupportedException.
 * ReadQueryCriteria turns each row's name into a code and adds it as a list or scalar criterion,
 * with or without its qualifier. Rows holding the not-included marker value add no criterion of
 * their own. After all rows are read, each criterion whose code had such a marker row is flagged
 * Negated.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Data.SqlClient;

using AlvaNix.Common;
using AlvaNix.BrGlobals;
using AlvaNix.BrData;

namespace AlvaNix.BrDbo
{
    public class TBrQueryCriteriaDbo : TBrSqlDbo, IBrQueryCriteriaDbo
    {
        // --------------------------------------------------------------
        // IBrQueryCriteriaDbo interface:
        // --------------------------------------------------------------
        //
        // Instantiate this.
        public static IBrQueryCriteriaDbo GetQueryCriteriaDbo()
        {
            // Each call returns a new instance.
            return new TBrQueryCriteriaDbo();
        }

        public void DeleteQueryCriteria( int queryCriteriaSetId )
        {
            throw new NotSupportedException();
        }

        // Public access function for reading criteria sets.
        public IBrScalarQueryCriteriaData ReadQueryCriteria( int queryCriteriaSetId )
        {
            // Holds values the database table:
            int qualifier;
            string stringVal;

            // Holds query criteria codes from the database.
            TBrQueryCriteriaCode queryCriteriaCode;
            IBrQuery query;

            // Store codes from N_O_T_ lines:
            HashSet<TBrQueryCriteriaCode> notIncludedCodes;

            IBrScalarQueryCriteriaData queryCriteria = new TBrScalarQueryCriteriaData();
            // An id below 1 returns an empty criteria object without touching the database; for
            // example, 0 or -1 gives no criteria.
            if ( queryCriteriaSetId >= 1 )
            {
                notIncludedCodes = new HashSet<TBrQueryCriteriaCode>();
                using ( query = this.WaitSqlQuery() )
                {
                    query.SQLPackage = new TSQLPackage( "select criterianame, criteriaqualifier, criteriavalue from zquerycriteria "+
                        "where querycriteriaset_id = @queryCriteriaSetId " +
                        // Make sure N_O_T_INCLUDED is processed first, even if legacy SubNames were also added:
                        "order by criterianame, criteriaqualifier desc" 
                    );
                    query.SQLPackage.AddParameter( "@queryCriteriaSetId", queryCriteriaSetId );
                    query.Execute();

                    while ( !query.EOF )
                    {
                        // The stored name is trimmed before it is mapped to a criteria code.
                        queryCriteriaCode = TBrQueryCriteriaMap.FindCriteriaCode( query.FieldByName( "criterianame" ).AsString().Trim() );
                        qualifier = query.FieldByName( "criteriaqualifier" ).AsNullableInteger().Value;
                        stringVal = query.FieldByName( "criteriavalue" ).AsString();

                        // Negate to the old style, store separately with the positives:
                        if ( stringVal == "##_N_O_T___I_N_##" )
                        {
                            // A marker row only records its code. The negation is applied after
                            // the loop, and only if a positive criterion for that code exists.
                            notIncludedCodes.Add( queryCriteriaCode );
                            query.Next();
                            continue;
                        }

                        // The InstallationGUIDList is the most obvious candidate for a table-driven test;
                        // but the parameter switch occurs in a couple more places.
                        if ( TBrQueryCriteriaSubsets.SetOfListCriteria.Contains( queryCriteriaCode ) )
                        {
                            // A qualifier of 0 or less selects the overload without a qualifier.
                            // Example: qualifier 3 is passed on, while 0 or -1 is dropped.
                            if ( qualifier <= 0 )
                            {
                                queryCriteria.AppendListCriteria( queryCriteriaCode, stringVal, false );
                            }
                            else
                            {
                                queryCriteria.AppendListCriteria( queryCriteriaCode, qualifier, stringVal, false );
                            }
                        }
                        else
                        {
                            if ( qualifier <= 0 )
                            {
                                queryCriteria.AddCriteria( queryCriteriaCode, stringVal, false );
                            }
                            else
                            {
                                queryCriteria.AddCriteria( queryCriteriaCode, qualifier, stringVal, false );
                            }
                        }

                        query.Next();
                    }
                    query.Close();
                } // using query

                // Add in the legacy negatives stored in N_O_T_INCLUDED:

                IBrScalarQueryCriteriaItem crit;
                // Every enum value is checked against the recorded codes. For a marked code with
                // no positive row, FindItem returns null and nothing changes.
                foreach ( TBrQueryCriteriaCode queryCode in Enum.GetValues( typeof( TBrQueryCriteriaCode ) ) )
                {
                    if ( notIncludedCodes.Contains( queryCode ) )
                    {
                        if ( ( crit = queryCriteria.FindItem( queryCode ) ) != null )
                        {
                            crit.Negated = true;
                        }
                    }
                }
            } // if ( queryCriteriaSetId >= 1 )
            return queryCriteria;
        }  //  ReadQueryCriteria()

        public IBcArrayData ReadQueryCriteriaGroup( TStringList queryCriteriaSetIdList )
        {
            throw new NotSupportedException();
        }

        // Write to the database:
        public void WriteQueryCriteria( IBrScalarQueryCriteriaData queryCriteria )
        {
            throw new NotSupportedException();
        }
        // --------------------------------------------------------------
        // END IBrQueryCriteriaDbo interface implementation:
        // --------------------------------------------------------------

        public override void RequestUpdate()
        {
            throw new NotSupportedException();
        }

        public override bool WaitUpdate()
        {
            throw new NotSupportedException();
        }
    }  //  TBrQueryCriteriaDbo : IBrQueryCriteriaDbo
}
