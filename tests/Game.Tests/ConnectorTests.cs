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
        server.Start(0, 0);
        try
        {
            List<OneMessage> replies = new List<OneMessage>();
            Connector connector = new Connector("127.0.0.1", server.Port, replies.Add);
            connector.Write(new OneMessage { type = OneMessage.Type.VERSION_CHECK, versionCheck = new OneMessage.VersionCheck { version = "1.0.0.b1" } }, false);
            Assert.True(Receive(connector, replies, 1));
            string key = replies[0].versionCheckResult.decodeKey;
            Assert.Equal((OneMessage.ResultCode.RESULT_SUCCESS, 32), (replies[0].result, key.Length));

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
