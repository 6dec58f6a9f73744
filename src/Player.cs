/*
 * Holds a player's display name and the mark image drawn on each square that player takes.
 */
using System.Drawing;

namespace Caro
{
    public class Player
    {
        private string ten;
        private Image mark;

        public string Ten { get => ten; set => ten = value; }
        public Image Mark { get => mark; set => mark = value; }

        public Player(string ten, Image mark)
        {
            Ten = ten;
            Mark = mark;
        }
    }
}
