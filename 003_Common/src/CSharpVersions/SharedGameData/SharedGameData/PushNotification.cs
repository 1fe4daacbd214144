using System;

namespace SharedGameData
{
    /// <summary>The text of a push notification: a plain message, and a rich one where the device shows it.</summary>
    [Serializable]
    public class PushNotification
    {
        public string basicMessage;
        public string richTitle;
        public string richMessage;
        public string richContentType;
        public string richIcon;
    }
}
