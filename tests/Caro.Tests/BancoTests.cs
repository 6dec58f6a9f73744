/*
 * Checks the board rules on a xulybanco built over bare controls: a win in all four directions, no
 * win for four in a row or for a line cut by the opponent, and the undo limits. Moves go through
 * nguoikhacnhannut, which alternates players starting with X. Each win is counted through the
 * Nhanxong event.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace Caro.Tests
{
    // Luật của bàn cờ: thắng theo bốn hướng, không thắng, undo
    public class BancoTests
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so the count starts at 0 every time.
        /// </summary>
        private int soLanKetThuc;

        private xulybanco TaoBanco()
        {
            xulybanco banco = new xulybanco(new Panel(), new TextBox(), new PictureBox());
            banco.vebanco();
            banco.Nhanxong += (s, e) => soLanKetThuc++;
            return banco;
        }

        // X và O đánh xen kẽ: X các ô trong x, O các ô trong o
        private void Danh(xulybanco banco, Point[] x, Point[] o)
        {
            // X always moves first, and O moves after X only while O still has points. With 5 X
            // points and 4 O points, the game ends on X's fifth move.
            for (int i = 0; i < x.Length; i++)
            {
                banco.nguoikhacnhannut(x[i]);
                if (i < o.Length)
                    banco.nguoikhacnhannut(o[i]);
            }
        }

        /// <summary>
        /// Example: Hang(0, 0, 1, 0, 4) gives (0,0), (1,0), (2,0), (3,0).
        /// </summary>
        private static Point[] Hang(int x, int y, int dx, int dy, int so)
        {
            Point[] diem = new Point[so];
            for (int i = 0; i < so; i++)
                diem[i] = new Point(x + i * dx, y + i * dy);
            return diem;
        }

        [Theory]
        [InlineData(2, 3, 1, 0)]  // hàng ngang
        [InlineData(6, 1, 0, 1)]  // hàng dọc
        [InlineData(1, 1, 1, 1)]  // chéo trái
        [InlineData(12, 2, -1, 1)] // chéo phải
        public void NamOLienTiep_TheoMoiHuong_KetThuc(int x, int y, int dx, int dy)
        {
            xulybanco banco = TaoBanco();
            // O's filler moves are Hang(0, 14, 2, 0, 4), which is x 0, 2, 4 and 6 on the bottom
            // row. These are spaced apart, away from X's line, and never form a line of their own.
            Danh(banco, Hang(x, y, dx, dy, 5), Hang(0, ovuong.dodai - 1, 2, 0, 4));
            Assert.Equal(1, soLanKetThuc);
        }

        [Fact]
        public void BonOLienTiep_HoacBiChan_KhongKetThuc()
        {
            xulybanco banco = TaoBanco();
            Danh(banco, Hang(0, 0, 1, 0, 4), Hang(0, ovuong.dodai - 1, 2, 0, 4));
            Assert.Equal(0, soLanKetThuc);

            // X X O X X trên hàng 2: đường bị dấu của người kia cắt
            banco = TaoBanco();
            // O's (2,2) splits X's row. O's other moves go to the far corner of the bottom row.
            Danh(banco, new[] { new Point(0, 2), new Point(1, 2), new Point(3, 2), new Point(4, 2) },
                new[] { new Point(2, 2), new Point(19, 14), new Point(17, 14) });
            Assert.Equal(0, soLanKetThuc);
        }

        [Fact]
        public void Undo_CanHaiNuoc_MoiNguoiMotLan()
        {
            xulybanco banco = TaoBanco();
            banco.nguoikhacnhannut(new Point(0, 0));
            // A single move is not enough to undo, and the move stays in the timeline.
            Assert.False(banco.Undo(1));
            Assert.Single(banco.Playtimeline);

            banco.nguoikhacnhannut(new Point(1, 0));
            // After two moves the undo removes both and returns the turn to player 0.
            Assert.True(banco.Undo(0));
            Assert.Null(banco.Matrix[0][0].BackgroundImage);
            Assert.Equal(0, banco.Player12);

            banco.nguoikhacnhannut(new Point(0, 0));
            banco.nguoikhacnhannut(new Point(1, 0));
            // Player 0 has already used its one undo this game, but player 1 still has its own.
            Assert.False(banco.Undo(0));
            Assert.Equal(2, banco.Playtimeline.Count);
            Assert.True(banco.Undo(1));
        }
    }
}
