/*
 * Base class supplying null-tolerant string conversion to its subclasses, such as Mod_ADO.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data.Odbc;
using System.Data.OracleClient;
using System.Net.Mail;
using System.Net.Mime;

namespace NorsaRio
{
    class Mod_PMethod
    {
        //----------------------------------------------------------
        // 입력된 객체가 null 또는, "Null" or "null" 코드문자가 포함된
        //----------------------------------------------------------
        public string CheckNull(Object rev_data)
        {
            string strRetval = null;
            // Null, the texts "Null" and "null", an empty string and a single space all count as
            // empty; two spaces or "NULL" in capitals pass through unchanged.
            if (rev_data == null || rev_data.ToString() == "Null" || rev_data.ToString() == "null" || rev_data.ToString() == ""
                || rev_data.ToString() == " ")
            {
                strRetval = "";
            }
            else
                strRetval = rev_data.ToString();

            return strRetval;
        }

        //------------------------------
        // DataRow (컬럼명) null 체크
        //-------------------------------
        public string CheckNull(DataRow _dr, string colName)
        {
            string tmpRs = "";

            // Returns an empty string when the row is null or the column holds DBNull; an unknown
            // column name throws from IsNull.
            if (_dr != null && (!_dr.IsNull(colName)))
            {
                tmpRs = _dr[colName].ToString();
            }
            return tmpRs;
        }
    }
}
