/*
 * Stores a window position as top and left offsets plus a screen value; the constructor takes them
 * in that order.
 */
namespace RALVIDOR.Contract {
    public class AudienceWindowCoords {
        public AudienceWindowCoords(double topParam, double leftParam, double screenParam) {
            this.Top = topParam;
            this.Left = leftParam;
            this.Screen = screenParam;
        }
        public double Top { get; set; }
        public double Left { get; set; }
        public double Screen { get; set; }
    }
}
