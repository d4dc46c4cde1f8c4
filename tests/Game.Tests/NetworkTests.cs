/*
 * Plays a fake login server on a loopback TcpListener and drives the client's NetworkScript
 * against it, reading and writing the wire frames by hand. ReadFrame and WriteFrame build and
 * parse the length-prefixed frames, decrypting or encrypting with the session key; Pump steps the
 * engine so that the client reads its socket and runs its handlers. The test checks that the
 * version check goes out in plain text, that the key in its reply switches the connection to
 * encryption, and that a later encrypted reply reaches the handler registered for it.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using com.zalronix.p2;
using ProtoBuf;
using Xunit;

[Collection("engine")]
public class NetworkTests
{
    /// <summary>
    /// Must be 32 ASCII characters so that its UTF-8 bytes form an AES-256 key.
    /// </summary>
    const string Key = "libtests-session-key-0123456789a"; // the decodeKey the test's server hands out

    // Frame: 4-byte big-endian length, 1 flag byte (1 = AES-256-CBC, key UTF-8, IV its first 16 chars), OneMessage.
    static OneMessage ReadFrame(Socket s, out byte flag)
    {
        // The header is the 4-byte length followed by the flag byte.
        byte[] head = Receive(s, 5);
        flag = head[4];
        // The length is assembled big-endian: header bytes 0, 0, 1, 2 give 258.
        byte[] body = Receive(s, (head[0] << 24) | (head[1] << 16) | (head[2] << 8) | head[3]);
        if (flag == 1)
            body = Aes().DecryptCbc(body, Encoding.UTF8.GetBytes(Key[..16]));
        return Serializer.Deserialize<OneMessage>(new MemoryStream(body));
    }

    static void WriteFrame(Socket s, OneMessage message, bool encrypt)
    {
        var stream = new MemoryStream();
        Serializer.Serialize(stream, message);
        // EncryptCbc applies PKCS7 padding, so the length written is that of the ciphertext, not
        // the message.
        byte[] body = encrypt ? Aes().EncryptCbc(stream.ToArray(), Encoding.UTF8.GetBytes(Key[..16])) : stream.ToArray();
        // Each shift moves one byte of the length into the low 8 bits, and the byte cast keeps
        // just those bits, most significant byte first.
        s.Send([(byte)(body.Length >> 24), (byte)(body.Length >> 16), (byte)(body.Length >> 8), (byte)body.Length, (byte)(encrypt ? 1 : 0), .. body]);
    }

    /// <summary>
    /// Only the key is set; the IV is passed to each EncryptCbc or DecryptCbc call, so the instance
    /// IV is never used.
    /// </summary>
    static Aes Aes()
    {
        var aes = System.Security.Cryptography.Aes.Create();
        aes.Key = Encoding.UTF8.GetBytes(Key);
        return aes;
    }

    static byte[] Receive(Socket s, int count)
    {
        byte[] buffer = new byte[count];
        // Receive may return fewer bytes than asked for, so the loop keeps reading into the rest
        // of the buffer until count bytes have arrived.
        for (int n = 0; n < count; n += s.Receive(buffer, n, count - n, SocketFlags.None)) { }
        return buffer;
    }

    // Runs frames until done, giving the loopback socket time to deliver.
    static bool Pump(Func<bool> done)
    {
        // At most 200 frames with a 5 ms pause each, so a missing reply fails after roughly a
        // second plus the time spent stepping.
        for (int i = 0; i < 200 && !done(); i++)
        {
            UnityHost.Engine.Step();
            Thread.Sleep(5);
        }
        // Checked once more so that a condition met on the final step still counts.
        return done();
    }

    [Fact]
    public void VersionCheckKeysTheConnectionAndHandlersGetReplies()
    {
        TestHost.Boot();
        // Port 0 lets the OS choose a free port, which is read back below for the client.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        // The client's target address and port must be set before Connect reads them.
        FenneVo.Define.strIP = "127.0.0.1";
        FenneVo.Define.PortVerCheck = ((IPEndPoint)listener.LocalEndpoint).Port;
        try
        {
            NetworkScript network = NetworkScript.Instance;
            Connector connector = network.Connect(NetworkScript.E_ConnectPath.LoginServer);
            using Socket server = listener.AcceptSocket();
            server.ReceiveTimeout = 5000; // a frame the test can't parse fails instead of hanging
            Assert.True(connector.IsConnect());

            // As the title screen does: the version check's reply carries the key.
            network.RegisterCallMethod(OneMessage.Type.VERSION_CHECK_RESULT, m => network.SetEncryptionkey(m.versionCheckResult.decodeKey));
            network.SendVersionCheck();
            OneMessage check = ReadFrame(server, out byte flag);
            // The version check is sent unencrypted (flag 0) and carries the application version.
            Assert.Equal((OneMessage.Type.VERSION_CHECK, (byte)0, UnityEngine.Application.version), (check.type, flag, check.versionCheck.version));
            // The reply goes back in plain text because the client has no key yet.
            WriteFrame(server, new OneMessage { type = OneMessage.Type.VERSION_CHECK_RESULT, versionCheckResult = new OneMessage.VersionCheckResult { decodeKey = Key } }, false);
            // Reaching LoginTypeSelect shows that the client processed the version-check reply.
            Assert.True(Pump(() => network.eLoginProcess == NetworkScript.LoginProcess.LoginTypeSelect));

            // The next request goes encrypted, and the encrypted reply reaches its handler.
            OneMessage reply = null;
            network.RegisterCallMethod(OneMessage.Type.SERVER_LIST_RESULT, m => reply = m);
            network.SendServerList();
            Assert.Equal(OneMessage.Type.SERVER_LIST, ReadFrame(server, out flag).type);
            // Once the key is set, outgoing frames carry flag 1.
            Assert.Equal(1, flag);
            WriteFrame(server, new OneMessage { type = OneMessage.Type.SERVER_LIST_RESULT, serverListResult = new OneMessage.ServerListResult { maxNumber = 3 } }, true);
            Assert.True(Pump(() => reply != null));
            Assert.Equal(3, reply.serverListResult.maxNumber);
        }
        finally
        {
            // The listener is stopped even when an assert fails; the accepted socket is closed by
            // its using.
            listener.Stop();
        }
    }
}
