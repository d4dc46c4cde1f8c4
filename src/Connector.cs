/*
 * Keeps one TCP connection to a game server and exchanges protobuf OneMessage frames over it,
 * optionally AES-encrypted with a per-user key. Each frame is a 4-byte big-endian payload length,
 * one flag byte (0 plain, 1 encrypted) and the payload. Write builds these frames, and Read
 * rebuilds them across calls using the readLength and remainLength fields. onRead and PopMessage
 * are the polling entry points: they pull complete messages, clear the global loading indicator
 * for non-PING traffic and pass each message to the callback given at construction.
 * SetEncryptionkey must run before any encrypted frame is sent or received.
 */
using System;
using System.IO;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;

using UnityEngine;
using ProtoBuf;

using com.zalronix.p2;

public class Connector
{
    /// <summary>
    /// Largest chunk Read asks the socket for at once; longer payloads arrive over several Read
    /// calls.
    /// </summary>
    const int reciveBuffSize = 1024; // 수신 시 버퍼 사이즈
    IPAddress ipAdress;
    int nPort;
    public Socket socket;
    /// <summary>
    /// Its UTF-8 bytes are used directly as the AES key, so they must form a valid AES key length,
    /// and its first 16 characters must encode to exactly 16 bytes for the IV.
    /// </summary>
    private string encryptionkey; // 메시지 암호화키 - 유저의 기본키
    /// <summary>
    /// Receives every complete message that onRead or PopMessage lets through.
    /// </summary>
    private Action<com.zalronix.p2.OneMessage> CallReadFunce;

    /// <summary>
    /// Invoked by onRead with this connector when IsConnect reports the connection closed.
    /// </summary>
    public  Action<Connector> NoticDisConnect = null;

    /// <summary>
    /// 통신 실패시 데시보드에 오류 표시후 다시 한번 요청 해봄...
    /// </summary>
    public MessageTemp _tempMsg;

    /// <summary>
    /// 패킷죽음 방지를 위해 이전 메시지 저장
    /// </summary>
    public MessageTemp prevMsg;

    /// <summary>
    /// Payload bytes of the current frame already stored in readBuff; with remainLength it lets
    /// Read resume a partly received frame on the next call.
    /// </summary>
    private int readLength = 0;
    /// <summary>
    /// Payload bytes still expected; zero or less means the next Read starts with a new frame
    /// header.
    /// </summary>
    private int remainLength = 0;
    /// <summary>
    /// Allocated per frame at exactly the announced payload length.
    /// </summary>
    private byte[] readBuff;
    /// <summary>
    /// Flag byte of the frame being read: 0 plain, 1 encrypted; any other value makes Read discard
    /// input.
    /// </summary>
    private byte[] isIncrypt = new byte[1];

    /// <summary>
    /// 생성자
    /// </summary>
    /// <param name="ip">서버 ip</param>
    /// <param name="port">서버 port</param>
    /// <param name="_ReadMessageFunce"></param>
    public Connector(string ip, int port, Action<com.zalronix.p2.OneMessage> _ReadMessageFunce)
    {        
        // dns를 이용하여 ipadress를 받아온다...
        IPHostEntry hostEntry = Dns.GetHostEntry(ip);
        // Takes the first address the resolver returns, IPv4 or IPv6; StartConnect builds the
        // socket for that address family.
        this.ipAdress = hostEntry.AddressList[0];

        this.nPort = port;
        this.CallReadFunce = _ReadMessageFunce;

        // 소켓 연결 시도...
        try
        {
            // Connection errors are swallowed here, so a constructed Connector may hold a socket
            // that is not connected, or none if the Socket constructor itself threw.
            StartConnect();
        }
        catch (System.Exception)
        {
            // 연결 실패...
        }
    }
    
    /// <summary>
    /// Creates a new TCP socket to the resolved endpoint and connects synchronously, replacing any
    /// earlier socket; errors reach the caller.
    /// </summary>
    public void StartConnect()
    {
        try
        {
            IPEndPoint addr = new IPEndPoint(ipAdress, nPort);

            //소켓생성
            socket = new Socket(addr.AddressFamily, SocketType.Stream, ProtocolType.Tcp);           
            socket.Connect(addr);
        }
        catch (Exception)
        {
            throw;
        }
    }

