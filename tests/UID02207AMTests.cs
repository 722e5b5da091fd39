/*
 * Checks UID02207AM's rules against a fresh database in each test through DbTest.Logic, which
 * yields a logic object on a writeable StreamContext for one user. Retrieve sends a UDEF_CODE such
 * as FIRST or NEXT with a key, Lookup sends LOOKUP data and columns as ADMIN, NewMemo fills the
 * eight fields whose absence the Verify test reports, and Codes flattens exceptions to
 * 'Name:Logistic' pairs. Tests that read saved rows back through Sql call Trans.Commit first.
 */
using System;
using System.Linq;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;
using Ixlelin.UserPanel;
using Xunit;

namespace Ixlelin.Tests
{
    /// <summary>
    /// The rules of UID02207AM, run with its real StreamContext on a fresh database.
    /// </summary>
    public class UID02207AMTests : DbTest
    {
        /// <summary>
        /// With an empty code the tests read the memo named by cAPM_NO; FIRST, LAST, NEXT and PREV
        /// move from it.
        /// </summary>
        private UID02207AE Retrieve(UID02207AM objLogic, string cCode, string cAPM_NO)
        {
            XEventArgs objArgs = new XEventArgs();
            objArgs.UDEF_CODE = cCode;
            UID02207AE objEntity = new UID02207AE();
            objEntity.APM_NO = cAPM_NO;
            return objLogic.Retrieves(objArgs, objEntity);
        }

        private UID02207AE Lookup(string cColumns, string cData)
        {
            XEventArgs objArgs = new XEventArgs();
            objArgs.UDEF_CODE = "LOOKUP";
            objArgs.Data["LOOKUP_DATA"] = cData;
            objArgs.Data["LOOKUP_COLUMN_NAME"] = cColumns;
            return Logic("ADMIN").Retrieves(objArgs, new UID02207AE());
        }

        private static UID02207AE NewMemo()
        {
            UID02207AE objEntity = new UID02207AE();
            objEntity.COMP_CODE = "C02";
            objEntity.ODTP_CODE = "APM2";
            objEntity.CCY_CODE = "TWD";
            objEntity.XCHG_RATE = 1;
            objEntity.VEN_CODE = "V001";
            objEntity.CHQ_NO = "CHQ-9";
            objEntity.TRANS_DATE = new DateTime(2026, 12, 10);
            objEntity.EFFECT_DATE = new DateTime(2026, 12, 11);
            return objEntity;
        }

        private static string Codes(UID02207AE objEntity)
        {
            // Pairs keep the Exceptions order, so the asserts also fix the order of the report; no
            // exceptions gives "".
            return string.Join(",", objEntity.Exceptions.Select(e => e.Name + ":" + e.Logistic));
        }

        [Fact]
        public void RetrievesWalksTheMemosInOrderAndSaysWhereTheyEnd()
        {
            UID02207AM objLogic = Logic("ADMIN");
            // In ascending order the seeded memos run APM1000001, APM1000002, APM2000001; moving
            // past either end gives a DataEOF or DataBOF exception on APM_NO.
            Assert.Equal("APM1000001", Retrieve(objLogic, "FIRST", "").APM_NO);
            Assert.Equal("APM2000001", Retrieve(objLogic, "LAST", "").APM_NO);
            Assert.Equal("APM1000002", Retrieve(objLogic, "NEXT", "APM1000001").APM_NO);
            Assert.Equal("APM1000002", Retrieve(objLogic, "PREV", "APM2000001").APM_NO);
            Assert.Equal("APM_NO:DataEOF", Codes(Retrieve(objLogic, "NEXT", "APM2000001")));
            Assert.Equal("APM_NO:DataBOF", Codes(Retrieve(objLogic, "PREV", "APM1000001")));

            // With ZZOrderByAsc set to 'NO' outside the program and a new Logic made, the walk
            // runs descending: FIRST is APM2000001, and NEXT from APM1000002 is APM1000001.
            Sql("UPDATE ZZSETTING SET SETTING_VALUE = 'NO' WHERE SETTING_CODE = 'ZZOrderByAsc'");
            objLogic = Logic("ADMIN");
            Assert.Equal("APM2000001", Retrieve(objLogic, "FIRST", "").APM_NO);
            Assert.Equal("APM1000001", Retrieve(objLogic, "NEXT", "APM1000002").APM_NO);

            Sql("DELETE FROM APMHDTM");
            // With no memos at all, FIRST reports DataBlank instead of an end marker.
            Assert.Equal("APM_NO:DataBlank", Codes(Retrieve(Logic("ADMIN"), "FIRST", "")));
        }

