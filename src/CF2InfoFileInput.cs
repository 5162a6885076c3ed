/*
 * Reads a Shift_JIS text file one line at a time as comma-separated records. A one-record
 * push-back slot lets the skip methods stop just before a wanted record, so the next Read returns
 * it. Open must succeed before Read or any skip method is used. RecordNum counts lines taken from
 * the stream, not records handed out, so a pushed-back record keeps the number of the line it came
 * from. Close releases the reader and the stream.
 */
using System;
using System.Text;
using System.IO;
using System.Diagnostics;

namespace FormatChecker
{
    public class CF2InfoFileInput
    {
        public CF2InfoFileInput()
        {
            fStream = null;
            sReader = null;
            recordNum = 0;
            NextRecord = "";
            currRecord = "";
        }
        private FileStream fStream;
        private StreamReader sReader;

        private int recordNum;
        public int RecordNum
        {
            get { return recordNum; }
        }

        private string currRecord;
        public string CurrRecord
        {
            get { return currRecord; }
        }

        /// <summary>
        /// Pending record for the next Read to return. The empty string means nothing is pending,
        /// so an empty line cannot be held here.
        /// </summary>
        private string nextRecord;
        public string NextRecord
        {
            set { nextRecord = value; }
        }

        /// <summary>
        /// Counts lines by loading the whole file into memory. Returns -1 after tracing any
        /// exception, such as the one thrown for a missing file.
        /// </summary>
        public int GetLineNo(string strFullPath)
        {
            int iLineNum = 0;
            try
            {
                iLineNum = File.ReadAllLines(strFullPath).Length;
            }
            catch (System.Exception exc)
            {
                Trace.WriteLine(exc);
                iLineNum = -1;
            }
            return iLineNum;

        }
        /// <summary>
        /// Returns 0 when the stream and reader are ready and the counters are reset. Returns -9
        /// when opening throws, after tracing the exception, and -1 otherwise.
        /// </summary>
        public int Open(String strFullPath)
        {
            try
            {
                fStream = File.OpenRead(strFullPath);
                if (fStream != null)
                {
                    sReader = new StreamReader(fStream, System.Text.Encoding.GetEncoding("Shift_JIS"));
                    if (sReader != null)
                    {
                        recordNum = 0;
                        NextRecord = "";
                        currRecord = "";
                        return 0;
                    }
                }
            }
            catch (System.Exception exc)
            {
                Trace.WriteLine(exc);
                return -9;
            }
            return -1;
        }

        /// <summary>
        /// Either handle may be null if Open was never called or failed. Closing the reader also
        /// closes the FileStream it wraps, and closing that stream again has no further effect.
        /// </summary>
        public void Close()
        {
            if (sReader != null)
            {
                sReader.Close();
            }
            if (fStream != null)
            {
                fStream.Close();
            }
        }

        /// <summary>
        /// Returns 1 with the record in strText, 0 at end of file, and -1 if reading throws, which
        /// includes calling it before a successful Open. recordNum goes up on every read from the
        /// stream, including the one that hits end of file. It does not go up when the pending
        /// record is served.
        /// </summary>
        public int Read(out string strText)
        {
            strText = "";
            try
            {
                if (nextRecord.Equals(""))
                {
                    currRecord = sReader.ReadLine();
                    recordNum++;
                    if (currRecord == null)
                    {
                        return 0;
                    }
                }
                else
                {
                    currRecord = nextRecord;
                    nextRecord = "";
                }
                strText = currRecord;
                return 1;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Resets the counters and the pending record without touching the stream, so reading
        /// continues from the current position.
        /// </summary>
        public void Initialize()
        {
            recordNum = 0;
            NextRecord = "";
            currRecord = "";
        }

        /// <summary>
        /// Reads up to nRec records. Returns -1 on a read error and 0 if the file ends first,
        /// otherwise 1, or 0 when nRec is zero or negative. Nothing is left pending, so the next
        /// Read takes the line after the skipped ones.
        /// </summary>
        public int SkipRecords(int nRec)
        {
            int rc = 0;
            string record;

            for (int i = 0; i < nRec; ++i)
            {
                rc = Read(out record);
                if (rc < 0)
                {
                    return -1;
                }
                else if (rc == 0)
                {
                    return 0;
                }
            }
            nextRecord = "";
            return rc;
        }
        /// <summary>
        /// Reads until a record splits into exactly nItem comma-separated fields, for example
        /// "A,B,C" for nItem 3, then pushes that record back. The return values are the same as in
        /// SkipToNext.
        /// </summary>
        public int SkipToNextSameType(int nItem)
        {
            int rc = 0;
            string record;

            do
            {
                rc = Read(out record);
                if (rc < 0)
                {
                    return -1;
                }
                else if (rc == 0)
                {
                    return 0;
                }
            } while (record.Split(',').GetLength(0) != nItem);
            nextRecord = record;
            return 1;
        }
        /// <summary>
        /// 指定されたタイプのレコードの手前に移動
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public int SkipToNext(string type)
        {

            int rc = 0;
            string record;
            // Adding the comma stops a type from matching a longer type that begins the same way,
            // so "HED" does not match a record starting "HEDX,".
            string findStr = type + ",";//指定されたタイプ(HED,ZUK,FUD,・・・) を','付けて作成

            //指定されたタイプのレコードまで空読みする
            //途中でファイルの最後にきたらエラー
            do
            {
                rc = Read(out record);
                if (rc < 0)
                {
                    return -1;
                }
                else if (rc == 0)
                {
                    return 0;
                }
            } while (!record.StartsWith(findStr));

            // Pushing the match back makes the next Read return it without advancing RecordNum. A
            // return of 0 means the file ended without a match.
            nextRecord = record;

            return 1;
        }
        /// <summary>
        /// 指定された２タイプのレコードの手前に移動
        /// </summary>
        /// <param name="type1"></param>
        /// <param name="type2"></param>
        /// <returns></returns>
        public int SkipToNext2(string type1, string type2)
        {

            // Works like SkipToNext but stops at whichever of the two types appears first.
            int rc = 0;
            string record;
            string findStr1 = type1 + ",";//指定されたタイプ(HED,ZUK,FUD,・・・) を','付けて作成
            string findStr2 = type2 + ",";

            //指定されたタイプのレコードまで空読みする
            //途中でファイルの最後にきたらエラー
            do
            {
                rc = Read(out record);
                if (rc < 0)
                {
                    return -1;
                }
                else if (rc == 0)
                {
                    return 0;
                }
            } while (!record.StartsWith(findStr1)  && !record.StartsWith(findStr2));

            nextRecord = record;

            return 1;
        }

    }
}
