/*
 * Collects helpers that turn loosely formatted text into numbers, cut and pad strings by display
 * width, format numbers with fixed masks, and validate identification numbers by their check
 * digits. Most numeric converters treat null, "Null", "null", "" and " " as zero. They then pass
 * the text through GetNumber, which keeps only digits, dots and a leading minus. The SubString
 * overloads are the shared cutting routine behind SubStringI and the integer converters.
 * DataFormat is the one formatting routine behind the ComFormat, DateFormat, AcntFormat and
 * AmtFormat wrappers. The class has no fields, so every call is independent.
 */
using System;
using System.Text.RegularExpressions;

namespace NorsaRio
{
	class Mod_Method
	{
		#region 숫자 리턴
		public string GetNumber(string rev_data)
		{
			// Starts as null so the minus test below can tell that nothing has been kept yet. Text
			// with no digit, dot or minus returns null, e.g. "abc".
			string rtn = null;
			var xInt = "";

			if (rev_data == null || rev_data =="Null" || rev_data == "null" || rev_data=="" || rev_data==" ")
			{
				rtn = "0";
				return rtn;
			}

			// Keeps digits and every dot, and keeps "-" only as the first kept character. Example:
			// "-1,234.5원" gives "-1234.5", and "12-3" gives "123".
			for (int i = 0; i < rev_data.Length; i++)
			{
				xInt = rev_data.Substring(i, 1);
				if (xInt.Length > 0)
				{
                    switch (xInt)
					{
						case ".": rtn = rtn + xInt; break;
						case "-": if (rtn == null) rtn = rtn + xInt; break;
						case "0": rtn = rtn + xInt; break;
						case "1": rtn = rtn + xInt; break;
						case "2": rtn = rtn + xInt; break;
						case "3": rtn = rtn + xInt; break;
						case "4": rtn = rtn + xInt; break;
						case "5": rtn = rtn + xInt; break;
						case "6": rtn = rtn + xInt; break;
						case "7": rtn = rtn + xInt; break;
						case "8": rtn = rtn + xInt; break;
						case "9": rtn = rtn + xInt; break;
					}
				}
			}
			return rtn;
		}

		public int GetNum(object rev_data)
		{
			var rtn = 0;
			if (rev_data == null || rev_data.ToString() == "Null" || rev_data.ToString() == "null")
			{
				rev_data = 0;
			}
			if (rev_data.ToString().Trim().Length == 0)
			{
				rtn = 0;
			}
			else
			{
				// Convert.ToInt32 on a decimal rounds to the nearest even integer, so 2.5 gives 2
				// and 3.5 gives 4. Non-numeric text such as "1,000" throws here, because this
				// overload does no filtering.
				rtn = Convert.ToInt32(Convert.ToDecimal(rev_data));
			}

			return rtn;
		}

		public int GetNum(string rev_data)
		{
			var rtn = 0;

			if (rev_data == null || rev_data=="Null" || rev_data == "null" || rev_data == "" || rev_data==" ")
			{
				rev_data = "0";
			}
			if (rev_data.Length == 0)
			{
				rtn = 0;
			}
			else
			{
				// GetNumber may return null, which Convert.ToDecimal reads as 0, so "abc" yields
				// 0. Fractions round to even, as in the object overload.
				rtn = Convert.ToInt32(Convert.ToDecimal(GetNumber(rev_data)));
			}
			return rtn;
		}

		public byte GetNumB(string rev_data)
		{
			byte rtn = 0;
			if (rev_data == null || rev_data == "Null" || rev_data == "null" || rev_data == "" || rev_data == " ")
			{
				rev_data = "0";
			}

			if (rev_data.Length == 0)
			{
				rtn = 0;
			}
			else
			{
				// No filtering is done here, so the text must be a plain integer from 0 to 255, or
				// Convert.ToByte throws.
				rtn = Convert.ToByte(rev_data);
			}
			return rtn;
		}

		public string GetnumS(string rev_data)
		{
			string rtn = null;
			if (rev_data == null || rev_data == "Null" || rev_data == "null" || rev_data == "" || rev_data == " ")
			{
				rev_data = "0";
			}

			if (rev_data.Length == 0)
			{
				rtn = "0";
			}
			else
			{
				// Can return null when the text holds no digit, dot or minus.
				rtn = GetNumber(rev_data);
			}
			return rtn;
		}

		public decimal GetNumD(object rev_data)
		{
			return GetNumD(rev_data.ToString());
		}