        [Fact]
        public void RetrievesSumsTheDetailLinesByTheirSign()
        {
            UID02207AE objEntity = Retrieve(Logic("ADMIN"), "", "APM1000001");
            Assert.Equal("Verified", objEntity.DATA_STATUS_CODE);
            Assert.Equal(1500.50m, objEntity.APM_DR_AMT);
            Assert.Equal(450.25m, objEntity.APM_CR_AMT);
            // DIFF_DET_AMT is debit minus credit: 1500.50 - 450.25 = 1050.25.
            Assert.Equal(1050.25m, objEntity.DIFF_DET_AMT);
            Assert.Equal("Acme Supply", objEntity.VEN_NAME01);
            Assert.Equal(new DateTime(2026, 11, 2), objEntity.TRANS_DATE);
        }

        [Fact]
        public void LookupMatchesAnyListedColumnOrTheChosenOne()
        {
            // A leading ';' lists several columns, any of which may match; a single named column
            // searches only that column, so 'December' finds nothing in CHQ_NO.
            Assert.Equal("APM2000001", Lookup(";APMHDTM.APM_NO;APMHDTM.CHQ_NO;APMHDTM.AP_ODTP_RMKS", "December").APM_NO);
            Assert.Equal("APM1000002", Lookup(";APMHDTM.APM_NO;APMHDTM.VEN_CODE", "V002").APM_NO);
            Assert.Equal("APM1000002", Lookup("APMHDTM.CHQ_NO", "1002").APM_NO);
            UID02207AE objNone = Lookup("APMHDTM.CHQ_NO", "December");
            // A lookup with no match is no error: the entity comes back Unproven with no
            // exceptions.
            Assert.Equal("Unproven", objNone.DATA_STATUS_CODE);
            Assert.Empty(objNone.Exceptions);
        }

        [Fact]
        public void DataPermissionHidesTheMemosOfOtherSecurityCodes()
        {
            // For GUEST the last visible memo is APM1000002, though APM2000001 exists.
            Assert.Equal("APM1000002", Retrieve(Logic("GUEST"), "LAST", "").APM_NO);
            Assert.Equal("APM_NO:DataEOF", Codes(Retrieve(Logic("GUEST"), "NEXT", "APM1000002")));

            // Even with the UPDATE right granted, GUEST updating a memo it cannot see gets
            // DataNotFd, so data permission is checked apart from the job right.
            Sql("INSERT INTO ZZDOCSPERM VALUES ('UID02207A', 'GUEST', 'UPDATE')");
            UID02207AE objOther = Retrieve(Logic("ADMIN"), "", "APM2000001");
            Assert.Equal("APM_NO:DataNotFd", Codes(Logic("GUEST").Update(objOther)));
        }

        [Fact]
        public void EachJobNeedsItsRight()
        {
            UID02207AM objLogic = Logic("GUEST");
            // GUEST may read, so this retrieve has no exceptions; each of the three jobs it lacks
            // reports its own missing right on UID02207A.
            Assert.Equal("", Codes(Retrieve(objLogic, "FIRST", "")));
            Assert.Equal("UID02207A:NotAddnewRight", Codes(objLogic.AddNew(NewMemo())));
            Assert.Equal("UID02207A:NotUpdateRight", Codes(objLogic.Update(Retrieve(objLogic, "FIRST", ""))));
            Assert.Equal("UID02207A:NotDeleteRight", Codes(objLogic.Delete(Retrieve(objLogic, "FIRST", ""))));
            Assert.Equal("UID02207A:NotAccessRight", Codes(Retrieve(Logic("NOBODY"), "FIRST", "")));
            Assert.Equal("UID02207A:NotAccessRight", Codes(Logic("NOBODY").Search(new XEventArgs(), new UID02207AE())));
            // The count stays at the seeded three, so no refused job wrote a row.
            Assert.Equal(3L, Sql("SELECT COUNT(*) FROM APMHDTM"));
        }

