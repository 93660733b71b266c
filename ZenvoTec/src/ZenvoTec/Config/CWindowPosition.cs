/*
 * Holds four plain double values, X, Y, Height and Width, each read and written with no checks, so
 * negative, zero or NaN values are kept as given.
 */
namespace ZenvoTec.Config
{
    public class CWindowPosition
    {
        private double _x;
        private double _y;
        private double _height;
        private double _width;

        public double X
        {
            get { return _x; }
            set { _x = value; }
        }

        public double Y
        {
            get { return _y; }
            set { _y = value; }
        }

        public double Height
        {
            get { return _height; }
            set { _height = value; }
        }

        public double Width
        {
            get { return _width; }
            set { _width = value; }
        }
    }
}
