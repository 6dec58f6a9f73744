/*
 * Defines the message exchanged between peers: a command number, a board point, a text and the
 * sending player. The command is stored as an int, so each SocketCommand travels as its position,
 * from SEND_POINT = 0 to CHAT_MESSAGE = 8. Reordering the enum changes what each number means on
 * both sides.
 */
using System;
using System.Drawing;

namespace Caro
{
    // Enum cho lệnh trong SocketData
    public enum SocketCommand
    {
        SEND_POINT, //đánh và gửi
        NOTIFY,     //nhận thông báo
        NEW_GAME,
        UNDO,
        QUIT,
        ASK_NEW_GAME,   //hỏi có muốn ván mới không
        END_GAME,   //kết thúc trò chơi
        TIME_OUT,
        CHAT_MESSAGE
    }

    // Enum for message sender
    public enum MessageSender
    {
        Unknown,
        Player1,
        Player2
    }

    [Serializable]
    public class SocketData
    {
        private int command;
        private Point point;
        private string tn;
        private MessageSender sender;


        public int Command { get => command; set => command = value; }
        public Point Point { get => point; set => point = value; }
        public string TN { get => tn; set => tn = value; }
        public MessageSender Sender { get => sender; set => sender = value; }

        /// <summary>
        /// Leaves Sender as Unknown; the four-argument overload sets it.
        /// </summary>
        public SocketData(int command, string tn, Point point)
        {
            Command = command;
            Point = point;
            TN = tn;
            Sender = MessageSender.Unknown;
        }
        public SocketData(int command, string tn, Point point, MessageSender sender)
        {
            Command = command;
            Point = point;
            TN = tn;
            Sender = sender;
        }
    }


}