		public decimal GetNumD(string rev_data)
		{
			decimal rtn = 0;
			string ret = null;
			if (rev_data == null || rev_data == "Null" || rev_data == "null" || rev_data == "" || rev_data == " ")
			{
				rev_data = "0";
			}

			if (rev_data.Length == 0)
			{
				ret = "0";
			}
			else
			{
				ret = GetNumber(rev_data);
			}

			// A null result from GetNumber converts to 0, so text without digits yields 0.
			rtn = Convert.ToDecimal(ret);
			return rtn;
		}

		public int GetNumI(object rev_data)
		{
			int rtn = 0;
			try
			{
				// A null argument throws on ToString, and that exception is caught and turned into
				// 0.
				rtn = GetNumI(rev_data.ToString());
			}
			catch (NullReferenceException)
			{
				rtn = 0;
			}
			return rtn;
		}

		public int GetNumI(string rev_data)
		{
			var rtn = 0;
			string temp = null;

			if (rev_data == null || rev_data == "Null" || rev_data == "null" || rev_data=="" || rev_data==" ")
			{
				rev_data = "0";
			}
			if (rev_data.Length == 0)
			{
				temp = "0";
			}
			else
			{
				temp = GetNumber(rev_data);
			}

			if (temp == null)
			{
				temp = "0";
			}
			// Cuts at the first dot, which truncates rather than rounds: "12.9" gives 12 and
			// "-3.7" gives -3. Values outside the int range throw OverflowException.
			if (temp.Contains("."))
			{
				temp = SubString(temp, 0, temp.IndexOf("."));
			}

			rtn = Convert.ToInt32(temp);
			return rtn;
		}

		public long GetNumL(string rev_data)
		{
			long rtn = 0;
			string ret = null;
			if (rev_data == null || rev_data == "Null" || rev_data == "null" || rev_data == "" || rev_data == " ")
			{
				rev_data = "0";
			}

			if (rev_data.Length == 0)
			{
				ret = "0";
			}
			else
			{
				ret = GetNumber(rev_data);
			}

			if (ret == null)
			{
				ret = "0";
			}
			// Same truncation as GetNumI, but into a long, so digit strings beyond the int range
			// still convert.
			if (ret.Contains("."))
			{
				ret = SubString(ret, 0, ret.IndexOf("."));
			}

			rtn = Convert.ToInt64(ret);
			return rtn;
		}

		public double GetNumDbl(object rev_data)
		{
			double rtn = 0;
			try
			{
				rtn = GetNumDbl(rev_data.ToString());
			}
			catch (NullReferenceException)
			{
				rtn = 0;
			}
			return rtn;
		}

		public double GetNumDbl(string rev_data)
		{
			double rtn = 0;

			if (rev_data == null || rev_data == "Null" || rev_data == "null" || rev_data == "" || rev_data == " ")
			{
				rev_data = "0";
			}

			if (rev_data.Length > 0)
			{
				GetNumber(rev_data);
			}

			// Unlike GetNumI, the fraction is kept. A null from GetNumber converts to 0.
			rtn = Convert.ToDouble(GetNumber(rev_data));
			return rtn;
		}

		public double GetNumFlt(string rev_data)
		{
			double rtn = 0;

			if (rev_data == null || rev_data == "Null" || rev_data == "null" || rev_data == "" || rev_data == " ")
			{
				rev_data = "0";
			}

			if (rev_data.Length > 0)
			{
				GetNumber(rev_data);
			}

			// The value is parsed as a float before widening to double, so it carries float
			// precision; "0.1" comes back as about 0.100000001490116.
			rtn = Convert.ToSingle(GetNumber(rev_data));
			return rtn;
		}
		#endregion

		#region 문자열 잘라주기

		public int SubStringI(string ori, int from)
		{
			var temp = "";
			// An empty cut result becomes 0 instead of making Convert.ToInt32 throw.
			temp = SubString(ori, from);

			if (temp.Trim().Length == 0)
			{
				temp = "0";
			}

			return Convert.ToInt32(temp);
		}

		public int SubStringI(string ori, int from, int to)
		{
			var temp = "";
			temp = SubString(ori, from, to);

			if (temp.Trim().Length == 0)
			{
				temp = "0";
			}
			return Convert.ToInt32(temp);
		}

