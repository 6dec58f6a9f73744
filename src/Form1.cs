/*
 * Runs the main window of a five-in-a-row board game that is played on one machine or between two
 * machines over LAN. The constructor builds a xulybanco over the board panel and subscribes to two
 * of its events: Playernhan for a local move and Nhanxong for a win. A local move restarts the
 * turn timer and, in LAN play, locks the board and sends the point across. A background thread
 * polls sever.Receive and hands each SocketData to Xulydulieu on the UI thread through Invoke. The
 * lan flag is shared by the UI and the listener thread, and clearing it ends the listener loop.
 * The host plays player index 0 and the side that joins plays index 1.
 */
using System;
using System.Drawing;
using System.Net.NetworkInformation;
using System.Threading;
using System.Windows.Forms;

namespace Caro
{
    public partial class Form1 : Form
    {
        private xulybanco banco;
        private Sever sever;
        private bool lan; //đang chơi qua LAN
        /// <summary>
        /// Listener thread created by Langnghe. Form1_FormClosing joins it when a LAN game is
        /// closed.
        /// </summary>
        private Thread luongnghe;

        public xulybanco Banco { get => banco; set => banco = value; }
        public Sever Sever { get => sever; set => sever = value; }
        public bool Lan { get => lan; set => lan = value; }
        public Thread Luongnghe { get => luongnghe; set => luongnghe = value; }

        public Form1()
        {
            InitializeComponent();
            // The board handler is given the panel, the turn text box and the mark picture, so it
            // updates these controls itself.
            banco = new xulybanco(pnlBanco, txtbLuot, pctbMark);
            banco.Playernhan += Banco_Playernhan;
            banco.Nhanxong += Banco_Nhanxong;
            sever = new Sever();
            // Wireless is tried first and Ethernet only when that gives an empty string. btnLAN
            // uses whatever ends up in txtbIP, including anything the user types.
            txtbIP.Text = sever.GetLocalIPv4(NetworkInterfaceType.Wireless80211);
            if (string.IsNullOrEmpty(txtbIP.Text))
            {
                txtbIP.Text = sever.GetLocalIPv4(NetworkInterfaceType.Ethernet);
            }
            // The turn timer stays stopped after this call until the first move calls Demlai.
            Vanmoi();
        }

        private void Vanmoi() //bắt đầu ván mới
        {
            banco.vebanco();
            Khoabanco();
            tmThoigian.Stop();
            prgbThoigian.Value = 0;
        }

        private void Demlai() //có nước đi mới: đếm lại thời gian lượt
        {
            // The bar is reset before the timer restarts, so every turn gets the full 300 steps.
            prgbThoigian.Value = 0;
            tmThoigian.Start();
        }

        private void Hethoigian() //hết giờ: người đang đến lượt thua
        {
            // Player12 is the side to move, so on a timeout that player is the loser.
            Ketthuc(banco.Player[banco.Player12].Ten + " hết giờ, thua!");
        }

        private void Khoabanco() //trong LAN chỉ đánh được khi đến lượt mình
        {
            if (lan)
            {
                // The host (isSever true) owns index 0 and the guest owns index 1. The panel is
                // enabled only when Player12 matches this machine's index. Outside LAN play the
                // panel is left as it is.
                pnlBanco.Enabled = banco.Player12 == (sever.isSever ? 0 : 1);
            }
        }

        private void Ketthuc(string thongbao) //dừng bàn cờ và báo kết quả
        {
            pnlBanco.Enabled = false;
            tmThoigian.Stop();
            txtbLuot.Text = thongbao;
        }

        private void Gui(SocketCommand lenh, string tn) //gửi lệnh sang máy kia
        {
            // Commands that carry no board position send an empty Point.
            sever.Send(new SocketData((int)lenh, tn, new Point()));
        }

