/*
 * Handles version and serial-number reads over the ASCII hex frame protocol, and the hand-off of
 * received frames to a worker timer. ManualSend writes a prepared frame through SerialPort_Write.
 * That method records the frame in _senderInfo so that Received knows how to tag the reply.
 * ManualSend then polls the shared manualRequest field. Received passes each complete frame to
 * MonitorReceive, which queues it by command type. A one-shot timer, re-armed after every run,
 * drains both queues on a pool thread. EntityManualAnalysis decodes replies into analog and sets
 * manualRequest to Success, which ends the caller's wait.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;

namespace BMS_Upgrade
{
    partial class FrmMain
    {
        #region 主动获取数据
        /// <summary>
        /// Makes up to three attempts, each followed by an 800 ms wait. A silent device therefore
        /// costs about 2.4 s, and the result is then still Reqesting rather than an error. Any
        /// exception from the write or the wait returns Error.
        /// </summary>
        public RequestResult ManualSend(SendInfo_Port sendInfo)
        {
            try
            {
                int times = 0;
                do
                {
                    // Set before writing, not after. A reply decoded during the write could
                    // otherwise have its Success overwritten back to Reqesting.
                    manualRequest = RequestResult.Reqesting;
                    SerialPort_Write(sendInfo);
                    RequestResult result = WaitFinishRec_Manually();//send
                    if (result == RequestResult.Reqesting)
                    {
                        times++;
                        if (times >= 3)
                        {
                            return result;
                        }
                    }
                    else
                    {
                        return result;
                    }
                } while (true);
            }
            catch (Exception)
            {
                return RequestResult.Error;
            }
            finally
            {
            }
        }
    
        /// <summary>
        /// Polls every millisecond and returns as soon as EntityManualAnalysis changes
        /// manualRequest. Otherwise it returns whatever the field holds at the 800 ms deadline.
        /// </summary>
        public RequestResult WaitFinishRec_Manually()
        {
            DateTime close = DateTime.Now.AddMilliseconds(800);
            while (manualRequest == RequestResult.Reqesting && DateTime.Now < close)//
            {
                Thread.Sleep(1);
            }
            return manualRequest;
        }       
        private void SerialPort_Write(SendInfo_Port sendInfo)
        {         
            // When the port is closed nothing is sent and _senderInfo keeps its old value, so the
            // caller's wait simply runs out.
            if (serialPort1.IsOpen)
            {

                    byte[] sendBuffer = sendInfo.Datas;
                    serialPort1.Write(sendBuffer, 0, sendBuffer.Length);
                
                    // Stored after the write. Received reads its write/read mode to choose a
                    // parsing branch, and copies Cmd and Cmdtype into the entity it builds from
                    // the reply.
                    _senderInfo = sendInfo;              
            }           
        }
      
        
        #endregion
        #region 主动监听--截获串口其他系统数据
         /// <summary>
         /// Created without a period and re-armed only from MonitorAnalysisTimerCall's finally
         /// block, so its callbacks never overlap.
         /// </summary>
         System.Threading.Timer _monitorAnalysis;       //Timer对象

        /// <summary>
        /// Monitor接收到数据方法
        /// </summary>
        /// <param name="entity"></param>
        public void MonitorReceive(ReEntity_Port entity)
        {
            try
            {
                // Entities of any other Cmdtype are dropped without notice.
                switch (entity.Cmdtype)
                {
                    case CmdType.Monitor:
                        recDataQue.Enqueue(entity);
                        break;
                    case CmdType.Manually:
                        recManualDataQue.Enqueue(entity);
                        break;
                }
            }
            catch (Exception)
            {
            }
            finally
            {

            }
        }

        /// <summary>
        /// 构造和启动Monitor解析
        /// </summary>
        public void MonitorAnalysisTimerStart()
        {
            //启动monitor的解析线程
            System.Threading.TimerCallback timerDelegate = new System.Threading.TimerCallback(MonitorAnalysisTimerCall);
            _monitorAnalysis = new System.Threading.Timer(timerDelegate);
            // Due time 1 ms with period -1 makes the timer fire exactly once until it is re-armed.
            _monitorAnalysis.Change(1, -1);
        }
        /// <summary>
        /// monitor的分析回调
        /// </summary>
        /// <param name="obj"></param>
        private void MonitorAnalysisTimerCall(object obj)
        {
            try
            {
                #region monitor线程解析
                if (recDataQue.Count > 0)
                {
                    List<ReEntity_Port> entitys = new List<ReEntity_Port>();
                    // The count is read before taking the lock, so entities queued after this
                    // point wait for the next tick.
                    int count = recDataQue.Count;
                    lock (recDataQue)
                    {
                        for (int i = 1; i <= count; i++)
                        {
                            ReEntity_Port entity = recDataQue.Dequeue();
                            entitys.Add(entity);
                        }

                    }
                    // Each entity is parsed on its own, so one that throws does not lose the rest.
                    foreach (var entity in entitys)
                    {
                        try { EntityAnalysis(entity); } catch (Exception) { }
                    }
                }
                #endregion

                #region 主动获取数据解析
                if (recManualDataQue.Count > 0)
                {
                    List<ReEntity_Port> manualEntitys = new List<ReEntity_Port>();
                    int manualCount = recManualDataQue.Count;
                    lock (recManualDataQue)
                    {
                        for (int i = 1; i <= manualCount; i++)
                        {
                            ReEntity_Port manualEntity = recManualDataQue.Dequeue();
                            manualEntitys.Add(manualEntity);
                        }

                    }
                    foreach (var manualEntity in manualEntitys)
                    {
                        // Exceptions are swallowed per entity. A malformed reply leaves
                        // manualRequest unchanged, and ManualSend then resends.
                        try { EntityManualAnalysis(manualEntity); } catch (Exception) { }
                    }
                }
                #endregion
            }
            catch (Exception)
            {
            }
            finally
            {
                // Re-arming in finally keeps the drain loop running about every millisecond even
                // when parsing throws.
                _monitorAnalysis.Change(1, -1);
            }
        }

        /// <summary>
        /// Shows an intercepted frame in the log.
        /// </summary>
        public void EntityAnalysis(ReEntity_Port entity)
        {
            // The frame only appears in the log for a Superadmin login; see RecBytesToListBox.
            RecBytesToListBox(new List<byte>(entity.Datas));
        }
        #endregion
        /// <summary>
        /// 主动获取数据实体解析方法
        /// </summary>
        /// <param name="entity"></param>
        public void EntityManualAnalysis(ReEntity_Port entity)
        {
            // INFO lies between the 13-byte header and the 5 trailing bytes (checksum and EOI). It
            // is decoded two hex characters per byte. A frame whose checksum or length field does
            // not match what arrived, or whose INFO holds a pair that is not hex, is dropped: the
            // request stays Reqesting and ManualSend sends it again.
            string infostr = System.Text.Encoding.ASCII.GetString(entity.Datas, 13, entity.Datas.Length - 13 - 5);
            byte[] reDatas = new byte[infostr.Length / 2];

            #region 判读校验
            // The received checksum is the four hex characters before EOI. It must equal ChkSum
            // over everything between SOI and those characters. The low 12 bits of the length
            // field (characters 9 to 12) must equal the count of INFO characters.
            if (ushort.Parse(System.Text.Encoding.ASCII.GetString(entity.Datas, entity.Datas.Length - 5, 4), System.Globalization.NumberStyles.HexNumber) != Convert.ToUInt16(System.Text.Encoding.ASCII.GetString(ChkSum(entity.Datas, 1, entity.Datas.Length - 6)), 16)
                || (ushort.Parse(System.Text.Encoding.ASCII.GetString(entity.Datas, 9, 4), System.Globalization.NumberStyles.HexNumber) & 0x0FFF) != infostr.Length) return;
            for (int i = 0; i < infostr.Length / 2; i++)
            {
                try
                {
                    reDatas[i] = byte.Parse(infostr.Substring(2 * i, 2), System.Globalization.NumberStyles.HexNumber);
                }
                catch
                {
                    return;
                }
            }
          
            byte rtn = byte.Parse(System.Text.Encoding.ASCII.GetString(entity.Datas, 7, 2), System.Globalization.NumberStyles.HexNumber);

            #endregion

            byte cmdId = entity.Cmd;
            switch (cmdId)
            {
                // The version is the first 20 decoded INFO bytes, so the reply must carry at least
                // 40 hex characters of INFO.
                case 0xC1://软件版本
                    string info1 = System.Text.Encoding.ASCII.GetString(reDatas, 0, 20);
                    if (info1.Length < 20) info1.ToString().PadLeft(20, ' ');
                    analog.Version = info1;
                    if (manualRequest == RequestResult.Reqesting)                   
                        manualRequest = RequestResult.Success;   
                    break;
                case 0xC2://SN
                    analog.BmsSn = System.Text.Encoding.ASCII.GetString(reDatas, 0, 20);
                    // The pack SN is taken only when INFO decodes to exactly 40 bytes; otherwise
                    // analog keeps its current PackSn.
                    if (reDatas.Length == 40)
                    analog.PackSn = System.Text.Encoding.ASCII.GetString(reDatas, 20, 20);                    
                    if (manualRequest == RequestResult.Reqesting)                 
                        manualRequest = RequestResult.Success;                    
                    break;                
            }
        }

    }
}
