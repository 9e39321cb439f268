using System;

namespace BMS_Upgrade
{
    /// <summary>
    /// One frame sent by SerialPort_Write, with the labels that Received gives its reply.
    /// </summary>
    public class SendInfo_Port
    {
        public byte Cmd { get; set; }
        public CmdType Cmdtype { get; set; }
        public byte[] Datas { get; set; }
        public Mode CmdModelWriteOrRead { get; set; }
        public int RegisterStartAddress { get; set; }
        public int PartIndex { get; set; }
    }

    /// <summary>
    /// A received frame, labelled with the fields of the send it answers.
    /// </summary>
    public class ReEntity_Port : SendInfo_Port
    {
    }

    public class AnalogInfo
    {
        public string Version { get; set; }
        public string BmsSn { get; set; }
        public string PackSn { get; set; }
    }

    /// <summary>
    /// One row of the upgrade spreadsheet.
    /// </summary>
    public class ExcelMsg
    {
        public string No { get; set; }
        public string SoftVer { get; set; }
        public string HardVer { get; set; }
        public string UpgradePath { get; set; }
        public string Remark { get; set; }
    }

    public class VersionMsg
    {
        public string BmsSn { get; set; }
        public string PackSn { get; set; }
        public string SoftVer { get; set; }
    }

    /// <summary>
    /// Bootloader frame: 0xAA 0x55, CMD, data length N, N data bytes, then the checksum.
    /// </summary>
    public class STMEntity
    {
        public byte CMD { get; set; }
        public byte Length { get; set; }
        public byte[] Data { get; set; }

        public STMEntity()
        {
        }

        /// <summary>
        /// Reads CMD, Length and Data back from a received frame.
        /// </summary>
        public STMEntity(byte[] frame)
        {
            CMD = frame[2];
            Length = frame[3];
            Data = new byte[Length];
            Array.Copy(frame, 4, Data, 0, Length);
        }

        public byte[] SetBuff()
        {
            byte[] buffer = new byte[Length + 5];
            buffer[0] = 0xAA;
            buffer[1] = 0x55;
            buffer[2] = CMD;
            buffer[3] = Length;
            if (Length > 0)
            {
                Array.Copy(Data, 0, buffer, 4, Length);
            }
            // The checksum byte is still 0 here, so summing the whole buffer sums what precedes it.
            buffer[buffer.Length - 1] = GetCHKSUM(buffer);
            return buffer;
        }

        /// <summary>
        /// Low byte of the sum of all bytes.
        /// </summary>
        public static byte GetCHKSUM(byte[] datas)
        {
            int sum = 0;
            for (int i = 0; i < datas.Length; i++)
            {
                sum += datas[i];
            }
            return (byte)sum;
        }
    }
}