    /// <summary>
    /// Disconnects with reuse allowed and drops the reference, so StartConnect must run again
    /// before any other method touches the socket.
    /// </summary>
    public void Disconnect()
    {
        if (socket.Connected)
        {
            socket.Disconnect(true);
        }

        socket = null;
    }
    
    /// <summary>
    /// 메시지 암호화 키 설정...
    /// </summary>
    /// <param name="encryptionkey">유저의 기본키(고유코드)를 파라미터로...</param>
    public void SetEncryptionkey(string encryptionkey)
    {
        this.encryptionkey = encryptionkey;
    }

    /// <summary>
    /// Delivers at most one complete message per call, so callers poll it repeatedly; exceptions,
    /// including ones thrown by the callback, are swallowed.
    /// </summary>
    public void onRead()
    {

        try
        {
            if (IsConnect())
            {
                OneMessage msg = Read();


                if (msg != null)
                {

                    if (msg.type != OneMessage.Type.PING)
                    {
                        // Any message other than a keep-alive PING clears the loading indicator
                        // that Write raised when the request went out.
                        GlobalController.Instance.SetLoadingProgress(false, false);
                    }

                    CallReadFunce(msg);
                }
            }
            else
            {
                NoticDisConnect.Call(this);
            }
        }
        catch (Exception)
        {
            return;
        }
    }

    /// <summary>
    /// 새로운 메시지 수신 하는 함수
    /// </summary>
    public void PopMessage()
    {
        OneMessage msg;        

        if (IsConnect())
        {
            // Drains every complete message now available. Read returns null both when nothing is
            // waiting and when a frame is only partly received, and either case ends the loop
            // until the next call.
            while ((msg = Read()) != null)
            {
                // Position sync and action messages, PVE and plain variants alike, are dropped
                // here; only onRead passes them to the callback.
                if(msg.type == OneMessage.Type.PVE_POSITION_SYNC ||
                    msg.type == OneMessage.Type.PVE_ACTION ||
                    msg.type == OneMessage.Type.PVE_MONSTERCARD_ACTION ||
                    msg.type == OneMessage.Type.POSITION_SYNC ||
                    msg.type == OneMessage.Type.MONSTERCARD_ACTION ||
                    msg.type == OneMessage.Type.ACTION)
                {
                    continue;
                }

                if(msg.type != OneMessage.Type.PING)
                {
                    GlobalController.Instance.SetLoadingProgress(false, false);
                }

                CallReadFunce(msg);
            }            
        }
    }

    public bool IsConnect()
    {
        // A socket that Poll reports readable within 1000 microseconds while Available is 0 has
        // been closed by the remote side, which is how TCP shows a graceful close.
        if (!socket.Connected || (socket.Poll(1000, SelectMode.SelectRead) && socket.Available == 0))
            return false;

        return true;
    }

