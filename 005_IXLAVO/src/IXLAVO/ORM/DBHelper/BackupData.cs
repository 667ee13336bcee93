/*
 * Holds four settable values for one backup (a name, an index, a file name and a date), with no
 * validation or behaviour of its own.
 */
using System;

namespace IXLAVO.ORM.DBHelper
{
    public class BackupData
    {
        #region Fields

        private string _backupName;
        private int _index;
        private string _fileName;
        /// <summary>
        /// Stays DateTime.MinValue until BackupDate is set, because the constructor assigns
        /// nothing.
        /// </summary>
        private DateTime _date;
        #endregion

        #region ctor

        public BackupData()
        {

        }

        #endregion

        #region Properties

        public string BackupName
        {
            get { return _backupName; }
            set { _backupName = value; }
        }

        public int Index
        {
            get { return _index; }
            set { _index = value; }
        }
        
        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }
        public DateTime BackupDate
        {
            get
            {
                return _date;
            }
            set
            {
                _date = value;
            }
        }
        #endregion
    }
}
