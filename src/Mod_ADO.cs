/*
 * Holds one shared database connection and builds and runs SQL text, using Oracle syntax when the
 * database type is 3 and SQL Server syntax for any other type. The constructor stores the server,
 * credentials and company code and builds the connection string once. SqlConn_INI opens the shared
 * connection in CN, and Get_DataTables, Get_DataReader and isTableExist open it themselves when
 * they find it missing. Generated statements run through ExecuteCN or Get_DataTables, and for
 * Oracle both first rewrite ODBC function escapes with Fn_Sql. Builders such as CSqlField,
 * CSqlCreateTable and the join helpers only return text for the caller to run.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data.Odbc;
using System.Data.OracleClient;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace NorsaRio
{
    /// <summary>
    /// Inherits CheckNull from Mod_PMethod, which addQt uses to turn null-like values into an empty
    /// literal before quoting.
    /// </summary>
    class Mod_ADO : Mod_PMethod
    {
        /// <summary>
        /// Shared connection stored as object and cast to DbConnection, OracleConnection or
        /// SqlConnection at each use. It is null until SqlConn_INI first runs, and each cast
        /// assumes the provider matches _dbType.
        /// </summary>
        object CN;
        /// <summary>
        /// The value 3 selects Oracle syntax and provider classes throughout this class; every
        /// other value is treated as SQL Server.
        /// </summary>
        int _dbType = 1;   // DB Type   
        string _add = "";    // ADO DB IP
        string _dbName = ""; // ADO DB NAME
        string _uID = "";    // DB USER ID
        string _uPWD = "";   // DB USER PWD
        /// <summary>
        /// Used as the cc_gubun filter in Read_Ini_DB whenever the caller passes no two-character
        /// code.
        /// </summary>
        string _cGubun = "01"; // 회사구분

        /// <summary>
        /// Built once by CnsStr_Ini from the fields above, so changing a field later has no effect
        /// on new connections until CnsStr_Ini runs again.
        /// </summary>
        string _cnstring = "";

        public Mod_ADO(int dbType, string add, string dbName, string uID, string uPWD, string CGubun)
        {
            _dbType = dbType;
            _add = add;
            _dbName = dbName;
            _uID = uID;
            _uPWD = uPWD;
            _cGubun = CGubun;

            // Only the connection string is prepared here; nothing is opened until SqlConn_INI or
            // a query method runs.
            CnsStr_Ini();
        }

        /// <summary>
        /// For Oracle the address alone is the Data Source and the database name is not used. For
        /// SQL Server the string names the catalog and sets a 150-second connection timeout.
        /// </summary>
        public void CnsStr_Ini()
        {
            if (_dbType == 3)
            {
                _cnstring = "Persist Security Info =False;User ID=" + _uID + ";Password=" + _uPWD + "; Data Source=" + _add;
            }
            else
                _cnstring = "Data source = " + _add + "; Initial Catalog=" + _dbName + "; User ID=" + _uID + "; Password=" + _uPWD + "; Connection Timeout=150;";
        }

        /// <summary>
        /// Replaces CN only when it is null or Closed; any other state, including Open or Broken,
        /// leaves the existing object in place. Any failure while creating or opening is replaced
        /// by a fixed user-facing message about retrying the network connection, so the original
        /// exception details are not passed on.
        /// </summary>
        public void SqlConn_INI()
        {
            try
            {
                if (_dbType == 3)
                {
                    if (CN == null || ((DbConnection)CN).State == System.Data.ConnectionState.Closed)
                    {
                        CN = new OracleConnection(_cnstring);
                        ((OracleConnection)CN).Open();
                    }
                }
                else if (CN == null || ((DbConnection)CN).State == System.Data.ConnectionState.Closed)
                {
                    CN = new System.Data.SqlClient.SqlConnection(_cnstring);
                    ((SqlConnection)CN).Open();
                }
            }
            catch (Exception)
            {
                throw new Exception("네트워크 연결을 재시도합니다.\r\n\r\n확인 버튼을 클릭하면 1분동안 연결을 시도합니다.\r\n\r\n재시도에 연결이 되지않으면 네트워크관리업체에 연락하여 조치바랍니다.");
            }
        }

        /// <summary>
        /// Opens a caller-supplied connection of any provider with this instance's connection
        /// string and returns that same object; CN is not touched. An already open Conn makes the
        /// assignment fail, which surfaces as the same fixed retry message.
        /// </summary>
        public DbConnection SqlConn_INI(DbConnection Conn)
        {
            try
            {
                Conn.ConnectionString = _cnstring;
                Conn.Open();
            }
            catch
            {
                throw new Exception("네트워크 연결을 재시도합니다.\r\n\r\n확인 버튼을 클릭하면 1분동안 연결을 시도합니다.\r\n\r\n재시도에 연결이 되지않으면 네트워크관리업체에 연락하여 조치바랍니다.");
            }

            return Conn;
        }

        /// <summary>
        /// The object is kept after closing, so a later SqlConn_INI sees it Closed and replaces it
        /// with a new connection.
        /// </summary>
        public void SqlConn_Close()
        {
            if (CN == null)
            {
                return;
            }

            if (((DbConnection)CN).State == ConnectionState.Open)
            {
                ((DbConnection)CN).Close();
            }
        }

        /// <summary>
        /// Runs a non-query statement on CN and returns the affected row count, or -99 when nothing
        /// ran. It never opens the connection: if CN is not Open, no command is created and -99
        /// comes back. With isView 0 a statement error is rethrown with the database error as
        /// InnerException; with any other isView the error is swallowed and -99 is returned. A null
        /// CN fails on the State access without an inner exception and is reported as a lost
        /// network connection.
        /// </summary>
        public int ExecuteCN(string SQL, int isView = 0)
        {
            int rc = -99;
            try
            {
                DbConnection conn = (DbConnection)CN;
                DbCommand com = null;

                if (_dbType == 3)
                {
                    if (conn.State.ToString() == "Open") com = new OracleCommand();
                }
                else if (conn.State.ToString() == "Open") com = new SqlCommand();

                if (conn.State.ToString() == "Open" && com != null)
                {
                    com.Connection = conn;
                    com.CommandTimeout = 150;

                    // Only the Oracle path rewrites ODBC function escapes; SQL Server receives the
                    // text unchanged.
                    if (_dbType == 3)
                        com.CommandText = Fn_Sql(SQL);
                    else
                        com.CommandText = SQL;

                    try
                    {
                        rc = com.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        // Drop_Table and Drop_View pass 1 here, so dropping an object that does
                        // not exist raises nothing.
                        if (isView == 0)
                            throw new Exception("에러: " + ex.Message, ex);
                    }
                    com = null;
                }//if
            }//try
            catch (Exception e) when (e.InnerException == null)
            {
                // The exception filter lets the wrapped statement error from above pass through
                // unchanged, because that one carries an InnerException; only errors without one,
                // such as from a null CN, become this reconnect message.
                throw new Exception("서버와의 네트워크가 끊겼습니다. 재접속 합니다.");
            }
            return rc;
        }

        /// <summary>
        /// Any failure is ignored because ExecuteCN gets isView 1, so the caller cannot tell
        /// whether the table existed. Unlike Drop_View, a blank name is still sent to the server.
        /// </summary>
        public void Drop_Table(string tmp_Table)
        {
            string sSQL = "";

            sSQL = "drop table " + tmp_Table;
            ExecuteCN(sSQL, 1);
        }

        /// <summary>
        /// A blank or whitespace-only name returns before any SQL is built; a null name throws on
        /// Trim.
        /// </summary>
        public void Drop_View(string tmp_View)
        {
            string sSQL = "";

            if (tmp_View.Trim().Length == 0)
                return;

            sSQL = "drop view " + tmp_View;
            ExecuteCN(sSQL, 1);
        }

        /// <summary>
        /// Uses isView 0, so a failure to create the view is rethrown. For Oracle the whole
        /// statement, including tmp_Sql, passes through Fn_Sql inside ExecuteCN.
        /// </summary>
        public void Create_View(string tmp_View, string tmp_Sql)
        {
            string sSQL = "";

            sSQL = "create view " + tmp_View + " as " + tmp_Sql;
            ExecuteCN(sSQL, 0);
        }

        /// <summary>
        /// Opens CN when needed, fills a new DataSet named TblName through a provider-specific
        /// adapter with a 150-second command timeout, and returns the table of that name. An open
        /// failure propagates the retry message from SqlConn_INI, because it happens before the
        /// try. Errors during the query are rewrapped, keeping only the message text.
        /// </summary>
        public DataTable Get_DataTables(string Sqlstr, string TblName)
        {
            if (CN == null || ((DbConnection)CN).State != ConnectionState.Open)
                SqlConn_INI();

            DataTable Dt = null;
            DbDataAdapter Da = null;
            DataSet Ds = null;

            try
            {
                Dt = new DataTable();

                if (_dbType == 3)
                    Sqlstr = Fn_Sql(Sqlstr);

                if (_dbType == 3)
                {
                    OracleDataAdapter da = new OracleDataAdapter(new OracleCommand(Sqlstr, (OracleConnection)CN));
                    da.SelectCommand.CommandTimeout = 150;
                    Da = da;
                }
                else
                {
                    SqlDataAdapter da = new SqlDataAdapter(new SqlCommand(Sqlstr, (SqlConnection)CN));
                    da.SelectCommand.CommandTimeout = 150;
                    Da = da;
                }

                Ds = new DataSet(TblName);

                // Fill creates the table named TblName inside the set even when the query returns
                // no rows, which GetBlankTable uses to get column definitions from a zero-row
                // query.
                Da.Fill(Ds, TblName);

                Dt = Ds.Tables[TblName];

                return Dt;
            }
            catch (Exception SqlErr)
            {
                throw new Exception("에러[" + SqlErr.Message + "]");
            }
            finally
            {
                Ds = null;
                Da = null;
            }
        }

        //문자열 배열의 리스트 + 를 해서 하나의 문자열을 만든다.
        public string Str_Plus(String[] aList)
        {
            //원본 문장에 리스트 1번째를 저장한다.
            string result = " " + aList[0];

            //리스트의 0번식 스킵하고 나머지를 확인한다.
            for (int i = 1; i < aList.Length; i++)
            {
                // Example: {"a","b","c"} gives " a + b + c" with a leading space, and an empty
                // array throws on aList[0]. The operator is always " + " whatever _dbType is;
                // GetSQLPlus returns the dialect-specific one.
                result = result + " + " + aList[i];
            }

            return result;
        }

        /// <summary>
        /// Arguments are read as pairs of (main, outer) columns. For Oracle each pair becomes main
        /// = outer(+); otherwise it uses the *= form. Example with Oracle and
        /// ("a.id","b.id","a.cd","b.cd"): " a.id = b.id(+) and a.cd = b.cd(+)". At least two
        /// arguments are required, and an odd count throws when the missing partner of the last
        /// item is read.
        /// </summary>
        public string Left_Outer_Join(params string[] joinFields)
        {
            //원본의 join 문의 코드의 길이 를 구한다.
            string result = string.Empty;
            int count = 0;

            count = joinFields.Length;

            if (_dbType == 3)
                result = " " + joinFields[0].Trim() + " = " + joinFields[1].Trim() + "(+)";
            else
                result = " " + joinFields[0].Trim() + " *= " + joinFields[1].Trim();

            //나머지 항목을 두 개씩 묶어 조건을 추가한다.
            for (int i = 2; i < count; i = i + 2)
            {
                if (_dbType == 3)
                    result = result + " and " + joinFields[i].Trim() + " = " + joinFields[i + 1].Trim() + "(+)";
                else
                    result = result + " and " + joinFields[i].Trim() + " *= " + joinFields[i + 1].Trim();
            }

            return result;
        }

        /// <summary>
        /// Looks up one configuration value in SYS_Config by company code, file, section and key,
        /// comparing the last three through upper() against trimmed, upper-cased arguments.
        /// strGubun overrides the stored company code only when its untrimmed length is exactly 2.
        /// Single quotes are doubled in every argument before it goes into a literal. Any error is
        /// rethrown with the method label and the original message.
        /// </summary>
        public string Read_Ini_DB(string strIniFile, string str_SECTION, string strKey, string strGubun = "")
        {
            string sSql = "";
            string retval = " ";
            if (strGubun.Length == 2) sSql = "select cc_value from SYS_Config where cc_gubun = '" + strGubun.Trim().ToUpper().Replace("'", "''") + "'";
            else sSql = "select cc_value from SYS_Config where cc_gubun = '" + _cGubun.Replace("'", "''") + "'";
            sSql = sSql + " and upper(cc_file) = '" + strIniFile.Trim().ToUpper().Replace("'", "''") + "'";
            sSql = sSql + " and upper(cc_section) = '" + str_SECTION.Trim().ToUpper().Replace("'", "''") + "'";
            sSql = sSql + " and upper(cc_key) = '" + strKey.Trim().ToUpper().Replace("'", "''") + "'";

            try
            {
                DataTable dt = Get_DataTables(sSql, "SYS_Config");
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        // Each iteration overwrites retval, so when several rows match, the last
                        // one wins; with no rows the result is "0", so the initial single space is
                        // never returned.
                        retval = dr["cc_value"].ToString();
                    }
                }
                else retval = "0";
                dt = null;
            }
            catch (Exception e)
            {
                throw new Exception("에러 [Mod_DataTables::Read_Ini_DB] " + e.Message);
            }

            return retval;
        }

        /// <summary>
        /// Rewrites ODBC scalar escapes case-insensitively: "{fn length(name)}" becomes
        /// "length(name)" because the group captures "(name)", and "{fn substring(x,1,2)}" becomes
        /// "substr(x,1,2)". The lazy .*? stops at the first closing brace. The input is trimmed
        /// first, and a null input throws.
        /// </summary>
        public string Fn_Sql(string tmpTxt)
        {
            string strSQL = string.Empty;

            //ODBC 함수 구문({fn length}, {fn substring})을 DB 함수 구문으로 바꾼다
            strSQL = tmpTxt.Trim();

            string pattern = "\\{fn length(.*?)\\}";
            Regex reg = new Regex(pattern, RegexOptions.IgnoreCase);

            if (reg.IsMatch(strSQL))
                strSQL = reg.Replace(strSQL, "length$1");

            reg = null;

            pattern = "\\{fn substring(.*?)\\}";
            reg = new Regex(pattern, RegexOptions.IgnoreCase);
            if (reg.IsMatch(strSQL))
                strSQL = reg.Replace(strSQL, "substr$1");
            return strSQL;

        }

        //문자 Return None신
        public string Rns(object find)
        {
            // Null, or a value whose text is empty, gives a single space. Anything else is
            // returned trimmed, so a value made only of spaces becomes an empty string.
            string tmp = string.Empty;

            if (find == null)
                tmp = " ";
            else if (find.ToString().Equals(""))
                tmp = " ";
            else
                tmp = find.ToString().Trim();

            return tmp;
        }

        /// <summary>
        /// Appends one column definition to rQuery and returns the combined text. Each type maps to
        /// a per-dialect not null definition, mostly with a blank or zero default: ("amt","MONEY")
        /// gives "amt money default(0) not null," on SQL Server and "amt number default 0 not
        /// null," on Oracle. The fragment is trimmed and lower-cased, so the field name is
        /// lower-cased, the trailing comma stays and the trailing space goes. An unlisted type, or
        /// TIMESTAMP on Oracle, appends nothing.
        /// </summary>
        public string CSqlField(string rQuery, string pFieldName, string pFieldType, Int16 pFieldLength, bool isID = false)
        {
            string rsting = string.Empty;
            StringBuilder sb = new StringBuilder();
            sb.Append(rQuery);

            switch (pFieldType.Trim().ToUpper())
            {
                case "VARCHAR":
                    if (_dbType == 3)
                        rsting = pFieldName + " varchar2 (" + pFieldLength + ") default ' ' not null, ";
                    else
                        rsting = pFieldName + " varchar (" + pFieldLength + ") default(' ') not null, ";
                    break;
                case "NVARCHAR":
                    if (_dbType == 3)
                        rsting = pFieldName + " nvarchar2 (" + pFieldLength + ") default ' ' not null,";
                    else
                        rsting = pFieldName + " nvarchar (" + pFieldLength + ") default ' ' not null,";
                    break;
                // On Oracle CHAR becomes varchar2; on SQL Server it gets no default, unlike the
                // other text types.
                case "CHAR":
                    if (_dbType == 3)
                        rsting = pFieldName + " varchar2 (" + pFieldLength + ") default ' ' not null, ";
                    else
                        rsting = pFieldName + " char (" + pFieldLength + ") not null, ";
                    break;
                case "INTEGER":
                    if (_dbType == 3)
                        rsting = pFieldName + " number default 0 not null, ";
                    else
                        rsting = pFieldName + " integer default(0) not null, ";
                    break;
                // isID matters only for these two types on SQL Server, where it makes the column
                // an identity starting at 1 with step 1; INTEGER ignores it.
                case "INT":
                case "SMALLINT":
                    if (_dbType == 3)
                        rsting = pFieldName + " number default 0 not null, ";
                    else
                        if (isID)
                            rsting = pFieldName + " int identity(1,1) not null, ";
                        else
                            rsting = pFieldName + " int default(0) not null, ";
                    break;
                case "MONEY":
                    if (_dbType == 3)
                        rsting = pFieldName + " number default 0 not null, ";
                    else
                        rsting = pFieldName + " money default(0) not null, ";
                    break;
                case "FLOAT":
                case "REAL":
                    if (_dbType == 3)
                        rsting = pFieldName + " float default 0 not null, ";
                    else
                        rsting = pFieldName + " float default(0) not null, ";
                    break;
                // On SQL Server the caller's spelling of the type is reused, and the final ToLower
                // normalises its case.
                case "TEXT":
                    if (_dbType == 3)
                        rsting = pFieldName + " long default ' ' not null, ";
                    else
                        rsting = pFieldName + " " + pFieldType
                            + " default(' ') not null, ";
                    break;
                case "IMAGE":
                    if (_dbType == 3)
                        rsting = pFieldName + " long raw null, ";
                    else
                        rsting = pFieldName + " " + pFieldType
                            + " default(' ') not null, ";
                    break;
                case "TIMESTAMP":
                    if (_dbType == 3)
                        break;
                    else
                        rsting = pFieldName + " timestamp null, ";
                    break;
             
            }//switch
            sb.Append(rsting.Trim().ToLower());

            return sb.ToString();
        }

        /// <summary>
        /// Wraps accumulated column definitions in a CREATE TABLE statement. With no key list, the
        /// last character of pQuery is dropped to remove the comma CSqlField leaves; an empty
        /// pQuery then throws. With keys, the comma stays and a pk_&lt;table&gt; constraint
        /// follows, clustered on SQL Server. Example: "a int default(0) not null,", table T, keys
        /// "a" on SQL Server gives "create table T ( a int default(0) not null, constraint pk_t
        /// primary key clustered (a) ) ".
        /// </summary>
        public string CSqlCreateTable(string pQuery, string pTableName, string pPKFieldList = "")
        {
            string rsting = string.Empty;

            if (pPKFieldList.Trim().Equals(""))
                rsting = pQuery.Substring(0, pQuery.Length - 1);
            else

                if (_dbType == 3)
                    rsting = pQuery + " constraint pk_" + pTableName.Trim().ToLower()
                        + " primary key (" + pPKFieldList.Trim().ToLower() + ")";
                else
                    rsting = pQuery + " constraint pk_" + pTableName.Trim().ToLower()
                        + " primary key clustered (" + pPKFieldList.Trim().ToLower() + ")";

            rsting = "create table " + pTableName + " ( " + rsting + " ) ";

            return rsting;
        }

        /// <summary>
        /// Tests for a table by running select * with the always-false 1 &lt;&gt; 1 condition and
        /// returns false only if that statement throws; no rows are read. With isCn 0, CN is opened
        /// only when it is null, and a CN that exists but is not Open runs nothing and returns
        /// true. With any other isCn, CN is used as is, and a null CN then throws on the State
        /// check, which is outside the try.
        /// </summary>
        public bool isTableExist(string pTableName, int isCn = 0)
        {
            bool isNext = true;
            string sSQL = string.Empty;
            DbConnection conn = CN as DbConnection;
            DbCommand com = null;

            if (isCn == 0)
            {
                if (CN == null)
                    SqlConn_INI();

                conn = CN as DbConnection;
            }

            if (_dbType == 3)
            {
                if (conn.State.ToString() == "Open") com = new OracleCommand();
            }
            else if (conn.State.ToString() == "Open") com = new SqlCommand();

            try
            {
                sSQL = "select * from " + pTableName.Trim().ToUpper() + " where 1 <> 1 ";

                if (conn.State.ToString() == "Open" && com != null)
                {
                    com.Connection = conn;
                    com.CommandTimeout = 150;
                    com.CommandText = sSQL;

                    com.ExecuteNonQuery();
                }
            }
            catch
            {
                isNext = false;
            }
            finally
            {
                com = null;
            }

            return isNext;
        }

        /// <summary>
        /// Checks the passed connection cn, not CN, for a row in seq with the trimmed, upper-cased
        /// sequence name, returning whether ExecuteScalar produced a value. With isCn 0 it first
        /// runs SqlConn_INI, which affects only CN. The Oracle branch builds an OleDbCommand, so cn
        /// must be an OleDbConnection there; a mismatched connection fails inside the try and gives
        /// false. A cn that is not Open runs nothing and returns true.
        /// </summary>
        public bool isSeqExist(DbConnection cn, string pSeqName, int isCn = 0)
        {
            bool isNext = true;
            string sSQL = string.Empty;
            if (isCn == 0)
                SqlConn_INI();
            DbConnection conn = cn;
            DbCommand com = null;

            if (_dbType == 3)
            {
                if (conn.State.ToString() == "Open") com = new OleDbCommand();
            }
            else if (conn.State.ToString() == "Open") com = new SqlCommand();

            try
            {
                sSQL = "select * from seq where sequence_name = '" + pSeqName.Trim().ToUpper().Replace("'", "''") + "'";

                if (conn.State.ToString() == "Open" && com != null)
                {
                    com.Connection = conn;
                    com.CommandTimeout = 150;
                    com.CommandText = sSQL;

                    isNext = com.ExecuteScalar() != null;
                }
            }
            catch
            {
                isNext = false;
            }
            finally
            {
                com = null;
            }

            return isNext;
        }

        /// <summary>
        /// Runs every non-empty item of sqlArray, in order, in one transaction on a new connection
        /// built from conStr rather than this instance's connection string. It returns true only if
        /// all items run and commit. Any failure rolls back and returns false without rethrowing,
        /// and a null item throws on ToString and triggers that path. Oracle uses OLE DB classes
        /// here, so conStr must suit OleDbConnection. The connection is closed in every outcome.
        /// </summary>
        public Boolean Sql_Trasac(String conStr, ArrayList sqlArray)
        {
            bool ok = false;
            DbConnection conn = null;
            DbCommand com = null;

            IEnumerator aIt = sqlArray.GetEnumerator();

            if (_dbType == 3)
            {
                conn = new OleDbConnection(conStr);
                com = new OleDbCommand();
            }
            else
            {
                conn = new SqlConnection(conStr);
                com = new SqlCommand();
            }

            com.Connection = conn;

            try
            {
                conn.Open();
                // The transaction is attached to the command before any statement runs, because
                // providers reject commands on a connection with a pending transaction they are
                // not enlisted in.
                com.Transaction = com.Connection.BeginTransaction();

                while (aIt.MoveNext())
                {
                    if (aIt.Current.ToString().Length > 0)
                    {
                        com.CommandText = aIt.Current.ToString();
                        com.ExecuteNonQuery();
                    }
                }
                if ((com.Transaction) != null)
                    com.Transaction.Commit();

                ok = true;
            }
            catch (Exception)
            {
                if ((com.Transaction) != null)
                    com.Transaction.Rollback();
            }
            finally
            {
                com = null;
                conn.Close();
                conn = null;
            }

            return ok;
        }

        /// <summary>
        /// Produces a SQL string literal: null-like input, as judged by CheckNull, becomes '', and
        /// other input is trimmed with inner quotes doubled, so " it's " gives 'it''s'.
        /// </summary>
        public string addQt(string text)
        {
            return "'" + this.CheckNull(text).Trim().Replace("'", "''") + "'";
        }

        /// <summary>
        /// Adds only an opening quote, with no null handling or escaping; addRQt adds only the
        /// closing one, so the pair brackets text assembled between them.
        /// </summary>
        public string addLQt(string text)
        {
            return "'" + text.Trim();
        }

        public string addRQt(string text)
        {
            return text.Trim() + "'";
        }

        /// <summary>
        /// Returns the join part of a FROM clause for a left outer join, ending with a keyword the
        /// caller must follow with a condition. Example with table B, aliases a and b, fields
        /// {"id"} and {"bid"}: Oracle gives ", B b where a.id = b.bid(+) and", SQL Server gives "
        /// left join B b on a.id = b.bid where". subField must be at least as long as mainField.
        /// </summary>
        public string getLeftJoin(string tableName, string mainInitial, string subInitial, string[] mainField, string[] subField)
        {
            StringBuilder sb = new StringBuilder();

            sb.Clear();

            if (_dbType == 3)
            {
                string Mark = " where ";
                sb.Append(", " + tableName + " " + subInitial);
                for (int i = 0; i <= mainField.Length - 1; i++)
                {
                    sb.Append(Mark + mainInitial + "." + mainField[i] + " = " + subInitial + "." + subField[i] + "(+)");
                    Mark = " and ";
                }
                sb.Append(" and");
            }
            else
            {
                string Mark = " on ";
                sb.Append(" left join " + tableName + " " + subInitial);
                for (int i = 0; i <= mainField.Length - 1; i++)
                {
                    sb.Append(Mark + mainInitial + "." + mainField[i] + " = " + subInitial + "." + subField[i]);
                    Mark = " and ";
                }
                sb.Append(" where");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Same shape as getLeftJoin, without (+) marks on Oracle and with inner join on SQL
        /// Server, and likewise ends in " and" or " where" for the caller to continue.
        /// </summary>
        public string getInnerJoin(string tableName, string mainInitial, string subInitial, string[] mainField, string[] subField)
        {
            StringBuilder sb = new StringBuilder();

            sb.Clear();

            if (_dbType == 3)
            {
                sb.Append(", " + tableName + " " + subInitial);
                string Mark = " where ";
                for (int i = 0; i <= mainField.Length - 1; i++)
                {
                    sb.Append(Mark + mainInitial + "." + mainField[i] + " = " + subInitial + "." + subField[i]);
                    Mark = " and ";
                }
                sb.Append(" and");
            }
            else
            {
                sb.Append(" inner join " + tableName + " " + subInitial);
                string Mark = " on ";
                for (int i = 0; i <= mainField.Length - 1; i++)
                {
                    sb.Append(Mark + mainInitial + "." + mainField[i] + " = " + subInitial + "." + subField[i]);
                    Mark = " and ";
                }
                sb.Append(" where");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Splits the dictionary into parallel column and value lists by enumerating Keys and
        /// Values side by side, which Dictionary returns in the same order. Values are converted
        /// with ToString and not quoted, so they must already be SQL literals, for example from
        /// addQt; a null value throws.
        /// </summary>
        public void ReInsert_Data(string tableName, Dictionary<string, object> dict, int lik)
        {
            List<string> cols = new List<string>();
            List<string> vals = new List<string>();
            IEnumerator key = dict.Keys.GetEnumerator();
            IEnumerator value = dict.Values.GetEnumerator();

            while (key.MoveNext())
            {
                value.MoveNext();
                cols.Add(key.Current.ToString());
                vals.Add(value.Current.ToString());
            }

            this.ReInsert_Data(tableName, cols, vals, lik);
        }

        /// <summary>
        /// Deletes the row matching the first lik+1 columns, then inserts all columns, as two
        /// separate ExecuteCN calls with errors rethrown. Example: cols {"cd","nm"}, vals
        /// {"'01'","'A'"}, lik 0 gives "DELETE FROM T WHERE cd='01' " then "INSERT INTO T(cd,nm)
        /// VALUES('01','A')". lik is an inclusive last index, and a value past the end of either
        /// list throws.
        /// </summary>
        public void ReInsert_Data(string tableName, List<string> cols, List<string> vals, int lik)
        {
            StringBuilder query = new StringBuilder();
            query.Clear();
            query.Append("DELETE FROM " + tableName + " WHERE ");
            for (int i = 0; i <= lik; i++)
            {
                query.Append(cols[i] + "=" + vals[i] + (i == lik ? " " : " and "));
            }
            ExecuteCN(query.ToString());

            query.Clear();
            query.Append("INSERT INTO " + tableName + "(" + string.Join(",", cols.ToArray()) + ")");
            query.Append(" VALUES(" + string.Join(",", vals.ToArray()) + ")");
            ExecuteCN(query.ToString());
        }

        /// <summary>
        /// Example: ("T","memo","VARCHAR",50) on SQL Server builds "alter table T add memo varchar
        /// (50) default(' ') not null," and TrimEnd removes the final comma before it runs with
        /// errors rethrown. size must fit in Int16 or Convert throws, and an unlisted type leaves
        /// the statement ending in "add".
        /// </summary>
        public void AddColumn(string tableName, string columnName, string type, int size)
        {
            string query = string.Empty;
            query = "alter table " + tableName + " add ";

            query = this.CSqlField(query, columnName, type, Convert.ToInt16(size), false);
            ExecuteCN(query.TrimEnd(','));
        }

        /// <summary>
        /// Concatenation operator for the current dialect, with surrounding spaces: || for Oracle,
        /// + otherwise.
        /// </summary>
        public string GetSQLPlus()
        {
            if (_dbType != 3)
                return " + ";
            else
                return " || ";

        }

        /// <summary>
        /// Always builds a SqlCommand and casts CN to SqlConnection, so it works only when _dbType
        /// is not 3. The reader is returned open and the caller must close it; while it is open,
        /// the SqlClient connection cannot run other commands unless multiple active result sets
        /// are enabled.
        /// </summary>
        public SqlDataReader Get_DataReader(string Sqlstr)
        {
            if (CN == null || ((DbConnection)CN).State != ConnectionState.Open)
                SqlConn_INI();

            SqlCommand Cmd = new SqlCommand(Sqlstr, (SqlConnection)CN);

            Cmd.CommandTimeout = 150;

            SqlDataReader rs = Cmd.ExecuteReader();

            return rs;
        }

        // DataTable 에 Row 를 추가.(PK 가 없다면 추가하지 않음), 같은 PK 의 Row 가 존재하면 삭제하고, 마지막 줄에 추가
        public void GetDRFineKeyValue(DataTable dt, DataRow dr)
        {
            object[] key = null;

            DataColumn[] pks = dt.PrimaryKey;
            if (pks.Length == 0) return;

            key = new object[pks.Length];

            for (int k = 0; k < pks.Length; k++)
            {
                key[k] = dr[pks[k].ColumnName];
            }

            // Find looks up dt using the key values copied from dr, so dr must carry every primary
            // key column of dt.
            DataRow exist_dr = dt.Rows.Find(key);
            if (exist_dr != null)
            {
                // Delete only marks a row loaded from the database as Deleted, so it stays in dt
                // until AcceptChanges or an adapter update, while a row that was itself just added
                // is removed at once.
                exist_dr.Delete();
            }

            // dr must be a detached row, such as one from dt.NewRow(); Add throws if it already
            // belongs to a table.
            dt.Rows.Add(dr);
            dr = null;
        }

        /// <summary>
        /// Gets an empty table with the database table's columns by running a query that returns no
        /// rows (rownum &lt; 1 for Oracle, top 0 otherwise), then appends the requested number of
        /// new rows with DBNull fields in Added state. A zero or negative count adds none.
        /// </summary>
        public DataTable GetBlankTable(string table, int rows = 0)
        {
            DataTable dt = null;
            string query = string.Empty;

            if (_dbType == 3)
                query = "select * from " + table + " where rownum < 1";
            else
                query = "select top 0 * from " + table;

            dt = Get_DataTables(query, table);

            for (int i = 0; i <= rows - 1; i++)
            {
                dt.Rows.Add(dt.NewRow());
            }

            return dt;
        }
    }
}
