-- Setup of the message transport used by ServiceBrokerMessaging (SQL Server 2016 SP1 or later): each running
-- instance holds one conversation; a broadcast copies the message to every live conversation; a receive waits for
-- messages of its conversation and keeps it alive; stopped conversations and those that nobody receives on expire
-- and are cleaned up. A receive on a conversation that was cleaned up raises the error after which the instance
-- starts a new one.
IF SCHEMA_ID(N'mlg') IS NULL EXEC(N'CREATE SCHEMA mlg')
GO
IF OBJECT_ID(N'mlg.conversation', N'U') IS NULL
CREATE TABLE mlg.conversation
(
    conversation_id UNIQUEIDENTIFIER NOT NULL PRIMARY KEY,
    time_to_live_sec INT NOT NULL,
    expires_at DATETIME2 NOT NULL,
    stopped BIT NOT NULL DEFAULT 0
)
GO
IF OBJECT_ID(N'mlg.message', N'U') IS NULL
CREATE TABLE mlg.message
(
    message_sequence_number BIGINT IDENTITY(1, 1) NOT NULL PRIMARY KEY,
    conversation_id UNIQUEIDENTIFIER NOT NULL REFERENCES mlg.conversation (conversation_id) ON DELETE CASCADE,
    message_body VARBINARY(MAX) NULL
)
GO
CREATE OR ALTER PROCEDURE mlg.CreateConversation @conversationID UNIQUEIDENTIFIER OUTPUT, @timeToLiveSec INT
AS
BEGIN
    SET NOCOUNT ON;
    SET @conversationID = NEWID();
    INSERT INTO mlg.conversation (conversation_id, time_to_live_sec, expires_at)
        VALUES (@conversationID, @timeToLiveSec, DATEADD(SECOND, @timeToLiveSec, SYSUTCDATETIME()));
END
GO
CREATE OR ALTER PROCEDURE mlg.StopConversation @conversationID UNIQUEIDENTIFIER
AS
    UPDATE mlg.conversation SET stopped = 1 WHERE conversation_id = @conversationID;
GO
CREATE OR ALTER PROCEDURE mlg.BroadcastMessage @message VARBINARY(MAX)
AS
    INSERT INTO mlg.message (conversation_id, message_body)
        SELECT conversation_id, @message FROM mlg.conversation WHERE stopped = 0 AND expires_at >= SYSUTCDATETIME();
GO
-- Waits up to @timeOut milliseconds for messages of the conversation and returns (and removes) them, then keeps
-- the conversation alive for its time to live; returns at once, empty, when the conversation has been stopped.
CREATE OR ALTER PROCEDURE mlg.ReceiveMessages @conversationID UNIQUEIDENTIFIER, @timeOut INT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @giveUp DATETIME2 = DATEADD(MILLISECOND, @timeOut, SYSUTCDATETIME());
    DECLARE @stopped BIT;
    DECLARE @taken TABLE (message_sequence_number BIGINT, conversation_id UNIQUEIDENTIFIER, message_body VARBINARY(MAX));
    WHILE 1 = 1
    BEGIN
        SET @stopped = NULL;
        SELECT @stopped = stopped FROM mlg.conversation WHERE conversation_id = @conversationID;
        IF @stopped IS NULL
            THROW 50000, N'The conversation handle used by your connection has been closed or disposed. Create a new conversation', 1;
        IF @stopped = 1
            BREAK;
        DELETE FROM mlg.message
            OUTPUT deleted.message_sequence_number, deleted.conversation_id, deleted.message_body INTO @taken
            WHERE conversation_id = @conversationID;
        IF @@ROWCOUNT > 0 OR SYSUTCDATETIME() >= @giveUp
            BREAK;
        WAITFOR DELAY '00:00:00.100';
    END
    UPDATE mlg.conversation SET expires_at = DATEADD(SECOND, time_to_live_sec, SYSUTCDATETIME())
        WHERE conversation_id = @conversationID AND stopped = 0;
    SELECT message_sequence_number, conversation_id, message_body FROM @taken ORDER BY message_sequence_number;
END
GO
CREATE OR ALTER PROCEDURE mlg.CleanupExpiredConversations
AS
    DELETE FROM mlg.conversation OUTPUT deleted.conversation_id WHERE stopped = 1 OR expires_at < SYSUTCDATETIME();