        private void Banco_Playernhan(object sender, xulybanco.ButtonClick e) //gửi nước vừa đánh, chờ máy kia
        {
            Demlai();
            if (lan)
            {
                // The board is disabled before sending, so no second move can be made. Xulydulieu
                // enables it again when the opponent's SEND_POINT arrives.
                pnlBanco.Enabled = false;
                sever.Send(new SocketData((int)SocketCommand.SEND_POINT, "", e.Clicked));
            }
        }

        private void Banco_Nhanxong(object sender, EventArgs e) //người vừa đánh thắng
        {
            // When this event fires, Player12 already points to the next player, so the winner is
            // the other index. Example: index 0 places the fifth mark, Player12 becomes 1, and the
            // winner is index 0.
            Player nguoithang = banco.Player[banco.Player12 == 0 ? 1 : 0];
            pctbMark.Image = nguoithang.Mark;
            Ketthuc(nguoithang.Ten + " thắng!");
            // Only the machine whose own player won sends END_GAME, so the result goes out once
            // and not from both sides.
            if (lan && nguoithang == banco.Player[sever.isSever ? 0 : 1]) //mình thắng: báo máy kia dừng ván
            {
                Gui(SocketCommand.END_GAME, txtbLuot.Text);
            }
        }

        private void btnLAN_Click(object sender, EventArgs e) //vào phòng ở IP này, không có thì tạo phòng
        {
            sever.IP = txtbIP.Text;
            // Joining an existing room is tried first. The machine hosts only if nothing accepts
            // at that IP. If both attempts fail, lan stays false.
            if (sever.ConnectSever())
            {
                sever.isSever = false;
            }
            else if (sever.TaoSever())
            {
                sever.isSever = true;
            }
            else
            {
                return;
            }
            lan = true;
            // Disabling the button stops a second connection from being opened. QUIT enables it
            // again.
            btnLAN.Enabled = false;
            // Vanmoi runs after lan is set, so Khoabanco locks the guest's board straight away.
            Vanmoi();
            Langnghe();
        }

        private void Langnghe() //luồng nghe dữ liệu từ máy kia
        {
            luongnghe = new Thread(() =>
            {
                // The loop checks lan on each pass, so clearing it stops the thread once the
                // current Receive returns.
                while (lan)
                {
                    if (sever.Receive() is SocketData data)
                    {
                        // Invoke blocks the listener until the UI thread has handled the command.
                        // Commands are therefore applied in the order they arrive, and controls
                        // are touched only on the UI thread.
                        Invoke(new Action(() => Xulydulieu(data)));
                    }
                    else
                    {
                        Thread.Sleep(100);
                    }
                }
            });
            // As a background thread it does not keep the process alive after the form closes.
            luongnghe.IsBackground = true;
            luongnghe.Start();
        }