        [Fact]
        public void VerifyRefusesMissingFieldsAndUnknownCodes()
        {
            UID02207AM objLogic = Logic("ADMIN");
            // An empty entity reports every required field as DataMiss in one pass, in this order,
            // rather than stopping at the first.
            Assert.Equal("COMP_CODE:DataMiss,ODTP_CODE:DataMiss,CCY_CODE:DataMiss,XCHG_RATE:DataMiss,VEN_CODE:DataMiss,CHQ_NO:DataMiss,TRANS_DATE:DataMiss,EFFECT_DATE:DataMiss",
                Codes(objLogic.AddNew(new UID02207AE())));

            UID02207AE objEntity = NewMemo();
            objEntity.COMP_CODE = "C09";
            objEntity.ODTP_CODE = "APM9";
            objEntity.CCY_CODE = "EUR";
            objEntity.VEN_CODE = "V009";
            // Codes absent from their tables give DataNotFd; the cheque, dates and rate from
            // NewMemo add nothing.
            Assert.Equal("COMP_CODE:DataNotFd,ODTP_CODE:DataNotFd,CCY_CODE:DataNotFd,VEN_CODE:DataNotFd", Codes(objLogic.AddNew(objEntity)));
            Assert.Equal(3L, Sql("SELECT COUNT(*) FROM APMHDTM"));
        }

        [Fact]
        public void AddNewNumbersTheMemoFromItsOrderTypeAsDraft()
        {
            UID02207AM objLogic = Logic("ADMIN");
            UID02207AE objEntity = objLogic.AddNew(NewMemo());
            // Committed here so the separate Sql connection reads the saved memo.
            objLogic.Trans.Commit();
            Assert.Empty(objEntity.Exceptions);
            // APM2's LAST_NO was 1 (APM2000001); AddNew raises it to 2 and builds APM2 plus a
            // six-digit number, APM2000002, and the next AddNew gives APM2000003.
            Assert.Equal("APM2000002", objEntity.APM_NO);
            Assert.Equal("Verified", objEntity.DATA_STATUS_CODE);
            // New memos start as Draft, with the adding user in ZADD_USER.
            Assert.Equal("Draft", Sql("SELECT ODTP_STATUS FROM APMHDTM WHERE APM_NO = 'APM2000002'"));
            Assert.Equal("ADMIN", Sql("SELECT ZADD_USER FROM APMHDTM WHERE APM_NO = 'APM2000002'"));
            Assert.Equal(2L, Sql("SELECT LAST_NO FROM ZUODTPTM WHERE ODTP_CODE = 'APM2'"));
            Assert.Equal("APM2000003", Logic("ADMIN").AddNew(NewMemo()).APM_NO);
        }

        [Fact]
        public void UncommittedWorkIsRolledBackOnClose()
        {
            UID02207AM objLogic = Logic("ADMIN");
            objLogic.AddNew(NewMemo());
            // Close without Commit undoes both the insert and the numbering counter, which stays
            // at 1.
            objLogic.Trans.Close();
            Assert.Equal(3L, Sql("SELECT COUNT(*) FROM APMHDTM"));
            Assert.Equal(1L, Sql("SELECT LAST_NO FROM ZUODTPTM WHERE ODTP_CODE = 'APM2'"));
        }

        [Fact]
        public void UpdateSavesTheMemoAndRefusesAClosedOne()
        {
            UID02207AM objLogic = Logic("ADMIN");
            UID02207AE objEntity = Retrieve(objLogic, "", "APM1000001");
            objEntity.CHQ_NO = "CHQ-NEW";
            objEntity = objLogic.Update(objEntity);
            objLogic.Trans.Commit();
            Assert.Empty(objEntity.Exceptions);
            Assert.Equal("CHQ-NEW", Sql("SELECT CHQ_NO FROM APMHDTM WHERE APM_NO = 'APM1000001'"));
            Assert.Equal("ADMIN", objEntity.UZCHG_USER);

            // A closed memo such as APM1000002 is refused by a thrown LogisticException
            // StatusClosed, not an entry in Exceptions, for Update and for Delete; its two detail
            // lines remain.
            LogisticException objError = Assert.Throws<LogisticException>(() => objLogic.Update(Retrieve(objLogic, "", "APM1000002")));
            Assert.Equal("StatusClosed", objError.Logistic);
            objError = Assert.Throws<LogisticException>(() => objLogic.Delete(Retrieve(objLogic, "", "APM1000002")));
            Assert.Equal("StatusClosed", objError.Logistic);
            Assert.Equal(2L, Sql("SELECT COUNT(*) FROM APMDTLM WHERE APM_NO = 'APM1000002'"));
        }