        /// object 자료를 받아서 string으로 변환
        public string SubString(object ori, int from)
        {
            var temp = "";
            // A to of 0 means cut through to the end of the string.
            temp = SubString(ori, from, 0);
            return temp;
        }

        public string SubString(object ori, int from, int to)
        {
            var temp = "";
            // Only int, short, double, decimal and string are handled, and any other type returns
            // an empty string.
            if (ori.GetType() == typeof(int)) { temp = SubString(Convert.ToString((int)ori), from, to); }
            else if (ori.GetType() == typeof(short)) { temp = SubString(Convert.ToString((short)ori), from, to); }
            else if (ori.GetType() == typeof(double)) { temp = SubString(Convert.ToString((double)ori), from, to); }
            else if (ori.GetType() == typeof(decimal)) { temp = SubString(Convert.ToString((decimal)ori),from,to); }
            else if (ori.GetType() == typeof(string)) { temp = SubString(ori.ToString(), from, to); }
            return temp;
        }



        /// <summary>
        /// 문자열의 앞에서부터 자르는 함수
        /// </summary>
        /// <param name="ori">자를 원본 문자열</param>
        /// <param name="from">몇번째 문자부터 자를지 숫자로 나타냄(1부터)</param>
        public string SubString(string ori, int from)
		{
            var temp = "";
            // Passes 0 as the length, which the three-argument overload reads as the rest of the
            // string.
            temp = SubString(ori, from, 0);

            return temp;
		}

		/// <summary>
		/// 문자열을 앞에서부터 자르는 함수
		/// </summary>
		/// <param name="ori">자를 원본 문자열</param>
		/// <param name="from">m번째 문자부터 자를지 숫자로 나타냄(1부터)</param>
		/// <param name="to">m번째 부터 n수만큼을 잘라냄</param>
		/// <returns></returns>
		public string SubString(string ori, int from, int to)
		{
			var temp = "";

			try
			{
				// from is used as a zero-based index on the trimmed text, and to is a length,
				// where 0 means the rest. Example: SubString("abcdef", 4, 5) throws inside
				// Substring. The handler then clamps from, sees 6 > 4 and returns "ef", dropping
				// the requested length.
				temp = ori.Trim();
                if(to != 0 && ori.Length > to ) { temp = temp.Substring(from, to); }
                else { temp = temp.Substring(from); }
			}
			catch (ArgumentOutOfRangeException)
			{
				// A negative start is clamped to 0, and a start at or past the end returns an
				// empty string.
				if (from < 0) { from = 0; }
                if (temp.Length <= from) { return string.Empty; }

				return SubString(temp, from);
			}

			return temp;
		}

		/// <summary>
		/// 문자열의 오른쪽에서부터 자르는 함수
		/// </summary>
		/// <param name="ori">자를 원본 문자열</param>
		/// <param name="length">좌측에서부터 자를길이</param>
		public string Right(string ori, int length)
		{
			try
			{
                // A length longer than the text returns the whole text, e.g. Right("abc", 5) is
                // "abc". A negative length lands in the handler and returns an empty string.
                if (ori.Length < length) { return ori; }

                return ori.Substring(ori.Length - length, length);
            }
			catch (ArgumentOutOfRangeException) 
			{
				return string.Empty; 
			}
		}

		/// <summary>
		/// 문자열을 왼쪽부터 출력되도록 num만큼의 길이 (한글은 2바이트)를 자름
		/// </summary>
		/// <param name="s">바꿀 문자열</param>
		/// <param name="num">길이</param>
		/// <param name="isLog">숨길로그 해당여부</param>
		public string L_Str(string s, int num, bool isLog = false)
		{
			int bk = 0;
			int jj = 0;
			int ss = 0;
			string st = "";

			s = s.Replace("\r\n", "");

			// Characters above 'z' count two columns, others one, and jj counts the wide ones. The
			// loop stops once the width reaches num. Example: "가나abc" with num 5 counts 2, 4, 5
			// with jj = 2. After padding, the cut of 5 − 2 = 3 characters gives "가나a".
			for (bk = 0; bk < s.Length; bk++)
			{
				if (ss >= num) break;
				if (Convert.ToChar(s.Substring(bk, 1)) > 'z')
				{
					jj++;
				}
				ss = ss + (Convert.ToChar(s.Substring(bk, 1)) > 'z' ? 2 : 1);

                // In log mode, each non-space character visited after the width reaches 4000
                // shortens s by two characters.
                if (isLog && ss >= 4000 && s.Substring(bk, 1) != " ") 
                {
                    s = s.Substring(0, s.Length - 2);
                }
            }

			string ajNull = "";
			// Padding with num spaces guarantees the string is long enough for the cut, so short
			// input comes back space-filled to the right.
			st = s.Trim() + ajNull.PadLeft(num, ' ');
			st = st.Substring(0, num - jj); //2바이트글자 내용 num길이만큼

			return st;
		}

