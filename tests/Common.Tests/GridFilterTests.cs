using Xunit;

namespace Common.Tests
{
    public class GridFilterTests
    {
        [Fact]
        public void ViewStateFilterBecomesWhereClause()
        {
            string viewState = "<View><Filters><![CDATA[{\"groupOp\":\"or\",\"rules\":["
                + "{\"field\":\"Name\",\"op\":\"eq\",\"data\":\"O'Brien\"},"
                + "{\"field\":\"Path\",\"op\":\"cn\",\"data\":\"50%_a\"},"
                + "{\"field\":\"Size\",\"op\":\"bt\",\"data\":\"5;abc\"},"
                + "{\"field\":\"Status\",\"op\":\"eq\",\"data\":\"\"},"
                + "{\"field\":\"StartTime\",\"op\":\"ge\",\"data\":\"2014-10-07T11:08:53.040\"},"
                + "{\"field\":\"a]b\",\"op\":\"ne\",\"data\":\"x\"}"
                + "]}]]></Filters></View>";

            GridFilter filter = GridFilter.GetFiltersFromViewState(viewState);

            Assert.Equal(
                "(r.[Name]  = 'O''Brien' )"
                + " OR (IFNULL(r.[Path] , '') LIKE '%50^%^_a%' ESCAPE '^' )"
                + " OR (r.[Size]  >= 5  AND r.[Size]  <= 'abc' )"
                + " OR (r.[Status] IS NULL OR r.[Status]  = '' )"
                + " OR (r.[StartTime]  >= '2014-10-07 11:08:53' )"
                + " OR (r.[a]]b]  <> 'x' )",
                filter.ToString("r"));
            Assert.Null(GridFilter.GetFiltersFromViewState("<View></View>"));
        }

        [Fact]
        public void NotEqualToEmptyKeepsOnlyFilledCellsAndMalformedBetweenFiltersNothing()
        {
            Assert.Equal("(r.[Status] IS NOT NULL AND r.[Status]  <> '' )", GridFilter.ExpressionValue("r", "Status", "ne", ""));
            Assert.Equal("(1=1 )", GridFilter.ExpressionValue("r", "Size", "bt", "5"));
        }

        [Fact]
        public void MalformedNotBetweenFiltersNothing()
        {
            Assert.Equal("(1=1 )", GridFilter.ExpressionValue("r", "Size", "nb", "5"));
        }

        [Fact]
        public void OtherGroupOpIsAndAndSqlSentenceDropsEscape()
        {
            var filter = new GridFilter
            {
                groupOp = null,
                rules = new[]
                {
                    new GridFilterRule { field = "Folder", op = "hc", data = "x" },
                    new GridFilterRule { field = "Size", op = "nb", data = "1;9" },
                }
            };

            Assert.Equal(
                " EXISTS (SELECT r1.[Folder] FROM reportData r1 WHERE r1.[Folder] LIKE '%x%'   AND CHARINDEX(reportData.[Folder], r1.[Folder], 1) = 1 )"
                + " AND (reportData.[Size]  < 1  OR reportData.[Size]  > 9 )",
                filter.ToSqlSentece(null));
        }
    }
}
