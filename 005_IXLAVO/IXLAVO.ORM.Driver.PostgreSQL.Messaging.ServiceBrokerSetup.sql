-- Setup of the PostgreSQL message transport used by ServiceBrokerMessaging: each running instance holds one
-- conversation; a broadcast copies the message to every live conversation; a receive waits for messages of its
-- conversation and keeps it alive; stopped conversations and those that nobody receives on expire and are
-- cleaned up. A receive on a conversation that was cleaned up raises the error after which the instance starts a
-- new one.
CREATE SCHEMA IF NOT EXISTS mlg
GO
CREATE TABLE IF NOT EXISTS mlg.conversation
(
    conversation_id UUID PRIMARY KEY,
    time_to_live_sec INTEGER NOT NULL,
    expires_at TIMESTAMPTZ NOT NULL
)
GO
CREATE TABLE IF NOT EXISTS mlg.message
(
    message_sequence_number BIGSERIAL PRIMARY KEY,
    conversation_id UUID NOT NULL REFERENCES mlg.conversation (conversation_id) ON DELETE CASCADE,
    message_body BYTEA
)
GO
CREATE OR REPLACE FUNCTION mlg.CreateConversation("timeToLiveSec" INTEGER, OUT "conversationID" UUID) AS $$
BEGIN
    "conversationID" := md5(random()::text || clock_timestamp()::text)::uuid;
    INSERT INTO mlg.conversation (conversation_id, time_to_live_sec, expires_at)
        VALUES ("conversationID", "timeToLiveSec", now() + make_interval(secs => "timeToLiveSec"));
END
$$ LANGUAGE plpgsql
GO
CREATE OR REPLACE FUNCTION mlg.StopConversation("conversationID" UUID) RETURNS VOID AS $$
    UPDATE mlg.conversation c SET expires_at = '-infinity' WHERE c.conversation_id = $1;
$$ LANGUAGE sql
GO
CREATE OR REPLACE FUNCTION mlg.BroadcastMessage(message BYTEA) RETURNS VOID AS $$
    INSERT INTO mlg.message (conversation_id, message_body)
        SELECT c.conversation_id, $1 FROM mlg.conversation c WHERE c.expires_at >= now();
$$ LANGUAGE sql
GO
-- Waits up to "timeOut" milliseconds for messages of the conversation and returns (and removes) them, then keeps
-- the conversation alive for its time to live; returns at once, empty, when the conversation has been stopped.
CREATE OR REPLACE FUNCTION mlg.ReceiveMessages("conversationID" UUID, "timeOut" INTEGER)
    RETURNS TABLE (message_sequence_number BIGINT, conversation_id UUID, message_body BYTEA) AS $$
#variable_conflict use_column
DECLARE
    give_up TIMESTAMPTZ := clock_timestamp() + make_interval(secs => "timeOut" / 1000.0);
    expires TIMESTAMPTZ;
BEGIN
    LOOP
        SELECT c.expires_at INTO expires FROM mlg.conversation c WHERE c.conversation_id = "conversationID";
        IF NOT FOUND THEN
            RAISE EXCEPTION 'The conversation handle used by your connection has been closed or disposed. Create a new conversation';
        END IF;
        IF expires = '-infinity' THEN
            RETURN;
        END IF;
        RETURN QUERY
            WITH taken AS (DELETE FROM mlg.message m WHERE m.conversation_id = "conversationID"
                           RETURNING m.message_sequence_number, m.conversation_id, m.message_body)
            SELECT * FROM taken ORDER BY 1;
        EXIT WHEN FOUND OR clock_timestamp() >= give_up;
        PERFORM pg_sleep(0.1);
    END LOOP;
    UPDATE mlg.conversation c SET expires_at = clock_timestamp() + make_interval(secs => c.time_to_live_sec)
        WHERE c.conversation_id = "conversationID" AND c.expires_at <> '-infinity';
END
$$ LANGUAGE plpgsql
GO
CREATE OR REPLACE FUNCTION mlg.CleanupExpiredConversations() RETURNS TABLE (conversation_id UUID) AS $$
    DELETE FROM mlg.conversation c WHERE c.expires_at < now() RETURNING c.conversation_id;
$$ LANGUAGE sql