		/// <summary>
		/// 문자열을 오른쪽에서부터 출력되도록 num만큼의 길이 (한글은 2바이트)를 자름
		/// </summary>
		/// <param name="s">출력할 문자열</param>
		/// <param name="num">길이</param>
		public string R_Str(string s, int num)
		{
			int bk = 0;
			int jj = 0;
			int ss = 0;
			string st = "";

			s = s.Replace("\r\n", "");

			// Same width counting as L_Str, but from the last character backwards. Example:
			// "abc가나" with num 5 counts 2, 4, 5 with jj = 2, and the last 3 characters "c가나" are
			// kept.
			for (bk = s.Length - 1; bk >= 0; bk--)
			{
				if (ss >= num) break;
				if (Convert.ToChar(s.Substring(bk, 1)) > 'z') { jj++; }
				ss += (Convert.ToChar(s.Substring(bk, 1)) > 'z' ? 2 : 1);
			}

			string ajNull = "";
			// Spaces are padded on the left so short input ends up right-aligned.
			st = ajNull.PadLeft(num, ' ') + s.Trim();
			st = st.Substring(st.Length - (num - jj));

			return st;
		}

		/// <summary>
		/// 문자열의 길이를 의미 길이만큼으로 만드는 함수
		/// </summary>
		/// <param name="inStr">원본 문자열</param>
		/// <param name="tLen">문자열 'sStr'이 몇번이나 반복될지를 정함</param>
		/// <param name="sStr">채워질 문자열 단위</param>
		/// <param name="eStr">마지막 부족할 시, 영문자가 아닌 문자가 사용될때 채워질 문자</param>
		public string F_Str(string inStr, int tLen, string sStr, string eStr) //S는 채울 문자열, E는 마지막 부족할 시, 채워질 문자열
		{
			string dex = "";
			string dex2 = "";
			string out1 = "";

			int i = 0;

			// dex only supplies a length, inStr.Length times sStr.Length. The result is inStr plus
			// eStr repeated tLen minus that length times, or no times when that is not positive.
			// Example: "ab", tLen 5, sStr "x", eStr "-" gives "ab---".
			for (i = 0; i < inStr.Length; i++) { dex = dex + sStr; }
			for (i = tLen; i > dex.Length; i--)
			{
				dex2 = dex2 + eStr;
			}

			out1 = string.Format("{0}{1}", inStr, dex2);
			return out1;
		}
		#endregion

		/// <summary>
		/// 특정문자[. - / :]를 제거한 문자열을 리턴한다.
		/// </summary>
		/// <param name="Tstr"></param>
		/// <returns></returns>
		public string MTrim(string Tstr)
		{
			string rtn = "";

			// Also removes underscores and commas, besides the characters listed in the summary.
			rtn = Tstr.Trim().Replace("-", "").Replace(":", "")
				 .Replace("/", "").Replace(".", "").Replace("_", "").Replace(",", "");
			return rtn;
		}

