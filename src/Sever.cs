/*
 * Provides the TCP link between two game instances. One side binds and listens with TaoSever,
 * which accepts a single peer on a background thread; the other side joins with ConnectSever.
 * Either way the peer socket ends up in client, which Send and Receive share, and the accept
 * thread can write it while the UI thread reads it. Objects are serialized with BinaryFormatter,
 * and on receipt a binder admits only SocketData and its field types. StopSever closes both
 * sockets and resets the fields so setup can run again. Most failures show a message box and
 * return false or null instead of throwing.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

namespace Caro
{
    public class Sever
    {
        private Socket sever;
        /// <summary>
        /// The one connected peer socket used by Send and Receive. ConnectSever sets it on the
        /// joining side; the accept thread sets it on the hosting side.
        /// </summary>
        private Socket client;
        private Thread acceptClientThread;
        /// <summary>
        /// StopSever clears this before it closes the listener, so the accept thread can tell a
        /// shutdown-caused SocketException from a real failure.
        /// </summary>
        private bool isRunning;
        /// <summary>
        /// Size of the peek buffer in Receive only. It does not limit message size, because the
        /// deserializer reads from the stream.
        /// </summary>
        public const int BUFFER = 1024;


        public string IP { get; set; } = "203.0.113.54";
        public int PORT { get; set; } = 8888;
        public bool isSever { get; set; } = true;

        /// <summary>
        /// Connects to IP:PORT and returns true, or returns true at once if already connected. A
        /// refused or unreachable connection returns false silently. Other errors, such as a
        /// FormatException from an unparsable IP, show a message box first.
        /// </summary>
        public bool ConnectSever()
        {
            // Nếu đã kết nối và socket vẫn hoạt động, không cần kết nối lại
            if (client != null && client.Connected)
            {
                return true;
            }
            try
            {
                EndPoint ep = new IPEndPoint(IPAddress.Parse(IP), PORT);
                client = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                client.Connect(ep);
                return true;
            }
            catch (SocketException)
            {
                client?.Close();
                return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Lỗi khi kết nối: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Binds and listens on IP:PORT, then returns true without waiting for a peer, so client
        /// stays null until one arrives. Returns true at once if a listener is already bound.
        /// </summary>
        public bool TaoSever()
        {
            // Nếu đã có server đang chạy và socket còn mở, không cần tạo lại
            if (sever != null && sever.IsBound)
            {
                return true;
            }
            try
            {
                EndPoint ep = new IPEndPoint(IPAddress.Parse(IP), PORT);
                sever = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                sever.Bind(ep);
                sever.Listen(10);

                isRunning = true;
                // Chấp nhận kết nối trong một luồng riêng để không chặn luồng GUI
                acceptClientThread = new Thread(() =>
                {
                    // The unconditional break below makes this loop run at most once, so only the
                    // first incoming peer is accepted.
                    while (isRunning)
                    {
                        try
                        {
                            client = sever.Accept();
                        }
                        catch (SocketException ex)
                        {
                            // Once StopSever closes the listener, Accept throws; isRunning is
                            // already false by then, so no message appears.
                            if (isRunning)
                            {
                                MessageBox.Show("Lỗi khi chấp nhận kết nối: " + ex.Message);
                            }
                        }
                        // Sau một lần chấp nhận, dừng lại
                        break;
                    }
                });
                // Runs in the background so a thread blocked in Accept does not keep the process
                // alive.
                acceptClientThread.IsBackground = true;
                acceptClientThread.Start();
                return true;
            }
            catch (SocketException ex)
            {
                sever?.Close();
                MessageBox.Show("Không thể tạo server: " + ex.Message);
                return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Lỗi khi tạo server: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Order matters: isRunning is cleared first so the accept thread stays quiet when the
        /// listener closes. Each socket closes in its own try, so a failure on one still lets the
        /// other close. Both fields are then nulled so the next TaoSever or ConnectSever builds
        /// fresh sockets.
        /// </summary>
        public void StopSever()
        {
            isRunning = false;
            try
            {
                if (client != null && client.Connected)
                {
                    client.Shutdown(SocketShutdown.Both);
                }
                client?.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Lỗi khi đóng client: " + ex.Message);
            }
            try
            {
                if (sever != null && sever.IsBound)
                {
                    sever.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Lỗi khi đóng server: " + ex.Message);
            }
            // Đảm bảo dừng luồng chấp nhận kết nối (nếu đang chạy)
            if (acceptClientThread != null && acceptClientThread.IsAlive)
            {
                acceptClientThread.Abort();
            }
            // Đặt lại biến để có thể thiết lập mới
            sever = null;
            client = null;
        }

        /// <summary>
        /// Returns false when no peer is connected, when Socket.Send reports fewer bytes than the
        /// payload, or when it throws.
        /// </summary>
        public bool Send(object data)
        {
            if (client == null || !client.Connected)
                return false;
            byte[] serializedData = SerializeData(data);
            return SendData(client, serializedData);
        }

        /// <summary>
        /// Blocks until the peer sends something. Returns null when not connected, when the peek
        /// sees 0 bytes, or after any error; errors, including a type rejected by SocketDataBinder,
        /// are shown in a message box.
        /// </summary>
        public object Receive()
        {
            if (client == null || !client.Connected)
                return null;
            try
            {
                byte[] dataBuffer = new byte[BUFFER];
                int bytesReceived;
                // Chờ có dữ liệu (chỉ xem trước), rồi đọc đúng một gói tin từ luồng, dù dài hơn BUFFER hay đến liền gói khác
                if (ReceiveData(client, dataBuffer, out bytesReceived))
                {
                    return DeserializeData(new NetworkStream(client));
                }
                return null;
            }
            catch (SocketException ex)
            {
                MessageBox.Show("Lỗi khi nhận dữ liệu: " + ex.Message);
                return null;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Lỗi khi nhận dữ liệu: " + ex.Message);
                return null;
            }
        }

        private bool SendData(Socket target, byte[] data)
        {
            try
            {
                if (target == null || !target.Connected)
                    return false;
                return target.Send(data) == data.Length;
            }
            catch (SocketException ex)
            {
                return false;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        private bool ReceiveData(Socket target, byte[] data, out int bytesReceived)
        {
            bytesReceived = 0;
            try
            {
                if (target == null || !target.Connected)
                    return false;
                // Peek leaves the bytes in the socket so the deserializer reads them from the
                // start; a result of 0 means the peer closed the connection.
                bytesReceived = target.Receive(data, SocketFlags.Peek);
                return bytesReceived > 0;
            }
            catch (SocketException ex)
            {
                return false;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// The object must be marked [Serializable], as SocketData is.
        /// </summary>
        public byte[] SerializeData(object o)
        {
            MemoryStream ms = new MemoryStream();
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Serialize(ms, o);
            return ms.ToArray();
        }

        public object DeserializeData(byte[] theByteArray)
        {
            MemoryStream ms = new MemoryStream(theByteArray);
            ms.Position = 0;
            return DeserializeData(ms);
        }

        public object DeserializeData(Stream ms)
        {
            BinaryFormatter formatter = new BinaryFormatter();
            // Chỉ cho phép các kiểu dữ liệu của gói tin
            formatter.Binder = new SocketDataBinder();
            return formatter.Deserialize(ms);
        }

        /// <summary>
        /// Resolves types by full name only and ignores the assembly name. Any other type throws
        /// SerializationException, which aborts the whole Deserialize call.
        /// </summary>
        private sealed class SocketDataBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                if (typeName == typeof(SocketData).FullName)
                    return typeof(SocketData);
                if (typeName == typeof(MessageSender).FullName)
                    return typeof(MessageSender);
                if (typeName == typeof(Point).FullName)
                    return typeof(Point);
                throw new SerializationException("Kiểu dữ liệu không được phép: " + typeName);
            }
        }

        /// <summary>
        /// Scans each interface of the given type that is up and keeps overwriting output, so the
        /// last IPv4 address found wins. Returns an empty string if none matches or on error.
        /// </summary>
        public string GetLocalIPv4(NetworkInterfaceType _type)
        {
            string output = "";
            try
            {
                foreach (NetworkInterface item in NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (item.NetworkInterfaceType == _type && item.OperationalStatus == OperationalStatus.Up)
                    {
                        foreach (UnicastIPAddressInformation ip in item.GetIPProperties().UnicastAddresses)
                        {
                            if (ip.Address.AddressFamily == AddressFamily.InterNetwork)
                            {
                                output = ip.Address.ToString();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Lỗi khi lấy địa chỉ IP: " + ex.Message);
            }
            return output;
        }

    }
}
