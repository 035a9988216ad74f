/*
 * Carries the outcome of a playback-log upload to handlers, bundling the upload result, the log
 * entries involved and a caller-supplied token that is passed through unchanged.
 */
namespace Nova.DrataVik.TC
{
    using System.Collections.Generic;

    /// <summary>
    /// Handles the end of a playback-log upload.
    /// </summary>
    public delegate void UpLoadLogCompleteEventHandler(object sender, UpLoadLogCompleteEventArgs e);

    public class UpLoadLogCompleteEventArgs
    {
        private PlayLogUpLoadResInfo _upLoadResInfo;
        private object _token;
        private List<string> _logList;

        public UpLoadLogCompleteEventArgs(PlayLogUpLoadResInfo upLoadRes, List<string> logList, object token)
        {
            // Stores the caller's list reference itself, so later changes to that list are visible
            // through LogList.
            _logList = logList;
            this._upLoadResInfo = upLoadRes;
            this._token = token;
        }

        /// <summary>
        /// Unlike the other two values, this one can be replaced after construction.
        /// </summary>
        public List<string> LogList
        {
            get
            {
                return this._logList;
            }
            set
            {
                this._logList = value;
            }
        }

        /// <summary>
        /// Opaque to this class; it lets a handler match the result to the request that produced
        /// it.
        /// </summary>
        public object Token
        {
            get
            {
                return this._token;
            }
        }

        public PlayLogUpLoadResInfo UpLoadResInfo
        {
            get
            {
                return this._upLoadResInfo;
            }
        }
    }
}
