/*
 * Bundles a communication handler type with the System.Type values for its settings and editors
 * and a sender description, as a mutable record with no validation or behaviour of its own.
 */
using System;
using DevExpress.XtraLayout;
using IXLAVO.Integriti.DbObjects;
using App.Schematics;
using IXLAVO.Integriti.Common;
using App.Schematics;
using IXLAVO.Integriti.Client;
using System.Windows.Forms;
using IXLAVO.Integriti.VectorGraphics;
using IXLAVO.Integriti.SharedTypes;

using App.Schematics;

namespace App.Schematics
{
    public class CommunicationHandlerRegistration
    {
        /// <summary>
        /// Copies each argument straight into its property, with no checks, so null types or an
        /// empty description are stored as given; serviceDataEditorType is null when omitted.
        /// </summary>
        public CommunicationHandlerRegistration(CommunicationHandlerType communicationHandlerType, Type communicationServiceSettingsType,Type editorType, string senderDescription, Type serviceDataEditorType =null)
        {
            CommunicationHandlerType = communicationHandlerType;
            CommunicationServiceSettingsType = communicationServiceSettingsType;
            EditorType = editorType;
            SenderDescription = senderDescription;
            ServiceDataEditorType = serviceDataEditorType;
        }

        private CommunicationHandlerType communicationHandlerTypeValue;
        /// <summary>
        /// The public setter lets the handler type be changed after construction, independently of
        /// the Type values paired with it.
        /// </summary>
        public CommunicationHandlerType CommunicationHandlerType
        {
            get { return communicationHandlerTypeValue; }
            set { communicationHandlerTypeValue = value; }
        }

        private Type communicationServiceSettingsTypeValue;
        /// <summary>
        /// Holds a Type, not an instance, and nothing here checks it against the handler type.
        /// </summary>
        public Type CommunicationServiceSettingsType
        {
            get { return communicationServiceSettingsTypeValue; }
            set { communicationServiceSettingsTypeValue = value; }
        }

        private Type editorTypeValue;
        public Type EditorType
        {
            get { return editorTypeValue; }
            set { editorTypeValue = value; }
        }

        private Type serviceDataEditorTypeValue;
        /// <summary>
        /// Null when built without this argument, so readers must allow for that.
        /// </summary>
        public Type ServiceDataEditorType
        {
            get { return serviceDataEditorTypeValue; }
            set { serviceDataEditorTypeValue = value; }
        }

        private string senderDescriptionValue;
        public string SenderDescription
        {
            get { return senderDescriptionValue; }
            set { senderDescriptionValue = value; }
        }
    }
}
