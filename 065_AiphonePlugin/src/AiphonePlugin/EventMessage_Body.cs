/*
 * Parses fixed-width event message text into two body views by reading each field at a fixed
 * character offset. EventMessage_Body1 takes short device IDs, single-digit flags and numeric
 * values, while EventMessage_Body2 takes three 60-character terminal IDs. Each constructor slices
 * the whole string at once, so a string too short for its last field, or a non-digit in a numeric
 * slice, makes construction throw. Both classes write their fields back out through ToString as a
 * JSON-shaped object, with every value written as a quoted string.
 */
using System;

namespace AiphonePlugin
{
    public class EventMessage_Body1
    {
        /// <summary>
        /// Offsets are zero-based character positions, and the text between fields (for example
        /// 38–39 and 46–199) is skipped. The furthest read ends at position 260, so s needs at
        /// least 260 characters.
        /// </summary>
        public EventMessage_Body1(string s)
        {
            EventString = s;
            DestinationDeviceId = s.Substring(32, 6); // 送信先機器ID
            SourceDeviceId = s.Substring(40, 6); // 送信元端末機器ID
            // Each one-character slice holds a digit 0–9 that is parsed as an int and then
            // narrowed to a byte, so "1" becomes 1.
            DoorReleaseValid = (byte)Convert.ToInt32(s.Substring(200, 1)); // 解錠有効
            LockKeyValue = Convert.ToInt32(s.Substring(204, 12)); // 解錠時のロック鍵値
            ContactName = (byte)Convert.ToInt32(s.Substring(216, 1)); // 出入希望信号監視の対象接点
            ContactOpen = (byte)Convert.ToInt32(s.Substring(217, 1)); // 出入希望信号監視の書き込まれた値
            ErrorType = (byte)Convert.ToInt32(s.Substring(218, 1)); // 異常の種类
            ErrorState = (byte)Convert.ToInt32(s.Substring(219, 1)); // 異常の状態
            TransferDestinationDeviceId = s.Substring(220, 6); // 転送先機器ID
            TransferSourceDeviceId = s.Substring(228, 6); // 転送元機器ID
            // Nine digits always fit in an int, since the largest is 999999999.
            UpTime = Convert.ToInt32(s.Substring(236, 9)); // 発生時刻
            NormalEventDetail = Convert.ToInt32(s.Substring(248, 4)); // 通常イベント詳細
            exEventKindDetail = Convert.ToInt32(s.Substring(252, 8)); // 拡張イベント種別詳細
        }

        // 送信元端末機器ID
        public string SourceDeviceId { get; set; }
        // 送信先機器ID
        public string DestinationDeviceId { get; set; }
        // 転送元機器ID
        public string TransferSourceDeviceId { get; set; }
        // 転送先機器ID
        public string TransferDestinationDeviceId { get; set; }
        // 解錠有效
        public byte DoorReleaseValid { get; set; }
        // 解錠時のロック鍵値
        public int LockKeyValue { get; set; }
        // 出入希望信号監視の対象接点
        public byte ContactName { get; set; }
        // 出入希望信号監視の書き込まれた値
        public byte ContactOpen { get; set; }
        // 異常の種类
        public byte ErrorType { get; set; }
        // 異常の状態
        public byte ErrorState { get; set; }
        // 発生時刻
        public int UpTime { get; set; }
        // 通常イベント詳細
        public int NormalEventDetail { get; set; }
        // 拡張イベント種別詳細
        public int exEventKindDetail { get; set; }

        /// <summary>
        /// Read on each access from the stored EventString, not in the constructor, so a
        /// 260-character message still constructs and only this property needs 264 characters. It
        /// is left out of ToString.
        /// </summary>
        public int SupervisionEventDetail => Convert.ToInt32(EventString.Substring(0 + 260, 4));

        private string EventString { get; set; }

        /// <summary>
        /// Every value is quoted, numbers included, so UpTime 123 is written as "UpTime":"123".
        /// </summary>
        public override string ToString()
        {
            return
                "{\"Body1\":{" +
                $"\"DestinationDeviceId\":\"{DestinationDeviceId}\"," +
                $"\"SourceDeviceId\":\"{SourceDeviceId}\"," +
                $"\"DoorReleaseValid\":\"{DoorReleaseValid}\"," +
                $"\"LockKeyValue\":\"{LockKeyValue}\"," +
                $"\"ContactName\":\"{ContactName}\"," +
                $"\"ContactOpen\":\"{ContactOpen}\"," +
                $"\"ErrorType\":\"{ErrorType}\"," +
                $"\"ErrorState\":\"{ErrorState}\"," +
                $"\"TransferDestinationDeviceId\":\"{TransferDestinationDeviceId}\"," +
                $"\"TransferSourceDeviceId\":\"{TransferSourceDeviceId}\"," +
                $"\"UpTime\":\"{UpTime}\"," +
                $"\"NormalEventDetail\":\"{NormalEventDetail}\"," +
                $"\"exEventKindDetail\":\"{exEventKindDetail}\"" +
                "}}";
        }
    }

    public class EventMessage_Body2
    {
        public EventMessage_Body2(string s)
        {
            EventString = s;
            // The 60-character slices are kept as they are, padding included. Construction needs
            // at least 212 characters.
            SrcTermID = s.Substring(32, 60); // 取り次ぎ元端末機器 ID
            DestTermID01 = s.Substring(92, 60); // 取り次ぎ先の機器 ID
            TransSrcID = s.Substring(152, 60); // 取り次ぎ元の機器 ID
        }

        private string EventString { get; set; }
        public string SrcTermID { get; set; }
        public string DestTermID01 { get; set; }
        public string TransSrcID { get; set; }

        public override string ToString()
        {
            return
                "{\"Body2\":{" +
                $"\"SrcTermID\":\"{SrcTermID}\"," +
                $"\"DestTermID01\":\"{DestTermID01}\"," +
                $"\"TransSrcID\":\"{TransSrcID}\"" +
                "}}";
        }
    }
}
