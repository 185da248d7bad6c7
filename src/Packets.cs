/*
 * Assigns numeric IDs to client requests (CQ_) and server answers (SA_) as contiguous ranges
 * bounded by START and END, places packet error codes just after them, names the Windows Sockets
 * error codes, and declares a byte-serialization contract. The ranges are laid end to end, so the
 * numbers must stay in order when IDs are added.
 */
namespace NorlaVik
{
    public enum PacketIds
    {
        /// <summary>
        /// START shares 101 with CQ_LOGIN, so ToString on 101 may return either name.
        /// </summary>
        START = 101,
        /// <summary>
        /// 로그인 요청
        /// </summary>
        CQ_LOGIN = 101,
        /// <summary>
        /// 로그인 요청에 대한 응답(확약번호)
        /// </summary>
        SA_LOGIN = 102,
        /// <summary>
        /// 로그아웃 요청
        /// </summary>
        CQ_LOGOUT = 103,
        /// <summary>
        /// 로그아웃 요청에 대한 응답(확약번호)
        /// </summary>
        SA_LOGOUT = 104,

        /// <summary>
        /// Requests take odd numbers and their answers the next even one, e.g. 105 → 106.
        /// </summary>
        CQ_SPOTMASTER_ALL = 105,
        SA_SPOTMASTER_ALL = 106,
        CQ_SPOTMASTER_GUEST01 = 107,
        SA_SPOTMASTER_GUEST01 = 108,
        CQ_SPOTMASTER_GUEST02 = 109,
        SA_SPOTMASTER_GUEST02 = 110,
        CQ_MARKETTOP01 = 111,
        SA_MARKETTOP01 = 112,
        CQ_MARKETTOP02 = 113,
        SA_MARKETTOP02 = 114,
        CQ_MARKETTOP03 = 115,
        SA_MARKETTOP03 = 116,
        CQ_MARKETTOP04 = 117,
        SA_MARKETTOP04 = 118,
        CQ_MARKETTOP05 = 119,
        SA_MARKETTOP05 = 120,
        CQ_MARKETTOP06 = 121,
        SA_MARKETTOP06 = 122,
        CQ_MARKETTOP07 = 123,
        SA_MARKETTOP07 = 124,
        CQ_MARKETTOP08 = 125,
        SA_MARKETTOP08 = 126,
        CQ_MARKETTOP_CHART = 127,
        SA_MARKETTOP_CHART = 128,

        /// <summary>
        /// Only the first and last IDs of each block are named: requests 129–149 (21 IDs), answers
        /// 150–170. A value cast from 135 has no name, so ToString gives "135".
        /// </summary>
        CQ_SPOTCHART_DAY01 = 129,
        CQ_SPOTCHART_DAYEND = 149,
        SA_SPOTCHART_DAY01 = 150,
        SA_SPOTCHART_DAYEND = 170,

        /// <summary>
        /// Monthly chart blocks hold 21 IDs each: requests 171–191, answers 192–212.
        /// </summary>
        CQ_SPOTCHART_MON01 = 171,
        CQ_SPOTCHART_MONEND = 191,
        SA_SPOTCHART_MON01 = 192,
        SA_SPOTCHART_MONEND = 212,

        /// <summary>
        /// These blocks hold 41 IDs each: requests 213–253, answers 254–294.
        /// </summary>
        CQ_SPOTCHART_01M01 = 213,
        CQ_SPOTCHART_01MEND = 253,
        SA_SPOTCHART_01M01 = 254,
        SA_SPOTCHART_01MEND = 294,

        /// <summary>
        /// Requests 295–305 and answers 306–316, 11 IDs each.
        /// </summary>
        CQ_BIDASK_01 = 295,
        CQ_BIDASK_END = 305,
        SA_BIDASK_01 = 306,
        SA_BIDASK_END = 316,

        CQ_WHOBUYSELL_01 = 317,
        CQ_WHOBUYSELL_END = 327,
        SA_WHOBUYSELL_01 = 328,
        SA_WHOBUYSELL_END = 338,

        /// <summary>
        /// END is one past the last answer (338), so a valid ID satisfies START &lt;= id &lt; END.
        /// </summary>
        END = 339
    }

    public enum PacketErrors
    {
        /// <summary>
        /// Starts at PacketIds.END + 1 so error codes never collide with packet IDs.
        /// </summary>
        START = 340,
        END = 341
    }

    /// <summary>
    /// Values are the numeric Winsock error codes; 11001–11004 are name-resolution errors.
    /// </summary>
    public enum Winsock2Errors
    {
        Interrupt = 10004,
        BadFile = 10009,
        Access = 10013,
        Failt = 10014,
        Invalid = 10022,
        ManyFiles = 10024,
        WouldBlock = 10035,
        InProgress = 10036,
        Already = 10037,
        NotSocket = 10038,
        DestinationAddressRequired = 10039,
        MessageSize = 10040,
        ProtocolType = 10041,
        NoProtocolOption = 10042,
        ProtocolNotSupported = 10043,
        SocketTypeNotSupported = 10044,
        OperationNotSupported = 10045,
        ProtocolFamilyNotSupported = 10046,
        AddressFamilyNotSupported = 10047,
        AddressInUse = 10048,
        AddressNotAvailable = 10049,
        NetworkDown = 10050,
        NetworkUnreachable = 10051,
        NetworkReset = 10052,
        ConnectionAborted = 10053,
        ConnectionReset = 10054,
        NoBufferSpace = 10055,
        IsConnected = 10056,
        NotConnected = 10057,
        Shutdown = 10058,
        TooManyReferences = 10059,
        TimedOut = 10060,
        ConnectionRefused = 10061,
        Loop = 10062,
        NameTooLong = 10063,
        HostDown = 10064,
        HostUnreachable = 10065,
        NotEmpty = 10066,
        ProcessLimited = 10067,
        Users = 10068,
        DiskQuota = 10069,
        Stale = 10070,
        Remote = 10071,
        SystemNotReady = 10091,
        VersionNotSupported = 10092,
        NotInitialized = 10093,
        Disconnection = 10101,
        HostNotFound = 11001,
        TryAgain = 11002,
        NotRecovery = 11003,
        NotData = 11004
    }

    public interface ISerializable
    {
        byte[] GetBytes();
    }
}