    /// <summary>
    /// 메시지 읽기 함수
    /// </summary>
    private OneMessage Read()
    {
        MemoryStream stream = null;
        OneMessage msg = null;
                
        try
        {
            // With no pending bytes, a partly read frame keeps its state for a later call.
            if (socket.Available <= 0)
            {
                return null;
            }

            if (remainLength <= 0)
            {
                byte[] sizeLen = new byte[4];
                socket.Receive(sizeLen, 4, SocketFlags.None);
                // The length arrives big-endian and is reversed for BitConverter on a
                // little-endian host; bytes 00 00 01 2C become 300.
                Array.Reverse(sizeLen, 0, 4);
                remainLength = BitConverter.ToInt32(sizeLen, 0);

                // A zero or negative length is treated as bad input: Dump throws away up to 1024
                // waiting bytes and resets the frame state.
                if (remainLength <= 0)
                {
                    Dump();
                    return null;
                }

                // The flag byte follows the length field and is not counted in it.
                socket.Receive(isIncrypt, 1, SocketFlags.None);

                if(isIncrypt[0] != 0 && isIncrypt[0] != 1)
                {
                    Dump();
                    return null;
                }

                readBuff = new byte[remainLength];                
            }

            // Payloads over 1024 bytes are read one chunk per call and never finish in this
            // branch; a 3000-byte payload takes 1024, then 1024, then the last 952 bytes in the
            // else branch, where it is decoded.
            if (remainLength > reciveBuffSize)
            {
                int received = socket.Receive(readBuff, readLength, reciveBuffSize, SocketFlags.None);
                readLength += received;
                remainLength -= received;
                return null;
            }                            
            else
            {
                // Receive may return fewer bytes than asked, so a short read leaves remainLength
                // positive and the frame is completed on a later call.
                int received = socket.Receive(readBuff, readLength, remainLength, SocketFlags.None);
                readLength += received;
                remainLength -= received;

                if (remainLength > 0)
                {
                    return null;
                }
                
                byte[] readArray;
                
                if(isIncrypt[0] == 1)
                {
                    readArray = AESDecrypt256(readBuff, 0, readBuff.Length);
                }
                else
                {                    
                    readArray = readBuff;
                }
                
                stream = new MemoryStream(readArray);
                msg = Serializer.Deserialize<OneMessage>(stream);

                // Zeroing both counters makes the next Read start with a new frame header.
                remainLength = 0;
                readLength = 0;
            }
        }
        catch (Exception ex)
        {
            // Any failure is logged and reported as no message.
            Debug.LogException(ex);
            return null;
        }
        finally
        {
            if (stream != null)
            {
                stream.Close();
            }
        }

        return msg;
    }

    /// <summary>
    /// Discards one receive of up to 1024 bytes and restarts frame parsing at the next header.
    /// </summary>
    void Dump()
    {
        byte[] waste = new byte[reciveBuffSize];
        socket.Receive(waste);
        remainLength = 0;
        readLength = 0;
    }

    /// <summary>
    /// 실패한 메세지 전송 함수...
    /// </summary>
    public void SendFailedMessage()
    {
        // Resends the message Write kept after a failed send, without the loading indicator; it is
        // cleared only after Write returns.
        if (_tempMsg.Msg != null)
        {
            Write(_tempMsg.Msg, false, _tempMsg.isSecurity);
            _tempMsg.Msg = null;
        }
    }

    /// <summary>
    /// 전 메시지 전송 함수
    /// </summary>
    public void SendPrevMessage()
    {
        // Replays the last message Write serialized; prevMsg is not cleared, so each call sends it
        // again.
        if (prevMsg.Msg != null)
        {
            Write(prevMsg.Msg, false, prevMsg.isSecurity);
        }
    }

    /// <summary>
    /// 메시지 쓰기 함수
    /// </summary>
    /// <param name="msg"></param>
    public void Write(OneMessage msg, bool progress = true, bool isSecurity = false)
    {
        MemoryStream stream = null;

        try
        {
            stream = new MemoryStream();
            Serializer.Serialize(stream, msg);

            byte[] streamArray = stream.ToArray();
            
            byte[] sendData;
            int dataLength;
            
            // Byte 4 tells the receiver whether to decrypt; when encrypting, the length field
            // counts the ciphertext, not the protobuf bytes.
            if (isSecurity)
            {
                streamArray = AESEncrypt256(streamArray);
                dataLength = streamArray.Length;

                sendData = new byte[dataLength + 5];
                sendData[4] = 1;
            }
            else
            {
                dataLength = streamArray.Length;

                sendData = new byte[dataLength + 5];
                sendData[4] = 0;
            }            
            
            // Length goes into bytes 0-3 big-endian, so 300 is sent as 00 00 01 2C.
            byte[] lengthArray = BitConverter.GetBytes(dataLength);
            Array.Reverse(lengthArray, 0, 4);

            Array.Copy(lengthArray, sendData, lengthArray.Length);
            Array.Copy(streamArray, 0, sendData, 5, streamArray.Length);

            // prevMsg is recorded before Send, so SendPrevMessage can replay this message even
            // when Send throws.
            prevMsg.Msg = msg;
            prevMsg.isSecurity = isSecurity;
            prevMsg.PacketNo = msg.count;

            socket.Send(sendData);
        }
        catch (Exception e) 
        {
            // On failure, messages other than chat, version check, user check, PVP matching, PING
            // and reconnect are kept in _tempMsg for SendFailedMessage, and the exception is
            // rethrown.
            if (msg.type != OneMessage.Type.CHAT && msg.type != OneMessage.Type.VERSION_CHECK
              && msg.type != OneMessage.Type.USER_CHECK && msg.type != OneMessage.Type.PVP_MATCHING && msg.type != OneMessage.Type.PING
             && msg.type != OneMessage.Type.RECONNECT)
            {
                _tempMsg.Msg = msg;
                _tempMsg.isSecurity = isSecurity;
            }

            throw e;
        }
        finally
        {
            if (stream != null)
            {
                stream.Close();
            }
        }

        // Reached only after a successful send; the indicator is cleared when a non-PING reply
        // arrives.
        if (progress)
            GlobalController.Instance.SetLoadingProgress(true, false);

        // After sending, the caller's message gets the running counter kept in _tempMsg.PacketNo,
        // which then goes up by one; prevMsg.PacketNo holds the count that was serialized.
        msg.count = _tempMsg.PacketNo++;
    }

