namespace Renvirio
{
    /// <summary>
    /// A point of a graph.
    /// </summary>
    public class XYPoint
    {
        /// <summary>
        /// Public mutable fields, so a point held in a list can be changed in place.
        /// </summary>
        public double XPoint;
        public double YPoint;

        public XYPoint(double xp, double yp)
        {
            XPoint = xp;
            YPoint = yp;
        }
    }
}
