/*
 * Reads pit-lane outlines from pitlane.cfg beside the executable and tells whether a position lies
 * inside the outline of the current track. Load maps a track name to an id, maps the id to a
 * coordinate list, and builds a Polygon from it; Contains returns false until a polygon exists.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

using Tools;

namespace LFS
{
    class Pitlane
    {
        XmlConfig cfg = null;
        Polygon pitlane = null;
        string currTrack = string.Empty;

        public Pitlane()
        {
            string file = Path.GetDirectoryName(Application.ExecutablePath);
            file += @"\pitlane.cfg";
            cfg = new XmlConfig(file);
            cfg.Load();
        }

        public void Load(string track)
        {
            // A repeated track string returns here even if its earlier load failed, so that track
            // is retried only after a different one is loaded.
            if (currTrack == track)
                return;

            // Emptying the old outline makes Contains return false from now on, until a new
            // Polygon replaces it.
            if (pitlane != null)
                pitlane.Reset();

            currTrack = track;

            int index = currTrack.IndexOf('\0');
            // The name is cut at the first '\0' and lower-cased, e.g. "XX1R\0\0" gives "xx1r".
            string trackName = currTrack.ToLower().Remove(index, currTrack.Length - index);
            // A trailing 'r' is dropped so both layouts of a track share one config entry. An empty
            // name (no track) finds no entry below.
            trackName = (trackName.Length > 0 && trackName[trackName.Length - 1] == 'r') ? trackName.Remove(trackName.Length - 1, 1) : trackName;

            string trackId = cfg.ReadString("tracks/" + trackName, string.Empty);
            if (trackId == string.Empty)
                return;
            
            string points = cfg.ReadString("coordinates/" + trackId, string.Empty);
            if (points == string.Empty)
                return;

            try
            {
                ArrayList polygon = new ArrayList();
                // Points are written "x,y;x,y" and parsed with the invariant culture, so '.' is
                // the decimal mark. Empty segments are skipped. A segment without exactly two
                // parts, a bad number or an empty list throws, and the catch only logs it.
                string[] raw = points.Split(';');
                foreach (string p in raw)
                {
                    if (p.Length == 0)
                        continue;

                    string[] c = p.Split(',');
                    if (c.Length != 2)
                        throw new Exception("Polygon create: invalid data");

                    polygon.Add(new System.Drawing.PointF(float.Parse(c[0], NumberStyles.Float, CultureInfo.InvariantCulture), float.Parse(c[1], NumberStyles.Float, CultureInfo.InvariantCulture)));
                }
                
                pitlane = new Polygon(polygon);
            }
            catch (Exception e)
            {
                Log.Error(e.ToString());
            }
        }

        public bool Contains(float x, float y)
        {
            if (pitlane == null)
                return false;

            return pitlane.Contains(new System.Drawing.PointF(x, y));
        }
    }
}
