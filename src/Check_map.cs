/*
 * Checks a comma-separated map-number file line by line, logs every problem through LogInfo, and
 * keeps the frame corner coordinates of each accepted record in the map-info dictionary of
 * PROCINFO. Check_map_Exec finds the file through the "map" exec-info entry and checks its name.
 * It then reads the file with CF2InfoFileInput and passes each split line to CheckChizuJouhou,
 * while it updates the progress form and watches the cancel flag. CheckChizuJouhou checks fields 0
 * to 12 for presence and format, then the date pairs from field 13 on. It then compares the frame
 * side lengths against the scale for the header's geodetic setting. A record is added to the
 * dictionary only when no counted error was found, and the number of records read is written back
 * into the exec info.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using System.IO;

namespace FormatChecker
{
	/// <summary>
	/// Every member is static, so calls share the file path field, and each run of Check_map_Exec
	/// overwrites it.
	/// </summary>
	public class Check_map
	{
		private static string Extension = "map";			// Extensionに対応するファイル
		/// <summary>
		/// Index of the first date field; fields 0 to 12 are fixed, so a record needs at least 13
		/// fields.
		/// </summary>
		private const int MaxItem = 13;

		// 1:調査年月
		// 2:測図年月


		/* 実施区分リスト */
		static List<string> JisshiKubunList = new List<string>
		{
			"1", "2", "3", "4", "5", "6"
		};

		/* 地図新旧区分リスト */
		static List<string> ChizuShinKyuuKubunList = new List<string>
		{
			"1", "2"
		};

		public Check_map()
		{
		}

		/// <summary>
		/// Set by Check_map_Exec before the file is checked; being static, it holds the path of the
		/// latest run.
		/// </summary>
		static string m_strFilePath;

		/*==============================================================================*/
		/*「check_map」実行指示メソッド													*/
		/*==============================================================================*/
		public static int Check_map_Exec(ref PROCINFO objProcInfo)
		{
			int iRet = 0;

			// Without a "map" entry in the exec-info dictionary nothing is checked and 0 is
			// returned, the same value as a completed run.
			if (!objProcInfo.m_objExecInfoDic.ContainsKey(Extension))
			{
				return iRet;
			}

			/* 実行情報 */
			EXECINFO objExecInfo = objProcInfo.m_objExecInfoDic[Extension];

			/* ファイルパス生成 */
			m_strFilePath = Path.Combine(objProcInfo.m_strBasePath, objExecInfo.m_strFileName);

			/* ファイル存在チェック */
			/* 処理の流れは内容チェックの流れだが地図の場合だけは異なる為ここでチェック */
			if (!File.Exists(m_strFilePath))
			{
				// A missing file is not logged here and returns 0, so the record count in the exec
				// info is left as it was.
				return 0;
			}

			/* ファイル命名チェック */
			iRet = CheckComFunc.IsFileNameCheck(m_strFilePath);
			// A result of 1 logs a naming error; the folder-name comparison runs only when the
			// name passed the first check, so at most one naming error is logged, and processing
			// goes on in both cases.
			if (iRet == 1)
			{
				/* エラーログ出力 */
				LogInfo.LogWrite(LogInfo.InspNo.ファイル命名規則チェック, LogInfo.ErrorKind.エラー, Extension, 0,
					"ファイル名", LogInfo.ErrMess.ファイル名が指定様式と異なります,
					"");
			}
			/* ファイル名がフォルダ名と一致するかチェック */
			else
			{
				if (!CheckComFunc.IsFileNameSameCheck(Extension, objProcInfo))
				{
					/* エラーログ出力 */
					LogInfo.LogWrite(LogInfo.InspNo.ファイル命名規則チェック, LogInfo.ErrorKind.エラー, Extension, 0,
						"ファイル名", LogInfo.ErrMess.ファイル名が指定様式と異なります,
						"");
				}
			}

			/* インスタンス化 */
			CF2InfoFileInput objFileInput = new CF2InfoFileInput();

			/* 行数取得 */
			int iMaxLine = objFileInput.GetLineNo(m_strFilePath);

			/* プログレスバー初期化 */
			CheckComFunc.ProgressFormUpdate("地図番号情報チェック中", 1, iMaxLine, CheckDefine.m_objBgw);

			/* ファイルオープン */
			int iRtn = objFileInput.Open(m_strFilePath);

			/* ファイルオープンエラー */
			if (iRtn < 0)
			{
				/* エラーログ出力 */
				LogInfo.LogWrite(LogInfo.InspNo.ファイル存在チェック, LogInfo.ErrorKind.エラー, Extension, 0,
					"ファイル", LogInfo.ErrMess.ファイルオープン異常,
					"");
				// An open failure is logged and returns 0, the same value as a missing file, and
				// no record count is written back.
				return 0;
			}
			/* 初期化 */
			objFileInput.Initialize();


			// iRet still holds the file-name check result, so it is reset; from here it stays 0
			// unless a read fails.
			iRet = 0;
			String sBuf = "";

			/* レコード数カウンター */
			int iCnt = 0;

			/* 全部回す */
			while (true)
			{
				/* 処理中止指示 */
				if (CheckDefine.m_bExecCancelFlag)
				{
					// A cancel request leaves the loop between records; the records read so far
					// are still counted and written back below.
					break;
				}

				/* １行で取得 */
				iRtn = objFileInput.Read(out sBuf);
				// A negative Read result logs a read error, closes the file and ends with -1,
				// after the count is stored.
				if (iRtn < 0)
				{
					/* エラーログ出力 */
					LogInfo.LogWrite(LogInfo.InspNo.ファイル存在チェック, LogInfo.ErrorKind.エラー, Extension, 0,
						"ファイル", LogInfo.ErrMess.ファイルリード異常,
						"");

					/* クローズ */
					objFileInput.Close();

					iRet = -1;
					break;
				}
				/* EOF */
				if (iRtn == 0)
				{
					// Read returns 0 at end of file.
					break;
				}

				/* 項目ごとに区切る */
				string[] arrItems = sBuf.Split(',');

				/* ↓ここから中身チェック */
				CheckChizuJouhou(ref objProcInfo, objFileInput, arrItems);

				/* レコードをカウント */
				iCnt += 1;

				/* プログレスバー処理 */
				CheckComFunc.ProgressFormUpdate("地図番号情報チェック中", objFileInput.RecordNum, iMaxLine, CheckDefine.m_objBgw);
			}

			/* データ行数格納 */
			objExecInfo.m_iDataCnt = iCnt;

			/* 結果を格納 */
			objProcInfo.m_objExecInfoDic[Extension] = objExecInfo;

			/* クローズ */
			objFileInput.Close();

			// 0 after a finished or cancelled pass, -1 after a read error.
			return iRet;
		}

		/*==============================================================================*/
		/*「地図情報」チェック															*/
		/*==============================================================================*/
		private static int CheckChizuJouhou(ref PROCINFO objProcInfo, CF2InfoFileInput objFileInput, string[] items)
		{
			// Returns 1 for a record with too few fields, otherwise iErr. iErr counts missing or
			// mistyped map number, scale and coordinates and a duplicate map number, or is set to
			// 1 by a frame size error. Problems logged for fields 10 to 12, the dates, the map
			// number against the scale or the geodetic mismatch leave it at 0.
			int iNum;

			int iErr;

			int i;

			/* 項目数エラーチェック */
			iNum = items.GetLength(0) - 1;

			// iNum is the last index, so a 13-field line gives 12. Fewer than 13 fields are logged
			// and return 1 before any field is read, which keeps items[0] to items[12] in range
			// below. A CheckComFunc.mod result of 1 is also logged, but the record is still
			// checked.
			if (iNum < 12 || CheckComFunc.mod(iNum) == 1)
			{
				/* 項目数不正ログ */
				LogInfo.LogWrite(LogInfo.InspNo.ファイル形式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum,
					"", LogInfo.ErrMess.記録されている項目数が正しくありません,
					"");

				if (iNum < 12)
				{
					return 1;
				}
			}

			/* 地図番号・縮尺・実施区分・地図の新旧区分を格納する */

			String strYear, strMonth;

			//項目書式チェック
			iErr = 0; // メッセージ生成用

			// Z is the lower left corner (fields 2 and 3), Y the upper left (4 and 5), V the upper
			// right (6 and 7) and W the lower right (8 and 9); each stays 0 when its field is
			// empty.
			double dZX = 0;
			double dZY = 0;

			double dYX = 0;
			double dYY = 0;

			double dWX = 0;
			double dWY = 0;

			double dVX = 0;
			double dVY = 0;

			// 地図番号
			string sMapNo = "";

			// エラーメッセージ用(地図番号)
			string sErrMapNoMes = string.Format("[地図番号 \"{0}\"]", items[0]);

			///////////////////////////////////////////////////////
			// c=0.地図番号
			///////////////////////////////////////////////////////
			int c = 0;

			// データ存在チェック
			if (items[c].Equals(""))
			{
				/* 地図番号 */
				LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum,
					"地図番号", LogInfo.ErrMess.データが格納されていません,
					sErrMapNoMes);
				iErr++;
			}

			// 全角チェック
			if (!CheckComFunc.IsZenkaku(items[c]))
			{
				LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum,
					"地図番号", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります,
					sErrMapNoMes);
				iErr++;
			}
			// 格納
			else
			{
				sMapNo = items[c];
				// The dictionary holds numbers stored by earlier records, so a repeated number
				// increments iErr without a log line and is never stored again; the first
				// occurrence stays.
				if (objProcInfo.m_objMapInfoDic.ContainsKey(sMapNo))
				{
					iErr++;
				}
			}

			///////////////////////////////////////////////////////
			// c=1.縮尺
			///////////////////////////////////////////////////////
			c = 1;
			// Stays 0 when the scale is missing or invalid, and a zero or negative scale also
			// skips the frame size check, which needs iScale > 0.
			int iScale = 0;

			// データ存在チェック
			if (items[c].Equals(""))
			{
				/* 縮尺 */
				LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum,
					"縮尺", LogInfo.ErrMess.データが格納されていません,
					sErrMapNoMes);
				iErr++;
			}
			// 整数チェック
			else if (!CheckComFunc.IsNumber(items[c]) || !Int16.TryParse(items[c], out _))
			{
				LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum,
					"縮尺", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります,
					sErrMapNoMes);
				iErr++;
			}
			else
			{
				// short に収まらない値は上の整数チェックで型違いとしてある
				iScale = Int16.Parse(items[c]);

				// The map number format depends on the scale, so it is checked only when both
				// fields passed, after conversion to half-width; a mismatch is logged but does not
				// add to iErr.
				if (sMapNo != "")
				{
					string sMapNoHan = CheckComFunc.ToHankaku(sMapNo);
					if (!CheckComFunc.MapNoCheck(iScale, sMapNoHan))
					{
						LogInfo.LogWrite(LogInfo.InspNo.地図番号書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum,
							"地図番号", LogInfo.ErrMess.地図番号の書式が正しくありません,
							sErrMapNoMes);
					}
				}
			}

			///////////////////////////////////////////////////////
			// c=2.図郭左下Ｘ座標
			///////////////////////////////////////////////////////
			c = 2;
			// データ存在チェック
			if (items[c].Equals(""))
			{
				LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum,
					"図郭左下Ｘ座標", LogInfo.ErrMess.データが格納されていません,
					sErrMapNoMes);
				// An empty coordinate keeps its 0, and the frame size check below still runs with
				// that 0.
				iErr++;
			}
			// 実数チェック
			else
			{
				// (チェック：書式のみ)
				if (!CheckComFunc.IsFloatNumber(items[c], 10, 3))
				{
					LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum,
						"図郭左下Ｘ座標", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります,
						sErrMapNoMes);
					iErr++;
				}

				// Parsed even after a format error, so the size check uses whatever TryParse
				// yields, which is 0 when it fails.
				double.TryParse(items[c], out dZX);
			}

			///////////////////////////////////////////////////////
			// c=3.図郭左下Ｙ座標
			///////////////////////////////////////////////////////
			c = 3;
			// データ存在チェック
			if (items[c].Equals(""))
			{
				LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum,
					"図郭左下Ｙ座標", LogInfo.ErrMess.データが格納されていません,
					sErrMapNoMes);
				iErr++;
			}
			// 実数チェック
			else
			{			// (チェック：書式のみ)
				if (!CheckComFunc.IsFloatNumber(items[c], 10, 3))
				{
					LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum,
						"図郭左下Ｙ座標", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります,
						sErrMapNoMes);
					iErr++;
				}
				double.TryParse(items[c], out dZY);
			}

			///////////////////////////////////////////////////////
			// c=4.図郭左上Ｘ座標
			///////////////////////////////////////////////////////
			c = 4;

			// データ存在チェック
			if (items[c].Equals(""))
			{
				LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum,
					"図郭左上Ｘ座標", LogInfo.ErrMess.データが格納されていません,
					sErrMapNoMes);
				iErr++;
			}
			// 実数チェック
			else
			{
				// (チェック：書式のみ)
				if (!CheckComFunc.IsFloatNumber(items[c], 10, 3))
				{
					LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum,
						"図郭左上Ｘ座標", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります,
						sErrMapNoMes);
					iErr++;
				}
				double.TryParse(items[c], out dYX);
			}

			///////////////////////////////////////////////////////
			// c=5.図郭左上Ｙ座標
			///////////////////////////////////////////////////////
			c = 5;
			// データ存在チェック
			if (items[c].Equals(""))
			{
				LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum,
					"図郭左上Ｙ座標", LogInfo.ErrMess.データが格納されていません,
					sErrMapNoMes);
				iErr++;
			}
			// 実数チェック
			else
			{			// (チェック：書式のみ)
				if (!CheckComFunc.IsFloatNumber(items[c], 10, 3))
				{
					LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum,
						"図郭左上Ｙ座標", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります,
						sErrMapNoMes);
					iErr++;
				}
				double.TryParse(items[c], out dYY);
			}

			///////////////////////////////////////////////////////
			// c=6.図郭右上Ｘ座標
			///////////////////////////////////////////////////////
			c = 6;
			// データ存在チェック
			if (items[c].Equals(""))
			{
				LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum,
					"図郭右上Ｘ座標", LogInfo.ErrMess.データが格納されていません,
					sErrMapNoMes);
				iErr++;
			}
			// 実数チェック
			else
			{			// (チェック：書式のみ)
				if (!CheckComFunc.IsFloatNumber(items[c], 10, 3))
				{
					LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum,
						"図郭右上Ｘ座標", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります,
						sErrMapNoMes);
					iErr++;
				}
				double.TryParse(items[c], out dVX);
			}
			///////////////////////////////////////////////////////
			// c=7.図郭右上Ｙ座標
			///////////////////////////////////////////////////////
			c = 7;
			// データ存在チェック
			if (items[c].Equals(""))
			{
				LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum,
					"図郭右上Ｙ座標" , LogInfo.ErrMess.データが格納されていません,
					sErrMapNoMes);
				iErr++;
			}
			// 実数チェック
			else
			{			// (チェック：書式のみ)
				if (!CheckComFunc.IsFloatNumber(items[c], 10, 3))
				{
					LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum,
						"図郭右上Ｙ座標", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります,
						sErrMapNoMes);
					iErr++;
				}
				double.TryParse(items[c], out dVY);
			}

			///////////////////////////////////////////////////////
			// c=8.図郭右下Ｘ座標
			///////////////////////////////////////////////////////
			c = 8;
			// データ存在チェック
			if (items[c].Equals(""))
			{
				LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum,
					"図郭右下Ｘ座標", LogInfo.ErrMess.データが格納されていません,
					sErrMapNoMes);
				iErr++;
			}
			// 実数チェック
			else
			{			// (チェック：書式のみ)
				if (!CheckComFunc.IsFloatNumber(items[c], 10, 3))
				{
					LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum,
						"図郭右下Ｘ座標", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります,
						sErrMapNoMes);
					iErr++;
				}
				double.TryParse(items[c], out dWX);
			}
			///////////////////////////////////////////////////////
			// c=9.図郭右下Ｙ座標
			///////////////////////////////////////////////////////
			c = 9;
			// データ存在チェック
			if (items[c].Equals(""))
			{
				LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum,
					"図郭右下Ｙ座標", LogInfo.ErrMess.データが格納されていません,
					sErrMapNoMes);
				iErr++;
			}
			// 実数チェック
			else
			{			// (チェック：書式のみ)
				if (!CheckComFunc.IsFloatNumber(items[c], 10, 3))
				{
					LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum,
						"図郭右下Ｙ座標", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります,
						sErrMapNoMes);
					iErr++;
				}
				double.TryParse(items[c], out dWY);
			}

			///////////////////////////////////////////////////////
			// (10)実施機関名
			///////////////////////////////////////////////////////
			c = 10;
			// データ存在チェック
			if (items[c].Equals(""))
			{
				// Fields 10 to 12 only log; none of them touches iErr, so they never keep a record
				// out of the dictionary.
				LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum,
					"実施機関名", LogInfo.ErrMess.データが格納されていません,
					sErrMapNoMes);
			}
			

			//////////////////////////////////////////////////////
			// (11)実施区分
			//////////////////////////////////////////////////////
			c = 11;
			int iKubun = 0;
			// データ存在チェック
			if (items[c].Equals(""))
			{
				LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum,
					"実施区分", LogInfo.ErrMess.データが格納されていません,
					sErrMapNoMes);
			}
			// 整数チェック
			else if (!Int32.TryParse(items[c], out iKubun))
			{
				LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum,
					"実施区分", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります,
					sErrMapNoMes);
			}
			// 範囲チェック
			else if (!JisshiKubunList.Contains(items[c]))
			{
				// The range test compares text, not the parsed number, so "01" passes TryParse but
				// is not in the list and is logged as out of range.
				LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum,
					"実施区分", LogInfo.ErrMess.記録されている値が指定範囲外です,
					sErrMapNoMes);
			}

			//////////////////////////////////////////////////////
			// (12)地図番号の新旧区分
			//////////////////////////////////////////////////////
			c = 12;

			// Stays empty unless field 12 parses as an integer; it then holds the raw text even
			// when outside the list, and only the values "1" and "2" match the geodetic checks
			// below.
			string strMapNoKubun = "";

			// データ存在チェック
			if (items[c].Equals(""))
			{
				LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum,
					"地図番号の新旧区分", LogInfo.ErrMess.データが格納されていません,
					sErrMapNoMes);
			}
			// 整数チェック
			else if (!Int32.TryParse(items[c], out iKubun))
			{
				LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum,
					"地図番号の新旧区分", LogInfo.ErrMess.記録されている値が指定のデータ型と異なります,
					sErrMapNoMes);
			}
			// 範囲チェック
			else
			{
				strMapNoKubun = items[c];

				if (!ChizuShinKyuuKubunList.Contains(items[c]))
				{
					LogInfo.LogWrite(LogInfo.InspNo.データ範囲チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum,
						"地図番号の新旧区分", LogInfo.ErrMess.記録されている値が指定範囲外です,
						sErrMapNoMes);
				}
			}

			///////////////////////////////////////////////////////
			// ==以降26項目目まで 調査年月・測図年月 総数11項目==
			///////////////////////////////////////////////////////
			int iTextNum = 1;
			// Fields from index 13 onward come in pairs, survey month at i and drawing month at
			// i+1; the step of 2 keeps each pair together. With iNum = 15 the loop visits i = 13
			// and 15, and the second pass stops at the break because index 16 does not exist.
			for (i = MaxItem; i <= iNum; i += 2)		// 2ずつカウントしていること注意
			{
				/////////////
				// 調査年月(11回)
				/////////////
				c = i;

				// bErrFlag marks a value that already got its verdict: a type error, or a
				// six-character numeric value that went through the calendar check. Any other
				// non-empty value, such as five characters or six with a non-digit, gets the
				// generic date format error below.
				Boolean bErrFlag = false;
				string str;
				// 名称+通し番号生成
				str = string.Format("調査年月({0})", iTextNum.ToString());

				// 調査年月　全角チェック
				if (!CheckComFunc.IsZenkaku(items[c]))
				{
					LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum,
						str, LogInfo.ErrMess.記録されている値が指定のデータ型と異なります,
						sErrMapNoMes);
					bErrFlag = true;
				}
				// 日付　全角６文字(yyyymm)の場合
				else if (items[c].Length == 6)
				{
					// The value is narrowed before splitting, so full-width digits reach IsNumber
					// as ASCII; the first four characters are the year and the next two the month,
					// joined as yyyy/mm for DateCheckSeireki.
					string sKey = CheckComFunc.ToNarrowChar(items[c]);

					// 年月に分割
					strYear = sKey.Substring(0, 4);
					strMonth = sKey.Substring(4, 2);

					if (CheckComFunc.IsNumber(strYear) && CheckComFunc.IsNumber(strMonth))	// 数字チェック
					{
						if (!CheckComFunc.DateCheckSeireki(strYear + "/" + strMonth, 0))
						{
							LogInfo.LogWrite(LogInfo.InspNo.データ範囲チェック, LogInfo.ErrorKind.エラー, Extension,
								objFileInput.RecordNum, str, LogInfo.ErrMess.日付の形式が正しくありません,
								sErrMapNoMes);
						}

						// Set whether or not the calendar check passed, so a rejected date is
						// logged once and not again by the generic check.
						bErrFlag = true;
					}
				}

				// LOG確認
				if (!bErrFlag && !items[c].Equals(""))
				{
					// 調査年月 の日付書式が不正です。
					LogInfo.LogWrite(LogInfo.InspNo.データ範囲チェック, LogInfo.ErrorKind.エラー, Extension,
						objFileInput.RecordNum, str, LogInfo.ErrMess.日付の形式が正しくありません,
						sErrMapNoMes);
				}
				else if (items[c].Equals(""))
				{
					// An empty date is only a caution, not an error, and does not affect iErr.
					LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.注意, Extension,
						objFileInput.RecordNum, str, LogInfo.ErrMess.注意＿内容がブランクとなっています,
						sErrMapNoMes);
				}

				/////////////
				// 測図年月(11回)
				/////////////

				// 項目番号
				c = i + 1;
				if (c > iNum)
				{
					break;
				}

				// The drawing month at items[i + 1] follows the same rules as the survey month.
				bErrFlag = false;
				str = string.Format("測図年月({0})", iTextNum.ToString());

				// 全角チェック
				if (!CheckComFunc.IsZenkaku(items[c]))
				{
					LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum,
						str, LogInfo.ErrMess.記録されている値が指定のデータ型と異なります,
						sErrMapNoMes);
					bErrFlag = true;
				}
				// 日付　全角６文字(yyyymm)の場合
				else  if (items[c].Length==6)
				{
					string sKey = CheckComFunc.ToNarrowChar(items[c]);

					// 年月に分割
					strYear = sKey.Substring(0, 4);
					strMonth = sKey.Substring(4, 2);

					if (CheckComFunc.IsNumber(strYear) && CheckComFunc.IsNumber(strMonth))	// 数字チェック
					{   
						if (!CheckComFunc.DateCheckSeireki(strYear + "/" + strMonth, 0))
						{
							LogInfo.LogWrite(LogInfo.InspNo.データ範囲チェック, LogInfo.ErrorKind.エラー, Extension,
								objFileInput.RecordNum, str, LogInfo.ErrMess.日付の形式が正しくありません,
								sErrMapNoMes);
						}

						bErrFlag = true;
					}
				}

				// LOG確認
				if (!bErrFlag && !items[c].Equals(""))
				{
					LogInfo.LogWrite(LogInfo.InspNo.データ範囲チェック, LogInfo.ErrorKind.エラー, Extension,
						objFileInput.RecordNum, str, LogInfo.ErrMess.日付の形式が正しくありません,
						sErrMapNoMes);
				}
				else if (items[c].Equals(""))
				{
					LogInfo.LogWrite(LogInfo.InspNo.項目書式チェック, LogInfo.ErrorKind.注意, Extension,
						objFileInput.RecordNum, str, LogInfo.ErrMess.注意＿内容がブランクとなっています,
						sErrMapNoMes);
				}

				// One number per pair, so the survey and drawing months of a pair share the label
				// (1), (2) and so on.
				iTextNum += 1;
			}

			//////////////////////////
			//　エラーチェック実施
			//////////////////////////
			// 28.測根原点の元期(緯度経度が格納されている)と地図の新旧区分(2世界測地系)の不一致
			if (objProcInfo.m_objHeadInfo.m_iSokuchiSeika == 1 && strMapNoKubun == "2")
			{
				// Header setting 1 with class "2" is logged as a mismatch but leaves iErr
				// unchanged.
				LogInfo.LogWrite(LogInfo.InspNo.地区別＿地図番号情報チェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum,
					"地図の新旧区分", LogInfo.ErrMess.日本測地系の情報に世界測地系の区画番号で記録された地図番号が格納されています,
					sErrMapNoMes);
			}

			/* 以下は図郭情報チェックに使用する */
			if (iScale > 0)
			{
				// The scale divided by 1000 gives the factor for the expected side lengths. For a
				// scale of 500 the factor is 0.5, so a 30×40 frame must measure 150 in X and 200
				// in Y, and a 25×35 frame 125 and 175. Only setting 1 with class "1" and setting 2
				// with class "2" are checked; other combinations skip the size check.
				System.Double dScaleFactor = System.Convert.ToDouble(iScale) / 1000;
				// 座標は小数点以下3桁なので、差が 0.0005 未満なら同じ長さとみなす

				// 日本測地系は30分40分、世界測地系は30分40分・25分35分の図郭のみ存在する
				// 上記以外はエラー。そして世界測地系の図郭がどの経緯度でも成立するようにチェックが必要（11/14修正）
				if (objProcInfo.m_objHeadInfo.m_iSokuchiSeika == 1 && strMapNoKubun == "1")
				{
					// 図郭X
					if (Math.Abs((dYX - dZX) - (300 * dScaleFactor)) >= 0.0005)
					{
						// X compares upper left minus lower left, and otherwise upper right minus
						// lower right, so at most one X error is logged; iErr becomes 1, replacing
						// any count.
						iErr = 1;
						// 理由コードが取得できなかったメッセージを自己生成
						LogInfo.LogWrite(LogInfo.InspNo.図郭サイズチェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum,
							"図郭Ｘ座標", LogInfo.ErrMess.図郭のサイズが30＿40で記録されていません,
							sErrMapNoMes);
					}
					else if (Math.Abs((dVX - dWX) - (300 * dScaleFactor)) >= 0.0005)
					{
						iErr = 1;
						// 理由コードが取得できなかったメッセージを自己生成
						LogInfo.LogWrite(LogInfo.InspNo.図郭サイズチェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum,
							"図郭Ｘ座標", LogInfo.ErrMess.図郭のサイズが30＿40で記録されていません,
							sErrMapNoMes);
					}

					// 図郭Y
					if (Math.Abs((dWY - dZY) - (400 * dScaleFactor)) >= 0.0005)
					{
						// Y compares lower right minus lower left, and otherwise upper right minus
						// upper left, again with at most one error.
						iErr = 1;
						LogInfo.LogWrite(LogInfo.InspNo.図郭サイズチェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum,
							"図郭Ｙ座標", LogInfo.ErrMess.図郭のサイズが30＿40で記録されていません,
							sErrMapNoMes);
					}
					else if (Math.Abs((dVY - dYY) - (400 * dScaleFactor)) >= 0.0005)
					{
						iErr = 1;
						LogInfo.LogWrite(LogInfo.InspNo.図郭サイズチェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum,
							"図郭Ｙ座標", LogInfo.ErrMess.図郭のサイズが30＿40で記録されていません,
							sErrMapNoMes);
					}

					// The diagonal, upper right minus lower left on both axes, is checked only
					// while iErr is still 0, so any earlier field or side error skips it.
					if (iErr == 0)
					{
						if (Math.Abs((dVX - dZX) - (300 * dScaleFactor)) >= 0.0005)
						{
							iErr = 1;
							LogInfo.LogWrite(LogInfo.InspNo.図郭サイズチェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum,
								"図郭Ｘ座標", LogInfo.ErrMess.図郭のサイズが30＿40で記録されていません,
								sErrMapNoMes);
						}
						if (Math.Abs((dVY - dZY) - (400 * dScaleFactor)) >= 0.0005)
						{
							iErr = 1;
							LogInfo.LogWrite(LogInfo.InspNo.図郭サイズチェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum,
								"図郭Ｙ座標", LogInfo.ErrMess.図郭のサイズが30＿40で記録されていません,
								sErrMapNoMes);
						}
					}
				}
				else if (objProcInfo.m_objHeadInfo.m_iSokuchiSeika == 2 && strMapNoKubun == "2")
				{
					// 世界測地系では30＿40と25＿35の両方がある
					if (Math.Abs((dYX - dZX) - (300 * dScaleFactor)) < 0.0005
					&& Math.Abs((dVX - dWX) - (300 * dScaleFactor)) < 0.0005
					&& Math.Abs((dVX - dZX) - (300 * dScaleFactor)) < 0.0005)
					{
						// All three X differences matching 300 times the factor select a 30×40
						// frame, so every Y difference must match 400 times the factor.
						if (Math.Abs((dWY - dZY) - (400 * dScaleFactor)) >= 0.0005
						|| Math.Abs((dVY - dYY) - (400 * dScaleFactor)) >= 0.0005
						|| Math.Abs((dVY - dZY) - (400 * dScaleFactor)) >= 0.0005)
						{
							// 理由コードが取得できなかったメッセージを自己生成
							LogInfo.LogWrite(LogInfo.InspNo.図郭サイズチェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum,
								"図郭Ｙ座標", LogInfo.ErrMess.図郭のサイズが30＿40もしくは25＿35で記録されていません,
								sErrMapNoMes);
							iErr = 1;
						}
					}
					else if (Math.Abs((dYX - dZX) - (250 * dScaleFactor)) < 0.0005
					&& Math.Abs((dVX - dWX) - (250 * dScaleFactor)) < 0.0005
					&& Math.Abs((dVX - dZX) - (250 * dScaleFactor)) < 0.0005)
					{
						// X matching 250 times the factor selects a 25×35 frame, so Y must match
						// 350 times the factor.
						if (Math.Abs((dWY - dZY) - (350 * dScaleFactor)) >= 0.0005
						|| Math.Abs((dVY - dYY) - (350 * dScaleFactor)) >= 0.0005
						|| Math.Abs((dVY - dZY) - (350 * dScaleFactor)) >= 0.0005)
						{
							// 理由コードが取得できなかったメッセージを自己生成
							// =[地図].[縮尺]のサイズが30＿40もしくは25＿35で記録されていません
							LogInfo.LogWrite(LogInfo.InspNo.図郭サイズチェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum,
								"図郭Ｙ座標", LogInfo.ErrMess.図郭のサイズが30＿40もしくは25＿35で記録されていません,
								sErrMapNoMes);
							iErr = 1;
						}
					}
					else
					{
						// 理由コードが取得できなかったメッセージを自己生成
						// =[地図].[縮尺]のサイズが30＿40もしくは25＿35で記録されていません
						LogInfo.LogWrite(LogInfo.InspNo.図郭サイズチェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum,
							"図郭Ｘ座標", LogInfo.ErrMess.図郭のサイズが30＿40もしくは25＿35で記録されていません,
							sErrMapNoMes);

						// X fits neither frame size, so the record is marked and will not be
						// stored.
						iErr = 1;

						// A Y error is added only when the Y differences match neither all 350 nor
						// all 400 times the factor; with a factor of 0.5, Y differences of 175
						// produce only the X error.
						if (Math.Abs((dWY - dZY) - (350 * dScaleFactor)) >= 0.0005
							|| Math.Abs((dVY - dYY) - (350 * dScaleFactor)) >= 0.0005
							|| Math.Abs((dVY - dZY) - (350 * dScaleFactor)) >= 0.0005)
						{
							if (Math.Abs((dWY - dZY) - (400 * dScaleFactor)) >= 0.0005
							|| Math.Abs((dVY - dYY) - (400 * dScaleFactor)) >= 0.0005
							|| Math.Abs((dVY - dZY) - (400 * dScaleFactor)) >= 0.0005)
							{
								// 理由コードが取得できなかったメッセージを自己生成
								// =[地図].[縮尺]のサイズが30＿40もしくは25＿35で記録されていません
								LogInfo.LogWrite(LogInfo.InspNo.図郭サイズチェック, LogInfo.ErrorKind.エラー, Extension, objFileInput.RecordNum,
									"図郭Ｙ座標", LogInfo.ErrMess.図郭のサイズが30＿40もしくは25＿35で記録されていません,
									sErrMapNoMes);
							}
						}

					}

				}
			}
			//==========================
			// 問題がないものだけ格納する
			// [地図]テーブル情報を格納する
			//==========================
			if (iErr == 0 && !objProcInfo.m_objMapInfoDic.ContainsKey(sMapNo))
			{
				// Stored in the order lower left, upper left, upper right, lower right, the same
				// order as fields 2 to 9 of the file.
				POINT[] arrKokuPt = new POINT[4];

				arrKokuPt[0].m_dX = dZX;
				arrKokuPt[0].m_dY = dZY;

				arrKokuPt[1].m_dX = dYX;
				arrKokuPt[1].m_dY = dYY;

				arrKokuPt[2].m_dX = dVX;
				arrKokuPt[2].m_dY = dVY;

				arrKokuPt[3].m_dX = dWX;
				arrKokuPt[3].m_dY = dWY;

				// Keyed by the full-width map number as read; reaching here needs iErr 0, which
				// rules out an empty or non-full-width number, since both add to iErr.
				objProcInfo.m_objMapInfoDic.Add(sMapNo, arrKokuPt);
			}


			// A result of 0 means the record was just added, because a duplicate number has
			// already made iErr nonzero.
			return iErr;

		}

	}
}
