/******************************************************************
 
 파일명 : GuestTcpClient.cs
 
 설  명 : 소캣서버에 접근
 
*******************************************************************/
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace NorlaVik
{
    /// <summary>
    /// Loopback TCP client. Each Cq method builds a request in a shared buffer and writes it to the
    /// stream. Start connects and launches a background reader that collects fixed 1400-byte
    /// responses, turns known packet ids into PacketHeader subclasses and passes each one to
    /// _SaAction. Stop closes the connection and waits for the reader to end.
    /// </summary>
    public class GuestTcpClient
    {
        // 포트사용
        protected int        _iPort = 26504;

        // 활성화 상태
        protected bool             _bRunning      ;
        /// <summary>
        /// One send buffer shared by every Cq method. Each request clears it and refills it.
        /// </summary>
        protected byte[]           _arCqBuf = new byte[1400] ;
        /// <summary>
        /// Only Start and Stop take this lock. The Cq methods and the reader thread do not.
        /// </summary>
        protected object           _lock          = new object();     
        protected TcpClient?       _pTcpClient    ; 
        protected NetworkStream?   _pStream       ;     
        protected Thread?          _pStreamReadThread;
        /// <summary>
        /// Called on the reader thread, not on the caller's thread.
        /// </summary>
        protected Action<PacketHeader>?   _SaAction; // 외부에서 전달 데이터를 사용하려면 사용.

        

        // CQ_SPOTMASTER_GUEST
        public void Cq현물마스터(PacketIds id)
        {
            // When there is no connection the request is dropped silently, with no error.
            if (null == _pStream || null == _arCqBuf || _arCqBuf.Length==0) return;

            // Clearing first means any bytes the builder skips inside the packet length read as
            // zero instead of as leftovers from the previous request.
            Array.Clear(_arCqBuf, 0, _arCqBuf.Length);
            // Packet returns how many bytes it wrote. A result of 0 or less sends nothing.
            int iPacket = PacketHeader.Packet(_arCqBuf, id, 0, 0, 0);
            if (iPacket > 0)
                _pStream.Write(_arCqBuf, 0, iPacket);
		}
		
        // CQ_MARKETTOP
        public void Cq시가총액(PacketIds id, int cnt)
        {
            if (null == _pStream || null == _arCqBuf || _arCqBuf.Length==0) return;

            Array.Clear(_arCqBuf, 0, _arCqBuf.Length);
            int iPacket = CqMarketTop.Packet(_arCqBuf, id, cnt);
            if (iPacket > 0)
                _pStream.Write(_arCqBuf, 0, iPacket);
		}

        // CQ_MARKETTOP_CHART, CQ_SPOTCHART
        public void Cq시가총액차트(PacketIds id, params string[] arg)
        {
            if (null == _pStream || null == _arCqBuf || _arCqBuf.Length==0) return;

            Array.Clear(_arCqBuf, 0, _arCqBuf.Length);
            // Both chart requests use the CqSpotChart builder and differ only by the id the caller
            // passes.
            int iPacket = CqSpotChart.Packet(_arCqBuf, id, arg);
            if (iPacket > 0)
                _pStream.Write(_arCqBuf, 0, iPacket);

        }

        // CQ_SPOTCHART
        public void Cq현물차트(PacketIds id, params string[] arg)
        {
            if (null == _pStream || null == _arCqBuf || _arCqBuf.Length==0) return;

            Array.Clear(_arCqBuf, 0, _arCqBuf.Length);
            int iPacket = CqSpotChart.Packet(_arCqBuf, id, arg);
            if (iPacket > 0)
                _pStream.Write(_arCqBuf, 0, iPacket);
        }
        
        // CQ_BIDASK
        public void Cq현물호가(PacketIds id, params string[] arg)
        {
            if (null == _pStream || null == _arCqBuf || _arCqBuf.Length==0) return;

            Array.Clear(_arCqBuf, 0, _arCqBuf.Length);
            // The bid/ask request is built with CqWhoBuySell, the same builder Cq투자주체 uses.
            int iPacket = CqWhoBuySell.Packet(_arCqBuf, id, arg);
            if (iPacket > 0)
                _pStream.Write(_arCqBuf, 0, iPacket);
        }
        
        // CQ_WHOBUYSELL
        public void Cq투자주체(PacketIds id, params string[] arg)
        {
            if (null == _pStream || null == _arCqBuf || _arCqBuf.Length==0) return;

            Array.Clear(_arCqBuf, 0, _arCqBuf.Length);
            int iPacket = CqWhoBuySell.Packet(_arCqBuf, id, arg);
            if (iPacket > 0)
                _pStream.Write(_arCqBuf, 0, iPacket);
        }
        
        
        
        public GuestTcpClient() { }
        public GuestTcpClient(Action<PacketHeader> SaAction) { _SaAction = SaAction; }
        /// <summary>
        /// If the object is finalized while still running, this closes the connection and joins the
        /// reader.
        /// </summary>
        ~GuestTcpClient() { Stop(); }

        //==========================================================
        
        // 시작
        public void Start(int port)
        {
            // A second Start while running is ignored, and the port stays unchanged.
            if (_bRunning) return;
            _iPort = port;
            // If the connection fails, no thread starts and _bRunning stays false, so Start can be
            // tried again.
            if (!_Connect()) return;

            lock (_lock)
            {
                try
                {
                    _pStreamReadThread = new Thread(new ThreadStart(_StreamReadThread));
                    // A background thread does not keep the process alive at exit.
                    _pStreamReadThread.IsBackground = true;
                    _pStreamReadThread.Start();
                    // Set only after the thread has started. If thread creation throws, the
                    // exception is printed and _bRunning stays false.
                    _bRunning = true;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                }
            }
        }

        // 종료
        public bool Stop()
        {
            lock (_lock)
            {
                // Returns false if Start never succeeded or the reader already ended, because the
                // reader's finally clears _bRunning, for example after the server disconnects.
                if (!_bRunning || _pStreamReadThread == null)
                    return false;

                try
                {
                    // Closing comes first because it makes a Read blocked inside the reader throw,
                    // which ends that thread so Join can return.
                    _CloseTcpClient();

                    if (_pStreamReadThread.IsAlive)
                    {
                        _pStreamReadThread.Join();
                    }         
                    _bRunning = false;
                    _pStreamReadThread = null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                }
            }

            // Reports true even when an exception was caught and printed above.
            return true;
        }

        protected void _CloseTcpClient()
        {
            // Closes the stream before the client. Nulling the fields makes the Cq methods return
            // early and tells the reader loop to stop.
            _pStream?.Close();
            _pStream = null;
            _pTcpClient?.Close();
            _pTcpClient = null;
        }
       protected bool _Connect()
       {
            try
            {
                try
                {
                    // The local endpoint is only printed. The connection gets a system-chosen
                    // local port.
                    IPEndPoint? ipepLocal  = new IPEndPoint(IPAddress.Loopback, 0);
                    IPEndPoint? ipepServer = new IPEndPoint(IPAddress.Loopback, _iPort);
                    Console.WriteLine("클라이언트: {0}, 서버:{1}", ipepLocal.ToString(), ipepServer.ToString());
                    _pTcpClient         = new TcpClient();
                    _pTcpClient.Connect(ipepServer);
                    _pStream            = _pTcpClient.GetStream();
                }
                catch (SocketException ex)
                {
                    // Only SocketException is handled here. Any other exception propagates out of
                    // Start.
                    _SocketException(ex);
                    _CloseTcpClient();
                    return false;
                }
            }
            finally
            {
            }

            return true;
        }

        protected void _SocketException(SocketException e)
        {
            if (SocketError.ConnectionRefused == e.SocketErrorCode)
            {
            }
            // Prints every socket error, whichever code it carries.
            Console.WriteLine(e);
        }

        // 스레드 함수
        protected void _StreamReadThread()
        {
            // Stop 이 필드를 비우고 닫아도 이 스레드는 제 것으로 읽는다. (닫히면 예외로 끝)
            NetworkStream? pStream = _pStream;
            Socket?        pSocket = _pTcpClient?.Client;
            try
            {
                byte[] ackBuf = new byte[1400];
                for (; ; )
                {
                    // _pStream becomes null once Stop or a close has run, so the loop exits.
                    if (null == _pStream || null == pStream || null == pSocket)
                        break;

                    if (!pStream.DataAvailable)
                    {
                        // 읽을 것 없이 읽기가 되면 서버가 끊은 것
                        if (pSocket.Poll(0, SelectMode.SelectRead) && 0 == pSocket.Available) break;
                        // 데이터없으면 쉬자
                       Thread.Sleep(100);
                        continue;
                    }

                    Array.Clear(ackBuf, 0, ackBuf.Length);
                    // 응답은 1400 바이트 한 덩이. 나뉘어 와도 다 모은다.
                    int iRead = 0, iLen;
                    // A response can arrive in pieces, for example 1000 bytes and then 400, which
                    // gives iRead = 1400. A Read returning 0 means the peer closed and ends the
                    // inner loop early.
                    while (iRead < ackBuf.Length && (iLen = pStream.Read(ackBuf, iRead, ackBuf.Length - iRead)) > 0)
                        iRead += iLen;
                    if (iRead < ackBuf.Length) break;   // 다 받기 전에 서버가 끊었다.
                    PacketHeader? p = null;
                    // The id in the buffer decides the parser. Ids not matched here or in the
                    // ranges below leave p null, so the response is dropped.
                    PacketIds id   = PacketHeader.ParsePacketID(ackBuf);
                    switch (id)
                    {
                        case PacketIds.SA_SPOTMASTER_GUEST01: 
                        case PacketIds.SA_SPOTMASTER_GUEST02: 
                                                p = new SaSpotMaster(ackBuf); break;
                        case PacketIds.SA_MARKETTOP01 : 
                        case PacketIds.SA_MARKETTOP02 : 
                        case PacketIds.SA_MARKETTOP03 : 
                        case PacketIds.SA_MARKETTOP04 : 
                        case PacketIds.SA_MARKETTOP05 : 
                        case PacketIds.SA_MARKETTOP06 : 
                        case PacketIds.SA_MARKETTOP07 : 
                        case PacketIds.SA_MARKETTOP08 : 
                                                p = new SaMarketTop(ackBuf); break;
                        case PacketIds.SA_MARKETTOP_CHART:
                                                p = new SaSpotChart(ackBuf); break;
                    }

                    // These range checks run after the switch and cover whole families of chart,
                    // bid/ask and who-buy-sell ids.
                    if(PacketIds.SA_SPOTCHART_DAY01 <= id && id <= PacketIds.SA_SPOTCHART_01MEND) // 차트
                    {
                                                p = new SaSpotChart(ackBuf);
                    }
                    else if(PacketIds.SA_BIDASK_01 <= id && id <= PacketIds.SA_BIDASK_END)
                    {
                                                p = new SaBidAsk(ackBuf);
                    }
                    else if(PacketIds.SA_WHOBUYSELL_01 <= id && id <= PacketIds.SA_WHOBUYSELL_END)
                    {
                                                p = new SaWhoBuySell(ackBuf);
                    }


                    // The callback runs on this background thread, so UI code it calls has to
                    // marshal to the UI thread itself.
                    if(null!=p && null!=_SaAction) _SaAction(p);

                    // A 100 ms pause after every response limits processing to roughly ten
                    // responses per second.
                    Thread.Sleep(100);
                }
            }
            catch (SocketException ex)
            {
                _SocketException(ex);
            }
            catch (ThreadAbortException ex)
            {
                Console.WriteLine(ex);
            }
            catch (ThreadInterruptedException ex)
            {
                Console.WriteLine(ex);
            }
            catch (Exception ex) when (ex is ObjectDisposedException || ex is IOException)
            {
                // Stop 이 닫았거나 연결이 끊겼다.
            }
            finally
            {
                // Reached on a normal exit and on every caught exception. Clearing _bRunning lets
                // Start be called again.
                _bRunning = false;
                _CloseTcpClient();
            }
        }
    }

}
