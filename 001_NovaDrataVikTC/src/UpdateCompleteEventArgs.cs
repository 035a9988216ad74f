/*
 * Holds the outcome of an update request: the request command, whether the update succeeded and a
 * failure reason. The constructor sets all three, and the class exposes them only through
 * read-only properties.
 */
using Nova.DrataVik.MarsSite;

namespace Nova.DrataVik.TC
{
    public class UpdateCompleteEventArgs
    {
        private bool _bUpdateOk=false;
        private UpdateFailReason _failReason;
        private RequestCommand _reqCmd;

        public bool IsUpdateOk
        {
            get { return _bUpdateOk; }
        }
        public UpdateFailReason FailReason
        {
            get { return _failReason; }
        }
        public RequestCommand UpdateCmd { get { return _reqCmd; } }

        /// <summary>
        /// failReason is stored as given whatever bUpdateOk is, because nothing here ties the two
        /// together.
        /// </summary>
        public UpdateCompleteEventArgs(
            RequestCommand reqCmd, 
            bool bUpdateOk, 
            UpdateFailReason failReason)
        {
            _reqCmd = reqCmd;
            _bUpdateOk = bUpdateOk;
            _failReason = failReason;
        }

    }
}
