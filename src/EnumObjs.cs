namespace BMS_Upgrade
{
    public class EnumObjs
    {
        /// <summary>
        /// Protocol chosen from the BIN file name's first letter; L files use G.
        /// </summary>
        public enum UpdateType { None, G, M, P, R, K }

        public enum RequestStatus { None, Requesting, Success, Error }

        /// <summary>
        /// State of the alive check that G and K make before the jump.
        /// </summary>
        public enum RequestType { None, G_askMain, G_askMain_success }

        public enum RuningType { None, Runing, Success, Exit }

        public enum UserType { None, Custom, Superadmin }

        /// <summary>
        /// Where the upgrade file comes from: the spreadsheet (Auto) or the user's choice (Manual).
        /// </summary>
        public enum BinFrom { Excel, Selected }
    }

    /// <summary>
    /// State of a ManualSend request.
    /// </summary>
    public enum RequestResult { None, Reqesting, Success, Error }

    public enum CmdType { Monitor, Manually }

    /// <summary>
    /// How a reply is read. A fresh SendInfo_Port holds None, which sends Received to its upgrade
    /// branch.
    /// </summary>
    public enum Mode { None, RS232 }
}
