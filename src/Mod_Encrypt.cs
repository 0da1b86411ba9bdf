/*
 * Applies configurable encryption to data values and checks passwords against a database-side
 * one-way hash and a password policy. The constructor reads the security settings first. When any
 * encryption mode is on, it decrypts the SYS_Enc key into _g_enchashkey, and it always loads the
 * length, complexity and cycle values from SYS_Config. Encrypt_Data and Decrypt_Data decide per
 * value whether to call Encrypt/Decrypt or return the input unchanged, and EncryptDt/DecryptDt
 * apply them cell by cell. Every query is built in the shared _sql buffer, which each method
 * clears before use.
 */
using System;
using System.Text;
using System.Data;
using System.Data.OracleClient;
using System.Text.RegularExpressions;

namespace NorsaRio
{
	public class Mod_Encrypt : Seed.Mod_Seed
	{
		/// <summary>
		/// Built in the constructor from the same connection arguments; every setting read, query
		/// and update in this class goes through it.
		/// </summary>
		private Mod_ADO _mADO = null;
		private Mod_Method _mMethod = new Mod_Method();

        private int _dbType = 1;
        private string _add = "";
        private string _dbName = "";
        private string _uID = "";
        private string _uPWD = "";
        private string _cGubun = "01";

        /// <summary>
        /// _ps_encrypt "1" turns on full encryption, and _ps_pwdoneway is only ever set while
        /// _ps_encrypt is "1". _ps_encrypt_inten is a level compared with sRnd and is only set when
        /// full encryption is off.
        /// </summary>
        private string _ps_encrypt = "";
        private string _ps_pwdoneway = "";
        private byte _ps_encrypt_inten = 0;

        /// <summary>
        /// These policy values stay 0 when SYS_Config has no matching row, and a length of 0 lets
        /// any password pass the length test in Confirm_Pwd.
        /// </summary>
        private byte _p_pwdcomplexity = 0; //	패스워드 복잡도(1:3가지 포함필수, 2:영문/숫자만 가능)
        private byte _p_pwd_length = 0;   //	비밀번호 최소자리수  
		private byte _p_pwdcycle = 0;     //	비밀번호 유효일수(0:없음, 그외:일수)

        /// <summary>
        /// Shared by all methods, so one statement is built at a time.
        /// </summary>
        StringBuilder _sql = new StringBuilder();

