/*
 * Holds a closed outline of PointF vertices with its bounding box and tests points against it;
 * Reset empties both.
 */
using System;
using System.Collections;
using System.Drawing;

namespace LFS
{
    class Polygon
    {
        ArrayList polygon;
        RectangleF bounds;

        /// <summary>
        /// Stores the given list itself, not a copy, and needs at least one point because the
        /// bounds start from element 0.
        /// </summary>
        public Polygon(ArrayList points)
        {
            polygon = points;

            float minX, minY, maxX, maxY;
            minX = maxX = ((PointF)polygon[0]).X;
            minY = maxY = ((PointF)polygon[0]).Y;

            foreach (PointF coordinates in polygon)
            {
                minX = coordinates.X < minX ? coordinates.X : minX;
                minY = coordinates.Y < minY ? coordinates.Y : minY;
                maxX = coordinates.X > maxX ? coordinates.X : maxX;
                maxY = coordinates.Y > maxY ? coordinates.Y : maxY;
            }

            bounds = new RectangleF(minX, minY, maxX - minX, maxY - minY);
        }

        /// <summary>
        /// Even-odd test: each edge that straddles pt.Y (half-open, so a shared vertex counts once)
        /// flips c when pt lies left of the crossing. The straddle check keeps pj.Y - pi.Y nonzero.
        /// For the square (0,0),(10,0),(10,10),(0,10) and (5,5), the crossings are at x=10 and x=0,
        /// giving one flip, so the point is inside.
        /// </summary>
        public bool Contains(PointF pt)
        {
            if (!bounds.Contains(pt))
                return false;

            bool c = false;
            int i, j = 0;
            for (i = 0, j = polygon.Count - 1; i < polygon.Count; j = i++)
            {
                PointF pi = (PointF)polygon[i], pj = (PointF)polygon[j];
                if ((((pi.Y <= pt.Y) && (pt.Y < pj.Y)) || ((pj.Y <= pt.Y) && (pt.Y < pi.Y))) && (pt.X < (pj.X - pi.X) * (pt.Y - pi.Y) / (pj.Y - pi.Y) + pi.X))
                    c = !c;
            }
            return c;
        }

        public void Reset()
        {
            polygon.Clear();
            bounds = new RectangleF();
        }
    }
}