        [Fact]
        public void DeleteRemovesTheMemoAndItsDetailLines()
        {
            UID02207AM objLogic = Logic("ADMIN");
            // Delete removes the detail lines with the header; the other memos' three lines
            // remain.
            Assert.Empty(objLogic.Delete(Retrieve(objLogic, "", "APM1000001")).Exceptions);
            objLogic.Trans.Commit();
            Assert.Equal(0L, Sql("SELECT COUNT(*) FROM APMHDTM WHERE APM_NO = 'APM1000001'"));
            Assert.Equal(0L, Sql("SELECT COUNT(*) FROM APMDTLM WHERE APM_NO = 'APM1000001'"));
            Assert.Equal(3L, Sql("SELECT COUNT(*) FROM APMDTLM"));

            // Deleting a number that is no longer present reports DataNotFd on APM_NO.
            UID02207AE objGone = new UID02207AE();
            objGone.APM_NO = "APM1000001";
            Assert.Equal("APM_NO:DataNotFd", Codes(objLogic.Delete(objGone)));
        }

        [Fact]
        public void DefaultFillsEmptyFieldsThenTheRateAndVendorName()
        {
            UID02207AE objEntity = new UID02207AE();
            objEntity.VEN_CODE = "V002";
            objEntity.ODTP_CODE = "APM2";
            // Only empty fields are filled: ODTP_CODE keeps APM2, COMP_CODE and CCY_CODE become
            // C01 and USD, XCHG_RATE is 31.5 with USD, and VEN_NAME01 comes from V002.
            objEntity = Logic("ADMIN").Default(objEntity);
            Assert.Equal("C01", objEntity.COMP_CODE);
            Assert.Equal("APM2", objEntity.ODTP_CODE);
            Assert.Equal("USD", objEntity.CCY_CODE);
            Assert.Equal(31.5m, objEntity.XCHG_RATE);
            Assert.Equal("Globex Trading", objEntity.VEN_NAME01);
        }

        [Fact]
        public void SearchGivesTheStoredQueryRowsWithTheirKeys()
        {
            XEventArgs objArgs = new XEventArgs();
            objArgs.Top = 10;
            // Criteria come in numbered pairs: T1 names the column, V1 its value.
            objArgs.Data["T1"] = "APMHDTM.COMP_CODE";
            objArgs.Data["V1"] = "C01";
            Wxf objWxf = Logic("ADMIN").Search(objArgs, new UID02207AE()).Wxf;
            Assert.Equal(new[] { "APM1000001", "APM1000002" }, objWxf.Rows.Select(r => (string)r["APM_NO"]));
            // Each key is the base64 of APM_NO=value, the VContexts text form that VContexts.Parse
            // reads back.
            Assert.Equal(ZZGeneral.Base64Encoder("APM_NO=APM1000001"), objWxf.Keys[0]);
            Assert.Equal(8, objWxf.Columns.Count);

            // Twelve inserts make fourteen C01 memos; with Top 12, Search returns 13 rows, one
            // more than Top.
            for (int i = 10; i < 22; i++)
            {
                Sql("INSERT INTO APMHDTM (APM_NO, COMP_CODE, ODTP_STATUS, ODTP_CODE) VALUES ('APM90000" + i + "', 'C01', 'Draft', 'APM1')");
            }
            objArgs.Top = 12;
            Assert.Equal(13, Logic("ADMIN").Search(objArgs, new UID02207AE()).Wxf.Rows.Count);

            // With ZZUSQL empty there is no stored query, and Search throws LogisticException
            // naming USQL_CODE.
            Sql("DELETE FROM ZZUSQL");
            Assert.Equal("USQL_CODE", Assert.Throws<LogisticException>(() => Logic("ADMIN").Search(objArgs, new UID02207AE())).Name);
        }
    }
}