        public Mod_Encrypt(int dbType, string add, string dbName, string uID, string uPWD, string CGubun)
		{
            bool flag = false;

            _dbType = dbType;
            _add = add;
            _dbName = dbName;
            _uID = uID;
            _uPWD = uPWD;
            _cGubun = CGubun;

            _mADO = new Mod_ADO(_dbType, _add, _dbName, _uID, _uPWD, _cGubun);

            // Full encryption and the level-based mode exclude each other: the level setting is
            // read only when DATAENCRYPT is not "1".
            if (_mADO.Read_Ini_DB("COMMON", "SECURE", "DATAENCRYPT", CGubun) == "1")
            {
                _ps_encrypt = "1";
                flag = true;

                if (_mADO.Read_Ini_DB("COMMON", "SECURE", "P_ENCRYPT_UNIDIR", CGubun) == "1")
                {
                    _ps_pwdoneway = "1";
                }
            }
            else
            {
                // GetNumI turns an empty or non-numeric setting into 0, so a missing level leaves
                // _ps_encrypt_inten at 0. The raw text is then converted with Convert.ToByte, so
                // it must be a plain integer from 1 to 255.
                if (_mMethod.GetNumI(_mADO.Read_Ini_DB("COMMON", "SECURE", "ENCRYPT_INTEN", CGubun)) >= 1)
                {
                    _ps_encrypt_inten = Convert.ToByte(_mADO.Read_Ini_DB("COMMON", "SECURE", "ENCRYPT_INTEN", CGubun));
                    flag = true;
                }
            }

            // The key is loaded only when some encryption mode is active, so Encrypt/Decrypt are
            // never given a key loaded here otherwise.
            if (flag)
            {
                _sql.Clear();
                _sql.Append("Select HAS_CD, ENC_CD from SYS_Enc ");
                var dt = _mADO.Get_DataTables(_sql.ToString(), "SYS_Enc");

                // Only the first row is used, and an empty ENC_CD leaves _g_enchashkey as it was.
                if (dt.Rows.Count > 0)
                {
                    string hascode = dt.Rows[0]["ENC_CD"].ToString();
                    string has_key = dt.Rows[0]["HAS_CD"].ToString();
                    if (hascode.Length > 0)
                    {
                        _g_enchashkey = Decrypt(hascode, has_key);
                    }
                }

                dt = null;
            }

            _sql.Clear();
            _sql.Append("Select cc_file, cc_section, cc_key, cc_value ");
            _sql.Append("\r\n From SYS_Config ");
            // Doubling each single quote keeps the value inside the SQL string literal.
            _sql.Append($"\r\n Where cc_gubun = '{CGubun?.Replace("'", "''")}'");
            _sql.Append("\r\n and (cc_file = 'COMMON' and cc_section ='POWERSETTING' and cc_key in ('P_PWDCOMPLEXITY', 'P_PWD_LENGTH', 'P_PWDCYCLE')) ");

            DataTable dt1 = _mADO.Get_DataTables(_sql.ToString(), "SYS_Config");
            if (dt1.Rows.Count > 0)
            {
                foreach (DataRow dr in dt1.Rows)
                {
                    // Keys are matched upper-cased and trimmed, and other keys are ignored.
                    // GetNumB converts the raw cc_value, so each value must be integer text from 0
                    // to 255.
                    switch (dr["cc_key"].ToString().ToUpper().Trim())
                    {
                        case "P_PWDCOMPLEXITY": _p_pwdcomplexity = _mMethod.GetNumB(dr["cc_value"].ToString()); break;     // 패스워드 복잡도
                        case "P_PWD_LENGTH": _p_pwd_length = _mMethod.GetNumB(dr["cc_value"].ToString()); break;           // 패스워드 길이(숫자)
                        case "P_PWDCYCLE": _p_pwdcycle = _mMethod.GetNumB(dr["cc_value"].ToString()); break;               // 패스워드 유효일수				
                        default: break;
                    }
                }
            }
        }

        #region 단방향 암호화
        public bool OneWay_Encrypt_PwdCheck(string gubun, string sabun, string pwd)
		{
			//암호화 후 비교
			bool rtn = false;
			
			// Returns true when a row in MST_Sawon matches sabun, gubun and the password. The
			// comparison is done by the database, so the plain password is sent inside the SQL
			// text.
			_sql.Clear();
			_sql.Append(" select * from MST_Sawon ");
			_sql.Append($" where ks_sabun = '{sabun?.Replace("'", "''")}'");
			_sql.Append($" and ks_gubun = '{gubun?.Replace("'", "''")}'");
			// Database type 3 hashes the input with FUNC_MD5_ENCRYPTION and compares it with the
			// stored value, and other types use PwdCompare.
			if (_dbType == 3)
			{
				_sql.Append($" and ks_passwd = FUNC_MD5_ENCRYPTION('{pwd?.Replace("'", "''")}')");
			}
			else
			{
				//사용자 입력 패스워드 단방향 암호화 후 결과 비교
				_sql.Append($" and PwdCompare('{pwd?.Replace("'", "''")}', ks_passwd) = 1");
			}
			DataTable dt= _mADO.Get_DataTables(_sql.ToString(), "CHK_PWD");
			if (dt.Rows.Count > 0)
			{
				rtn = true;
			}

			dt = null;
			return rtn;
		}

		public void OneWay_Encrypt(string gubun, string sabun)
		{
			// Hashes the stored ks_passwd in place. Run it only once per newly stored plain
			// password: a second run hashes the hash, and OneWay_Encrypt_PwdCheck no longer
			// matches.
			_sql.Clear();
			if (_dbType == 3)
			{
				_sql.Append($"update MST_Sawon set ks_passwd = FUNC_MD5_ENCRYPTION(ks_passwd)");
			}
			else
			{
				_sql.Append($"update MST_Sawon set ks_passwd = PwdEncrypt(ks_passwd) ");
			}
			_sql.Append($" where ks_gubun = '{gubun?.Replace("'", "''")}' and ks_sabun = '{sabun?.Replace("'", "''")}'");

			_mADO.ExecuteCN(_sql.ToString(), 0);

		}
        #endregion

        #region 데이터 암호화 해독
		public string Decrypt_Data(string data, int sRnd = 0, int OneWayKey = 0)
		{
			// Whitespace-only input returns an empty string, so data must not be null. The one-way
			// check comes first, so a one-way password field is never decrypted.
			string rtn = ""; // 해독 된 암호

			if (data.Trim().Length == 0) { return string.Empty; }

            if (_ps_pwdoneway == "1" && OneWayKey == 1)
			{
				rtn = data;
			}
			else if (_ps_encrypt == "1")
			{
				rtn = Decrypt(data, "");
			}
			else
			{
				//전사 데이터 암호화 or 임직원만 암호화
				if (_ps_encrypt_inten >= sRnd && sRnd > 0)
				{
					rtn = Decrypt(data, "");
				}
				else
				{
					rtn = data;
				}
			}
			return rtn;
		}
        #endregion

		#region 데이터 암호화
		public string Encrypt_Data(string data, int sRnd = 0, int OneWayKey = 0)
		{
			// Mirrors Decrypt_Data branch for branch, so a value encrypted with a given sRnd and
			// OneWayKey is restored by the same pair.
			string rtn = "";

			if (data.Trim().Length == 0) { return string.Empty; }

			// With no encryption mode active, returns data at once; the branches below would also
			// return it unchanged.
			if (_ps_encrypt != "1" && _ps_encrypt_inten == 0) { return data; }

            if (_ps_pwdoneway == "1" && OneWayKey == 1) 
			{
				rtn = data;
			}
			else if(_ps_encrypt == "1")
			{
				rtn = Encrypt(data);
			}
			else
			{
				//전사 데이터 암호화 or 임직원만 암호화
				if (_ps_encrypt_inten >= sRnd && sRnd > 0)
				{
					rtn = Encrypt(data);
				}
				else
				{
					rtn = data;
				}
			}
			return rtn;
		}
        #endregion

        #region Confirm
        /// <summary>
        /// 패스워드 체크
        /// </summary>
        /// <param name="txtPasswd"></param>
        /// <returns></returns>
        public int Confirm_Pwd(string txtPasswd)
		{
			// Returns the first failing rule: 1 too short (trimmed length below _p_pwd_length), 2
			// no digit, 4 no ASCII letter, 3 no symbol, or 0 when all pass. Example: "abc12345"
			// with complexity 1 passes the first three checks and returns 3.
			int iCheck = 0;
			int ac = 0;

			int _iMiniumPassword = Convert.ToInt32(_p_pwd_length);

			if (txtPasswd.Trim().Length < _iMiniumPassword)
			{
				return 1;// "패스워드는 " + _iMiniumPassword + "자 이상 입력하십시요.";
			}

            //영문숫자 체크
            //숫자포함
            Regex d = new Regex("[0-9]");
			bool checkString = d.IsMatch(txtPasswd.Trim());
			if (checkString == false){ return 2; } // "패스워드는 숫자 1자 이상 포함하여야 합니다.";

            d = new Regex("[a-zA-Z]");
			checkString = d.IsMatch(txtPasswd.Trim());
			if (checkString == false){ return 4; } //"패스워드는 영문자 1자 이상 포함하여야 합니다.";

            //패스워드 복잡도 (기본설정 :3가지)
            if (_p_pwdcomplexity != 2)
			{
				
				// The symbol check runs unless complexity is 2; it only needs at least one symbol,
				// so ac is just tested for zero.
				for (int i = 0; i < txtPasswd.Trim().Length; i++)
				{
					// The four code-point ranges are the printable ASCII characters between and
					// around digits and letters, other than space.
					if (Convert.ToChar(txtPasswd.Trim().Substring(i, 1)) >= Convert.ToChar(33) && Convert.ToChar(txtPasswd.Trim().Substring(i, 1)) <= Convert.ToChar(47))
					{
						ac = ac + 1;
					}
					else if (Convert.ToChar(txtPasswd.Trim().Substring(i, 1)) >= Convert.ToChar(58) && Convert.ToChar(txtPasswd.Trim().Substring(i, 1)) <= Convert.ToChar(64))
					{
						ac = ac + 1;
					}
					else if (Convert.ToChar(txtPasswd.Trim().Substring(i, 1)) >= Convert.ToChar(91) && Convert.ToChar(txtPasswd.Trim().Substring(i, 1)) <= Convert.ToChar(96))
					{
						ac = ac + 1;
					}
					else if (Convert.ToChar(txtPasswd.Trim().Substring(i, 1)) >= Convert.ToChar(123) && Convert.ToChar(txtPasswd.Trim().Substring(i, 1)) <= Convert.ToChar(126))
					{
						ac = ac + 1;
					}
				}
				if (ac == 0){ return 3; } // "패스워드는 특수문자 1자 이상 포함하여야 합니다.";



			}
			return iCheck;
		}

        /// <summary>
        /// 패스워드 체크
        /// </summary>
        /// <param name="txtPasswd"></param>
        /// <returns></returns>
        public int Confirm_Pwd(int tlen, string txtPasswd)
		{
			// Same rules and codes as the other overload, but the caller passes the minimum length
			// in tlen instead of using _p_pwd_length. The trimmed text is used throughout.
			int rCheck = 0;

			int ac = 0;
			int ret = 0;

			txtPasswd = txtPasswd.Trim();
			if (txtPasswd.Length < tlen)
			{
				ret = 1;
				return ret;
			}

            //영문숫자 체크
            //숫자포함
            Regex d = new Regex("[0-9]");
			bool checkString = d.IsMatch(txtPasswd.Trim());
			if (checkString == false)
			{
				return 2;
			}

            d = new Regex("[a-zA-Z]");
			checkString = d.IsMatch(txtPasswd.Trim());
			if (checkString == false)
			{
				return 4;
			}

            //패스워드 복잡도 (기본설정 :3가지)
            if (_p_pwdcomplexity != 2)
			{
				// Codes 33–47, 58–64, 91–96 and 123–126 are the printable ASCII symbols, so one
				// such character is enough to pass.
				foreach (char c in txtPasswd)
				{
					if (c >= Convert.ToChar(33) && c <= Convert.ToChar(47))
					{
						ac = ac + 1;
					}
					else if (c >= Convert.ToChar(58) && c <= Convert.ToChar(64))
					{
						ac = ac + 1;
					}
					else if (c >= Convert.ToChar(91) && c <= Convert.ToChar(96))
					{
						ac = ac + 1;
					}
					else if (c >= Convert.ToChar(123) && c <= Convert.ToChar(126))
					{
						ac = ac + 1;
					}
				}
				if (ac == 0)
				{ ret = 3; return ret; }
			}
			return rCheck;
		}
        #endregion

        /// <summary>
        /// 쿼리 데이터프레임에서 지정된 필드들을 찾아서 암호화/복호화 일괄 수행.
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="encFields">지정된 필드명</param>
        /// <returns></returns>
        public DataTable EncryptDt(DataTable dt, params string[] encFields)
		{
			// Changes the rows in place and returns the same table. Every name in encFields must
			// be a column of dt, and each cell goes through CheckNull before Encrypt_Data. With
			// the default sRnd of 0, cells are only encrypted in full-encryption mode.
			foreach (DataRow dr in dt.Rows)
			{
				foreach (string encField in encFields)
				{
					dr[encField] = Encrypt_Data(_mADO.CheckNull(dr[encField]));
				}
			}
			return dt;
		}

		/// <summary>
		/// 쿼리 데이터프레임에서 지정된 필드들을 찾아서 암호화/복호화 일괄 수행.
		/// </summary>
		/// <param name="dt"></param>
		/// <param name="encFields">지정된 필드명</param>
		/// <returns></returns>
		public DataTable DecryptDt(DataTable dt, params string[] encFields)
		{
			// Works in place like EncryptDt, and with the default sRnd only decrypts in
			// full-encryption mode. It is the reverse of EncryptDt for the same fields.
			foreach (DataRow dr in dt.Rows)
			{
				foreach (string encField in encFields)
				{
					dr[encField] = Decrypt_Data(_mADO.CheckNull(dr[encField]));
				}
			}
			return dt;
		}
	}
}
