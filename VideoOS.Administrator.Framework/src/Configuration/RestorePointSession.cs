using System;
using System.Collections.Generic;
using System.Xml;
using VideoOS.Administrator.PluginInterfaces;


namespace VideoOS.Administrator.Framework.Configuration
{
    /// <summary>
    /// Handles serverside restorepoint session object
    /// </summary>
    public class RestorePointSession : VideoOS.Administrator.PluginInterfaces.IRestorePointSession10
    {
        private List<RestorePoint> RestorePoints_ = new List<RestorePoint>();

        /// <summary>
        /// Gets/sets the stop timestamp of the restore point
        /// </summary>
        public DateTime StopTimestamp { get; internal set; }

        /// <summary>
        /// Gets/sets the start timestamp of the restore point
        /// </summary>
        public DateTime StartTimestamp { get; internal set; }

        /// <summary>
        /// Gets the restorepoints of the session
        /// </summary>
        public IEnumerable<RestorePoint> RestorePoints
        {
            // Yields items one by one so callers cannot cast the result back to the list and
            // change it.
            get
            {
                foreach (RestorePoint restorePoint in RestorePoints_)
                    yield return restorePoint;
            }
        }

        #region IRestorePointSession10 Members

        IEnumerable<VideoOS.Administrator.PluginInterfaces.IRestorePoint10> VideoOS.Administrator.PluginInterfaces.IRestorePointSession10.RestorePoints
        {
            get {
                foreach (IRestorePoint10 restorePoint in RestorePoints_)
                    yield return restorePoint;
            }
        }

        #endregion


        /// <summary>
        /// Gets the last restorepoint in the sequence, digging deep into the tree
        /// </summary>
        /// <returns>Returns the last restore point</returns>
        internal RestorePoint GetLastChildRestorePoint()
        {
            // Throws if the session holds no restore points.
            return RestorePoints_[RestorePoints_.Count - 1].GetLastChildRestorePoint(true);
        }
        

        /// <summary>
        /// Loads a restore point session node and utilizes the loadmethod
        /// from RestorePoint for child restorepoints
        /// </summary>
        /// <param name="RestorePointSessionNode">RestorePoint Xml object</param>
        internal void Load(XmlElement RestorePointSessionNode)
        {
            try
            {
                // Timestamps use a fixed invariant format, e.g. "2010-03-04-13-05-09-123". A
                // missing StopTime falls back to the start time.
                StartTimestamp = DateTime.ParseExact(RestorePointSessionNode["Timestamp"].InnerText, "yyyy-MM-dd-HH-mm-ss-fff", System.Globalization.CultureInfo.InvariantCulture);

                if( RestorePointSessionNode["StopTime"] != null )
                    StopTimestamp = DateTime.ParseExact(RestorePointSessionNode["StopTime"].InnerText, "yyyy-MM-dd-HH-mm-ss-fff", System.Globalization.CultureInfo.InvariantCulture);
                else
                    StopTimestamp = StartTimestamp;

                foreach (XmlElement restorePointNode in RestorePointSessionNode.SelectNodes("RestorePoint"))
                {
                    RestorePoint restorePoint = new RestorePoint();
                    if (restorePoint.Load(restorePointNode))
                        RestorePoints_.Add(restorePoint);
                }
            }
            catch(NullReferenceException)
            {
                // this is ok
            }
            // When no child RestorePoint element loaded, the session element itself is tried as a
            // single restore point.
            if (RestorePoints_.Count == 0)
            {
                RestorePoint restorePoint = new RestorePoint();
                if (restorePoint.Load(RestorePointSessionNode))
                    RestorePoints_.Add(restorePoint);
            }
        }
    }



}
