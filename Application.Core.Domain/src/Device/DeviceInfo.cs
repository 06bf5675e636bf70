namespace Application.Core.Domain.Device
{
    /// <summary>
    /// Numbering is sequential up to ScmdIdSnapMaxDataSize and then explicit, so gaps such as 18 to
    /// 22 stay unused.
    /// </summary>
    public enum DeviceInfo
    {
        FirmwareVersion,
        ScmdIdBootVersion,
        ScmdIdFlashSize,
        ScmdIdSerial,
        ScmdIdSerialh,
        ScmdIdProdVendId,
        ScmdIdProdId,
        ScmdIdProdVer,
        ScmdIdProdDesc,
        ScmdIdBoardVendId,
        ScmdIdBoardId,
        ScmdIdBoardVer,
        ScmdIdBoardDesc,
        ScmdIdEflashSize,
        ScmdIdEflashPageSize,
        ScmdIdEflashSigned,
        ScmdIdConfigEncoded,
        ScmdIdSnapMaxDataSize,
        /// <summary>
        /// Value is read as a 16-bit unsigned number.
        /// </summary>
        ScmdIdMapBlockSize = 23,
        ScmdIdSnapSoftModules = 24, // uint16
        ScmdIdEfifoBegin = 27,
        ScmdIdEfifoEnd,
        ScmdIdLxEfifoBegin,
        ScmdIdSysEventsBegin = 33,
        ScmdIdSysEventsEnd,
        ScmdIdEventsBegin,
        ScmdIdEventsEnd,
        ScmdIdEvents2Begin,
        ScmdIdEvents2End,
        /// <summary>
        /// Value is read as an 8-bit unsigned number.
        /// </summary>
        ScmdIdEfifoVersion = 39, // uint8
        ScmdIdRefString = 44, // string
        ScmdIdNvtableVersion = 45,
        ScmdIdUsersBegin = 46, // the begining of data regarding users and some settings (e.g. PartitionTimers)
        ScmdIdUsersEnd = 47,
        /// <summary>
        /// Takes 48, one past ScmdIdUsersEnd.
        /// </summary>
        ScmdNrOfIds,
        /// <summary>
        /// Reserved id 18, in the unused gap after ScmdIdSnapMaxDataSize; the OSM relay reports the
        /// events FIFO version in it.
        /// </summary>
        Reserv18 = 18,
        /// <summary>
        /// Attributes the OSM relay reports for a device (GETATTRIBUTE), past the SNAP ids.
        /// </summary>
        ConfigSize = 49,
        major_board,
        module,
        hardware_configuration,
        software_configuration,
        ip,
        port,
        vendor_specific,
        sim_provider,
        digital_inputs,
        digital_outputs,
        analog_inputs,
        timer,
        rsi_level,
        current_date_time,
        server_status,
        connection_time,
        first_event,
    }
}
