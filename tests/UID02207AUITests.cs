/*
 * Checks the AP memo screen end to end, one request after another, against the seeded data: memos
 * APM1000001 and APM1000002 from vendor series APM1, and APM2000001 from vendor Globex Trading.
 * Each test opens or links to the screen under a live block. It then posts an event with a view
 * status and field name/value pairs, and checks the rendered fields, the grid, the messages and
 * the database. Some tests first change settings, defaults or triggers through Sql so that one
 * branch of the screen runs. Every count assertion expects the three seeded memos at the start of
 * its test.
 */
using Xunit;

namespace Ixlelin.Tests
{
    /// <summary>
    /// One test a job of the screen, through the handler and UID02207AUI, reading the page and the database.
    /// </summary>
    public class UID02207AUITests : PageTest
    {
        [Fact]
        public void OpenShowsTheFirstMemoWithItsTotals()
        {
            // Opening with no memo chosen loads the first memo of the grid. Its difference is the
            // debit less the credit: 1500.50 − 450.25 = 1050.25.
            Open("LB-ADMIN");
            Assert.Contains("<th>Company *</th>", Html);
            Assert.Contains("id=\"btn_NEXT\"", Html);
            Assert.Contains("name=\"Txt_Quick_Lookup\"", Html);
            Assert.Contains("class=\"tab\"", Html);
            Assert.Equal(new[] { "APM1000001", "APM1000002", "APM2000001" }, GridRows());
            Assert.Equal("APM1000001", Field("Txt_APMHDTM_APM_NO"));
            Assert.Equal("1500.50", Field("Txt_VARIABLE_APM_DR_AMT"));
            Assert.Equal("450.25", Field("Txt_VARIABLE_APM_CR_AMT"));
            Assert.Equal("1050.25", Field("Txt_VARIABLE_DIFF_DET_AMT"));
            Assert.Empty(Messages());
        }

        [Fact]
        public void ALinkOpensItsMemo()
        {
            // A link parameter carrying a memo number opens that memo directly, without going
            // through the first memo.
            Request("ZZLiveBlock=LB-ADMIN&lnk_APMHDTM_APM_NO=APM2000001");
            Assert.Equal("APM2000001", Field("Txt_APMHDTM_APM_NO"));
            Assert.Equal("Globex Trading", Field("Txt_VARIABLE_VEN_NAME01"));
        }

        [Fact]
        public void TheToolbarWalksTheMemosAndSaysWhereTheyEnd()
        {
            Open("LB-ADMIN");
            Post("RETRIEVE,NEXT", "VIEW");
            Assert.Equal("APM1000002", Field("Txt_APMHDTM_APM_NO"));
            // From the last memo, NEXT leaves the same memo shown and reports the end instead of
            // wrapping round or failing.
            Post("RETRIEVE,LAST", "VIEW");
            Post("RETRIEVE,NEXT", "VIEW");
            Assert.Equal(new[] { "Memo No.: this is the last memo DataEOF" }, Messages());
            Assert.Equal("APM2000001", Field("Txt_APMHDTM_APM_NO"));
            Post("RETRIEVE,FIRST", "VIEW");
            // PREV on the first memo mirrors this, with the first-memo message.
            Post("RETRIEVE,PREV", "VIEW");
            Assert.Equal(new[] { "Memo No.: this is the first memo DataBOF" }, Messages());
        }

        [Fact]
        public void QuickLookupFindsOnAnyColumnOrOnTheChosenOne()
        {
            Open("LB-ADMIN");
            // "December" matches no memo number or vendor code, so the match comes from another
            // column of APM2000001. The grid narrows to the hits as well as opening the first one.
            Post("RETRIEVE,LOOKUP", "VIEW", "Txt_Quick_Lookup", "December");
            Assert.Equal("APM2000001", Field("Txt_APMHDTM_APM_NO"));
            Assert.Equal(new[] { "APM2000001" }, GridRows());

            // With any-column lookup turned off, the lookup searches only the column posted in
            // Txt_Quick_Field. The screen is reopened so the changed setting is read. V002 matches
            // the vendor of two memos, and the chosen column is echoed back.
            Sql("UPDATE ZZSETTING SET SETTING_VALUE = 'NO' WHERE SETTING_CODE = 'ZZLOOKUP_ANY_COLUMN'");
            Open("LB-ADMIN");
            Post("RETRIEVE,LOOKUP", "VIEW", "Txt_Quick_Lookup", "V002", "Txt_Quick_Field", "APMHDTM.VEN_CODE");
            Assert.Equal("APM1000002", Field("Txt_APMHDTM_APM_NO"));
            Assert.Equal(new[] { "APM1000002", "APM2000001" }, GridRows());
            Assert.Equal("APMHDTM.VEN_CODE", Field("Txt_Quick_Field"));
        }

