/*
 * Message carrying one downloaded file as a name and raw bytes. Both start null, and the getter
 * returns the same array reference the caller set.
 */
namespace IXLAVO.MobileAccess.ServerAndClientCommon.DTOs
{
    public class DtoDownloadedFile : DtoMessage
    {
        public DtoDownloadedFile()
        {
        }

        private string m_fileName;

        public string FileName
        {
            get
            {
                return m_fileName;
            }
            set
            {
                m_fileName = value;
            }
        }

        private byte[] m_fileContent;

        public byte[] FileContent
        {
            get
            {
                return m_fileContent;
            }
            set
            {
                m_fileContent = value;
            }
        }
    }
}
