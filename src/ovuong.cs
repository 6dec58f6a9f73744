namespace Caro
{
    public static class ovuong // kích thước bàn cờ và ô vuông
    {
        public const int dodai = 15;  // số hàng
        public const int dorong = 20; // số cột
        public const int dai = 30;    // chiều rộng ô, cũng là bước xuống hàng
        public const int rong = 30;   // chiều cao ô
    }
}
