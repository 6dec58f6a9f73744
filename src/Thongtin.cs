/*
 * Holds one move on the undo stack: the cell as (column, row) and the index, 0 or 1, of the player
 * who made it.
 */
using System.Drawing;

namespace Caro
{
    public class thongtin
    {
        private Point diem;
        private int nguoichoihientai;

        public Point Diem { get => diem; set => diem = value; }
        public int Nguoichoihientai { get => nguoichoihientai; set => nguoichoihientai = value; }

        public thongtin(Point diem, int nguoichoihientai)
        {
            Diem = diem;
            Nguoichoihientai = nguoichoihientai;
        }
    }
}