    /// <summary>
    /// 메시지 암호화 함수...
    /// </summary>
    /// <param name="arrbytes"></param>
    /// <returns></returns>
    public byte[] AESEncrypt256(byte[] arrbytes)
    {

        byte[] encrypted = null;

        try
        {

            // Encrypts the whole buffer in one TransformFinalBlock with CBC and PKCS7, so the
            // output is the input rounded up to the next multiple of 16: 20 bytes become 32, and
            // 32 bytes become 48.
            RijndaelManaged aes256 = new RijndaelManaged();
            //블럭사이즈, 키사이즈                         
            aes256.KeySize = 256;
            aes256.BlockSize = 128;
            aes256.Mode = CipherMode.CBC;
            aes256.Padding = PaddingMode.PKCS7;
            
            aes256.Key = Encoding.UTF8.GetBytes(this.encryptionkey);
            aes256.IV = Encoding.UTF8.GetBytes(this.encryptionkey.Substring(0, 16));

            //transform 객체 생성
            ICryptoTransform transform = aes256.CreateEncryptor(aes256.Key, aes256.IV);
            encrypted = transform.TransformFinalBlock(arrbytes, 0, arrbytes.Length);

        }
        catch (Exception e)
        {
            throw e;
        }

        return encrypted;
    }

    /// <summary>
    /// 메시지 복호화 함수 ...	
    /// </summary>
    /// <param name="arrbytes"></param>
    /// <returns></returns>
    public byte[] AESDecrypt256(byte[] arrbytes, int offset, int length)
    {
        byte[] decrypted;
        try
        {

            // Uses the same key, IV, mode and padding as AESEncrypt256; padding is stripped, and a
            // wrong key or truncated input throws, which Read logs and turns into a null message.
            RijndaelManaged aes256 = new RijndaelManaged();
            //블럭사이즈, 키사이즈                         
            aes256.KeySize = 256;
            aes256.BlockSize = 128;
            aes256.Mode = CipherMode.CBC;
            aes256.Padding = PaddingMode.PKCS7;

            aes256.Key = Encoding.UTF8.GetBytes(this.encryptionkey);	//암호화키            
            aes256.IV = Encoding.UTF8.GetBytes(this.encryptionkey.Substring(0, 16));


            //transform 객체 생성
            ICryptoTransform transform = aes256.CreateDecryptor(aes256.Key, aes256.IV);
            decrypted = transform.TransformFinalBlock(arrbytes, offset, length);

        }
        catch (Exception e)
        {
            throw e;
        }


        return decrypted;
    }

    /// <summary>
    /// As a struct it lives by value inside Connector, so Write and the resend methods change its
    /// fields in place through the field.
    /// </summary>
    public struct MessageTemp
    {
        public OneMessage Msg;
        public bool isSecurity;
        public int PacketNo;

        public void Init()
        {
            Msg = null;
            isSecurity = false;
            PacketNo = 0;
        }
    }
}
