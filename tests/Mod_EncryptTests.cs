/*
 * Tests Mod_Encrypt against the StandIn fixture's database, where each Connect builds an object
 * for one company code. The expectations show that each company uses its own settings: 01 encrypts
 * with a key read from the database, 02 leaves values unchanged, and 03 encrypts only at some
 * levels. The fixture is shared by the class, so the OneWay_Encrypt call in the last test changes
 * the stored password for any test that runs after it.
 */
using System;
using System.Data;
using Xunit;

namespace NorsaRio.Tests
{
    public class Mod_EncryptTests : IClassFixture<StandIn>
    {
        private readonly StandIn _db;

        public Mod_EncryptTests(StandIn db)
        {
            _db = db;
        }

        [Fact]
        public void EncryptData_WithDataEncrypt_UsesHashKeyFromSysEnc()
        {
            Mod_Encrypt enc = _db.Connect("01");

            Assert.Equal("SeedDataKey@2026", enc._g_enchashkey);
            foreach (string value in new[] { "홍길동", "800101-1234567" })
            {
                string cipher = enc.Encrypt_Data(value);
                Assert.NotEqual(value, cipher);
                Assert.Equal(value, enc.Decrypt_Data(cipher));
            }
            // With the extra arguments 0 and 1, the value is expected back unchanged in both
            // directions. A single space is expected to encrypt to an empty string, and text that
            // is not cipher text is expected to decrypt to itself.
            Assert.Equal("Norsa!2026", enc.Encrypt_Data("Norsa!2026", 0, 1));
            Assert.Equal("Norsa!2026", enc.Decrypt_Data("Norsa!2026", 0, 1));
            Assert.Equal("", enc.Encrypt_Data(" "));
            Assert.Equal("홍길동", enc.Decrypt_Data("홍길동"));
        }

        [Fact]
        public void EncryptData_FollowsCompanySettings()
        {
            string cipher = _db.Connect("01").Encrypt_Data("홍길동");

            Mod_Encrypt off = _db.Connect("02");
            Assert.Equal("홍길동", off.Encrypt_Data("홍길동"));
            // Company 02 is expected to hand company 01's cipher text back unchanged, even when
            // asked to decrypt it at level 1.
            Assert.Equal(cipher, off.Decrypt_Data(cipher, 1));

            Mod_Encrypt inten = _db.Connect("03");
            string level = inten.Encrypt_Data("홍길동", 2);
            Assert.NotEqual("홍길동", level);
            Assert.Equal("홍길동", inten.Decrypt_Data(level, 2));
            Assert.Equal("홍길동", inten.Encrypt_Data("홍길동", 3));
            // Company 03 must decrypt 01's cipher text at level 2, so these expectations need both
            // companies to hold the same key. At levels 3 and 0 the cipher text passes through
            // unchanged.
            Assert.Equal("홍길동", inten.Decrypt_Data(cipher, 2));
            Assert.Equal(cipher, inten.Decrypt_Data(cipher, 3));
            Assert.Equal(cipher, inten.Decrypt_Data(cipher, 0));
        }

        [Fact]
        public void EncryptDt_ThenDecryptDt_GivesColumnsBack()
        {
            Mod_Encrypt enc = _db.Connect("01");
            DataTable dt = new DataTable();
            dt.Columns.Add("name");
            dt.Columns.Add("jumin");
            dt.Columns.Add("dept");
            dt.Rows.Add("홍길동", "800101-1234567", "인사팀");
            dt.Rows.Add("김철수", DBNull.Value, "총무팀");

            enc.EncryptDt(dt, "name", "jumin");
            Assert.NotEqual("홍길동", dt.Rows[0]["name"]);
            Assert.NotEqual("800101-1234567", dt.Rows[0]["jumin"]);
            Assert.Equal("인사팀", dt.Rows[0]["dept"]);

            enc.DecryptDt(dt, "name", "jumin");
            Assert.Equal(new object[] { "홍길동", "800101-1234567", "인사팀" }, dt.Rows[0].ItemArray);
            Assert.Equal(new object[] { "김철수", "", "총무팀" }, dt.Rows[1].ItemArray);
        }

        [Fact]
        public void ConfirmPwd_FollowsPolicy()
        {
            Mod_Encrypt enc = _db.Connect("01");
            // The expected codes read as a policy check: 1 when the password is too short for
            // company 01, 2 when it has no digit, 4 when it has no letter, 3 when it has no
            // special character, and 0 when it passes. In the later calls, the first argument sets
            // the length limit.
            Assert.Equal(1, enc.Confirm_Pwd("ab1!"));
            Assert.Equal(2, enc.Confirm_Pwd("abcdefg!"));
            Assert.Equal(4, enc.Confirm_Pwd("1234567!"));
            Assert.Equal(3, enc.Confirm_Pwd("abcd1234"));
            Assert.Equal(0, enc.Confirm_Pwd("abcd123!"));

            Assert.Equal(0, _db.Connect("03").Confirm_Pwd("abcd1234"));

            Assert.Equal(0, enc.Confirm_Pwd(4, "ab1!"));
            Assert.Equal(1, enc.Confirm_Pwd(10, "abcd123!"));
            Assert.Equal(3, enc.Confirm_Pwd(4, "ab12"));
        }

        [Fact]
        public void OneWayEncrypt_ThenPwdCheck_VerifiesOnlyRightPassword()
        {
            Mod_Encrypt enc = _db.Connect("01");
            Assert.False(enc.OneWay_Encrypt_PwdCheck("01", "20260001", "Norsa!2026"));

            enc.OneWay_Encrypt("01", "20260001");

            Assert.True(enc.OneWay_Encrypt_PwdCheck("01", "20260001", "Norsa!2026"));
            Assert.False(enc.OneWay_Encrypt_PwdCheck("01", "20260001", "Norsa!2027"));
            Assert.False(enc.OneWay_Encrypt_PwdCheck("01", "20260002", "Norsa!2026"));
        }
    }
}
