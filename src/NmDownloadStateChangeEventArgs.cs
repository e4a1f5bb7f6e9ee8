/*
 * Event data carrying a single download state. The state defaults to IDLE and can be set through
 * the constructor or the property.
 */
using System;
using XRC_9000_Launcher;

namespace XRC_9000_Launcher
{
    public class NmDownloadStateChangeEventArgs : EventArgs
    {
        #region Properties

        /// <summary>
        /// The state the download is in 
        /// </summary>
        public DOWNLOAD_STATES DownloadState
        {
            get
            {
                return downloadState;
            }
            set
            {
                downloadState = value;
            }
        }
        
            
        #endregion

        #region Attributes

        /// <summary>
        /// Because of this initializer, the parameterless constructor leaves the state at IDLE.
        /// </summary>
        private DOWNLOAD_STATES downloadState = DOWNLOAD_STATES.IDLE;

        #endregion

        #region Constructors and Destructors

        public NmDownloadStateChangeEventArgs()
        {
        }

        /// <summary>
        /// The given state replaces the IDLE default.
        /// </summary>
        public NmDownloadStateChangeEventArgs(DOWNLOAD_STATES downloadState)
        {
            this.downloadState = downloadState;
        }
              
        #endregion
    }
    
}
