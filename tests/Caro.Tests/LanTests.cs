using System;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.Serialization;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace Caro.Tests
{
    // Chơi qua LAN trên 127.0.0.1: gói tin, hai Sever, lệnh nhận được, hai cửa sổ nối với nhau
    public class LanTests
    {
        // Chạy vòng thông điệp cho tới khi dieukien đúng (tối đa 5 giây)
        internal static bool Cho(Func<bool> dieukien)
        {
            Stopwatch dongho = Stopwatch.StartNew();
            // The loop gives up after 5000 ms. The condition is checked once more afterwards, so
            // the result reflects the final state.
            while (!dieukien() && dongho.ElapsedMilliseconds < 5000)
            {
                // DoEvents runs pending Invoke calls and timer ticks; without it those would never
                // be processed while the test thread waits.
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return dieukien();
        }

        [Fact]
        public void HaiSever_GuiNhanHaiChieu()
        {
            // Both objects share one IP and port: chu listens there and khach connects to it.
            Sever chu = new Sever { IP = "127.0.0.1", PORT = 8891 };
            Sever khach = new Sever { IP = "127.0.0.1", PORT = 8891 };
            try
            {
                Assert.True(chu.TaoSever());
                Assert.True(khach.ConnectSever());
                SocketData nuoc = new SocketData((int)SocketCommand.SEND_POINT, "", new Point(3, 4));
                // chu.Send is retried through Cho until it reports success, for up to 5 seconds.
                Assert.True(Cho(() => chu.Send(nuoc)));
                SocketData nhan = Assert.IsType<SocketData>(khach.Receive());
                Assert.Equal(new Point(3, 4), nhan.Point);

                // tin dài hơn BUFFER, gửi liền với một gói khác: nhận đủ cả hai
                string dai = new string('a', 2 * Sever.BUFFER);
                Assert.True(khach.Send(new SocketData((int)SocketCommand.CHAT_MESSAGE, dai, new Point(), MessageSender.Player2)));
                Assert.True(khach.Send(new SocketData((int)SocketCommand.CHAT_MESSAGE, "chào", new Point(), MessageSender.Player2)));
                Task<object> nhanDai = Task.Run(() => chu.Receive()); // lỗi khi nhận thì hộp báo lỗi chặn luồng này
                // Waiting with a limit makes a stuck receive fail the test instead of hanging it.
                Assert.True(nhanDai.Wait(5000));
                nhan = Assert.IsType<SocketData>(nhanDai.Result);
                Assert.Equal(dai, nhan.TN);
                Assert.Equal(MessageSender.Player2, nhan.Sender);
                Assert.Equal("chào", Assert.IsType<SocketData>(chu.Receive()).TN);
            }
            finally
            {
                khach.StopSever();
                chu.StopSever();
            }
        }

        [Fact]
        public void DeserializeData_TuChoiKieuKhac()
        {
            Sever sever = new Sever();
            // A Version is serialized and then deserialized. DeserializeData must throw
            // SerializationException for this type.
            Assert.Throws<SerializationException>(() => sever.DeserializeData(sever.SerializeData(new Version(1, 2))));
        }

        [Fact]
        public void Xulydulieu_NuocDiUndoVanMoiThoat()
        {
            // The form is never connected, so lan stays false and Xulydulieu only changes the
            // board.
            using (Form1 form = new Form1())
            {
                xulybanco banco = form.Banco;
                // Remote points alternate players just as local clicks do: (2,1) gets player 0's
                // mark and (3,1) gets player 1's mark.
                form.Xulydulieu(new SocketData((int)SocketCommand.SEND_POINT, "", new Point(2, 1)));
                form.Xulydulieu(new SocketData((int)SocketCommand.SEND_POINT, "", new Point(3, 1)));
                Assert.Same(banco.Player[0].Mark, banco.Matrix[1][2].BackgroundImage);
                Assert.Same(banco.Player[1].Mark, banco.Matrix[1][3].BackgroundImage);

                // With Player12 back at 0, UNDO removes both marks and charges the undo to player
                // 0.
                form.Xulydulieu(new SocketData((int)SocketCommand.UNDO, "", new Point()));
                Assert.Null(banco.Matrix[1][2].BackgroundImage);
                Assert.Null(banco.Matrix[1][3].BackgroundImage);
                Assert.Equal(1, banco.UndoCount[0]);

                form.Xulydulieu(new SocketData((int)SocketCommand.SEND_POINT, "", new Point(5, 5)));
                form.Xulydulieu(new SocketData((int)SocketCommand.NEW_GAME, "", new Point()));
                Assert.Null(banco.Matrix[5][5].BackgroundImage);
                Assert.Equal(new[] { 0, 0 }, banco.UndoCount);

                // QUIT ends the game, disables the board and clears Lan.
                form.Xulydulieu(new SocketData((int)SocketCommand.QUIT, "", new Point()));
                Assert.False(banco.Ocaro.Enabled);
                Assert.False(form.Lan);
            }
        }

        [Fact]
        public void HaiCuaSo_NoiLAN_NuocDiChatVaHetGio()
        {
            Form1[] hai = { new Form1(), new Form1() };
            foreach (Form1 form in hai)
            {
                form.txtbIP.Text = "127.0.0.1";
                // Port 8892 keeps this test apart from the 8891 pair above.
                form.Sever.PORT = 8892;
                form.Show();
            }
            Form1 chu = hai[0], khach = hai[1];
            try
            {
                // The host clicks first: nothing listens yet, so ConnectSever fails and TaoSever
                // succeeds. The guest's ConnectSever then succeeds.
                chu.btnLAN.PerformClick();   // chưa ai ở cổng này: tạo phòng
                khach.btnLAN.PerformClick(); // vào phòng
                Assert.True(chu.Sever.isSever);
                Assert.False(khach.Sever.isSever);
                // The host owns index 0 and moves first, and the guest's board stays locked until
                // the host's point arrives.
                Assert.True(chu.Banco.Ocaro.Enabled);
                Assert.False(khach.Banco.Ocaro.Enabled);
                Thread.Sleep(300); // chờ phòng nhận kết nối

                chu.Banco.Matrix[0][0].PerformClick();
                // After its move the host is locked until the guest's reply comes back.
                Assert.False(chu.Banco.Ocaro.Enabled);
                Assert.True(Cho(() => khach.Banco.Matrix[0][0].BackgroundImage != null));
                Assert.True(khach.Banco.Ocaro.Enabled);

                khach.Banco.Matrix[0][1].PerformClick();
                Assert.True(Cho(() => chu.Banco.Matrix[0][1].BackgroundImage != null));
                Assert.Same(chu.Banco.Player[1].Mark, chu.Banco.Matrix[0][1].BackgroundImage);
                Assert.True(chu.Banco.Ocaro.Enabled);

                khach.txtbNhap.Text = "chào";
                khach.btnGui.PerformClick();
                // The guest's message is labelled Player2 on both screens.
                Assert.True(Cho(() => chu.txtbTinnhan.Text.Contains("Player2: chào")));
                Assert.Contains("Player2: chào", khach.txtbTinnhan.Text);

                // lượt của chủ hết giờ: chủ thua, máy kia nhận TIME_OUT
                chu.prgbThoigian.Value = chu.prgbThoigian.Maximum - 1;
                // The host's timer was restarted when the guest's point arrived, and only the
                // host's board is enabled, so the host declares the timeout and sends TIME_OUT.
                Assert.True(Cho(() => khach.Banco.Luotchoi.Text == "Player 1 hết giờ, thua!"));
                Assert.False(chu.Banco.Ocaro.Enabled);
            }
            finally
            {
                foreach (Form1 form in hai)
                {
                    // Clearing Lan lets each listener loop exit before its socket is stopped and
                    // its form disposed.
                    form.Lan = false;
                    form.Sever.StopSever();
                    form.Dispose();
                }
            }
        }
    }
}
