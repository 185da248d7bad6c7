/******************************************************************
 
 파일명 : BidAsk.cs
 
 설  명 : 현물호가. dic[1] 이 현재가에 가장 가까운 호가
 
*******************************************************************/
using System;
using System.Collections.Generic;

namespace NorlaVik
{
    // 현물호가
    public class 현물호가
    {
        /// <summary>
        /// Keys run 1 to Count without gaps because the byte constructor assigns dic.Count + 1 per
        /// entry in wire order; GetBytes reads exactly that range, so a missing key would throw.
        /// </summary>
        public Dictionary<int, (int 매도호가, int 매수호가, int 매도호가건수, int 매수호가건수)> dic
            = new Dictionary<int, (int 매도호가, int 매수호가, int 매도호가건수, int 매수호가건수)>();

        public 현물호가() { }

        public 현물호가(byte[] src, int i)
        {
            // Each list entry arrives as its own byte array, so the inner cursor j restarts at 0;
            // i is a copy, so the caller's offset does not move.
            foreach (byte[] ar in PacketHeader.ToList(src, ref i, ar => ar))
            {
                int j = 0;
                // Tuple elements are evaluated left to right, so j moves 0, 4, 8, 12 and the four
                // Int32 fill the fields in wire order.
                dic[dic.Count + 1] = (PacketHeader.ToInt(ar, ref j), PacketHeader.ToInt(ar, ref j),
                                      PacketHeader.ToInt(ar, ref j), PacketHeader.ToInt(ar, ref j));
            }
        }

        // 바이트 배열로 변환 (1 부터 차례로)
        public virtual byte[] GetBytes()
        {
            List<byte[]> ls = new List<byte[]>();
            for (int j = 1; j <= dic.Count; j++)
            {
                var (매도호가, 매수호가, 매도호가건수, 매수호가건수) = dic[j];
                // Each entry is 16 bytes; PacketHeader.GetBytes then adds the count and a UInt16
                // length per entry, the layout the constructor reads back.
                byte[] arBuf = new byte[4 * sizeof(Int32)];
                Int32  idx   = 0;
                       idx   = PacketHeader.ByteArrayCopy(BitConverter.GetBytes(매도호가    ), arBuf, idx);
                       idx   = PacketHeader.ByteArrayCopy(BitConverter.GetBytes(매수호가    ), arBuf, idx);
                       idx   = PacketHeader.ByteArrayCopy(BitConverter.GetBytes(매도호가건수), arBuf, idx);
                       idx   = PacketHeader.ByteArrayCopy(BitConverter.GetBytes(매수호가건수), arBuf, idx);
                ls.Add(arBuf);
            }
            return PacketHeader.GetBytes(ls);
        }
    }
}
