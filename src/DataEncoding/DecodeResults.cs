/*
 * Carries what a strategy recovered: the decoded records, whether the format has a CRC, whether
 * the payload CRC matched, and the payload offsets of records whose CRC16 failed. Only the Sr28
 * strategy sets the CRC result and fills BadRecordIndexes.
 */
using System.Collections.Generic;

namespace XRC_9000_Launcher.DataEncoding
{
    public class DecodeResults
    {
        public List<ControllerConnectionArgs> Records = new List<ControllerConnectionArgs>();
        private bool _isCrcSupported;
        public bool IsCrcSupported
        {
            get => _isCrcSupported;
            set => _isCrcSupported = value;
        }
        private bool _isGoodCrc;
        /// <summary>
        /// Defaults to false, so formats without a CRC also report false here; check IsCrcSupported
        /// first.
        /// </summary>
        public bool IsGoodCrc
        {
            get => _isGoodCrc;
            set => _isGoodCrc = value;
        }
        private List<long> _badRecordIndexes = new List<long>();
        public List<long> BadRecordIndexes
        {
            get => _badRecordIndexes;
            set => _badRecordIndexes = value;
        }
    }
}
