namespace DrasaZa.Networking
{
    /// <summary>
    /// 网络错误数据，基本格式Json
    /// </summary>
    public class WebErrorData
    {
        /// <summary>
        /// 服务器返回值默认
        /// </summary>
        public ServeCode serveCode;
        /// <summary>
        /// 通信是否正常
        /// </summary>
        public bool isCommunicationRight;
        /// <summary>
        /// 通信错误描述
        /// </summary>
        public string CommunicationError;
        /// <summary>
        /// Web响应是否正常
        /// </summary>
        public bool isResposeRight;
        /// <summary>
        /// Web响应编号
        /// </summary>
        public long responseCode;
        /// <summary>
        /// 消息是否反馈
        /// </summary>
        public bool isInformationRight;
        /// <summary>
        /// 消息编号
        /// </summary>
        public int informationCode;
        /// <summary>
        /// 消息提示
        /// </summary>
        public string massage;
        /// <summary>
        /// 检查是否全部正常
        /// </summary>
        /// <returns></returns>
        public bool IsAllRight()
        {
            // All three flags must be true; serveCode and responseCode are not checked here.
            return this.isCommunicationRight && this.isResposeRight && this.isInformationRight;
        }
    }
}