        [Fact]
        public void TheGridPagesAndARowOpensItsMemo()
        {
            // Adds APM9000010 to APM9000029, 20 memos, for 23 rows in all. Page one holds 15, page
            // two the remaining 8, and the last of them, APM9000029, sits at index 7.
            for (int i = 10; i < 30; i++)
            {
                Sql("INSERT INTO APMHDTM (APM_NO, COMP_CODE, ODTP_STATUS, ODTP_CODE) VALUES ('APM90000" + i + "', 'C01', 'Draft', 'APM1')");
            }
            Open("LB-ADMIN");
            Assert.Equal(15, GridRows().Count);
            Post("RETRIEVE", "VIEW", "Wxf_PAGE", "2");
            Assert.Equal(8, GridRows().Count);
            Assert.Equal("APM9000029", GridRows()[7]);
            // RowKey yields the value a grid row passes in its onclick. Posting it with PICKUP
            // opens that row's memo, as a click would.
            Post("RETRIEVE,PICKUP", "VIEW", "ZZEventOpts", RowKey("APM9000029"));
            Assert.Equal("APM9000029", Field("Txt_APMHDTM_APM_NO"));
            Assert.Contains("class=\"pointer\" onclick=\"ZZEvent('RETRIEVE,PICKUP','VIEW','" + RowKey("APM9000029"), Html);
        }

        [Fact]
        public void TheTabBringsBackTheLookupAndTheMemo()
        {
            Open("LB-ADMIN");
            Post("RETRIEVE,LOOKUP", "VIEW", "Txt_Quick_Lookup", "December");
            Assert.Contains("onclick=\"ZZEvent('RETRIEVE,ACTIVETAB','VIEW','MAIN')", Html);
            // The lookup and memo fields are posted blank. The values that come back therefore
            // come from what the screen kept between requests, not from the form.
            Post("RETRIEVE,ACTIVETAB", "VIEW", "Txt_Quick_Lookup", "", "Txt_APMHDTM_APM_NO", "", "ZZEventOpts", "MAIN");
            Assert.Equal("December", Field("Txt_Quick_Lookup"));
            Assert.Equal("APM2000001", Field("Txt_APMHDTM_APM_NO"));
        }

        [Fact]
        public void NewFillsTheDefaultsAndLeavingACodeRefreshesRateAndName()
        {
            Open("LB-ADMIN");
            // A new memo is filled from the defaults: company C01, series APM1, currency USD, and
            // that currency's rate 31.50000.
            Post("DEFAULT", "ADDNEW", Emptied());
            Assert.Equal("ADDNEW", Field("ZZVIEW_STATUS_CODE"));
            Assert.Equal("C01", Field("Txt_APMHDTM_COMP_CODE"));
            Assert.Equal("APM1", Field("Txt_APMHDTM_ODTP_CODE"));
            Assert.Equal("USD", Field("Txt_APMHDTM_CCY_CODE"));
            Assert.Equal("31.50000", Field("Txt_APMHDTM_XCHG_RATE"));

            // Posting DEFAULT again while adding keeps the screen in ADDNEW. It recomputes the
            // values that depend on the changed codes: the JPY rate and the name of vendor V002.
            Post("DEFAULT", "ADDNEW", "Txt_APMHDTM_CCY_CODE", "JPY", "Txt_APMHDTM_VEN_CODE", "V002");
            Assert.Equal("ADDNEW", Field("ZZVIEW_STATUS_CODE"));
            Assert.Equal("0.21000", Field("Txt_APMHDTM_XCHG_RATE"));
            Assert.Equal("Globex Trading", Field("Txt_VARIABLE_VEN_NAME01"));
        }

        [Fact]
        public void ARateWaitsForItsCurrency()
        {
            // With no currency default, a new memo starts without a currency. The rate box is then
            // rendered readonly until a currency arrives.
            Sql("DELETE FROM ZZDEFAULT WHERE COLUMN_NAME = 'CCY_CODE'");
            Open("LB-ADMIN");
            Post("DEFAULT", "ADDNEW", Emptied());
            Assert.Contains("name=\"Txt_APMHDTM_XCHG_RATE\" id=\"Txt_APMHDTM_XCHG_RATE\" readonly", Html);
            Post("DEFAULT", "ADDNEW", "Txt_APMHDTM_CCY_CODE", "TWD");
            Assert.DoesNotContain("name=\"Txt_APMHDTM_XCHG_RATE\" id=\"Txt_APMHDTM_XCHG_RATE\" readonly", Html);
        }

