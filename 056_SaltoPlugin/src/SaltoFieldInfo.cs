/*
 * Plain mutable holder that pairs a field name with an entity type and a delete style; each
 * property reads and writes its backing field directly, with no validation or change tracking.
 */
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Xml.Serialization;
using IXLAVO.Integriti.DbObjects.Actions;
using IXLAVO.Integriti.Common.Permissions;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.IntegritiInterface.IntegritiIntegrationLoop;
using IXLAVO.Integration.Util;
using SaltoPlugin;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;

namespace SaltoPlugin
{
    public class SaltoFieldInfo
    {
        private string m_sSaltoFieldName;
        /// <summary>
        /// Any string is accepted, including null or empty, and is returned unchanged.
        /// </summary>
        public string SaltoFieldName 
        {
            get { return m_sSaltoFieldName; }
            set { m_sSaltoFieldName = value; }
        }

        /// <summary>
        /// Until assigned, this and the delete style keep their type's default value.
        /// </summary>
        private SaltoEntityType m_type;
        public SaltoEntityType EntityType { get { return m_type; } set { m_type = value; } }

        private SaltoDeleteStyle m_deleteStyle;
        public SaltoDeleteStyle DeleteStyle { get { return m_deleteStyle; } set { m_deleteStyle = value; } }
    }
}