		#region 형식지정
		public string DataFormat(string rev_data, int opt_Value, int dec = 0)
		{
			string rtn = null;

			// Null-like input becomes an empty string, so the result is "" rather than a formatted
			// zero.
			if (rev_data == null ||
				rev_data == "Null" ||
				rev_data == "null" ||
				rev_data == "" ||
				rev_data == " ")
			{
				rev_data = "";
			}

			if (rev_data.Length == 0)
			{
				rtn = "";
			}
			else
			{
				//0:사번 - 1:일자 2:계정 3:금액 4:년월
				switch (opt_Value)
				{
					// '#' placeholders fill from the right, and leading zeros are dropped.
					// Example: "1234567890" gives "123456-7890".
					case 0: rtn = string.Format("{0:######-####}", GetNumD(rev_data)); break;
					case 1:
						if (dec == 0) { rtn = string.Format("{0:####-##-##}", GetNumD(rev_data)); }
						else if (dec == 1) { rtn = string.Format("{0:####년 ##월 ##일}", GetNumD(rev_data)); }
						else if (dec == 2) { rtn = string.Format("{0:####/##/##}", GetNumD(rev_data)); }
                        // A zero value formats to just the literal separators, e.g. "--", so that
                        // case is blanked.
                        if (rtn == "--" || rtn == "//") { rtn = ""; }
						break;
					case 2: rtn = string.Format("{0:########-####}", GetNumD(rev_data)); break;
					case 3:
						// Example: "1234567" with dec 0 gives "1,234,567", and dec 5 gives plain
						// digits without grouping. A dec value not listed leaves the result null.
						if (dec == 0) { rtn = string.Format("{0:###,##0}", GetNumD(rev_data)); }
						else if (dec == 1) { rtn = string.Format("{0:###,##0.#}", GetNumD(rev_data)); }
						else if (dec == 2) { rtn = string.Format("{0:###,##0.##}", GetNumD(rev_data)); }
						else if (dec == 3) { rtn = string.Format("{0:###,##0.###}", GetNumD(rev_data)); }
						else if (dec == 4) { rtn = string.Format("{0:###,##0.####}", GetNumD(rev_data)); }
						else if (dec == 5) { rtn = string.Format("{0:##########}", GetNumD(rev_data)); }
						break;
					case 4:
						if (dec == 0) { rtn = string.Format("{0:####-##}", GetNumD(rev_data)); }
						else if (dec == 1) { rtn = string.Format("{0:####년 ##월}", GetNumD(rev_data)); }
						break;
					case 5: rtn = string.Format("{0:######-#######}", GetNumD(rev_data)); break;
					case 6: rtn = string.Format("{0:##:##}", GetNumD(rev_data)); break;
					case 7:
                        // Chooses the mask by trimmed length: 13 characters use the 6-7 split, 10
                        // use 3-2-5, and anything else is returned as given.
                        if (rev_data.Trim().Length == 13)
                        {
                            rtn = string.Format("{0:######-#######}", GetNumD(rev_data));
                        }
                        else if (rev_data.Trim().Length == 10)
                        {
                            rtn = string.Format("{0:###-##-#####}", GetNumD(rev_data));
                        }
                        else
                        {
                            rtn = rev_data;
                        }
                        break;
					case 8: rtn = string.Format("{0:######-##-####}", GetNumD(rev_data)); break;

				}
			}

			// An opt_Value with no case returns null.
			return rtn;
		}

        /// <summary>
        /// 사번표시
        /// </summary>
        /// <param name="rev_data"></param>
        /// <returns></returns>
        public string ComFormat(string rev_data)
        {
            return DataFormat(rev_data, 0, 0);
        }

        /// <summary>
        /// 일자 표시
        /// </summary>
        /// <param name="rev_data"></param>
        /// <returns></returns>
        public string DateFormat(string rev_data)
        {
            return DataFormat(rev_data, 1, 0);
        }

        /// <summary>
        /// 계정 표시
        /// </summary>
        /// <param name="rev_data"></param>
        /// <returns></returns>
        public string AcntFormat(string rev_data)
        {
            return DataFormat(rev_data, 2, 0);
        }

        /// <summary>
        /// 금액 표시
        /// </summary>
        /// <param name="rev_data"></param>
        /// <returns></returns>
        public string AmtFormat(string rev_data)
        {
            return DataFormat(rev_data, 3, 0);
        }

        /// <summary>
        /// 금액 표시(소수점 표시 숫자)
        /// </summary>
        /// <param name="rev_data"></param>
        /// <param name="dec"></param>
        /// <returns></returns>
        public string AmtFormat(string rev_data, int dec)
        {
            return DataFormat(rev_data, 3, dec);
        }
        #endregion


        /// <summary>
        /// 해당 문자열이 숫자인지 체크
        /// </summary>
        /// <param name="inputData">체크할 문자</param>
        /// <returns></returns>
        public bool IsNumeric(string inputData)
		{
			// Commas are removed first, so "1,234" counts as numeric. Empty input returns false
			// because the loop never runs.
			inputData = inputData.Replace(",", "");

			string checkData = inputData.Trim();
			bool rtn = false;
			int ac = 0;

			for (int i = 0; i < checkData.Length; i++)
			{
                // Each character must be a digit, a dot or a minus, in any position, so "1-2"
                // passes. More than one dot fails afterwards.
                if(Char.IsNumber(checkData, i))
				{
					rtn = true;
				}
				else if (checkData.Substring(i, 1) == ".")
				{
					rtn = true;
					ac = ac + 1;
				}
				else if (checkData.Substring(i, 1) == "-")
				{
					rtn = true;
				}
				else
				{
					rtn = false;
					break;
				}
			}

			if (ac > 1)
			{
				rtn = false;
			}

			return rtn;
		}

