using com.zalronix.p2;

[Collection("engine")]
public class ConnectorTests
{
    // The server stand-in and the project's Connector agree on framing and AES both ways: the key that the
    // plain VERSION_CHECK_RESULT hands out opens the encrypted SERVER_LIST, and its encrypted answer opens here.
    [Fact]
    public void ServerStandInSpeaksConnectorsFramingAndAes()
    {
        TestHost.Boot();
        GameServer.Server server = new GameServer.Server();
        // The port is read from server.Port after Start, so the connector dials whatever port the
        // server bound.
        server.Start(0, 0);
        try
        {
            List<OneMessage> replies = new List<OneMessage>();
            Connector connector = new Connector("127.0.0.1", server.Port, replies.Add);
            connector.Write(new OneMessage { type = OneMessage.Type.VERSION_CHECK, versionCheck = new OneMessage.VersionCheck { version = "1.0.0.b1" } }, false);
            Assert.True(Receive(connector, replies, 1));
            string key = replies[0].versionCheckResult.decodeKey;
            Assert.Equal((OneMessage.ResultCode.RESULT_SUCCESS, 32), (replies[0].result, key.Length));

            // The key from the plain reply is installed before the next write, because the
            // server's SERVER_LIST_RESULT only comes back if both sides use it.
            connector.SetEncryptionkey(key);
            connector.Write(new OneMessage { type = OneMessage.Type.SERVER_LIST }, false, true);
            Assert.True(Receive(connector, replies, 2));
            Assert.Equal(OneMessage.Type.SERVER_LIST_RESULT, replies[1].type);
            Assert.Equal(1, Assert.Single(replies[1].serverListResult.server).num);
        }
        finally
        {
            server.Stop();
        }
    }

    // A frame larger than the read buffer, whose rest arrives after the client has read what was there, is
    // read whole once the rest is in.
    [Fact]
    public void AFrameInPiecesIsReadWholeOnceItsRestArrives()
    {
        TestHost.Boot();
        System.Net.Sockets.TcpListener listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        listener.Start();
        try
        {
            List<OneMessage> replies = new List<OneMessage>();
            Connector connector = new Connector("127.0.0.1", ((System.Net.IPEndPoint)listener.LocalEndpoint).Port, replies.Add);
            using System.Net.Sockets.Socket server = listener.AcceptSocket();
            OneMessage sent = new OneMessage { type = OneMessage.Type.SERVER_LIST_RESULT, serverListResult = new OneMessage.ServerListResult() };
            sent.serverListResult.latest.AddRange(Enumerable.Range(1000, 1000));
            MemoryStream body = new MemoryStream();
            ProtoBuf.Serializer.Serialize(body, sent);
            // Five header bytes go before the protobuf body: two zero bytes, the length's high and
            // low bytes, and a zero byte. Only 16 bits of length fit, so a body must stay under
            // 65536 bytes. The 1000 values from 1000 to 1999 take at least two varint bytes each,
            // so the frame is well over 1500 bytes and the first send stops in the middle of the
            // body.
            byte[] frame = new byte[] { 0, 0, (byte)(body.Length >> 8), (byte)body.Length, 0 }.Concat(body.ToArray()).ToArray();

            server.Send(frame, 0, 1500, System.Net.Sockets.SocketFlags.None);
            // About 200 ms of polling lets the client read the partial frame before the rest
            // exists, which is the case under test.
            for (int i = 0; i < 20; i++)
            {
                connector.PopMessage();
                Thread.Sleep(10);
            }
            server.Send(frame, 1500, frame.Length - 1500, System.Net.Sockets.SocketFlags.None);
            Assert.True(Receive(connector, replies, 1));
            Assert.Equal(sent.serverListResult.latest, replies[0].serverListResult.latest);
        }
        finally
        {
            listener.Stop();
        }
    }

    /// <summary>
    /// Polls up to 500 times, 10 ms apart, which is roughly five seconds. It returns true only for
    /// exactly count replies, so an extra, unexpected reply fails the assertion too.
    /// </summary>
    static bool Receive(Connector connector, List<OneMessage> replies, int count)
    {
        for (int i = 0; i < 500 && replies.Count < count; i++)
        {
            connector.PopMessage();
            Thread.Sleep(10);
        }
        return replies.Count == count;
    }
}
