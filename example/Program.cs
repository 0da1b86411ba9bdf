/*
 * Runs Mod_Encrypt against the SQL Server at the given address (dbType 1, database Security, login
 * sa/sa) for one company code and prints each result. It shows whether a hash key loaded, an
 * Encrypt_Data/Decrypt_Data round trip, the same round trip on a one-row DataTable, the
 * Confirm_Pwd code, and the password check before and after OneWay_Encrypt stores the employee's
 * password.
 */
using System;
using System.Data;

namespace NorsaRio.Example
{
    class Program
    {
        /// <summary>
        /// Security 라이브러리 호출 예제 (SQL Server, dbType 1)
        /// </summary>
        static int Main(string[] args)
        {
            if (args.Length < 5)
            {
                Console.WriteLine("사용법: Example.exe 서버주소(예: 127.0.0.1,14330) 회사구분 사번 비밀번호 값");
                return 1;
            }

            string add = args[0], cGubun = args[1], sabun = args[2], pwd = args[3], value = args[4];

            Mod_Encrypt enc = new Mod_Encrypt(1, add, "Security", "sa", "sa", cGubun);
            Console.WriteLine("해시키 로드: " + (enc._g_enchashkey.Length > 0 ? "예" : "아니오"));

            string cipher = enc.Encrypt_Data(value);
            Console.WriteLine("Encrypt_Data: " + cipher);
            Console.WriteLine("Decrypt_Data: " + enc.Decrypt_Data(cipher));

            DataTable dt = new DataTable();
            dt.Columns.Add("value");
            dt.Rows.Add(value);
            Console.WriteLine("EncryptDt: " + enc.EncryptDt(dt, "value").Rows[0]["value"]);
            // EncryptDt changed dt in place, as the tests also expect, so this call decrypts the
            // cipher text back to the original value.
            Console.WriteLine("DecryptDt: " + enc.DecryptDt(dt, "value").Rows[0]["value"]);

            Console.WriteLine("Confirm_Pwd: " + enc.Confirm_Pwd(pwd));

            Console.WriteLine("OneWay_Encrypt_PwdCheck (단방향 암호화 전): " + enc.OneWay_Encrypt_PwdCheck(cGubun, sabun, pwd));
            enc.OneWay_Encrypt(cGubun, sabun);
            Console.WriteLine("OneWay_Encrypt_PwdCheck (단방향 암호화 후): " + enc.OneWay_Encrypt_PwdCheck(cGubun, sabun, pwd));
            return 0;
        }
    }
}
