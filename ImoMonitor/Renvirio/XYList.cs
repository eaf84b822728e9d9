/*
 * Holds x/y pairs as a list of XYPoint, with helpers to append a pair and read either coordinate
 * by zero-based index. An index outside the list throws, as List indexing does.
 */
using System.Collections.Generic;

namespace Renvirio
{
    public class XYList : List<XYPoint>
    {
        private List<XYPoint> xyList;

        public XYList()
        {
            xyList = new List<XYPoint>();
        }

        public void AddPoint(double xp, double yp)
        {
            XYPoint p1 = new XYPoint(xp, yp);

            Add(p1);
        }

        public double GetXPoint(int nIndex)
        {
            return this[nIndex].XPoint;
        }

        public double GetYPoint(int nIndex)
        {
            return this[nIndex].YPoint;
        }
    }    
}
