using System;
using System.Windows.Forms;

namespace Caro
{
    public partial class Form1 : Form
    {
        private xulybanco banco;

        public xulybanco Banco { get => banco; set => banco = value; }

        public Form1()
        {
            InitializeComponent();
            banco = new xulybanco(pnlBanco, txtbLuot, pctbMark);
            banco.Nhanxong += Banco_Nhanxong;
            Vanmoi();
        }

        private void Vanmoi() //bắt đầu ván mới
        {
            banco.vebanco();
        }

        private void Ketthuc(string thongbao) //dừng bàn cờ và báo kết quả
        {
            pnlBanco.Enabled = false;
            txtbLuot.Text = thongbao;
        }

        private void Banco_Nhanxong(object sender, EventArgs e) //người vừa đánh thắng
        {
            Player nguoithang = banco.Player[banco.Player12 == 0 ? 1 : 0];
            pctbMark.Image = nguoithang.Mark;
            Ketthuc(nguoithang.Ten + " thắng!");
        }

        private void mnuVanmoi_Click(object sender, EventArgs e)
        {
            Vanmoi();
        }

        private void mnuUndo_Click(object sender, EventArgs e)
        {
            if (!pnlBanco.Enabled || !banco.Undo(banco.Player12))
            {
                MessageBox.Show("Không thể undo: mỗi người chỉ được undo một lần mỗi ván và cần ít nhất hai nước đi.", "Undo", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void mnuThoat_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e) //hỏi trước khi thoát
        {
            if (MessageBox.Show("Bạn có chắc muốn thoát?", "Thoát", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                e.Cancel = true;
            }
        }
    }
}
