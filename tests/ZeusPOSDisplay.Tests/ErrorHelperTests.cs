/*
 * Checks ErrorHelper.ErrorMessage against two real Firebird failures and two plain exceptions. The
 * class joins the "Database" collection so that the schema exists for the foreign key case.
 */
using System;
using FirebirdSql.Data.FirebirdClient;
using Xunit;
using ZeusPOS.Helpers;
using ZeusPOSDisplay.Properties;

namespace ZeusPOSDisplay.Tests
{
    [Collection("Database")]
    public class ErrorHelperTests
    {
        private readonly DatabaseFixture db;

        public ErrorHelperTests(DatabaseFixture db)
        {
            this.db = db;
        }

        [Fact]
        public void FirebirdErrorsGetTheProgramsOwnWordsAndOthersTheirMessages()
        {
            // No Firebird server answers on port 1, so opening fails with the network request
            // error.
            var noServer = Assert.Throws<FbException>(() =>
                new FbConnection(new FbConnectionStringBuilder(DatabaseFixture.ConnectionString) { Port = 1 }.ConnectionString).Open());
            Assert.NotEmpty(Resources.ErrorMsgNetworkRequest);
            Assert.Equal(Resources.ErrorMsgNetworkRequest, ErrorHelper.ErrorMessage(noServer));

            // No ticket 99 exists, so the insert breaks the foreign key.
            var noTicket = Assert.Throws<FbException>(() =>
                db.Execute("INSERT INTO TICKET_ITEMS (ITEM_ID, TICKET_ID, AUX_DISPLAY) VALUES (99, 99, 1)"));
            Assert.NotEmpty(Resources.ErrorMsgViolationOfFOREIGNKEYconstraint);
            Assert.Equal(Resources.ErrorMsgViolationOfFOREIGNKEYconstraint, ErrorHelper.ErrorMessage(noTicket));

            // An exception with an inner one gives both messages joined by " ; ", and one without
            // gives its own message alone.
            Assert.Equal("outer ; inner", ErrorHelper.ErrorMessage(new InvalidOperationException("outer", new Exception("inner"))));
            Assert.Equal("alone", ErrorHelper.ErrorMessage(new Exception("alone")));
        }
    }
}
