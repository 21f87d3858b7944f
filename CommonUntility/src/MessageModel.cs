/*
 * Serializable carrier for one message: a flag string, sender IP, sender name and text content,
 * each a plain get/set property over a private field with no checks.
 */
namespace CommonUntility
{
    /// <summary>
    /// 消息传送的载体
    /// </summary>
    [System.Serializable]
    public class MessageModel
    {
        /// <summary>
        /// No comment states its meaning; the class stores whatever string it is given, null
        /// included.
        /// </summary>
        private string  flag;
        /// <summary>
        /// 用户IP
        /// </summary>
        private string userIp;
        /// <summary>
        /// 用户名
        /// </summary>
        private string userName;
        /// <summary>
        /// 文本消息
        /// </summary>
        private string msgContent;

        public string Flag
        {
            get
            {
                return flag;
            }

            set
            {
                flag = value;
            }
        }

        public string UserIp
        {
            get
            {
                return userIp;
            }

            set
            {
                userIp = value;
            }
        }

        public string UserName
        {
            get
            {
                return userName;
            }

            set
            {
                userName = value;
            }
        }

        /// <summary>
        /// The text body; null is kept as is, and BinaryFormatter writes the private fields, not
        /// these properties.
        /// </summary>
        public string MsgContent
        {
            get
            {
                return msgContent;
            }

            set
            {
                msgContent = value;
            }
        }
    }
}
