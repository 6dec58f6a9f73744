/*
 * Runs a five-in-a-row board on a grid of buttons inside a panel, sized by ovuong. A local click
 * (Nhannut) and a move from the peer (nguoikhacnhannut) take the same path. The cell gets the
 * current player's image, the move is pushed onto playtimeline, player12 toggles and the turn
 * display refreshes. Four line checks through that cell then decide whether to raise Nhanxong.
 * Only local clicks raise Playernhan, which carries the move to send. vebanco must run before any
 * move because it creates matrix, and Undo rewinds two moves from playtimeline.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Caro
{
    public class xulybanco

    {
        private Panel ocaro;

        public Panel Ocaro { get => ocaro; set => ocaro = value; }

        
        private List<Player> player;
        /// <summary>
        /// Index into player of whoever moves next, 0 or 1. It toggles after every move, and
        /// vebanco resets it to 0.
        /// </summary>
        private int player12;

        public List<Player> Player { get => player; set => player = value; }
        public int Player12 { get => player12; set => player12 = value; }

        private TextBox luotchoi;
        private PictureBox mark;

        public TextBox Luotchoi { get => luotchoi; set => luotchoi = value; }
        public PictureBox PlayerMark { get => mark; set => mark = value; }

        /// <summary>
        /// Buttons indexed as matrix[row][column].
        /// </summary>
        private List<List<Button>> matrix;
        public List<List<Button>> Matrix
        {
            get
            {
                return matrix;
            }
            set
            {
                matrix = value;
            }
        }

        /// <summary>
        /// Raised only for local clicks, with the move's (column, row). A move applied through
        /// nguoikhacnhannut is therefore not echoed back.
        /// </summary>
        event EventHandler<ButtonClick> playernhan;
        public event EventHandler<ButtonClick> Playernhan
        {
            add
            {
                playernhan += value;
            }
            remove
            {
                playernhan -= value;
            }
        }

        /// <summary>
        /// Raised by End when a move completes five in a row.
        /// </summary>
        event EventHandler nhanxong;
        public event EventHandler Nhanxong
        {
            add
            {
                nhanxong += value;
            }
            remove
            {
                nhanxong -= value;
            }
        }
         
        /// <summary>
        /// Player 1 gets X.png and Player 2 gets O.png from the Resources folder beside the
        /// executable, so index 0 plays X. A missing or unreadable file is reported and rethrown,
        /// so no object is created.
        /// </summary>
        public xulybanco(Panel ocaro, TextBox luotchoi, PictureBox mark) //hàm nhận 3 tham số
        {
            this.ocaro = ocaro;
            this.luotchoi = luotchoi;
            this.mark = mark;
            player = new List<Player>();
            try
            {
                string xImagePath = System.IO.Path.Combine(Application.StartupPath, "Resources", "X.png");
                string oImagePath = System.IO.Path.Combine(Application.StartupPath, "Resources", "O.png");

                if (!System.IO.File.Exists(xImagePath) || !System.IO.File.Exists(oImagePath))
                {
                    throw new Exception("Không tìm thấy tệp hình ảnh X.png hoặc O.png trong thư mục Resources.");
                }

                player.Add(new Player("Player 1", Image.FromFile(xImagePath)));
                player.Add(new Player("Player 2", Image.FromFile(oImagePath)));
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    $"Lỗi tải hình ảnh: {ex.Message}",
                    "Lỗi",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error
                );
                throw;  // Ném lại lỗi để ngăn chặn tiếp tục thực thi
            }
            undoCount = new int[2];
            playtimeline = new Stack<thongtin>();
        }

        /// <summary>
        /// Rebuilds the board from scratch and resets turn, history and undo counts, so it also
        /// starts a new game.
        /// </summary>
        public void vebanco()  //vẽ bàn cờ
        {
            ocaro.Controls.Clear();
            ocaro.Enabled = true;
            playtimeline = new Stack<thongtin>();
            player12 = 0;
            undoCount = new int[2]; // reset undo count

            matrix = new List<List<Button>>();

            // Zero-width sentinel at (0,0), so the first button of a row lands at X = 0. Each
            // later button starts at the previous one's X plus its width: with ovuong.dai 30, a
            // row runs X = 0, 30, 60.
            Button oldBtn = new Button() 
            { 
                Width = 0, 
                Location = new Point(0, 0) 
            };

            for (int i = 0; i < ovuong.dodai; i++)
            {
                matrix.Add(new List<Button>());
                for (int f = 0; f < ovuong.dorong; f++)
                {
                    // Tag holds the row index as text, which diemnut parses back; the column comes
                    // from the button's position in its row list.
                    Button btn = new Button()
                    {
                        Width = ovuong.dai,
                        Height = ovuong.rong,
                        Location = new Point(oldBtn.Location.X + oldBtn.Width, oldBtn.Location.Y),
                        BackgroundImageLayout = ImageLayout.Stretch, // Nền phải đặt là "Stretch"
                        BackgroundImage = null, // Nền ban đầu để trống
                        Tag = i.ToString()
                    };
                    btn.Click += Nhannut;
                    ocaro.Controls.Add(btn);
                    matrix[i].Add(btn);

                    oldBtn = btn;
                }
                // New sentinel for the next row, moved down by ovuong.dai from the last button of
                // the row just built.
                oldBtn = new Button()
                {
                    Width = 0,
                    Location = new Point(0, oldBtn.Location.Y + ovuong.dai)
                };
            }
            Luot();
        }

        Stack<thongtin> playtimeline;

        public Stack<thongtin> Playtimeline
        {
            get
            {
                return playtimeline;
            }
            set
            {
                playtimeline = value;
            }
        }

        /// <summary>
        /// Ignores clicks on marked cells. The mark uses the player before the toggle, so the
        /// history entry records the mover. Playernhan fires before the win check, so the peer gets
        /// the winning move before End runs.
        /// </summary>
        private void Nhannut(object sender, EventArgs e)//nhận nút
        {
            Button nut = sender as Button;
            if (nut == null || nut.BackgroundImage != null)
            {
                return;
            }
            Mark(nut);
            playtimeline.Push(new thongtin(diemnut(nut), player12));
            player12 = player12 == 0 ? 1 : 0;
            Luot();
            playernhan?.Invoke
            (
                this,
                new ButtonClick(diemnut(nut))
            );
            if (ketthuc(nut))
                End();
        }

        /// <summary>
        /// Applies a peer's move, with X as column and Y as row. Out-of-range points and occupied
        /// cells are ignored.
        /// </summary>
        public void nguoikhacnhannut(Point diem)
        {
            if(diem.Y < 0 || diem.Y >= matrix.Count || diem.X < 0 || diem.X >= matrix[0].Count)
            {
                return;
            }

            Button nut = matrix[diem.Y][diem.X];
            if (nut.BackgroundImage != null)
                return;
            Mark(nut);
            playtimeline.Push(new thongtin(diem, player12));
            player12 = player12 == 0 ? 1 : 0;
            Luot();
            if (ketthuc(nut))
                End();
        }

        public void End() //kết thúc trò chơi
        {
            nhanxong?.Invoke(this, EventArgs.Empty);
        }
      
        private bool ketthuc(Button nut) //kết thúc kiểm tra sự kiện
        {
            // Checks only the lines through the new cell, because any new five must include it.
            return ketthuchangngang(nut) || ketthuchangdoc(nut) || ketthuccheo(nut) || ketthuccheo2(nut);
        }

        /// <summary>
        /// A button tagged "3" that is eighth in row 3 gives Point(7, 3).
        /// </summary>
        private Point diemnut(Button nut)  //tọa độ (cột, hàng) của nút
        {
            int row = Convert.ToInt32(nut.Tag);
            int col = matrix[row].IndexOf(nut);
            return new Point(col, row);
        }

        /// <summary>
        /// Counts matching cells left and right until a different cell or the board edge. Cells
        /// match by BackgroundImage reference, so only the same image object counts. With 2 left
        /// and 2 right, 2 + 1 + 2 = 5 wins, and longer runs win too.
        /// </summary>
        private bool ketthuchangngang(Button nut) //xử lý thắng hàng ngang
        {
            Point point = diemnut(nut);
            int sonutbentrai = 0;
            for (int i = point.X - 1; i >= 0; i--)
            {
                if (matrix[point.Y][i].BackgroundImage != nut.BackgroundImage)
                    break;
                sonutbentrai++;
            }

            int sonutbenphai = 0;
            for (int i = point.X + 1; i < ovuong.dorong; i++)
            {
                if (matrix[point.Y][i].BackgroundImage != nut.BackgroundImage)
                    break;
                sonutbenphai++;
            }

            if(sonutbentrai + 1 + sonutbenphai >= 5)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Same counting as the row check, upward and downward in the column.
        /// </summary>
        private bool ketthuchangdoc(Button nut) //xử lý thắng hàng dọc
        {
            Point point = diemnut(nut);
            int sonutphiatren = 0;
            for (int i = point.Y - 1; i >= 0; i--)
            {
                if (matrix[i][point.X].BackgroundImage != nut.BackgroundImage)
                    break;
                sonutphiatren++;
            }
            int sonutphiaduoi = 0;
            for (int i = point.Y + 1; i < ovuong.dodai; i++)
            {
                if (matrix[i][point.X].BackgroundImage != nut.BackgroundImage)
                    break;
                sonutphiaduoi++;
            }

            if (sonutphiatren + 1 + sonutphiaduoi >= 5)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks the diagonal running up-left and down-right, where both coordinates fall on one
        /// side and rise on the other.
        /// </summary>
        private bool ketthuccheo(Button nut) //xử lý thắng hàng chéo trái
        {
            Point point = diemnut(nut);
            int sonutphiatren = 0;
            for (int i = 1; point.X - i >= 0 && point.Y - i >= 0; i++)
            {
                if (matrix[point.Y - i][point.X - i].BackgroundImage != nut.BackgroundImage)
                    break;
                sonutphiatren++;
            }

            int sonutphiaduoi = 0;
            for (int i = 1; point.X + i < ovuong.dorong && point.Y + i < ovuong.dodai; i++)
            {
                if (matrix[point.Y + i][point.X + i].BackgroundImage != nut.BackgroundImage)
                    break;
                sonutphiaduoi++;
            }

            if (sonutphiatren + 1 + sonutphiaduoi >= 5)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks the diagonal running up-right and down-left, where X rises while Y falls, and the
        /// reverse.
        /// </summary>
        private bool ketthuccheo2(Button nut)//xử lý thắng hàng chéo phải
        {
            Point point = diemnut(nut);
            int sonutphiatren = 0;
            for (int i = 1; point.X + i < ovuong.dorong && point.Y - i >= 0; i++)
            {
                if (matrix[point.Y - i][point.X + i].BackgroundImage != nut.BackgroundImage)
                    break;
                sonutphiatren++;
            }

            int sonutphiaduoi = 0;
            for (int i = 1; point.X - i >= 0 && point.Y + i < ovuong.dodai; i++)
            {
                if (matrix[point.Y + i][point.X - i].BackgroundImage != nut.BackgroundImage)
                    break;
                sonutphiaduoi++;
            }

            if (sonutphiatren + 1 + sonutphiaduoi >= 5)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// An out-of-range player12 is reported and leaves the cell unmarked.
        /// </summary>
        private void Mark(Button nut)  //điểm đánh kế tiếp
        {
            if (player12 < 0 || player12 >= player.Count)
            {
                MessageBox.Show($"Lỗi: Người chơi không hợp lệ ({player12})", "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            nut.BackgroundImage = player[player12].Mark;
        }

        /// <summary>
        /// Shows whose turn it is. When called off the UI thread, such as while applying a move
        /// read from the network, both updates run through Luotchoi's Invoke on that control's
        /// thread.
        /// </summary>
        public void Luot() //thay đổi tên và ảnh người chơi
        {
            if (Luotchoi.InvokeRequired || PlayerMark.InvokeRequired)
            {
                Luotchoi.Invoke(new Action(() =>
                {
                    Luotchoi.Text = player[player12].Ten;
                    PlayerMark.Image = player[player12].Mark;
                }));
            }
            else
            {
                Luotchoi.Text = player[player12].Ten;
                PlayerMark.Image = player[player12].Mark;
            }
        }

        /// <summary>
        /// Undos used per player index. Length 2, reset by vebanco.
        /// </summary>
        int[] undoCount;

        public int[] UndoCount
        {
            get
            {
                return undoCount;
            }
            set
            {
                undoCount = value;
            }
        }

        /// <summary>
        /// Each player may undo once per game, and only when at least two moves exist; it removes
        /// the last two moves. The turn then goes to the opponent of the last remaining mover.
        /// After moves by 0,1,0,1, two pops leave 1 as last mover, so player12 becomes 0.
        /// </summary>
        public bool Undo(int currentPlayer) //undo
        {
            if (undoCount[currentPlayer] >= 1)
            {
                return false;
            }

            if (playtimeline.Count < 2)
            {
                return false;
            }

            bool check = UndoAstep();
            bool check2 = UndoAstep(); // undo both players' moves

            // Sau undo, đồng bộ turn theo timeline còn lại
            if (playtimeline.Count > 0)
            {
                thongtin last = playtimeline.Peek();
                player12 = last.Nguoichoihientai == 0 ? 1 : 0;
            }
            else
            {
                player12 = 0; // Nếu không còn bước nào, quay lại người chơi đầu tiên
            }

            undoCount[currentPlayer]++;
            Luot();
            return check && check2;
        }
        /// <summary>
        /// Pops the latest move and clears its cell; returns false on an empty history.
        /// </summary>
        private bool UndoAstep()
        {
            if (playtimeline.Count > 0)
            {
                thongtin lastMove = playtimeline.Pop();
                matrix[lastMove.Diem.Y][lastMove.Diem.X].BackgroundImage = null;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Event data for Playernhan: the clicked cell as (column, row).
        /// </summary>
        public class ButtonClick:EventArgs
        {
            public Point Clicked
            { get; set; }
            public ButtonClick(Point diem)
            {
                Clicked = diem;
            }
        }
    }
    
}
