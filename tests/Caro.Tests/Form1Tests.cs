/*
 * Drives a shown Form1 on one machine by clicking the board buttons, then checks the marks, the
 * turn text, the menu actions and the turn timer. Each test gets a fresh form, which is disposed
 * afterwards.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

// Windows Forms của Mono không chịu được nhiều luồng giao diện cùng lúc: chạy test lần lượt
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Caro.Tests
{
    // Các việc của cửa sổ chính trên một máy: bắt đầu, đánh, thắng, ván mới, undo
    public class Form1Tests : IDisposable
    {
        private readonly Form1 form;
        private readonly xulybanco banco;

        public Form1Tests()
        {
            form = new Form1();
            form.Show();
            banco = form.Banco;
        }

        public void Dispose()
        {
            form.Dispose();
        }

        private void Nhan(int x, int y)
        {
            // Matrix is indexed by row and then column, so Nhan(x, y) clicks column x of row y.
            banco.Matrix[y][x].PerformClick();
        }

        private bool BancoTrong()
        {
            return banco.Matrix.SelectMany(hang => hang).All(nut => nut.BackgroundImage == null);
        }

        [Fact]
        public void Batdau_BancoTrong_Player1DiTruoc()
        {
            Assert.Equal(ovuong.dodai, banco.Matrix.Count);
            Assert.All(banco.Matrix, hang => Assert.Equal(ovuong.dorong, hang.Count));
            Assert.True(BancoTrong());
            Assert.Equal("Player 1", banco.Luotchoi.Text);
            Assert.Same(banco.Player[0].Mark, banco.PlayerMark.Image);
        }

        [Fact]
        public void Nhan_DatDauVaDoiLuot_OCoDauBoQua()
        {
            Nhan(3, 2);
            Assert.Same(banco.Player[0].Mark, banco.Matrix[2][3].BackgroundImage);
            Assert.Equal("Player 2", banco.Luotchoi.Text);
            Assert.Same(banco.Player[1].Mark, banco.PlayerMark.Image);

            // Clicking a square that already has a mark changes neither the mark nor the turn.
            Nhan(3, 2);
            Assert.Same(banco.Player[0].Mark, banco.Matrix[2][3].BackgroundImage);
            Assert.Equal("Player 2", banco.Luotchoi.Text);
        }

        [Fact]
        public void NamOLienTiep_KetThucVaBaoNguoiThang()
        {
            // Player 1 fills row 0 and Player 2 fills row 1, four each, so nobody wins until (4,0)
            // gives Player 1 five in a row.
            for (int i = 0; i < 4; i++)
            {
                Nhan(i, 0);
                Nhan(i, 1);
            }
            Assert.True(banco.Ocaro.Enabled);
            Nhan(4, 0);
            Assert.False(banco.Ocaro.Enabled);
            Assert.StartsWith("Player 1", banco.Luotchoi.Text);
        }

        [Fact]
        public void Vanmoi_XoaBancoVaDatLaiUndo()
        {
            Nhan(0, 0);
            Nhan(1, 0);
            // The undo is called directly after two moves. The menu and Vanmoi must then clear the
            // used count.
            Assert.True(banco.Undo(0));
            Nhan(0, 0);
            form.mnuVanmoi.PerformClick();
            Assert.True(BancoTrong());
            Assert.Equal("Player 1", banco.Luotchoi.Text);
            Assert.Equal(new[] { 0, 0 }, banco.UndoCount);
        }

        [Fact]
        public void Undo_BoHaiNuocCuoi()
        {
            Nhan(0, 0);
            Nhan(1, 0);
            Nhan(2, 0);
            // After three moves Player12 is 1, so the menu undo is charged to Player 2. It removes
            // the last two marks and keeps Player 1's first mark.
            form.mnuUndo.PerformClick();
            Assert.NotNull(banco.Matrix[0][0].BackgroundImage);
            Assert.Null(banco.Matrix[0][1].BackgroundImage);
            Assert.Null(banco.Matrix[0][2].BackgroundImage);
            Assert.Equal("Player 2", banco.Luotchoi.Text);
            Assert.Equal(1, banco.UndoCount[1]);
        }

        [Fact]
        public void Thoigian_DemLaiKhiDanh_HetGioThiNguoiDenLuotThua()
        {
            Nhan(0, 0);
            Assert.True(form.tmThoigian.Enabled);
            // The bar is set partway so the next move can show that it goes back to 0.
            form.prgbThoigian.Value = 100;
            Nhan(1, 0);
            Assert.Equal(0, form.prgbThoigian.Value);

            // One step short of Maximum, so the next tick reaches it. Player12 is 0 after two
            // moves, so Player 1 loses. Cho pumps messages so that the timer can tick.
            form.prgbThoigian.Value = form.prgbThoigian.Maximum - 1;
            Assert.True(LanTests.Cho(() => !banco.Ocaro.Enabled));
            Assert.Equal("Player 1 hết giờ, thua!", banco.Luotchoi.Text);
            Assert.False(form.tmThoigian.Enabled);
        }
    }
}
