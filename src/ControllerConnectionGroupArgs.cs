/*
 * Group connection arguments: a name and token from the base, plus member IP connections keyed by
 * each member's token.
 */
using NnmMessaging;
using System.Collections.Generic;

namespace XRC_9000_Launcher
{
    public class ControllerConnectionGroupArgs : ControllerConnectionArgs
    {
        public override Launcher.ConnectionType ConnectionType
        {
            get { return Launcher.ConnectionType.GROUP; }
        }

        public override string ToString()
        {
            return string.Format("{0}", Name);
        }

        // member variables for Group args
        public int grpCnt = 0; // Number of connections        
        public List<ControllerConnectionIpArgs> ccip = new List<ControllerConnectionIpArgs>();
        /// <summary>
        /// The Sr28 encoder writes this dictionary's count and values, and both decoders fill it
        /// with Add, so two members with the same token make decoding throw.
        /// </summary>
        public Dictionary<Tuuid, ControllerConnectionIpArgs> GrpIpConArgs = new 
            Dictionary<Tuuid, ControllerConnectionIpArgs>();

    }  //Class ControllerConnectionGroupArgs

}