        public void Xulydulieu(SocketData data) //xử lý lệnh nhận từ máy kia
        {
            switch ((SocketCommand)data.Command)
            {
                case SocketCommand.SEND_POINT:
                    pnlBanco.Enabled = true;
                    Demlai();
                    // The opponent's point goes through nguoikhacnhannut, which places the current
                    // player's mark.
                    banco.nguoikhacnhannut(data.Point);
                    break;
                case SocketCommand.NOTIFY:
                    MessageBox.Show(data.TN, "Thông báo");
                    break;
                case SocketCommand.NEW_GAME:
                    Vanmoi();
                    break;
                case SocketCommand.ASK_NEW_GAME:
                    // The side that asked has not reset its board. It resets only when NEW_GAME
                    // comes back; on a refusal it gets a NOTIFY text instead.
                    if (MessageBox.Show("Đối thủ muốn chơi ván mới. Bạn đồng ý không?", "Ván mới", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        Vanmoi();
                        Gui(SocketCommand.NEW_GAME, "");
                    }
                    else
                    {
                        Gui(SocketCommand.NOTIFY, "Đối thủ không đồng ý chơi ván mới.");
                    }
                    break;
                case SocketCommand.UNDO:
                    // Both boards hold the same state, so calling Undo with the same Player12
                    // undoes for the same player on each side. Khoabanco then recomputes the lock
                    // for the restored turn.
                    banco.Undo(banco.Player12);
                    Khoabanco();
                    break;
                case SocketCommand.END_GAME:
                    Ketthuc(data.TN);
                    break;
                case SocketCommand.TIME_OUT:
                    Hethoigian();
                    break;
                case SocketCommand.CHAT_MESSAGE:
                    Hientinnhan(data.Sender, data.TN);
                    break;
                case SocketCommand.QUIT:
                    // Clearing lan ends the listener loop, and the enabled button lets the user
                    // connect again.
                    lan = false;
                    sever.StopSever();
                    btnLAN.Enabled = true;
                    Ketthuc("Đối thủ đã thoát");
                    break;
            }
        }

        private void tmThoigian_Tick(object sender, EventArgs e) //đếm thời gian lượt
        {
            // Maximum is 300 with Step 1, and the designer leaves the timer at the default 100 ms
            // interval, so a turn lasts about 30 seconds.
            prgbThoigian.PerformStep();
            if (prgbThoigian.Value < prgbThoigian.Maximum)
            {
                return;
            }
            tmThoigian.Stop();
            // Only the machine whose board is enabled declares the timeout. In LAN play that is
            // the side to move, so TIME_OUT is sent once.
            if (pnlBanco.Enabled) //lượt của mình hết giờ; trong LAN máy kia chờ TIME_OUT
            {
                Hethoigian();
                if (lan)
                {
                    Gui(SocketCommand.TIME_OUT, "");
                }
            }
        }

        private void Hientinnhan(MessageSender nguoigui, string tn) //hiện tin nhắn chat
        {
            // The enum name is printed as the sender, for example "Player2: chào".
            txtbTinnhan.AppendText(nguoigui + ": " + tn + Environment.NewLine);
        }

        private void btnGui_Click(object sender, EventArgs e) //gửi tin nhắn chat
        {
            // The host labels its messages Player1 and the guest labels them Player2. Outside LAN
            // play the message is only shown locally.
            MessageSender nguoigui = sever.isSever ? MessageSender.Player1 : MessageSender.Player2;
            Hientinnhan(nguoigui, txtbNhap.Text);
            if (lan)
            {
                sever.Send(new SocketData((int)SocketCommand.CHAT_MESSAGE, txtbNhap.Text, new Point(), nguoigui));
            }
            txtbNhap.Clear();
        }

        private void mnuVanmoi_Click(object sender, EventArgs e)
        {
            if (lan)
            {
                Gui(SocketCommand.ASK_NEW_GAME, "");
            }
            else
            {
                Vanmoi();
            }
        }

        private void mnuUndo_Click(object sender, EventArgs e)
        {
            // Undo is refused when the board is disabled (not this side's turn, or the game has
            // ended) or when banco.Undo returns false.
            if (!pnlBanco.Enabled || !banco.Undo(banco.Player12))
            {
                MessageBox.Show("Không thể undo: mỗi người chỉ được undo một lần mỗi ván và cần ít nhất hai nước đi.", "Undo", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else if (lan)
            {
                // UNDO is sent only after the local undo has succeeded, so both boards stay in
                // step.
                Gui(SocketCommand.UNDO, "");
            }
        }

        private void mnuThoat_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e) //hỏi trước khi thoát, báo máy kia
        {
            if (MessageBox.Show("Bạn có chắc muốn thoát?", "Thoát", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                // Cancelling keeps the window open and the connection untouched.
                e.Cancel = true;
                return;
            }
            if (lan)
            {
                // lan is cleared before QUIT is sent and the socket is stopped, so the listener
                // loop exits. Join then waits up to one second for it.
                lan = false;
                Gui(SocketCommand.QUIT, "");
                sever.StopSever();
                luongnghe.Join(1000); //chờ luồng nghe dừng trước khi thoát
            }
        }
    }
}