        [Fact]
        public void SaveOfANewMemoRefusesBadEntriesThenNumbersIt()
        {
            Open("LB-ADMIN");
            Post("DEFAULT", "ADDNEW", Emptied());
            // Both faults are reported in the same pass, so the user sees every error at once.
            // Nothing is written, and the entered values and ADDNEW status stay for correction.
            Post("ADDNEW", "VIEW", "Txt_APMHDTM_CCY_CODE", "EUR", "Txt_APMHDTM_VEN_CODE", "V002");
            Assert.Contains("Cheque No.: is required ", Messages());
            Assert.Contains("Currency: is not found EUR", Messages());
            Assert.Equal("ADDNEW", Field("ZZVIEW_STATUS_CODE"));
            Assert.Equal("EUR", Field("Txt_APMHDTM_CCY_CODE"));
            Assert.Equal(3L, Sql("SELECT COUNT(*) FROM APMHDTM"));

            // Once the entries pass, the memo is numbered as the next in its series after
            // APM1000002 and saved as Draft. The screen returns to VIEW on it.
            Post("ADDNEW", "VIEW", "Txt_APMHDTM_CCY_CODE", "USD", "Txt_APMHDTM_CHQ_NO", "CHQ-77",
                "Txt_APMHDTM_TRANS_DATE", "2026-12-11", "Txt_APMHDTM_EFFECT_DATE", "2026-12-12", "Txt_APMHDTM_DEPOSIT_BIT", "1");
            Assert.Empty(Messages());
            Assert.Equal("VIEW", Field("ZZVIEW_STATUS_CODE"));
            Assert.Equal("APM1000003", Field("Txt_APMHDTM_APM_NO"));
            Assert.Equal("Draft", Field("Txt_APMHDTM_ODTP_STATUS"));
            Assert.Equal("1", Field("Txt_APMHDTM_DEPOSIT_BIT"));
            Assert.Equal("CHQ-77", Sql("SELECT CHQ_NO FROM APMHDTM WHERE APM_NO = 'APM1000003' AND ODTP_STATUS = 'Draft'"));
        }

        [Fact]
        public void EditAndSaveChangesTheMemoButNotAClosedOne()
        {
            Request("ZZLiveBlock=LB-ADMIN&lnk_APMHDTM_APM_NO=APM1000001");
            // RETRIEVE with status UPDATE switches the loaded memo into edit mode, which shows the
            // save button.
            Post("RETRIEVE", "UPDATE");
            Assert.Contains("id=\"btn_SAVE_UPDATE\"", Html);
            Post("UPDATE", "VIEW", "Txt_APMHDTM_CHQ_NO", "CHQ-EDIT");
            Assert.Equal("VIEW", Field("ZZVIEW_STATUS_CODE"));
            Assert.Equal("CHQ-EDIT", Sql("SELECT CHQ_NO FROM APMHDTM WHERE APM_NO = 'APM1000001'"));

            Request("ZZLiveBlock=LB-ADMIN&lnk_APMHDTM_APM_NO=APM1000002");
            Post("RETRIEVE", "UPDATE");
            Post("UPDATE", "VIEW", "Txt_APMHDTM_CHQ_NO", "CHQ-EDIT");
            // APM1000002 is seeded as Closed. The save is refused, the screen stays in UPDATE, and
            // the row keeps its seeded cheque number.
            Assert.Equal(new[] { "Status: a closed memo cannot be changed or deleted Closed" }, Messages());
            Assert.Equal("UPDATE", Field("ZZVIEW_STATUS_CODE"));
            Assert.Equal("CHQ-1002", Sql("SELECT CHQ_NO FROM APMHDTM WHERE APM_NO = 'APM1000002'"));

            // This SQLite trigger makes every header update abort. It checks that a database
            // failure comes back as one message and leaves the earlier saved value in place.
            Sql("CREATE TRIGGER LOCKED BEFORE UPDATE ON APMHDTM BEGIN SELECT RAISE(ABORT, 'locked'); END");
            Request("ZZLiveBlock=LB-ADMIN&lnk_APMHDTM_APM_NO=APM1000001");
            Post("RETRIEVE", "UPDATE");
            Post("UPDATE", "VIEW", "Txt_APMHDTM_CHQ_NO", "CHQ-LOCKED");
            Assert.StartsWith("AP Memo: could not be done:", Assert.Single(Messages()));
            Assert.Equal("CHQ-EDIT", Sql("SELECT CHQ_NO FROM APMHDTM WHERE APM_NO = 'APM1000001'"));
        }