		/// <summary>
		/// Init File 디코드
		/// </summary>
		/// <param name="str">해독할 코드</param>
		public string Ini_Decode(string str)
		{
			string rtn = "";
			// Each three-character group is read as a number. The group's 1-based position is
			// subtracted, and the result becomes one character. The input length should be a
			// multiple of 3.
			for (int i = 0; i < str.Length; i += 3)
			{
				rtn = rtn + Convert.ToChar((GetNum(str.Trim().Substring(i, 3)) - ((i + 3) / 3)));
			}
			return rtn;
		}

        /// <summary>
        /// 주민번호 유호성 체크 2006.9.8
        /// 1.숫자형식 2.1900~2100년대 3.1~12월 체크 4.1~31 체크
        /// </summary>
        public bool PersonNo_Check(string pJuno)
        {
            // Requires 13 characters: six digits, a 1–4 marker, then six digits. Markers 1–2 put
            // the first two digits in the 1900s and 3–4 in the 2000s. The month must be 1–12 and
            // the day 1–31, without checking days per month.
            string juNo = pJuno.Trim();
            if (pJuno.Trim().Length != 13)
            {
                return false;
            }

            string pattern = @"\d{6}[1234]\d{6}";
            if (!Regex.Match(juNo, pattern, RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace).Success)
            {
                return false;
            }

            string YY = (juNo[6] <= '2' ? "19" + juNo.Substring(0, 2) : "20" + juNo.Substring(0, 2));
            string MM = juNo.Substring(2, 2);
            string DD = juNo.Substring(4, 2);

            int nYY, nMM, nDD;
            try
            {
                nYY = Int32.Parse(YY); nMM = Int32.Parse(MM); nDD = Int32.Parse(DD);
                if (nYY < 1900 || nYY > 2100 || nMM < 1 || nMM > 12 || nDD < 1 || nDD > 31)
                    throw new Exception("잘못된 날짜 표현입니다.");
            }

            catch
            {
                return false;
            }
            int[] jumin = new int[13];
            for (int i = 0; i < jumin.Length; i++) jumin[i] = Int32.Parse(juNo[i].ToString());

            int multisum = 0;
            int[] temp = new int[12] { 2, 3, 4, 5, 6, 7, 8, 9, 2, 3, 4, 5 };

            // Weights 2–9 then 2–5 are multiplied into the first 12 digits and summed. The check
            // digit is (11 − sum mod 11) mod 10, so remainder 1 needs 0 and remainder 0 needs 1.
            for (int i = 0; i < 12; i++) multisum += (jumin[i] *= temp[i]);
            return ((11 - (multisum % 11)) % 10 == jumin[12]);

        }

        /// <summary>
        /// 사업자 번호 체크
        /// </summary>
        public bool BusinessNo_Check(string str)

        {
            int i, iCheckValue = 0;
            string tempStr = "";

            // Hyphens are stripped first. A 12-character string passes the first test but fails
            // the second, so only 10 numeric characters are accepted.
            str = str.Trim().Replace("-", "");

            if (str.Trim().Length != 12 && str.Trim().Length != 10) { return false; }
            if (!IsNumeric(str) || str.Trim().Length != 10) { return false; }

            // The first eight digits are weighted 1,3,7,1,3,7,1,3. The ninth digit times five is
            // split into tens and ones, so a 9 gives 45 and adds 4 + 5. The check is (10 − sum mod
            // 10) mod 10 against the tenth digit.
            for (i = 0; i < 8; i++) { iCheckValue = iCheckValue + Convert.ToInt32(str.Substring(i, 1)) * Convert.ToInt32("13713713".Substring(i, 1)); }
            tempStr = String.Format("{0:00}", Convert.ToInt32(str.Substring(8, 1)) * 5);
            iCheckValue = iCheckValue + Convert.ToInt32(tempStr.Substring(0, 1)) + Convert.ToInt32(tempStr.Substring(1, 1));
            iCheckValue = (10 - iCheckValue % 10) % 10;

            if (iCheckValue == Convert.ToInt32(str.Substring(9, 1)))
            {
                return true;
            }
            return false;
        }
    }
}
