using System;

namespace FormatChecker
{
    /// <summary>
    /// エラー・注意メッセージの文言を列挙子に付ける属性
    /// （LogInfo.RegLogInfo がリフレクションで Message を読む）
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public class MessageAttribute : Attribute
    {
        private string m_strMessage;                //メッセージ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="strMessage">メッセージ</param>
        public MessageAttribute(string strMessage)
        {
            m_strMessage = strMessage;
        }

        /// <summary>
        /// メッセージ
        /// </summary>
        public string Message
        {
            get { return m_strMessage; }
        }
    }
}
