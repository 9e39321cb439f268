/*
 * Main window of a serial-port firmware upgrade tool for a board addressed by number. Two framings
 * share one port. ASCII hex frames (0x7E, hex text, four checksum characters, 0x0D) are built by
 * GetData and read the version and serial numbers. Binary STMEntity frames carry the upgrade.
 * BtnUpdate_Click picks the BIN file, either from the Excel table by the board's reported version
 * or from a user-chosen path, and runs Upgrade on a pool thread. Upgrade probes the board, sends a
 * jump command, then requests the upgrade (0x61), sends the length (0x62), streams 128-byte chunks
 * (0x63) and sends a completion command. Every upgrade step pairs PortWrite with Analysis, and
 * results feed the counters and the record grid.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using static BMS_Upgrade.EnumObjs;
using static BMS_Upgrade.RequestResult;

namespace BMS_Upgrade
{
    public partial class FrmMain : Form
    {
        /// <summary>
        /// Format for the progress label: bytes sent, total bytes, percent. For example, 256 of 300
        /// bytes shows "256/300    85%" in English.
        /// </summary>
        private string ProgressBarMsg
        { get { return uiMethod.IsEnglish ? "{0}/{1}    {2}%" : "已完成{0}/{1}   {2}%"; } }

        /// <summary>
        /// Filled by EntityManualAnalysis from version and SN replies. Callers read it after
        /// ManualSend succeeds and then replace it, so a later read cannot return stale values.
        /// </summary>
        public AnalogInfo analog = new AnalogInfo();
        private SendInfo_Port _senderInfo = new SendInfo_Port();
        /// <summary>
        /// Collects ASCII reply bytes across DataReceived events until a full frame is present. It
        /// is separate from SurplusByte, which serves only the upgrade branch of Received.
        /// </summary>
        private byte[] _surplusByte = new byte[0];
        public UiMethod uiMethod = new UiMethod();

        /// <summary>
        /// Both queues are filled by MonitorReceive and drained by MonitorAnalysisTimerCall; the
        /// second holds replies to ManualSend requests.
        /// </summary>
        public Queue<ReEntity_Port> recDataQue = new Queue<ReEntity_Port>();
        public Queue<ReEntity_Port> recManualDataQue = new Queue<ReEntity_Port>();

        string HistoryDir = System.AppDomain.CurrentDomain.BaseDirectory;        //导入文件的历史目录
        string BinFileName = "";                                                 //文件名包括扩展名，全大写
        EnumObjs.UpdateType _updateType = EnumObjs.UpdateType.None;              //选择的更新类型

        public string FileCheckRtn = "";         //返回文件校验的值
        /// <summary>
        /// Reset by PortWrite before every upgrade frame, so a reply is assembled only from bytes
        /// read after that write.
        /// </summary>
        public byte[] SurplusByte = new byte[0];        //接收的数据中缓存剩下的字节
        public Queue<STMEntity> RecQue = new Queue<STMEntity>();    //   接收的数据入队列
        /// <summary>
        /// PortWrite sets Requesting. Received or SetSurplusByte set Success. Analysis puts it back
        /// to None when it returns.
        /// </summary>
        public EnumObjs.RequestStatus UpdateRequestStatus = EnumObjs.RequestStatus.None;  //  控制请求响应状态

        private readonly List<ExcelMsg> LstExcel = new List<ExcelMsg>();             //excel表格    

        /// <summary>
        /// Holds the selected address as two ASCII hex characters, placed into the P/R jump frame.
        /// </summary>
        byte[] AdrBytes = new byte[2];//串口地址转为bytes
        int Jump_Baudrate = 9600; //跳转的波特率
        /// <summary>
        /// Serialises PortWrite so that arming a request and writing its frame are not interleaved
        /// between threads.
        /// </summary>
        readonly object LockObj = new object();
        /// <summary>
        /// Runing while Upgrade executes; Upgrade sets Success or Exit at its two normal ends.
        /// Every other return leaves it at Runing. BtnUpdate_Click's finally block records that as
        /// a failure, then resets it to None.
        /// </summary>
        EnumObjs.RuningType RuningType = EnumObjs.RuningType.None;
        /// <summary>
        /// Tells Received how to treat a reply. G_askMain is used during the board probe; None is
        /// used for the upgrade steps, where AA 55 and address/0x90 replies are accepted.
        /// </summary>
        EnumObjs.RequestType RequestType = EnumObjs.RequestType.None;
        int SucceededQuantity = 0;   //成功升级数量
        int FailedQuantity = 0;   //失败升级数量
        /// <summary>
        /// Hex text of the ten name characters after the type letter, used in P/R jump frames. The
        /// _modbus field holds the same ten characters as raw bytes for M/G frames.
        /// </summary>
        private static byte[] BinFileNameStart10 = new byte[0];
        private static byte[] BinFileNameStart10_modbus = new byte[0];
        private byte Adr_Modbus;
        /// <summary>
        /// Starting baud rate for the 0x61 request. It is set to 57600 for G files and overwritten
        /// with whichever rate got a reply, so a later upgrade in the same session starts there.
        /// </summary>
        int Upgrade_default_Baudrate = 9600;   //本次升级时触发的波特率为定值，只是记录，不需要改
        UserType LoginUserType = UserType.None;
        /// <summary>
        /// Cleared after the first confirmed upgrade, so the confirmation dialog appears at most
        /// once while the program runs.
        /// </summary>
        bool IsShowAsk = true; //是否显示升级询问
        /// <summary>
        /// True for files whose name starts with L; they upgrade as type G but skip the board
        /// probe.
        /// </summary>
        private bool IsG_only;
        private int BinFileLeng;
        private byte[] BinFileData;
        /// <summary>
        /// True while the port was opened via Open_byBtn. While set, device-change messages do not
        /// rebuild the port list, and BtnUpdate_Click does not reopen the port.
        /// </summary>
        bool IsBtnOpened = false;
        System.IO.Ports.Parity MyParity = System.IO.Ports.Parity.None;//串口校验位
        /// <summary>
        /// Excel means the BIN file is looked up in the table by the board's version. Selected
        /// means the path chosen by the user is used.
        /// </summary>
        private EnumObjs.BinFrom My_BinFrom = EnumObjs.BinFrom.Excel;  //升级文件来源

        #region 变量  
        /// <summary>
        /// Set once the form starts closing; Analysis, PortWrite's retry and the content loop in
        /// Upgrade stop on it.
        /// </summary>
        bool IsClosed = false;
        bool IsShowMsgBox = false;
        bool IsEnglish = false;
        #endregion


        #region 闪灯
        /// <summary>
        /// Shared between ManualSend, which sets Reqesting and waits, and EntityManualAnalysis on
        /// the timer thread, which sets Success.
        /// </summary>
        public RequestResult manualRequest = RequestResult.None;
        /// <summary>
        /// FindCom keeps writing while this is true; BtnFind_Click clears it to stop.
        /// </summary>
        bool IsFinding;
        #endregion

        public FrmMain()
        {
            InitializeComponent();
            string culture = System.Threading.Thread.CurrentThread.CurrentUICulture.Parent.NativeName;
            // Choosing the index raises CmbxLanguge_SelectedIndexChanged, so all texts are
            // localised before FrmMain_Load runs. Any culture whose parent name lacks the Chinese
            // word gets English.
            cmbxLanguge.SelectedIndex = culture.Contains("中文") ? 0 : 1;
        }

        protected override void DefWndProc(ref System.Windows.Forms.Message m)
        {
            // Only the two device-change sub-codes below rebuild the port list. Every message,
            // handled or not, still goes on to the base handler.
            if (m.Msg == 0x219)//USB口拔出或插入
            {
                switch (m.WParam.ToInt32())
                {
                    case 0x8000://移除
                        if (!IsBtnOpened)//只有关闭情况下才动态监听
                        {
                            ShowPortNameList();
                        }
                        break;
                    case 0x8004://插入                       
                        if (!IsBtnOpened)//只有关闭情况下才动态监听
                        {
                            ShowPortNameList();
                        }
                        break;
                    default: break;
                }
            }
            base.DefWndProc(ref m);
        }

        #region 串口设置初始化
        private delegate int ShowPortsCallBack();

        /// <summary>
        /// Can be called from the window procedure or any thread; off the UI thread it re-invokes
        /// itself there. It rebuilds the list without duplicates and, when ports exist and nothing
        /// is selected, selects the last name. It returns the item count, or 0 if anything throws.
        /// </summary>
        private int ShowPortNameList()
        {
            if (cmbxPort.InvokeRequired)
            {
                ShowPortsCallBack mi = new ShowPortsCallBack(ShowPortNameList);
                return (int)cmbxPort.Invoke(mi);
            }
            else
            {
                try
                {
                    uiMethod.ComboxItemClear(cmbxPort);
                    string[] portNames = SerialPort.GetPortNames();//获取当前所有串口，并填充到串口选择列表框。
                    foreach (string port in portNames)
                    {
                        if (!cmbxPort.Items.Contains(port))
                            uiMethod.ComboxItemAdd(cmbxPort, port);
                    }
                    if (portNames.Length > 0 && cmbxPort.SelectedIndex < 0)
                    {
                        cmbxPort.SelectedIndex = portNames.Length - 1;
                    }

                    return cmbxPort.Items.Count;
                }
                catch
                {
                    return 0;
                }
            }
        }
        #endregion


        private void FrmMain_Load(object sender, EventArgs e)
        {
            #region   地址   
            int i = 0;
            // The numbers 0 to 255 are appended after the address items set up in
            // InitializeComponent, so index 0 still selects "0" and index 1 selects "1".
            while (i <= 255)
            {
                cmbxAdr.Items.Add($"{i}");
                i++;
            }
            #endregion

            #region  监听   
            // The queue-draining timer starts before any port can be opened, so no ASCII reply
            // waits for it.
            MonitorAnalysisTimerStart();
            // Mono's SerialPort never raises DataReceived, so there the open port is polled and
            // Received is called whenever bytes wait, as the event would.
            if (Type.GetType("Mono.Runtime") != null)
            {
                new Thread(() =>
                {
                    while (true)
                    {
                        try
                        {
                            if (serialPort1.IsOpen && serialPort1.BytesToRead > 0) Received(serialPort1, null);
                        }
                        catch { }
                        Thread.Sleep(1);
                    }
                }) { IsBackground = true }.Start();
            }
            #endregion

            // Index 0 raises CmbMaunalModel_SelectedIndexChanged, which selects Excel mode and
            // hides the file controls. Index 0 for parity selects None.
            cmbMaunalModel.SelectedIndex = 0;
            comboBox1.SelectedIndex = 0;
            #region 初始化串口
            // Ports are listed first. Setting the baud rate and address then runs their handlers,
            // which fill Jump_Baudrate, AdrBytes and Adr_Modbus.
            ShowPortNameList();
            cmbxBaudRate.SelectedItem = "9600";
            cmbxAdr.SelectedIndex = 1;
            #endregion
            txtPwd.Focus();
            UiPathVisiable(false);
        }

        private void UiPathVisiable(bool isVisiable)
        {
            lblBinFile.Visible = isVisiable;
            txtPath.Visible = isVisiable;
            btnFileOpen.Visible = isVisiable;
        }

        #region 导入   
        private void BtnFileOpen_Click(object sender, EventArgs e)
        {
            // Falls back to the desktop when the remembered folder no longer exists.
            if (string.IsNullOrEmpty(HistoryDir) || !Directory.Exists(HistoryDir))
            {
                HistoryDir = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            }
            OpenFileDialog op = new OpenFileDialog()
            {
                InitialDirectory = HistoryDir,
                Filter = "BIN File(*.bin)|*.bin",
                FilterIndex = 1
            };
            if (op.ShowDialog() == DialogResult.OK)
            {
                ImportFile(op.FileName);
            }
        }

        /// <summary>
        /// The first letter of the file name picks the update type, and the next ten characters
        /// become the name bytes sent in the jump command. For example, "G0123456789X.bin" gives
        /// BinFileName "G0123456789X", type G and name "0123456789". It returns false with a
        /// message when the name has fewer than 11 characters, the letter is unknown, or the file
        /// yields no data.
        /// </summary>
        private bool ImportFile(string path)
        {
            int xieIndex = path.LastIndexOfAny(new[] { '\\', '/' });
            int dotIndex = path.LastIndexOf('.');
            // The text between the last path separator and the last dot, upper-cased; it is also
            // kept in BinFileName for the special case in Upgrade.
            string fileNoExtension = BinFileName = path.Substring(xieIndex + 1, dotIndex - xieIndex - 1).ToUpper();

            if (fileNoExtension.Length < 11)
            {
                txtPath.Text = "";
                string namelemsg = IsEnglish ? "BIN filename length should not be less than 10" : "文件名长度不能小10个字符";
                uiMethod.MessageBox(this, namelemsg, null);
                return false;
            }
            string leixingStr = fileNoExtension.Substring(0, 1);//升级类型，协议
            #region 更新类型
            IsG_only = leixingStr == "L";

            // The type also resets the address: index 1 for G, L, M and K, and index 0 for P and
            // R.
            switch (leixingStr)
            {
                case "L":
                case "G":
                    _updateType = EnumObjs.UpdateType.G;
                    cmbxAdr.SelectedIndex = 1;
                    break;
                case "M":
                    _updateType = EnumObjs.UpdateType.M;
                    cmbxAdr.SelectedIndex = 1;
                    break;
                case "P":
                    _updateType = EnumObjs.UpdateType.P;
                    cmbxAdr.SelectedIndex = 0;
                    break;
                case "R":
                    _updateType = EnumObjs.UpdateType.R;
                    cmbxAdr.SelectedIndex = 0;
                    break;
                case "K":
                    _updateType = EnumObjs.UpdateType.K;
                    cmbxAdr.SelectedIndex = 1;
                    break;

                default:
                    _updateType = EnumObjs.UpdateType.None;
                    break;

            }
            if (_updateType == EnumObjs.UpdateType.None)
            {
                lblPercent.Text = "";
                txtPath.Text = "";
                string errorMsg = IsEnglish ? "BIN file error" : "BIN文件错误";
                uiMethod.MessageBox(this, errorMsg, null);
                return false;
            }
            #endregion

            #region 导入文本
            // Cleared first so that data from an earlier import is not mistaken for a successful
            // read if ReadFile fails.
            BinFileLeng = 0;
            BinFileData = null;
            ReadFile(path);
            if (BinFileLeng == 0 || BinFileData == null)
            {
                txtPath.Text = "";
                string errorMsg = IsEnglish ? "BIN file content is empty" : "BIN文件无内容数据";
                uiMethod.MessageBox(this, errorMsg, null);
                return false;
            }
            #endregion

            txtPath.Text = path;        //BIN文件路径显示
            HistoryDir = Path.GetDirectoryName(path);


            // Characters after the eleventh are ignored for the jump command.
            string name = fileNoExtension.Substring(1, 10);
            byte[] nameB = BinFileNameStart10_modbus = System.Text.Encoding.ASCII.GetBytes(name);
            string vers = "";
            // Each name byte becomes two hex characters, for example '0' becomes "30", so
            // BinFileNameStart10 ends up 20 bytes long.
            for (int i = 0; i < nameB.Length; i++)
            {
                vers += nameB[i].ToString("X2");
            }
            BinFileNameStart10 = System.Text.Encoding.ASCII.GetBytes(vers);

            ProgressInit();
            txtPwd.Focus();
            return true;
        }

        /// <summary>
        /// With isClear the label is blanked; otherwise it shows the loaded message. Both cases
        /// reset the colour and empty the bar.
        /// </summary>
        private void ProgressInit(bool isClear = false)
        {
            if (isClear)
                uiMethod.SetControlText(lblPercent, "");
            else
                uiMethod.SetControlText(lblPercent, IsEnglish ? "Upgrade file loaded" : "升级文件已加载");
            uiMethod.SetControlForeColor(lblPercent, Color.DodgerBlue);
            uiMethod.SetProgressBarValue(pbar, 0);
        }




        /// <summary>
        /// A missing file leaves length 0 and data null, which ImportFile reports as an empty file.
        /// </summary>
        public void ReadFile(string name)
        {
            try
            {
                FileStream fs = new FileStream(name, FileMode.Open, FileAccess.Read);
                BinaryReader br = new BinaryReader(fs);
                BinFileLeng = (int)fs.Length;
                BinFileData = br.ReadBytes(BinFileLeng);
                br.Close();
                fs.Close();
            }
            catch (FileNotFoundException ex)
            {
                BinFileLeng = 0;
                BinFileData = null;
                uiMethod.MessageBox(this, ex.Message, null);
            }
        }
        #endregion

        #region 打开

        /// <summary>
        /// After a successful open, the port, baud and address choices are locked so the settings
        /// cannot change under an open port.
        /// </summary>
        private bool Open_byBtn()
        {
            if (SerialPortOpen())
            {
                uiMethod.SetControlText(btnOpen, "Close");
                uiMethod.SetControlBackColor(btnOpen, Color.Green);
                IsBtnOpened = true;
                uiMethod.SetControlEnabled(cmbxPort, false);
                uiMethod.SetControlEnabled(cmbxBaudRate, false);
                uiMethod.SetControlEnabled(cmbxAdr, false);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Closes the port and unlocks the port, baud and address choices again, whatever state the
        /// port was in.
        /// </summary>
        private void Close_byBtn()
        {
            SerialPortClose();
            uiMethod.SetControlText(btnOpen, "Open");
            uiMethod.SetControlBackColor(btnOpen, Color.FromArgb(192, 64, 0));
            IsBtnOpened = false;
            uiMethod.SetControlEnabled(cmbxPort, true);
            uiMethod.SetControlEnabled(cmbxBaudRate, true);
            uiMethod.SetControlEnabled(cmbxAdr, true);
        }

        private void BtnOpen_Click(object sender, EventArgs e)
        {
            if (IsBtnOpened)
            {
                Close_byBtn();
                return;
            }
            Open_byBtn();
        }

        private void SerialPortClose()
        {
            try
            {
                if (serialPort1.IsOpen)
                {
                    serialPort1.Close();
                }
            }
            catch { }
        }


        /// <summary>
        /// Closes any open port first so that a changed name or baud rate takes effect. Parity is
        /// not set here; MyParity is applied only during the probe in Upgrade.
        /// </summary>
        private bool SerialPortOpen()
        {
            try
            {
                SerialPortClose();
                serialPort1.PortName = cmbxPort.SelectedItem + "";
                serialPort1.BaudRate = Convert.ToInt32(cmbxBaudRate.SelectedItem);
                serialPort1.Open();
                return true;
            }
            catch (Exception ex)
            {
                uiMethod.MessageBox(this, ex.Message, null);
                return false;
            }
        }

        #endregion

        #region 通讯数据处理
        /// <summary>
        /// Handles DataReceived; on Mono the polling thread started in FrmMain_Load calls it
        /// instead. The branch depends on the mode of the last frame written by SerialPort_Write.
        /// RS232 means an ASCII version/SN reply. Anything else is upgrade traffic, read only while
        /// a request is armed.
        /// </summary>
        private void Received(object sender, System.IO.Ports.SerialDataReceivedEventArgs e)
        {
            if (_senderInfo.CmdModelWriteOrRead == Mode.RS232)
            {
                try
                {
                    if (serialPort1.IsOpen)
                    {
                        byte[] allData = new byte[4098];
                        // At most 1024 bytes are taken per call; the rest stays in the driver for
                        // the next call.
                        int num = serialPort1.Read(allData, 0, 1024);
                        if (num < 1) return;

                        byte[] data = new byte[num];
                        System.Array.Copy(allData, 0, data, 0, num);

                        #region 接收数据处理----协议电压电流/版本号
                        byte[] oldBytes = new byte[_surplusByte.Length];
                        Array.Copy(_surplusByte, 0, oldBytes, 0, _surplusByte.Length);

                        _surplusByte = new byte[num + _surplusByte.Length];
                        Array.Copy(oldBytes, 0, _surplusByte, 0, oldBytes.Length);
                        Array.Copy(data, 0, _surplusByte, oldBytes.Length, data.Length);
                        if (_surplusByte.Length < 18)//8字节(SOI~LEN)+1字节 校验和+ 1字节结束符
                            return;
                        // Characters 9 to 12 are the length field: the top hex digit is a check
                        // digit and the low 12 bits are the INFO length. For example, with "E002"
                        // the INFO length is 2, the digit sum is 2, and (~2+1)&0xF gives 0xE,
                        // which matches. On a mismatch the bytes stay buffered.
                        string andLenStr = System.Text.Encoding.ASCII.GetString(_surplusByte, 9, 4);
                        ushort andLen = ushort.Parse(andLenStr, System.Globalization.NumberStyles.HexNumber);
                        byte LENCHKSUM = (byte)(andLen >> 12);
                        int lenStart = andLen & 0x0FFF;
                        int lenId = (lenStart & 0x000F) + ((lenStart & 0x00F0) >> 4) + ((lenStart & 0x0F00) >> 8);
                        byte LENCHKSUMCalc = (byte)((~(lenId % 16) + 1) & 0x0F);
                        if (LENCHKSUM != LENCHKSUMCalc) return;
                        // Waits until the 13-byte header, the INFO, 4 checksum characters and EOI
                        // have all arrived. For example, 40 INFO characters need 58 bytes.
                        if (_surplusByte.Length < 18 + lenStart)
                            return;
                        // Checked on the whole buffer, so trailing bytes after EOI also keep it
                        // waiting.
                        if (_surplusByte[0] != 0x7E || _surplusByte[_surplusByte.Length - 1] != 0x0D)
                            return;

                        ReEntity_Port entity = new ReEntity_Port
                        {
                            RegisterStartAddress = _senderInfo.RegisterStartAddress,
                            PartIndex = _senderInfo.PartIndex,
                            Datas = _surplusByte,
                            Cmd = _senderInfo.Cmd,
                            Cmdtype = _senderInfo.Cmdtype,
                            CmdModelWriteOrRead = _senderInfo.CmdModelWriteOrRead,
                        };
                        // The frame is only queued here; decoding happens on the timer thread.
                        MonitorReceive(entity);
                        _senderInfo = new SendInfo_Port();   //设置为默认值
                        // The sender info and buffer are cleared only after a complete frame;
                        // until then each call appends to the same buffer.
                        _surplusByte = new byte[0];               //缓存余数置空
                        #endregion
                    }
                }
                catch (Exception) { }
            }
            else
            {

                try
                {
                    // Upgrade-side bytes are consumed only while a write is armed; at other times
                    // they stay unread in the driver.
                    if (serialPort1.IsOpen && UpdateRequestStatus == EnumObjs.RequestStatus.Requesting)
                    {
                        byte[] data = new byte[1024];
                        uint bytes = (uint)serialPort1.Read(data, 0, 1024);
                        byte[] recDatas = new byte[bytes];

                        Array.Copy(data, 0, recDatas, 0, bytes);
                        if (SurplusByte.Length != 0)
                        {
                            byte[] old = SurplusByte;
                            SurplusByte = new byte[old.Length + bytes];
                            Array.Copy(old, 0, SurplusByte, 0, old.Length);
                            Array.Copy(recDatas, 0, SurplusByte, old.Length, bytes);
                        }
                        else
                        {
                            SurplusByte = recDatas;
                        }

                        if (SurplusByte.Length < 2) return;

                        #region 指定Modbus返回的解析处理
                        // Checked in order: binary frames starting AA 55 (only when RequestType is
                        // None), then ASCII frames of at least 18 bytes from 0x7E to 0x0D, then
                        // short replies starting with the board address and 0x90 (again only when
                        // RequestType is None).
                        if (RequestType == EnumObjs.RequestType.None && SurplusByte.Length > 5 && SurplusByte[0] == 0xAA && SurplusByte[1] == 0x55)
                        {
                            SetSurplusByte();
                        }
                        else if (SurplusByte.Length >= 18 && SurplusByte[0] == 0x7E && SurplusByte[SurplusByte.Length - 1] == 0x0D)
                        {
                            // During the probe, any complete ASCII frame counts as the board
                            // answering; its content is not examined.
                            if (RequestType == EnumObjs.RequestType.G_askMain)
                            {
                                RequestType = EnumObjs.RequestType.G_askMain_success;
                                return;
                            }

                            List<byte> recDataList = new List<byte>();
                            recDataList.AddRange(SurplusByte);
                            RecBytesToListBox(recDataList);
                            // Characters 7 and 8 hold the return code. It is stored as decimal
                            // text, so code 9 becomes "9", which Upgrade treats as a BIN file
                            // error after the jump.
                            byte rtn = byte.Parse(System.Text.Encoding.ASCII.GetString(recDataList.ToArray(), 7, 2), System.Globalization.NumberStyles.HexNumber);
                            FileCheckRtn = rtn + "";
                            SurplusByte = new byte[0];
                            UpdateRequestStatus = EnumObjs.RequestStatus.Success;
                        }
                        else if (RequestType == EnumObjs.RequestType.None && SurplusByte.Length > 4 && SurplusByte[0] == Adr_Modbus && SurplusByte[1] == 0x90)
                        {
                            List<byte> recDataList = new List<byte>();
                            recDataList.AddRange(SurplusByte);
                            RecBytesToListBox(recDataList);
                            // The third byte is the return code, stored as decimal text like the
                            // ASCII case.
                            FileCheckRtn = recDataList[2] + "";
                            SurplusByte = new byte[0];
                            UpdateRequestStatus = EnumObjs.RequestStatus.Success;
                        }
                        #endregion
                    }
                }
                catch
                {
                }
            }
        }

        // 接收数据输出
        private void RecBytesToListBox(List<byte> recDataList)
        {
            #region 显示接收值
            // Frames are logged in hex only for a Superadmin login.
            if (LoginUserType == UserType.Superadmin)
            {
                string recHex = "";
                for (int k = 0; k < recDataList.Count; k++)
                {
                    recHex += recDataList[k].ToString("X2") + " ";
                }
                uiMethod.SetListBoxAdd(lstbxMsg, " ↑ " + recHex);

            }
            #endregion
        }

        /// <summary>
        /// Parses a binary reply. Byte 3 is the data length N, and the frame is N + 5 bytes with
        /// the checksum last, computed over the first N + 4. For example, with N = 1, bytes 0 to 4
        /// are summed and compared with byte 5. Fewer bytes than that stay buffered for the next
        /// read.
        /// </summary>
        public void SetSurplusByte()
        {
            List<byte> recDataList = new List<byte>();
            recDataList.AddRange(SurplusByte);
            byte recLeng = recDataList[3];  // 有效数据区长度
            int lengJz = recLeng + 5;   // 校验区前面的长度
            // Until all N + 5 bytes have arrived they stay in the buffer, and the next read
            // appends to them.
            if (recDataList.Count < lengJz) return;
            // Once a full frame is taken the buffer is emptied, so any bytes after it are dropped.
            SurplusByte = new byte[0];

            List<byte> allRecValidData = recDataList.GetRange(0, lengJz);//获取校验位前的有效帧
            byte recChk = allRecValidData[lengJz - 1];//实际校验value

            byte chkCalc = STMEntity.GetCHKSUM(recDataList.GetRange(0, lengJz - 1).ToArray());//计算的校验value

            RecBytesToListBox(allRecValidData);

            #region 判断校验是否正确，校验正确进入队列
            // A frame with a wrong checksum, or one arriving when no upgrade is running, is only
            // logged. The status stays Requesting and Analysis times out.
            if (recChk == chkCalc && RuningType == EnumObjs.RuningType.Runing)
            {
                STMEntity recEntity = new STMEntity(allRecValidData.ToArray());
                lock (RecQue)
                {
                    RecQue.Enqueue(recEntity);
                }
                UpdateRequestStatus = EnumObjs.RequestStatus.Success;
            }
            #endregion
        }

        // 等待并解析
        private bool Analysis(ref string errorMsg, double waitTime = 5)
        {
            // Waits up to waitTime seconds for Received to leave Requesting, stopping early when
            // the form closes. Success requires a queued STMEntity whose first data byte is 0; a
            // non-zero byte is turned into the error text below. errorMsg always receives some
            // text, and finally resets the status so the next PortWrite starts clean.
            try
            {
                errorMsg = "";
                DateTime waittime = DateTime.Now.AddSeconds(waitTime);
                while (!IsClosed
                    && UpdateRequestStatus == EnumObjs.RequestStatus.Requesting && DateTime.Now < waittime)
                {
                    Thread.Sleep(1);
                }
                if (UpdateRequestStatus == EnumObjs.RequestStatus.Requesting)
                {
                    errorMsg = uiMethod.IsEnglish ? "Response timeout." : "响应超时。";
                    return false;
                }
                if (UpdateRequestStatus == EnumObjs.RequestStatus.Error)
                {
                    errorMsg = uiMethod.IsEnglish ? "Response error." : "错误响应。";
                    return false;
                }
                // Success can be set without a queued entity, for example by an accepted ASCII or
                // 0x90 reply; that case is reported here as a timeout.
                if (RecQue.Count < 1)
                {
                    errorMsg = uiMethod.IsEnglish ? "Response timeout." : "响应超时。";
                    return false;
                }
                lock (RecQue)
                {
                    STMEntity ste = RecQue.Dequeue();
                    if (ste == null) return false;
                    if (ste.Data != null && ste.Data.Length > 0)
                    {
                        if (ste.Data[0] != 0x00)
                        {
                            byte errorCode = ste.Data[0];
                            switch (errorCode)
                            {
                                case 0x01: errorMsg = "CHKSUM ERROR.  RTN=0x" + errorCode.ToString("X2"); break;
                                case 0x02: errorMsg = "WRITE FLASH ERROR. RTN=0x" + errorCode.ToString("X2"); break;
                                case 0x03: errorMsg = "FLASH ADDRESS ERROR. RTN=0x" + errorCode.ToString("X2"); break;
                                case 0x04: errorMsg = "UPGRAGE FAIL. RTN=0x" + errorCode.ToString("X2"); break;
                                case 0x09: errorMsg = "BIN FILE ERROR. RTN=0x" + errorCode.ToString("X2"); break;
                                default: errorMsg = "OTHER ERROR. RTN=0x" + errorCode.ToString("X2"); break;
                            }
                            return false;
                        }
                        else
                        {
                            errorMsg = uiMethod.IsEnglish ? "Correct response." : "正确响应。";
                            return true;
                        }
                    }

                    errorMsg = uiMethod.IsEnglish ? "Response timeout." : "错误响应。";
                    return false;
                }
            }
            catch
            {
                return false;
            }
            finally
            {
                UpdateRequestStatus = EnumObjs.RequestStatus.None;
            }
        }
        #endregion

        #region  读取EXCEL
        /// <summary>
        /// Needs exactly one .xls file in the BIN folder. Row 0 of the first sheet is a header.
        /// From row 1 on, each row with a non-empty column B adds the number, software version,
        /// hardware version, BIN path (relative to BIN) and remark. Zero or several files, or any
        /// read error, show a message and return false.
        /// </summary>
        private bool ReadExcel()
        {
            try
            {
                // The folder is found from the current directory, while BtnUpdate_Click builds the
                // BIN file path from the application base directory.
                DirectoryInfo directory = new DirectoryInfo(Directory.GetCurrentDirectory() + $@"\BIN");
                FileInfo[] fileInfos = directory.GetFiles("*.xls");
                DateTime convTime = new DateTime(1970, 1, 1);
                string msg;
                if (fileInfos.Length > 1)
                {
                    msg = IsEnglish ? "There are more than two configuration files. Please delete redundant files before upgrade" : "操作失败：存在多个excel配置文件,请确保只有一个excel配置文件";
                    uiMethod.MessageBox(this, msg, null);
                    return false;
                }
                else if (fileInfos.Length == 1)
                {
                    #region 解析excel到集合  
                    string excelPath = fileInfos[0].FullName;
                    FileStream excelFile = new FileStream(excelPath, FileMode.Open, FileAccess.Read);
                    NPOI.HSSF.UserModel.HSSFWorkbook book = new NPOI.HSSF.UserModel.HSSFWorkbook(excelFile);
                    NPOI.SS.UserModel.ISheet sheet = book.GetSheetAt(0);
                    int rows = sheet.LastRowNum;      //最后一行的标号  
                    NPOI.SS.UserModel.IRow first_row = sheet.GetRow(0);
                    int cols = first_row.LastCellNum;  //有效列数  
                    LstExcel.Clear();
                    for (int i = 1; i <= rows; i++)    //从1行开始读对象  
                    {
                        NPOI.SS.UserModel.IRow row = sheet.GetRow(i); //取某一行  
                        if (row == null) continue;  //如果为空就跳过  
                        string softVer = row.GetCell(1) + "";
                        if (string.IsNullOrEmpty(softVer)) continue;

                        ExcelMsg s = new ExcelMsg
                        {
                            No = row.GetCell(0) + "",
                            SoftVer = row.GetCell(1) + "",
                            HardVer = row.GetCell(2) + "",
                            UpgradePath = row.GetCell(3) + "",
                            Remark = row.GetCell(4) + "",
                        };
                        LstExcel.Add(s);
                    }
                    #endregion  
                    return true;
                }
                else
                {
                    msg = IsEnglish ? "Failed to load the Configuration File" : "操作失败：没有可用的excel配置文件";
                    uiMethod.MessageBox(this, msg, null);
                    return false;
                }

            }
            catch
            {
                string msg = IsEnglish ? "Error reading EXCEL table information, possibly due to being occupied or encrypted" : "读取excel配置文件报错，\r\n可能是被占用或者被加密导致的";
                uiMethod.MessageBox(this, msg, null);
                return false;
            }
        }
        #endregion



        #region 升级
        /// <summary>
        /// Runs on the UI thread up to choosing the file, then hands Upgrade to a pool thread. The
        /// port is opened first if needed. In Excel mode the board's version and SNs are read, and
        /// the version selects the table row and BIN file after a confirmation. In manual mode the
        /// shown path is imported again. Exceptions before the thread starts appear in a message
        /// box.
        /// </summary>
        private void BtnUpdate_Click(object sender, EventArgs e)
        {
            if (!IsBtnOpened && !Open_byBtn()) return;
            if (!serialPort1.IsOpen)
            {
                string msg = IsEnglish ? "SerialPort is Close" : "串口未开启";

                uiMethod.MessageBox(this, msg, null);
                return;
            }
            // Captured here so the record row uses the mode text current when the upgrade started.
            string mode = cmbMaunalModel.SelectedItem.ToString();

            try
            {
                string msg = "";

                string BmsSn = "";
                string PackSn = "";
                string softVer = "";

                // Both reads use address 0 and a single zero INFO byte, whatever address is
                // selected.
                if (My_BinFrom == BinFrom.Excel)
                {
                    //读取软件版本
                    SendInfo_Port sendInfo = new SendInfo_Port()
                    {
                        Cmd = 0xC1,
                        Cmdtype = CmdType.Manually,
                        Datas = GetData(new byte[] { 0x00 }, 0x00, 0xC1),
                        CmdModelWriteOrRead = Mode.RS232,
                    };
                    var request = ManualSend(sendInfo);
                    if (request == RequestResult.Success)
                    {
                        softVer = analog.Version;
                    }

                    sendInfo = new SendInfo_Port()
                    {
                        Cmd = 0xC2,
                        Cmdtype = CmdType.Manually,
                        Datas = GetData(new byte[] { 0x00 }, 0x00, 0xC2),
                        CmdModelWriteOrRead = Mode.RS232,
                    };
                    var request1 = ManualSend(sendInfo);
                    if (request1 == RequestResult.Success)
                    {
                        BmsSn = analog.BmsSn;
                        PackSn = analog.PackSn;
                    }
                    // Reset so the reads after the upgrade cannot return these older values.
                    analog = new AnalogInfo();
                    if (string.IsNullOrEmpty(softVer))
                    {
                        msg = IsEnglish ? "Failed to obtain the software name,Please check whether the board communicates normally " : "获取软件名称失败，请检查板子是否通讯正常";
                        uiMethod.MessageBox(this, msg, null);
                        return;
                    }

                    if (!ReadExcel()) return;

                    // The board's version may carry NUL padding; NULs and spaces are stripped
                    // before comparing with column B.
                    ExcelMsg excelmsg = LstExcel.Find(s => s.SoftVer.Trim() == softVer.Replace("\0", "").Trim());
                    if (excelmsg == null)
                    {
                        msg = IsEnglish ? $"The software version 【{softVer}】 cannot be found in the configuration file" : $"配置文件中无法找到该软件版本:{softVer}";
                        uiMethod.MessageBox(this, msg, null);
                        return;
                    }
                    string binPath = System.AppDomain.CurrentDomain.BaseDirectory + $"BIN\\{excelmsg.UpgradePath}";
                    string msg2 = IsEnglish ? $"Upgrade File: {binPath} Start Upgrade?" : $"升级文件文件加载为: {binPath} 请问是否开始升级？";

                    DialogResult result = MessageBox.Show(msg2, "Tips", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (result != DialogResult.Yes) return;
                    // ImportFile sets the update type, address, name bytes and file content that
                    // Upgrade uses.
                    if (!ImportFile(binPath)) return;//判断失败------解析文件
                }
                else
                {
                    if (string.IsNullOrEmpty(txtPath.Text.Trim()))
                    {
                        msg = IsEnglish ? "Please select the BIN file " : "你还没有选择升级文件";
                        uiMethod.MessageBox(this, msg, null);
                        return;
                    }
                    if (!ImportFile(txtPath.Text.Trim())) return;
                }

                if (!serialPort1.IsOpen)
                {
                    msg = IsEnglish ? "Please open the serial port" : "串口未打开";
                    uiMethod.MessageBox(this, msg, null);
                    return;
                }
                lstbxMsg.Items.Clear();

                //新建线程，主线程并行操作。
                ThreadPool.QueueUserWorkItem(m =>
                {
                    try
                    {
                        // RuningType is set to Runing before Upgrade starts, which makes
                        // FrmMain_FormClosing refuse to close the form for the whole run.
                        uiMethod.SetControlEnabled(btnFind, false);
                        RuningType = EnumObjs.RuningType.Runing;
                        uiMethod.SetControlEnabled(btnFileOpen, false);
                        uiMethod.SetControlEnabled(btnUpdate, false);
                        Upgrade();
                    }
                    finally
                    {
                        #region 升级结束------记录界面中
                        string newBmsSn = "";
                        string newPackSn = "";
                        string newSoftVer = "";

                        // Upgrade changed the baud rate and possibly the parity. After success the
                        // port is reopened with the values shown in the UI before reading back the
                        // new version and SNs.
                        if (RuningType == RuningType.Success)
                        {
                            //重启串口
                            serialPort1.Close();
                            serialPort1.PortName = GetControlText(cmbxPort);
                            serialPort1.BaudRate = int.Parse(GetControlText(cmbxBaudRate));
                            serialPort1.Open();

                            //读取升级后的软件版本
                            SendInfo_Port sendInfo = new SendInfo_Port()
                            {
                                Cmd = 0xC1,
                                Cmdtype = CmdType.Manually,
                                Datas = GetData(new byte[] { 0x00 }, 0x00, 0xC1),
                                CmdModelWriteOrRead = Mode.RS232,
                            };
                            var request = ManualSend(sendInfo);
                            if (request == RequestResult.Success)
                            {
                                newSoftVer = analog.Version;
                            }

                            sendInfo = new SendInfo_Port()
                            {
                                Cmd = 0xC2,
                                Cmdtype = CmdType.Manually,
                                Datas = GetData(new byte[] { 0x00 }, 0x00, 0xC2),
                                CmdModelWriteOrRead = Mode.RS232,
                            };
                            var request1 = ManualSend(sendInfo);
                            if (request1 == RequestResult.Success)
                            {
                                newBmsSn = analog.BmsSn;
                                newPackSn = analog.PackSn;
                            }
                        }

                        analog = new AnalogInfo();
                        uiMethod.SetControlEnabled(btnFileOpen, true);
                        uiMethod.SetControlEnabled(btnUpdate, true);
                        // The port is closed after every outcome, and the buttons are re-enabled.
                        Close_byBtn();
                        string resultMsg = "";
                        switch (RuningType)
                        {
                            case EnumObjs.RuningType.Exit:
                                resultMsg = IsEnglish ? "Exit" : "退出升级";
                                uiMethod.SetControlText(lblPercent, resultMsg);
                                break;
                            case EnumObjs.RuningType.Success:
                                string success = IsEnglish ? "Success" : "成功";
                                // The row number is the grid's row count before adding, so the
                                // first record is numbered 0. softVer is empty in manual mode
                                // because it is read only in Excel mode.
                                string[] itemNew = new string[] { dgvRecord.Rows.Count + "", mode, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), newPackSn, newBmsSn, softVer, newSoftVer, success };
                                uiMethod.AddDataInForm(dgvRecord, itemNew);
                                break;
                            default:
                                string fail = IsEnglish ? "Fail" : "失败";
                                string[] itemNew2 = new string[] { dgvRecord.Rows.Count + "", mode, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), newPackSn, newBmsSn, softVer, newSoftVer, fail };
                                uiMethod.AddDataInForm(dgvRecord, itemNew2);
                                // Failures are counted here; successes are counted inside Upgrade.
                                FailedQuantity++;
                                uiMethod.SetControlText(lblFailNum, FailedQuantity + "");
                                if (My_BinFrom == BinFrom.Excel)
                                {
                                    resultMsg = IsEnglish ? $"BmsSn:{BmsSn} Upgrade failed. Please check whether the communication line is normal and the configuration file is correct" : $"BmsSn:{BmsSn} 升级失败,请检查通讯线路是否正常,配置文件是否正确";
                                }
                                else
                                {
                                    resultMsg = IsEnglish ? "Upgrade failure" : "升级失败";
                                }
                                System.Windows.Forms.MessageBox.Show(resultMsg);
                                break;
                        }
                        uiMethod.SetControlForeColor(lblPercent, RuningType == EnumObjs.RuningType.Success ? Color.Green : Color.Red);

                        RuningType = EnumObjs.RuningType.None;
                        uiMethod.SetControlEnabled(btnFind, true);
                        #endregion
                    }
                });

            }
            catch (Exception ex)
            {
                uiMethod.MessageBox(this, ex.Message, null);
            }
        }

        /// <summary>
        /// Reads a combo box's text from any thread, using Invoke when needed; any exception
        /// returns empty text.
        /// </summary>
        private string GetControlText(ComboBox cmbx)
        {
            try
            {
                if (cmbx.InvokeRequired)
                {
                    string inputTxt = string.Empty;
                    cmbx.Invoke(new MethodInvoker(() =>
                    {
                        inputTxt = cmbx.Text;
                    }));
                    return inputTxt;
                }
                else
                {
                    return cmbx.Text;
                }
            }
            catch (Exception)
            {
                return "";
            }

        }
        #endregion 升级

        #region 获取下位机软件版本信息
        /// <summary>
        /// Performs the same two reads as BtnUpdate_Click and returns them as a VersionMsg. It
        /// returns null when the port cannot be opened. A failed read leaves its fields empty.
        /// </summary>
        private VersionMsg GetMsg()
        {
            if (!IsBtnOpened && !Open_byBtn()) return null;

            if (!serialPort1.IsOpen)
            {
                string msg = IsEnglish ? "SerialPort is Close" : "串口未开启";
                uiMethod.MessageBox(this, msg, null);
                return null;
            }
            string BmsSn = "";
            string PackSn = "";
            string softVer = "";
            //读取软件版本
            SendInfo_Port sendInfo = new SendInfo_Port()
            {
                Cmd = 0xC1,
                Cmdtype = CmdType.Manually,
                Datas = GetData(new byte[] { 0x00 }, 0x00, 0xC1),
                CmdModelWriteOrRead = Mode.RS232,
            };
            var request = ManualSend(sendInfo);
            if (request == RequestResult.Success)
            {
                softVer = analog.Version;
            }

            sendInfo = new SendInfo_Port()
            {
                Cmd = 0xC2,
                Cmdtype = CmdType.Manually,
                Datas = GetData(new byte[] { 0x00 }, 0x00, 0xC2),
                CmdModelWriteOrRead = Mode.RS232,
            };
            var request1 = ManualSend(sendInfo);
            if (request1 == RequestResult.Success)
            {
                BmsSn = analog.BmsSn;
                PackSn = analog.PackSn;
            }
            analog = new AnalogInfo();
            return new VersionMsg()
            {
                BmsSn = BmsSn,
                PackSn = PackSn,
                SoftVer = softVer,
            };
        }
        #endregion
        /// <summary>
        /// For example, "16" gives id 16, hex text "10" and AdrBytes holding those two ASCII
        /// characters. A failed parse gives 0.
        /// </summary>
        private void CmbxAdr_SelectedIndexChanged(object sender, EventArgs e)
        {
            byte.TryParse(cmbxAdr.SelectedItem + "", out byte id);
            string st = id.ToString("X2");
            AdrBytes = System.Text.Encoding.ASCII.GetBytes(st);
            Adr_Modbus = id;
        }

        private void CmbxBaudRate_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This is the baud rate used to send the jump command; a failed parse sets it to 0.
            int.TryParse(cmbxBaudRate.SelectedItem + "", out Jump_Baudrate);
        }

        #region 发送数据
        /// <summary>
        /// 发送数据
        /// </summary>
        /// <param name="buffer">发送的数据</param>
        /// <param name="isExit">是否为退出时发送</param>
        public bool PortWrite(byte[] buffer, bool isExit = false)
        {
            // Arms a request and writes its frame. Before writing it resets FileCheckRtn, sets the
            // status to Requesting, and empties the receive buffer and queue, so a late reply to
            // an earlier frame cannot be matched. It returns true once the bytes are written,
            // without waiting. A failed write is retried once after 10 ms unless exiting or
            // closing.
            lock (LockObj)
            {
                int noRecTime = 0;
                while (true)
                {
                    try
                    {

                        noRecTime++;
                        FileCheckRtn = "";
                        UpdateRequestStatus = EnumObjs.RequestStatus.Requesting;
                        SurplusByte = new byte[0];
                        lock (RecQue)
                        {
                            RecQue.Clear();
                        }

                        #region 显示发送值
                        // Exit frames are never logged, so closing the form leaves the log as it
                        // was.
                        if (LoginUserType == UserType.Superadmin && isExit == false)
                        {
                            string sendHex = "";
                            for (int k = 0; k < buffer.Length; k++)
                            {
                                sendHex += buffer[k].ToString("X2") + " ";
                            }
                            uiMethod.SetListBoxAdd(lstbxMsg, "↓  " + sendHex);
                        }
                        #endregion

                        SurplusByte = new byte[0];
                        serialPort1.Write(buffer, 0, buffer.Length);
                        return true;
                    }
                    catch
                    {
                        if (noRecTime < 2 && !isExit && !IsClosed)
                        {
                            Thread.Sleep(10);
                            continue;
                        }
                        return false;
                    }
                }
            }
        }
        #endregion
        /// <summary>
        /// Writes 28 groups of five 0xFF bytes (140 in all) straight to the port without arming a
        /// reply. The log line appears only in Chinese mode. Upgrade sends this after the jump for
        /// M and P files.
        /// </summary>
        private void Send140ff()
        {
            List<byte> sendDataList = new List<byte>();
            for (int i = 1; i <= 28; i++)
            {
                sendDataList.AddRange(new List<byte> { 0xff, 0xff, 0xff, 0xff, 0xff });
            }
            SurplusByte = new byte[0];
            serialPort1.Write(sendDataList.ToArray(), 0, sendDataList.Count);

            if (!IsEnglish) uiMethod.SetListBoxAdd(lstbxMsg, "已发送特殊帧140个0xff");
            Thread.Sleep(10);
        }

        #region  升级
        /// <summary>
        /// Runs on the pool thread and reports through the log, message boxes and RuningType.
        /// Steps: probe the board (G/K, not L), build the jump frame by type, then loop jump,
        /// request, length, content and completion until success or a final failure. Only success
        /// and a cancelled confirmation change RuningType.
        /// </summary>
        public void Upgrade()
        {
            RequestType = EnumObjs.RequestType.None;
            string ErrMsg = "";
            int sendLenNo = 0;
            int sendOverNo = 0;
            uiMethod.SetControlForeColor(lblPercent, Color.DodgerBlue);
            uiMethod.SetControlText(lblPercent, IsEnglish ? "In preparation, please wait a moment.…" : "准备中，请稍候……");
            uiMethod.SetProgressBarValue(pbar, 0);
            bool isContinue = true;
            #region 1. 确定主板是否通讯正常
            string step1 = "";

            // Only G and K files are probed; L files and all other types go straight to building
            // the jump frame.
            if (!IsG_only)//如果BIN文件不是L开头
            {
                switch (_updateType)
                {
                    case EnumObjs.UpdateType.G:
                    case EnumObjs.UpdateType.K:
                        step1 = IsEnglish ? "Make sure BMS is working..." : "正在确认主板是否是工作的：";
                        uiMethod.SetListBoxAdd(lstbxMsg, step1);

                        byte[] sendData_ask = GetData(null, Adr_Modbus, 0xC1);

                        // The probe runs at 9600 baud with the user's parity. Each try waits 1.5
                        // s, and up to five tries take about 7.5 s before failing.
                        serialPort1.BaudRate = 9600;
                        Thread.Sleep(100);
                        string baudMsg = IsEnglish ? "Set baudRate " + serialPort1.BaudRate.ToString() : "设置波特率为" + serialPort1.BaudRate.ToString();
                        uiMethod.SetListBoxAdd(lstbxMsg, baudMsg);



                        int ai = 0;
                        while (true)
                        {
                            serialPort1.Parity = MyParity;
                            RequestType = EnumObjs.RequestType.G_askMain;
                            ai++;
                            SurplusByte = new byte[0];

                            // Written directly rather than through PortWrite, so only SurplusByte
                            // is reset here.
                            UpdateRequestStatus = EnumObjs.RequestStatus.Requesting;
                            serialPort1.Write(sendData_ask, 0, sendData_ask.Length);
                            #region 显示发送值
                            if (LoginUserType == UserType.Superadmin)
                            {
                                string sendHex = "";
                                for (int k = 0; k < sendData_ask.Length; k++)
                                {
                                    sendHex += sendData_ask[k].ToString("X2") + " ";
                                }
                                uiMethod.SetListBoxAdd(lstbxMsg, "↓  " + sendHex);
                            }
                            #endregion
                            DateTime waittime = DateTime.Now.AddSeconds(1.5);
                            // Received sets G_askMain_success for any complete ASCII frame while
                            // RequestType is G_askMain.
                            while (DateTime.Now < waittime && RequestType != EnumObjs.RequestType.G_askMain_success)
                            {
                                Thread.Sleep(1);
                            }
                            UpdateRequestStatus = EnumObjs.RequestStatus.None;
                            if (RequestType != EnumObjs.RequestType.G_askMain_success)
                            {
                                // A failed probe shows a message and returns, leaving RuningType
                                // at Runing, which the caller records as a failure.
                                if (ai < 5)
                                {
                                    continue;
                                }
                                isContinue = false;
                                RequestType = EnumObjs.RequestType.None;
                                step1 = IsEnglish ? "Failure: BMS does not respond correctly ." : "失败：主板未正确响应，判定主板未工作。";
                                uiMethod.SetListBoxAdd(lstbxMsg, step1);
                                if (_updateType == EnumObjs.UpdateType.G || _updateType == EnumObjs.UpdateType.K)
                                {
                                    uiMethod.MessageBox(this, step1, null);
                                    return;
                                }
                                break;
                            }
                            else
                            {
                                RequestType = EnumObjs.RequestType.None;
                                step1 = IsEnglish ? "BMS responsed ." : "收到主板响应，确认主板是工作的。";
                                uiMethod.SetListBoxAdd(lstbxMsg, step1);
                                Thread.Sleep(50);
                                break;
                            }
                        }
                        break;
                }

            }
            #endregion 1. 确定主板是否通讯正常

            #region 2. 生成跳转命令
            List<byte> sendData_0x98 = new List<byte>();

            switch (_updateType)
            {
                case EnumObjs.UpdateType.P:
                case EnumObjs.UpdateType.R:
                    ////发送启动升级
                    List<byte> sendData_P_list = new List<byte> { 0x32, 0x35, AdrBytes[0], AdrBytes[1], 0x34, 0x36, 0x46, 0x46, 0x39, 0x30, 0x31, 0x36, 0x35 };
                    // One byte after the fixed part marks a P or R file, followed by the 20 hex
                    // characters of the file name.
                    if (_updateType == EnumObjs.UpdateType.P)
                    {
                        sendData_P_list.Add(0x30);
                    }
                    else
                    {
                        sendData_P_list.Add(0x31);
                    }
                    sendData_P_list.AddRange(BinFileNameStart10);
                    // The checksum covers the body only; 0x7E is put in front after computing it,
                    // then the four checksum characters and 0x0D are appended, matching GetData's
                    // layout.
                    byte[] chkSum = ChkSum(sendData_P_list.ToArray(), 0, sendData_P_list.Count);
                    sendData_0x98.AddRange(sendData_P_list);
                    sendData_0x98.Insert(0, 0x7E);
                    sendData_0x98.AddRange(chkSum);
                    sendData_0x98.Add(0x0D);
                    break;
                case EnumObjs.UpdateType.M:
                case EnumObjs.UpdateType.G:
                    if (_updateType == EnumObjs.UpdateType.G)
                    {
                        Upgrade_default_Baudrate = 57600;
                    }

                    // M and G frames: an address byte (fixed 0x01 for G, the selected address for
                    // M), fixed bytes, a two-byte head chosen by type, and the ten raw name bytes.
                    // A CRC16 is appended low byte first.
                    byte[] head = _updateType == EnumObjs.UpdateType.M ? new byte[] { 0xAA, 0x55 } : new byte[] { 0x10, 0x00 };
                    List<byte> allDatas = null;
                    if (_updateType == EnumObjs.UpdateType.G)
                    {
                        allDatas = new List<byte>();
                        allDatas.Add(0x01);
                        allDatas.Add(0x10);
                        allDatas.Add(0xff);
                        allDatas.Add(0xf0);
                        allDatas.Add(0x00);
                        allDatas.Add(0x06);
                        allDatas.Add(0x0c);
                    }
                    else
                    {
                        allDatas = new List<byte>();
                        allDatas.Add(Adr_Modbus);
                        allDatas.Add(0x10);
                        allDatas.Add(0xff);
                        allDatas.Add(0xf0);
                        allDatas.Add(0x00);
                        allDatas.Add(0x06);
                        allDatas.Add(0x0c);
                    }
                    sendData_0x98 = allDatas;
                    sendData_0x98.AddRange(head);
                    sendData_0x98.AddRange(BinFileNameStart10_modbus);
                    uint crc16 = uiMethod.GetCRC16_Calc(sendData_0x98.ToArray(), (ushort)sendData_0x98.Count);
                    sendData_0x98.Add((byte)(crc16 & 0xff));
                    sendData_0x98.Add((byte)(crc16 >> 8 & 0xff));
                    break;
                case EnumObjs.UpdateType.K:
                    // K files use one fixed frame with no file name.
                    sendData_0x98 = new List<byte>() { 0xff, 0x10, 0xff, 0xff, 0x00, 0x01, 0x02, 0x10, 0x00, 0xF8, 0xf4 };
                    break;
            }

            #endregion 2. 生成跳转命令
            // Local copy, changed by the baud rotation below; it is written back to the field once
            // a request succeeds.
            int requestBaudrate = Upgrade_default_Baudrate;     //请求升级时的波特率
            #region 3. 升级主循环

            int requstTimeOutCount = 0;
            // requstTimeOutCount counts outer rounds: a second round in which every baud rate
            // failed aborts. jumpTimeOutCount starts at 1, so a G file gets three rounds before
            // aborting.
            int jumpTimeOutCount = 1;


            while (true)//大循环
            {
                // 每次循环错误计数
                requstTimeOutCount++;

                int smallNo = 1;//smallNo第几次循环
                int requsetNo = 0;
                while (true)
                {
                    requsetNo++;


                    if (isContinue)
                    {
                        // The jump is sent at the user's baud rate. The loop then waits up to 3 s,
                        // though only an error status or return code 9 stops the upgrade here;
                        // silence lets it continue to the request.
                        serialPort1.BaudRate = Jump_Baudrate;      //更改波特率
                        uiMethod.SetListBoxAdd(lstbxMsg, IsEnglish ? "【step1】" : "【第1步】");
                        uiMethod.SetListBoxAdd(lstbxMsg, IsEnglish ? "Set baudRate=" + Jump_Baudrate.ToString() : $"设置跳转的波特率={Jump_Baudrate}");
                        uiMethod.SetListBoxAdd(lstbxMsg, IsEnglish ? "Jumping ..." : "正在跳转……");
                        if (!PortWrite(sendData_0x98.ToArray()))
                        {
                            ErrMsg = IsEnglish ? "Upgrade failure: send failure ." : "升级失败：跳转时数据发送失败。";
                            uiMethod.SetListBoxAdd(lstbxMsg, ErrMsg);
                            uiMethod.MessageBox(this, ErrMsg, null);
                            return;
                        }
                        DateTime waittime = DateTime.Now.AddSeconds(3);
                        while (UpdateRequestStatus == EnumObjs.RequestStatus.Requesting && DateTime.Now < waittime)
                        {
                            Thread.Sleep(1);
                        }

                        if (UpdateRequestStatus == EnumObjs.RequestStatus.Error)
                        {
                            ErrMsg = IsEnglish ? "False response." : "错误的响应。";
                            uiMethod.SetListBoxAdd(lstbxMsg, ErrMsg);
                            uiMethod.MessageBox(this, ErrMsg, null);
                            return;
                        }

                        // "9" comes from Received, which stores the board's return code as decimal
                        // text.
                        if (UpdateRequestStatus == EnumObjs.RequestStatus.Success && FileCheckRtn == "9")
                        {
                            ErrMsg = IsEnglish ? "BIN file error" : "BIN文件错误";
                            uiMethod.SetListBoxAdd(lstbxMsg, ErrMsg);
                            uiMethod.MessageBox(this, ErrMsg, null);
                            return;
                        }
                        // Parity returns to None for the rest of the upgrade; only the probe uses
                        // MyParity.
                        serialPort1.Parity = System.IO.Ports.Parity.None;
                        ErrMsg = IsEnglish ? "No wrong response when jumping, requesting MCU upgrade..." : "跳转时无错误的响应，正在请求MCU升级……";
                        uiMethod.SetListBoxAdd(lstbxMsg, ErrMsg);


                        // M and P boards get the 140-byte 0xFF frame after the jump; other types
                        // go straight to the request.
                        switch (_updateType)
                        {
                            case EnumObjs.UpdateType.M:
                            case EnumObjs.UpdateType.P:
                                Send140ff();//发送特殊帧
                                break;
                        }
                    }


                    #region 4. 请求发送主板


                    #region 4.1 发送请求命令并等待响应

                    STMEntity entity1 = new STMEntity
                    {
                        CMD = 0x61,
                        Length = 0
                    };
                    byte[] buffer1 = entity1.SetBuff();
                    int requestFail = 0;   //0:请求成功  1:G类型响应超时  2:各波特率均尝试失败
                    while (true)
                    {
                        // The request command 0x61 carries no data and is resent below at each
                        // baud rate tried.
                        Thread.Sleep(100);
                        // One fixed file name always requests at 9600 instead of the rotating
                        // rate.
                        if (BinFileName.ToUpper() == "PBTLOADEROO")//验签

                        {
                            serialPort1.BaudRate = 9600;
                        }
                        else
                        {
                            serialPort1.BaudRate = requestBaudrate;
                        }

                        uiMethod.SetListBoxAdd(lstbxMsg, IsEnglish ? "Change to baudRate " + serialPort1.BaudRate.ToString() : $"波特率切换为{ serialPort1.BaudRate}");
                        Thread.Sleep(200);
                        if (!PortWrite(buffer1))
                        {
                            ErrMsg = IsEnglish ? "Send failure ." : "数据发送失败。";
                            uiMethod.SetListBoxAdd(lstbxMsg, ErrMsg);
                            uiMethod.MessageBox(this, ErrMsg, null);
                            return;
                        }
                        // The request succeeds when a binary reply with a zero first data byte
                        // arrives within 5 s.
                        if (Analysis(ref ErrMsg, 5))
                            break;

                        // A G file does not rotate baud rates here; control returns to the
                        // handling below, which resends the jump.
                        if (_updateType == EnumObjs.UpdateType.G)
                        {
                            requestFail = 1;
                            break;
                        }

                        uiMethod.SetListBoxAdd(lstbxMsg, IsEnglish ? "Time out . BaudRate " + requestBaudrate + " failed" : $"响应超时，波特率{requestBaudrate}尝试失败");
                        uiMethod.SetListBoxAdd(lstbxMsg, "");
                        smallNo++;
                        // Rotation for non-G files. Starting at 9600: the first failure moves to
                        // 57600, the second to 19200, and the third makes smallNo 4, so
                        // requestFail becomes 2. Three rates are tried per round. A rate outside
                        // these three is retried unchanged.
                        if (smallNo < 4)
                        {
                            switch (requestBaudrate)
                            {
                                case 9600:
                                    requestBaudrate = 57600;
                                    break;
                                case 19200:
                                    requestBaudrate = 9600;
                                    break;
                                case 57600:
                                    requestBaudrate = 19200;
                                    break;
                            }
                        }
                        else
                        {
                            requestFail = 2;
                            break;
                        }
                    }

                    #endregion 4.1 发送请求命令并等待响应

                    // For G: the first timeout in a round resends the jump and request. The second
                    // rotates the baud rate and starts a new outer round, up to three rounds;
                    // after that the fall-through below aborts.
                    if (requestFail == 1)
                    {
                        if (requsetNo < 2)
                        {
                            ErrMsg = IsEnglish ? "Time out , retrying……" : "响应超时，正在重试 ……";
                            uiMethod.SetListBoxAdd(lstbxMsg, ErrMsg);
                            uiMethod.SetListBoxAdd(lstbxMsg, "");
                            Thread.Sleep(100);
                            continue;
                        }
                        uiMethod.SetListBoxAdd(lstbxMsg, IsEnglish ? "Time out . BaudRate " + requestBaudrate + " failed" : $"响应超时。波特率{requestBaudrate}尝试失败");
                        uiMethod.SetListBoxAdd(lstbxMsg, "");
                        jumpTimeOutCount++;
                        if (jumpTimeOutCount < 4)
                        {
                            switch (requestBaudrate)
                            {
                                case 9600:
                                    requestBaudrate = 57600;
                                    break;
                                case 19200:
                                    requestBaudrate = 9600;
                                    break;
                                case 57600:
                                    requestBaudrate = 19200;
                                    break;
                            }
                            break;
                        }
                    }
                    else if (requestFail == 2)
                    {
                        // For non-G: after the first round in which all rates failed, the baud
                        // rate returns to the default and the outer loop starts again; a second
                        // such round falls through and aborts.
                        if (requstTimeOutCount < 2)
                        {
                            ErrMsg = IsEnglish ? "Time out , retrying……" : "响应超时，正在重试 ……";
                            uiMethod.SetListBoxAdd(lstbxMsg, ErrMsg);
                            uiMethod.SetListBoxAdd(lstbxMsg, "");
                            Thread.Sleep(100);
                            requestBaudrate = Upgrade_default_Baudrate;
                            break;
                        }
                    }

                    // Any failure left here ends the upgrade with RuningType still Runing, so the
                    // caller records it as failed.
                    if (requestFail != 0)
                    {
                        ErrMsg = IsEnglish ? "Failed to request MCU upgrade command." : "升级失败：请求MCU升级命令失败。\r\n" + ErrMsg;
                        uiMethod.SetListBoxAdd(lstbxMsg, ErrMsg);
                        uiMethod.MessageBox(this, ErrMsg, null);
                        return;
                    }
                    // The rate that answered becomes the start rate for later upgrades in this
                    // session.
                    Upgrade_default_Baudrate = requestBaudrate;
                    #endregion
                    #region 3. 发送长度命令并等待响应,响应正确，则跳出并进入下一循环
                    ErrMsg = IsEnglish ? "Successfully, the length command is being sent..." : "请求成功，正在发送长度命令……";
                    uiMethod.SetListBoxAdd(lstbxMsg, ErrMsg);

                    Thread.Sleep(100);
                    // Sends the file length as four bytes, big-endian. For example, 70000 bytes is
                    // 0x00011170, sent as 00 01 11 70.
                    STMEntity entity2 = new STMEntity
                    {
                        CMD = 0x62,
                        Length = 4,
                        Data = new byte[4]
                        {
                            (byte)(BinFileLeng >> 24),
                            (byte)(BinFileLeng >> 16),
                            (byte)(BinFileLeng >> 8),
                            (byte)BinFileLeng
                        }
                    };
                    byte[] buffer2 = entity2.SetBuff();


                    while (true)
                    {
                        ErrMsg = IsEnglish ? "【step2】" : "【第2步】";
                        uiMethod.SetListBoxAdd(lstbxMsg, ErrMsg);
                        ErrMsg = IsEnglish ? "Length sending..." : "发送长度指令...";
                        uiMethod.SetListBoxAdd(lstbxMsg, ErrMsg);
                        // sendLenNo is declared at the top of Upgrade, so its three attempts are
                        // counted across all rounds, not per round.
                        sendLenNo++;
                        if (!PortWrite(buffer2))
                        {
                            ErrMsg = IsEnglish ? "Upgrade Failure: Send Failure." : "数据发送失败。";
                            uiMethod.SetListBoxAdd(lstbxMsg, ErrMsg);
                            uiMethod.MessageBox(this, ErrMsg, null);
                            return;
                        }
                        if (Analysis(ref ErrMsg, 5))
                            break;
                        if (sendLenNo < 3)
                        {
                            uiMethod.SetListBoxAdd(lstbxMsg, "");
                            ErrMsg = string.Format(IsEnglish ? "{0} Retrying {1} ..." : "{0}正在重试 第{1}次……", ErrMsg, sendLenNo);
                            uiMethod.SetListBoxAdd(lstbxMsg, ErrMsg);
                            Thread.Sleep(50);
                        }
                        else
                        {
                            {
                                ErrMsg = IsEnglish ? $"Response error when sending length command.\r\n{ErrMsg}" : $"升级失败：发送 长度命令 时响应错误。\r\n{ErrMsg}";
                                uiMethod.SetListBoxAdd(lstbxMsg, ErrMsg);
                                uiMethod.MessageBox(this, ErrMsg, null);
                                UpgradeExit();
                                return;
                            }
                        }
                    }
                    ErrMsg = IsEnglish ? "Correct response." : "响应正确。";
                    uiMethod.SetListBoxAdd(lstbxMsg, ErrMsg);
                    Thread.Sleep(100);

                    #endregion 3. 发送长度命令并等待响应,响应正确，则跳出并进入下一循环


                    // G files never show the confirmation; other types show it only until the
                    // first confirmation.
                    if (IsShowAsk && _updateType != EnumObjs.UpdateType.G)
                    {
                        ErrMsg = IsEnglish ? "The upgrade is ready. \r\nAre you sure you want to upgrade?" : "升级已准备好，确定要升级吗？";
                        uiMethod.SetListBoxAdd(lstbxMsg, ErrMsg);

                        DialogResult res = uiMethod.AskMsgBox(this, ErrMsg);
                        if (res != System.Windows.Forms.DialogResult.OK)
                        {
                            UpgradeExit();
                            ErrMsg = IsEnglish ? "Cancel and quit upgrade" : "取消并退出升级";
                            uiMethod.SetListBoxAdd(lstbxMsg, ErrMsg);
                            uiMethod.MessageBox(this, ErrMsg, null);
                            RuningType = EnumObjs.RuningType.Exit;
                            return;
                        }
                        // Cleared only after OK, so a cancelled run asks again next time.
                        IsShowAsk = false;
                        ErrMsg = IsEnglish ? "OK. Sending Content Data ..." : "确定升级。正在发送内容数据……";
                    }
                    else
                    {
                        ErrMsg = IsEnglish ? "Sending Content Data ..." : "正在发送内容数据……";
                    }


                    uiMethod.SetListBoxAdd(lstbxMsg, ErrMsg);

                    // 发送升级内容指令
                    DateTime starTime = DateTime.Now;
                    ErrMsg = IsEnglish ? "【step3】" : "【第3步】";
                    uiMethod.SetListBoxAdd(lstbxMsg, ErrMsg);
                    ErrMsg = IsEnglish ? "Content sending..." : "发送内容...";
                    uiMethod.SetListBoxAdd(lstbxMsg, ErrMsg);

                    int sendNo = 0;                    //已发送的字节数
                    int i2 = 0;                         //最小循环计数

                    // Each chunk holds a 4-byte big-endian offset followed by up to 128 file
                    // bytes. For example, a 300-byte file goes out as offsets 0, 128 and 256, the
                    // last with 44 bytes, giving Length values 132, 132 and 48.
                    while (sendNo < BinFileLeng)
                    {
                        i2++;
                        if (IsClosed) return;

                        List<byte> datas = new List<byte>() { (byte)(sendNo >> 24), (byte)(sendNo >> 16), (byte)(sendNo >> 8), (byte)sendNo };
                        int no = BinFileLeng - sendNo;
                        if (no >= 128)
                        {
                            int m = sendNo;
                            for (int i = 1; i <= 128; i++)
                            {
                                datas.Add(BinFileData[m++]);
                            }
                            sendNo += 128;
                        }
                        else
                        {
                            int k = sendNo;
                            for (int i2m = 1; i2m <= no; i2m++)
                            {
                                datas.Add(BinFileData[k++]);
                            }
                            sendNo += no;
                        }

                        STMEntity entity3 = new STMEntity
                        {
                            CMD = 0x63,
                            Length = (byte)datas.Count,
                            Data = datas.ToArray()
                        };
                        byte[] buffer3 = entity3.SetBuff();
                        int noSend = 0;

                        while (true)
                        {
                            noSend++;
                            if (!PortWrite(buffer3))
                            {
                                ErrMsg = IsEnglish ? "Upgrade failure: Send Failure." : "升级失败。内容数据发送失败。";
                                uiMethod.SetListBoxAdd(lstbxMsg, ErrMsg);
                                uiMethod.MessageBox(this, ErrMsg, null);
                                return;
                            }

                            // The first chunk may take up to 15 s to be acknowledged, later ones
                            // 20 s. Each chunk is sent at most twice before the upgrade fails.
                            if (Analysis(ref ErrMsg, i2 == 1 ? 15 : 20))
                            {
                                break;
                            }
                            else
                            {
                                if (noSend < 2)
                                {
                                    ErrMsg = string.Format(IsEnglish ? "{0} Retrying {1} ……" : "{0}正在重试 第{1}次……", ErrMsg, noSend);
                                    uiMethod.SetListBoxAdd(lstbxMsg, ErrMsg);
                                    Thread.Sleep(50);
                                }
                                else
                                {
                                    ErrMsg = (IsEnglish ? $"Failed to send content data.\r\n{ErrMsg}" : $"升级失败。位置：发送内容数据时 \r\n{ErrMsg}");
                                    uiMethod.SetListBoxAdd(lstbxMsg, ErrMsg);
                                    uiMethod.MessageBox(this, ErrMsg, null);
                                    return;
                                }
                            }
                        }

                        #region 显示进度条
                        DateTime endTime = DateTime.Now;
                        // The percent is truncated; for example, 256 of 300 bytes gives 85.
                        int percent = (int)(sendNo / (BinFileLeng * 1.0) * 100);

                        string waitSecond = (DateTime.Now - starTime).TotalSeconds.ToString("f1");
                        string percentMsg = string.Format(ProgressBarMsg, sendNo, BinFileLeng, percent) + $"     {waitSecond}S";
                        uiMethod.SetControlText(lblPercent, percentMsg);
                        uiMethod.SetProgressBarValue(pbar, percent);


                        // Pads each chunk to at least 5 ms, counting the time spent updating the
                        // UI.
                        int rest = 5 - (int)(DateTime.Now - endTime).TotalMilliseconds;
                        if (rest > 0)
                        {
                            Thread.Sleep(rest);
                        }
                        #endregion
                    }

                    #region  8.发送升级完成命令

                    ErrMsg = IsEnglish ? "Complete content delivery. Completion instructions are being sent ..." : "完成内容发送。正在发送完成指令……";
                    uiMethod.SetListBoxAdd(lstbxMsg, ErrMsg);

                    // Command 100 (0x64) ends the transfer; UpgradeExit sends the same command.
                    STMEntity entity4 = new STMEntity
                    {
                        CMD = 100,
                        Length = 0
                    };
                    byte[] buffer4 = entity4.SetBuff();

                    while (true)
                    {
                        ErrMsg = IsEnglish ? "【step4】" : "【第4步】";
                        uiMethod.SetListBoxAdd(lstbxMsg, ErrMsg);
                        ErrMsg = IsEnglish ? "Finished sending..." : "发送完成指令...";
                        uiMethod.SetListBoxAdd(lstbxMsg, ErrMsg);
                        // Like sendLenNo, this counter spans the whole call and allows three
                        // attempts.
                        sendOverNo++;
                        if (!PortWrite(buffer4))
                        {
                            ErrMsg = IsEnglish ? "Upgrade failure: Send Failure." : "升级失败：数据发送失败。" + ErrMsg;
                            uiMethod.SetListBoxAdd(lstbxMsg, ErrMsg);
                            uiMethod.MessageBox(this, ErrMsg, null);
                            return;
                        }
                        if (Analysis(ref ErrMsg, 5))
                        {
                            break;
                        }
                        if (sendOverNo < 3)
                        {
                            uiMethod.SetListBoxAdd(lstbxMsg, "");
                            ErrMsg = string.Format(IsEnglish ? "{0} Retrying {1} ..." : "   {0}正在重试 第{1}次……", ErrMsg, sendOverNo);
                            uiMethod.SetListBoxAdd(lstbxMsg, ErrMsg);
                            Thread.Sleep(50);
                        }
                        else
                        {
                            ErrMsg = (IsEnglish ? "Upgrade failed: CMD 0x64 no correct response was received." : "升级失败：下发完成指令后未收到正确响应。\r\n") + ErrMsg;
                            uiMethod.SetListBoxAdd(lstbxMsg, ErrMsg);
                            uiMethod.MessageBox(this, ErrMsg, null);
                            return;
                        }
                    }
                    #endregion

                    #region  9.升级成功
                    // This is the only place SucceededQuantity grows, and RuningType becomes
                    // Success just after.
                    SucceededQuantity++;
                    uiMethod.SetControlText(lblSuccessNum, SucceededQuantity + "");

                    string waitSecond2 = (DateTime.Now - starTime).TotalSeconds.ToString("f1");
                    ErrMsg = IsEnglish ? "Correct response, successful upgrade    " : "响应正确，升级成功  ";
                    uiMethod.SetListBoxAdd(lstbxMsg, ErrMsg);
                    ErrMsg = IsEnglish ? "Successful upgrade" : "升级成功";
                    RuningType = EnumObjs.RuningType.Success;
                    string percentMsg2 = (IsEnglish ? "Successful upgrade     " : "升级成功   ") + waitSecond2 + "S";
                    uiMethod.SetControlText(lblPercent, percentMsg2);
                    uiMethod.MessageBox(this, ErrMsg, null);
                    return;
                    #endregion
                }
            }
            #endregion 3. 升级主循环

        }
        #endregion 升级

        /// <summary>
        /// Sends command 100 without logging and waits up to 2 s for an answer, ignoring the
        /// result. Upgrade uses it on a cancelled confirmation or after the length command fails;
        /// closing the form uses it too.
        /// </summary>
        private void UpgradeExit()
        {
            STMEntity entity = new STMEntity
            {
                CMD = 100,
                Length = 0
            };
            byte[] buffer = entity.SetBuff();
            PortWrite(buffer, true);
            string errorStr = "";
            Analysis(ref errorStr, 2);
        }

        private void FrmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is refused while Upgrade runs. Otherwise IsClosed is set first, so
            // UpgradeExit's retry and wait end at once, and then the whole process exits.
            if (RuningType == RuningType.Runing)
            {
                string msg = IsEnglish ? "In the process of upgrading, \r\n      no exit is allowed." : "正在升级中，不允许退出";
                uiMethod.MessageBox(this, msg, "Exit");
                e.Cancel = true;
            }
            else
            {
                IsClosed = true;
                UpgradeExit();
                Application.ExitThread();
                Environment.Exit(Environment.ExitCode);
            }
        }

        private void TxtPwd_TextChanged(object sender, EventArgs e)
        {
            // The trimmed, lower-cased text is compared with two fixed strings. The first gives
            // Custom; the second gives Superadmin, which also turns on hex logging of frames.
            // Either match enables upgrade, export, clear and the log, and turns the box green.
            // Anything else disables them.
            string txt = txtPwd.Text.Trim().ToLower();

            bool right = txt == "custom_password";
            if (right)
            {
                LoginUserType = EnumObjs.UserType.Custom;
            }
            else
            {
                right = txt == "admin_password";
                LoginUserType = right ? EnumObjs.UserType.Superadmin : UserType.None;
                IsShowMsgBox = right;
            }
            btnUpdate.Enabled = btnExport.Enabled = btnMsgClear.Enabled = lstbxMsg.Enabled = right;
            txtPwd.BackColor = right ? Color.Green : Color.FromArgb(255, 192, 128);

        }

        private void BtnPwdClear_Click(object sender, EventArgs e)
        {
            txtPwd.Text = "";
            txtPwd.Focus();
        }

        private void BtnMsgClear_Click(object sender, EventArgs e)
        {
            lstbxMsg.Items.Clear();
        }

        private void CmbxLanguge_SelectedIndexChanged(object sender, EventArgs e)
        {
            // uiMethod keeps its own flag, which drives the texts built inside Analysis and
            // ProgressBarMsg.
            IsEnglish = cmbxLanguge.SelectedIndex == 1;
            uiMethod.IsEnglish = IsEnglish;
            LoadLanguge();
        }
        private void LoadLanguge()
        {
            lblLanguge.Text = IsEnglish ? "Language:" : "界面语言:";
            lblSuccessNumLbl.Text = IsEnglish ? "Success Count:" : "成功数:";
            if (IsFinding)
                btnFind.Text = IsEnglish ? "Stop" : "停止闪灯";
            else
                btnFind.Text = IsEnglish ? "Flash light" : "闪 灯";
            lblCMM.Text = IsEnglish ? "COMM:" : "连接通讯:";
            lblPort.Text = IsEnglish ? "Serial port" : "串口";
            label1.Text = IsEnglish ? "Parity" : "校验位";
            lblRate.Text = IsEnglish ? "Baud rate" : "波特率";
            lblAdr.Text = IsEnglish ? "ADDR" : "主板地址";
            lblBinFile.Text = IsEnglish ? "BIN file:\r\n(Draggable)" : "BIN文件:\r\n(可拖拽)";
            lblPwd.Text = IsEnglish ? "Password:" : "密码:";
            lblProgress.Text = IsEnglish ? "Progress:" : "进度:";
            lblPercent.Text = "";
            btnFileOpen.Text = IsEnglish ? "Browse" : "浏览";
            btnPwdClear.Text = IsEnglish ? "Clear" : "清空";
            btnUpdate.Text = IsEnglish ? "Upgrade" : "升级";
            btnMsgClear.Text = IsEnglish ? "Clear" : "清空";
            btnExport.Text = IsEnglish ? "Export" : "导出记录";
            lblUpModel.Text = IsEnglish ? "Mode" : "升级模式";
            lblFailCount.Text = IsEnglish ? "Fail Count:" : "失败数:";

            ////Record
            btnExportRecord.Text = IsEnglish ? "Export" : "导出记录";
            dgvRecord.Columns[0].HeaderText = IsEnglish ? "No" : "序号";
            dgvRecord.Columns[1].HeaderText = IsEnglish ? "Mode" : "模式";
            dgvRecord.Columns[2].HeaderText = IsEnglish ? "Time" : "升级日期";
            dgvRecord.Columns[5].HeaderText = IsEnglish ? "Pre_Up_Version" : "升级前版本";
            dgvRecord.Columns[6].HeaderText = IsEnglish ? "Up_Version" : "升级后版本";
            dgvRecord.Columns[7].HeaderText = IsEnglish ? "Result" : "升级结果";
            dgvRecord.Columns[8].HeaderText = IsEnglish ? "Mark" : "备注";

            tabPage1.Text = IsEnglish ? "UpGrade" : "软件升级";
            tabPage2.Text = IsEnglish ? "Record" : "升级记录";


            ChangeCmbLang(IsEnglish);
        }
        /// <summary>
        /// 换下拉框的语言
        /// </summary>
        /// <param name="isEnglish"></param>
        private void ChangeCmbLang(bool isEnglish)
        {

            #region 升级模式




            // Clearing the items drops the selection, so the index is restored afterwards. That
            // raises CmbMaunalModel_SelectedIndexChanged again, which in automatic mode clears the
            // path.
            int cmbIndex = cmbMaunalModel.SelectedIndex;

            cmbMaunalModel.Items.Clear();
            if (isEnglish)
            {
                cmbMaunalModel.Items.Add("Auto");
                cmbMaunalModel.Items.Add("Manual");
            }
            else
            {
                cmbMaunalModel.Items.Add("自动");
                cmbMaunalModel.Items.Add("手动");
            }
            // At construction the index is still -1, so nothing is selected until FrmMain_Load
            // sets it.
            cmbMaunalModel.SelectedIndex = cmbIndex;

            #endregion
        }

        private void BtnExport_Click(object sender, EventArgs e)
        {
            if (lstbxMsg.Items.Count < 1)
            {
                string msg = IsEnglish ? "Faild: no data found." : "操作失败：无可导出的数据";
                uiMethod.MessageBox(this, msg, null);
                return;

            }
            SaveFileDialog saveFileDialog = new SaveFileDialog
            {
                Title = IsEnglish ? "Save file" : "保存文件",
                Filter = string.Format("{0}(*.txt) |*.txt", "txt"),
                FilterIndex = 1,
                FileName = "BMS Upgrade"
            };
            DialogResult dr = saveFileDialog.ShowDialog();
            if (dr != DialogResult.OK)
                return;
            string path = saveFileDialog.FileName;
            // Any existing file is deleted, so the stream below is always created new rather than
            // appended.
            if (File.Exists(path))
                File.Delete(path);
            FileStream fileStream = !File.Exists(path) ? new FileStream(path, FileMode.CreateNew) : new FileStream(path, FileMode.Append);
            StreamWriter writer = new StreamWriter(fileStream);
            writer.WriteLine(txtPath.Text);
            writer.WriteLine("Tools:" + this.Text);
            writer.WriteLine("");

            foreach (var item in lstbxMsg.Items)
            {
                writer.WriteLine(item);
            }
            writer.WriteLine("");
            writer.Close();
            string successMsg = IsEnglish ? "Export success." : "导出成功";
            uiMethod.MessageBox(this, successMsg, null);
        }

        #region 闪灯
        private void BtnFind_Click(object sender, EventArgs e)
        {
            // Starts the light flashing by opening the port with the UI settings and running
            // FindCom on a pool thread. The port is not opened through Open_byBtn, so the UI
            // controls stay unlocked.
            if (!IsFinding)
            {
                // A port that was already open is the user's, and is left open on a failure.
                bool wasOpen = serialPort1.IsOpen;
                try
                {
                    IsFinding = true;
                    serialPort1.PortName = cmbxPort.SelectedItem + "";
                    serialPort1.BaudRate = Convert.ToInt32(cmbxBaudRate.SelectedItem);
                    serialPort1.Open();
                    btnFind.Text = IsEnglish ? "Stop" : "停止闪灯";
                    //新建线程，主线程并行操作。
                    ThreadPool.QueueUserWorkItem(m =>
                    {
                        FindCom();
                    });
                }
                catch (Exception ex)
                {
                    IsFinding = false;
                    try
                    {
                        if (serialPort1.IsOpen && !wasOpen)
                            serialPort1.Close();
                    }
                    catch { }
                    uiMethod.MessageBox(this, ex.Message, "Message");
                }
            }
            else
            {
                IsFinding = false;
                // Gives FindCom's 150 ms loop time to see the cleared flag before the UI
                // continues.
                Thread.Sleep(200);
            }

        }

        /// <summary>
        /// Writes 51 zero bytes every 150 ms while IsFinding; a write error also ends the loop. The
        /// port is then closed and the button text restored, whichever way the loop ended.
        /// </summary>
        private void FindCom()
        {
            byte[] datas = new byte[51];
            while (IsFinding)
            {
                Thread.Sleep(150);
                try
                {
                    if (serialPort1.IsOpen)
                        serialPort1.Write(datas, 0, datas.Length);
                }
                catch
                {
                    break;
                }
            }
            try
            {
                if (serialPort1.IsOpen)
                    serialPort1.Close();
            }
            catch
            {

            }
            finally
            {
                IsFinding = false;
                uiMethod.SetControlText(btnFind, IsEnglish ? "Flash light" : "闪 灯");
            }
        }
        #endregion

        /// <summary>
        /// Only file drops are accepted; the link cursor shows while dragging files over the box or
        /// panel.
        /// </summary>
        private void TxtPath_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))  //文件拖放  
                e.Effect = DragDropEffects.Link;
            else
                e.Effect = DragDropEffects.None;
        }

        private void TxtPath_DragDrop(object sender, DragEventArgs e)
        {
            // Only the first dropped file is used, and it must end in .bin before ImportFile
            // checks its name.
            string path = ((Array)e.Data.GetData(DataFormats.FileDrop)).GetValue(0).ToString();
            if (!path.ToLower().EndsWith(".bin"))
            {
                uiMethod.SetControlText(lblPercent, "");
                uiMethod.SetControlText(txtPath, "");
                string msg = IsEnglish ? "Import failed, not bin file" : "导入失败，不是BIN文件";
                uiMethod.MessageBox(this, msg, null);
                return;
            }
            ImportFile(path);
        }

        private void TxtPwd_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            txtPwd.Text = "";
            txtPwd.Focus();
        }

        private void TxtPath_MouseDoubleClick(object sender, MouseEventArgs e)
        {

        }

        private void ComboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 and no selection both give None.
            switch (comboBox1.SelectedIndex)
            {
                default: MyParity = Parity.None; break;
                case 1: MyParity = Parity.Odd; break;
                case 2: MyParity = Parity.Even; break;
                case 3: MyParity = Parity.Mark; break;
                case 4: MyParity = Parity.Space; break;
            }
        }

        private void CmbMaunalModel_SelectedIndexChanged(object sender, EventArgs e)
        {

            // Automatic mode empties and hides the path, so BtnUpdate_Click takes the file from
            // the Excel table. Manual mode shows the path controls.
            if (cmbMaunalModel.SelectedIndex == 0)
            {
                uiMethod.SetControlText(txtPath, "");
                UiPathVisiable(false);
                My_BinFrom = BinFrom.Excel;
            }
            else
            {
                UiPathVisiable(true);
                My_BinFrom = BinFrom.Selected;
            }
        }

        /// <summary>
        /// 获取ascii码
        /// </summary>
        /// <param name="infoBytes"></param>
        /// <param name="Addr"></param>
        /// <param name="cid2"></param>
        /// <returns></returns>
        private byte[] GetData(byte[] infoBytes, byte Addr, byte cid2)
        {
            // Builds an ASCII request: "25", address, "46", cid2, length field and INFO as hex
            // text, then the checksum, between 0x7E and 0x0D. With INFO {0x00}, address 0 and cid2
            // 0xC1, the text is "250046C1E00200", giving a 20-byte frame. With null INFO the
            // length is "0000" and the frame is 18 bytes.
            string infolength = "0000";
            string datainfo = "";
            if (infoBytes != null && infoBytes.Length >= 1)
            {
                for (int i = 0; i < infoBytes.Length; i++)
                {
                    datainfo += infoBytes[i].ToString("X2");
                }
                byte[] infoBytesByte = System.Text.Encoding.ASCII.GetBytes(datainfo);
                infolength = InfoLength(infoBytesByte.Length);
            }

            string adr = "25";
            // The address and cid2 are written as two hex characters each.
            string cidAdrStr = adr + Addr.ToString("X2") + "46" + cid2.ToString("X2");

            byte[] data = System.Text.Encoding.ASCII.GetBytes(cidAdrStr + infolength + datainfo);

            byte[] chk = ChkSum(data, 0, data.Length);

            //发送实际字节 SOI~EOI
            byte[] sendData = new byte[data.Length + 6];
            sendData[0] = 0x7E;
            sendData[sendData.Length - 1] = 0x0D;

            //校验值取反+1-转为ASCII码
            Array.Copy(data, 0, sendData, 1, data.Length);
            // The checksum goes in the four bytes before 0x0D.
            Array.Copy(chk, 0, sendData, sendData.Length - 5, 4);
            return sendData;
        }

        /// <summary>
        /// The low 12 bits hold the length; the top hex digit is the negated sum of the three
        /// length digits modulo 16. For example, length 2 gives digit sum 2, (byte)(~2+1) is 0xFE,
        /// only its low digit E survives the shift, and the result is "E002".
        /// </summary>
        private string InfoLength(int leng)
        {
            short lengthId = (short)((leng & 0x000F) + ((leng & 0x00F0) >> 4) + ((leng & 0x0F00) >> 8));
            byte LHCHKSUM = (byte)(~(lengthId % 16) + 1);
            ushort lenHex = (ushort)((leng & 0x0FFF) | (LHCHKSUM << 12));
            string str = lenHex.ToString("X2");
            return str;
        }

        /// <summary>
        /// Sums leng bytes from start, wrapping at 65536, then returns the two's complement as hex
        /// ASCII. For example, a sum of 0x03AB gives 0xFC55, returned as the four bytes "FC55".
        /// </summary>
        public byte[] ChkSum(byte[] chk, int start, int leng)
        {
            int chksum;
            int i;
            chksum = 0;
            for (i = 0; i < leng; i++)
            {
                chksum = (ushort)(chk[i + start] + chksum);
            }

            string hex = ((~(chksum % 65536) + 1) & 0xFFFF).ToString("X2");
            return System.Text.Encoding.ASCII.GetBytes(hex);
        }

        /// <summary>
        /// Writes the grid as tab-separated UTF-16 text under an .xls or .xlsx name, header row
        /// first, visible columns only. The first column's value is prefixed with an apostrophe,
        /// and line breaks and tabs inside later cells become spaces.
        /// </summary>
        private void BtnExportRecord_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog
            {
                Title = @"保存Excel文件",
                Filter = "Excel(*.xls)|*.xls|Excel(97-2003)(*.xlsx)|*.xlsx",
                FilterIndex = 1,

            };
            if (saveFileDialog.ShowDialog() != DialogResult.OK) return;

            string saveFilePath = saveFileDialog.FileName;//获取文件路径
            if (File.Exists(saveFilePath)) File.Delete(saveFilePath);
            string strHeaders = "";//数据表格头部
            FileStream fs = new FileStream(saveFilePath, FileMode.OpenOrCreate, FileAccess.Write);
            StreamWriter sw = new StreamWriter(fs, Encoding.Unicode);//Encoding.Unicode
            for (int i = 0; i < this.dgvRecord.Columns.Count; i++)//写入表头
            {
                if (this.dgvRecord.Columns[i].Visible)
                {
                    strHeaders += this.dgvRecord.Columns[i].HeaderText + Convert.ToChar(9);
                }
            }
            sw.WriteLine(strHeaders);
            strHeaders = "";
            for (int i = 0; i < dgvRecord.Rows.Count; i++)
            {
                if (dgvRecord.Columns[0].Visible)
                {
                    // An empty first cell writes a single space followed by a tab.
                    strHeaders = dgvRecord.Rows[i].Cells[0].Value != null ? string.Concat("'", dgvRecord.Rows[i].Cells[0].Value, Convert.ToChar(9)) : " " + strHeaders + Convert.ToChar(9);
                }
                for (int j = 1; j < this.dgvRecord.Columns.Count; j++)
                {
                    if (dgvRecord.Columns[j].Visible)
                    {
                        if (this.dgvRecord.Rows[i].Cells[j].Value == null) strHeaders += " " + Convert.ToChar(9);
                        else
                        {
                            string TabStr = this.dgvRecord.Rows[i].Cells[j].Value.ToString();
                            if (TabStr.IndexOf("\r\n") > 0) TabStr = TabStr.Replace("\r\n", " ");
                            if (TabStr.IndexOf("\t") > 0) TabStr = TabStr.Replace("\t", " ");
                            strHeaders += TabStr + Convert.ToChar(9);
                        } //将表的中内容转换为字符串              
                    }
                }
                sw.WriteLine(strHeaders);
                strHeaders = "";
            }
            sw.Close();
            fs.Close();

            string msg = IsEnglish ? "Save to Excel Success!" : "保存Excel成功!";
            MessageBox.Show(msg);
            this.Activate();
        }


    }

}
