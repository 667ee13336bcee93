namespace QRCodeCredentialPlugin
{
    /// <summary>
    /// What the QR code holds: the card number alone, or the site code and card number as one
    /// Wiegand number.
    /// </summary>
    public enum DataInQRCodeType
    {
        CardNumber = 0,
        CardNumberAndSiteCode = 1,
    }
}
