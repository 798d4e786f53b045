/*
 * Messages are passed by ref, so an implementation may replace the Message object being sent or
 * received.
 */
using System.ServiceModel.Channels;

namespace JalriMex.Service.Utility
{
    /// <summary>
    /// 在通道上收发消息时处理消息
    /// </summary>
    public interface IChannelMessageInspector
    {
        void OnSend(ref Message message);

        void OnReceive(ref Message message);

        IChannelMessageInspector Clone();
    }
}
