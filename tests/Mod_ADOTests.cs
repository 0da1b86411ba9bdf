/*
 * Tests Mod_ADO in two ways: helpers that only build SQL text or format values, on an object with
 * empty connection settings, and calls through a connection to the server that the shared StandIn
 * fixture started. Because xUnit makes one StandIn for the whole class, the column that AddColumn
 * adds to MST_Sawon stays in that database.
 */
using System;
using Xunit;

namespace NorsaRio.Tests
{
    public class Mod_ADOTests : IClassFixture<StandIn>
    {
        private readonly StandIn _db;

        public Mod_ADOTests(StandIn db)
        {
            _db = db;
        }

        [Fact]
        public void SqlText_IsBuiltForTheDatabase()
        {
            Mod_ADO oracle = new Mod_ADO(3, "", "", "", "", "01");
            Assert.Equal("select length(a), length(b), substr(c, 1, 2) from t", oracle.Fn_Sql("select {fn length(a)}, {fn length(b)}, {fn substring(c, 1, 2)} from t"));

            Mod_ADO ado = new Mod_ADO(1, "", "", "", "", "01");
            Assert.Equal("'abc", ado.addLQt(" abc"));
            Assert.Equal(" ", ado.Rns(DBNull.Value));
            Assert.Equal("12", ado.Rns(12));
            Assert.Equal("cd char (2) not null,", ado.CSqlField("", "cd", "CHAR", 2));
        }

        [Fact]
        public void OpenConnection_ChecksTablesAndReportsSqlErrors()
        {
            Mod_ADO ado = new Mod_ADO(1, _db.Address, "Security", "sa", "sa", "01");
            Assert.True(ado.isTableExist("SYS_Config"));
            Assert.True(ado.isTableExist("MST_Sawon", 1));
            Assert.False(ado.isTableExist("NO_TABLE", 1));

            // Assert.Throws matches the exact type, so the failing SQL must surface as a plain
            // Exception whose message starts with this prefix.
            Exception e = Assert.Throws<Exception>(() => ado.ExecuteCN("update NO_TABLE set a = 1"));
            Assert.StartsWith("에러: ", e.Message);

            ado.AddColumn("MST_Sawon", "ks_memo", "VARCHAR", 10);
            Assert.Equal(" ", ado.Get_DataTables("select ks_memo from MST_Sawon", "MST_Sawon").Rows[0]["ks_memo"]);
        }
    }
}
