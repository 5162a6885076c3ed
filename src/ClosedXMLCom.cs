/*
 * Holds one ClosedXML workbook in a single field for the check report. OpenExcel loads it from a
 * path, Worksheets reads its sheets, and CloseSaveExcel or CloseExcel disposes it and clears the
 * field. Failures come back through an out error string rather than being thrown, so callers must
 * check the return value or the string.
 */
using System;
using ClosedXML.Excel;

namespace FormatChecker
{
    /// <summary>
    /// ClosedXML によるブック操作（CheckReport 用）
    /// </summary>
    public class ClosedXMLCom
    {
        private XLWorkbook m_objWorkbook = null;                //ブック

        /// <summary>
        /// ブックのシート
        /// </summary>
        public IXLWorksheets Worksheets
        {
            // Reads the field directly, so this works only between a successful OpenExcel and the
            // next close. At any other time the field is null and access throws.
            get { return m_objWorkbook.Worksheets; }
        }

        /// <summary>
        /// ブックを開く
        /// </summary>
        /// <param name="strFilePath">ブックのパス</param>
        /// <param name="strError">エラー内容</param>
        /// <returns>true:正常、false:異常</returns>
        public bool OpenExcel(string strFilePath, out string strError)
        {
            strError = "";
            try
            {
                // If the constructor throws, the field keeps its earlier value and the exception
                // message is returned along with false.
                m_objWorkbook = new XLWorkbook(strFilePath);
            }
            catch (Exception ex)
            {
                strError = ex.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// ブックを保存して閉じる
        /// </summary>
        /// <param name="strError">エラー内容</param>
        public void CloseSaveExcel(out string strError)
        {
            strError = "";
            try
            {
                m_objWorkbook.Save();
            }
            catch (Exception ex)
            {
                // A failed save is recorded but does not stop the close below, so the workbook is
                // disposed either way.
                strError = ex.Message;
            }
            string strCloseError;
            CloseExcel(out strCloseError);
        }

        /// <summary>
        /// ブックを保存せずに閉じる（開けなかった後にも呼ばれる）
        /// </summary>
        /// <param name="strError">エラー内容</param>
        public void CloseExcel(out string strError)
        {
            strError = "";
            // The null check lets this run after a failed open, or a second time, without error.
            if (m_objWorkbook != null)
            {
                m_objWorkbook.Dispose();
                m_objWorkbook = null;
            }
        }
    }
}