        [Fact]
        public void DeleteRemovesTheMemoWithItsLinesButNotAClosedOne()
        {
            Request("ZZLiveBlock=LB-ADMIN&lnk_APMHDTM_APM_NO=APM1000001");
            // After the delete the screen moves on to the following memo. The header and its
            // detail lines in APMDTLM are both gone.
            Post("DELETE", "VIEW");
            Assert.Equal("APM1000002", Field("Txt_APMHDTM_APM_NO"));
            Assert.Equal(0L, Sql("SELECT COUNT(*) FROM APMHDTM WHERE APM_NO = 'APM1000001'"));
            Assert.Equal(0L, Sql("SELECT COUNT(*) FROM APMDTLM WHERE APM_NO = 'APM1000001'"));

            // The second delete acts on APM1000002, now the shown memo, and is refused because it
            // is closed.
            Post("DELETE", "VIEW");
            Assert.Equal(new[] { "Status: a closed memo cannot be changed or deleted Closed" }, Messages());
            Assert.Equal(1L, Sql("SELECT COUNT(*) FROM APMHDTM WHERE APM_NO = 'APM1000002'"));
        }

        [Fact]
        public void CancelLeavesTheNewMemoUnsaved()
        {
            Request("ZZLiveBlock=LB-ADMIN&lnk_APMHDTM_APM_NO=APM2000001");
            Post("DEFAULT", "ADDNEW", Emptied());
            // Cancelling a new memo returns to VIEW on the first memo of the grid, not on
            // APM2000001, which was shown before ADDNEW. The posted cheque number is never saved.
            Post("RETRIEVE,CANCEL", "VIEW", "Txt_APMHDTM_CHQ_NO", "CHQ-88");
            Assert.Equal("VIEW", Field("ZZVIEW_STATUS_CODE"));
            Assert.Equal("APM1000001", Field("Txt_APMHDTM_APM_NO"));
            Assert.Equal(3L, Sql("SELECT COUNT(*) FROM APMHDTM"));
        }

        [Fact]
        public void AnAccessOnlyUserLooksButIsRefusedChanges()
        {
            // The guest block sees only two of the three memos and no security code field. It can
            // still move through them.
            Open("LB-GUEST");
            Assert.DoesNotContain("Txt_APMHDTM_USECURITY_CODE1", Html);
            Assert.Equal(new[] { "APM1000001", "APM1000002" }, GridRows());
            Post("RETRIEVE,LAST", "VIEW");
            Assert.Equal("APM1000002", Field("Txt_APMHDTM_APM_NO"));
            Post("DEFAULT", "ADDNEW", Emptied());
            Post("ADDNEW", "VIEW");
            Assert.Equal(new[] { "AP Memo: you have no right to add " }, Messages());
            // Each refused attempt is cancelled before the next, so every action starts from VIEW.
            Post("RETRIEVE,CANCEL", "VIEW");
            Post("RETRIEVE", "UPDATE");
            Post("UPDATE", "VIEW");
            Assert.Equal(new[] { "AP Memo: you have no right to change " }, Messages());
            Post("RETRIEVE,CANCEL", "VIEW");
            Post("DELETE", "VIEW");
            Assert.Equal(new[] { "AP Memo: you have no right to delete " }, Messages());
            Assert.Equal(3L, Sql("SELECT COUNT(*) FROM APMHDTM"));

            Open("LB-ADMIN");
            Assert.Contains("Txt_APMHDTM_USECURITY_CODE1", Html);
            // A block with no right to the screen gets the refusal message and an empty grid.
            Open("LB-NOBODY");
            Assert.Equal(new[] { "AP Memo: you have no right to open this screen " }, Messages());
            Assert.Empty(GridRows());
        }

        [Fact]
        public void ACustomFieldShowsOnTheForm()
        {
            Open("LB-ADMIN");
            // A custom field is laid out in the form's table with its own label and a Txt_CDF_
            // input name.
            Assert.Contains("<th>Reference</th><td colspan=\"1\" rowspan=\"1\"><input type=\"text\" name=\"Txt_CDF_REF\"", Html);
        }

        [Fact]
        public void AnEventOfTheUsersOwnPassesTheMemoThroughUserDefine()
        {
            Request("ZZLiveBlock=LB-ADMIN&lnk_APMHDTM_APM_NO=APM1000001");
            // PRINT,MEMO is an event the screen does not define itself. The memo stays loaded with
            // the posted cheque number echoed, while the stored CHQ-1001 is left untouched.
            Post("PRINT,MEMO", "VIEW", "Txt_APMHDTM_CHQ_NO", "CHQ-PRINT");
            Assert.Empty(Messages());
            Assert.Equal("APM1000001", Field("Txt_APMHDTM_APM_NO"));
            Assert.Equal("CHQ-PRINT", Field("Txt_APMHDTM_CHQ_NO"));
            Assert.Equal("CHQ-1001", Sql("SELECT CHQ_NO FROM APMHDTM WHERE APM_NO = 'APM1000001'"));
        }
    }
}
